// Stand-in for DevExpress.Data.Filtering: the criteria operators the project builds, and the one
// in-memory evaluator that both the XPO stand-in and the business-tier lists filter with.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
    }

    public enum GroupOperatorType { And }

    public class GroupOperator : CriteriaOperator
    {
        /// <summary>
        /// Fixed to And and read-only in this stub; in DevExpress a GroupOperator's type can be
        /// set, and it can also be Or.
        /// </summary>
        public GroupOperatorType OperatorType { get; } = GroupOperatorType.And;

        public List<CriteriaOperator> Operands { get; } = new List<CriteriaOperator>();
    }

    /// <summary>
    /// Only Equal exists here; DevExpress's BinaryOperatorType also has comparisons such as
    /// NotEqual, Greater and Less.
    /// </summary>
    public enum BinaryOperatorType { Equal }

    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type)
            : this(new OperandProperty(propertyName), new OperandValue(value), type)
        {
        }

        public BinaryOperator(CriteriaOperator leftOperand, CriteriaOperator rightOperand, BinaryOperatorType type)
        {
            LeftOperand = leftOperand;
            RightOperand = rightOperand;
            OperatorType = type;
        }

        public CriteriaOperator LeftOperand { get; }

        public CriteriaOperator RightOperand { get; }

        public BinaryOperatorType OperatorType { get; }
    }

    /// <summary>
    /// This stub has two function types; DevExpress's FunctionOperatorType has many more, such as
    /// Contains and EndsWith.
    /// </summary>
    public enum FunctionOperatorType { StartsWith, CustomNonDeterministic }

    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands)
        {
            OperatorType = type;
            Operands = operands.ToList();
        }

        public FunctionOperatorType OperatorType { get; }

        public List<CriteriaOperator> Operands { get; }
    }

    /// <summary>
    /// Fits an object when some item of its collection property fits the condition.
    /// </summary>
    public class ContainsOperator : CriteriaOperator
    {
        public ContainsOperator(string collectionProperty, CriteriaOperator condition)
        {
            CollectionProperty = new OperandProperty(collectionProperty);
            Condition = condition;
        }

        public OperandProperty CollectionProperty { get; }

        public CriteriaOperator Condition { get; }
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }

    /// <summary>
    /// Evaluates criteria against plain objects: property paths are read by reflection. Inside a
    /// ContainsOperator, a path that starts with "^." reads the object that holds the collection.
    /// </summary>
    public static class CriteriaEvaluator
    {
        /// <summary>
        /// The CustomNonDeterministic functions by name: each is given the values of its operands
        /// after the name. FullTextContains needs every term of "a AND b" in the text.
        /// </summary>
        public static Dictionary<string, Func<object[], object>> CustomFunctions { get; } = new Dictionary<string, Func<object[], object>>
        {
            ["FullTextContains"] = args => ((string)args[1]).Split(new[] { " AND " }, StringSplitOptions.None)
                .All(term => (args[0] as string ?? string.Empty).IndexOf(term.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
        };

        public static bool Fit(object target, CriteriaOperator criteria)
        {
            return Fit(target, criteria, null);
        }

        private static bool Fit(object target, CriteriaOperator criteria, object parent)
        {
            switch (criteria)
            {
                case null:
                    return true;
                case GroupOperator group:
                    return group.Operands.All(operand => Fit(target, operand, parent));
                case BinaryOperator binary:
                    return Equals(Normalise(Evaluate(target, binary.LeftOperand, parent)), Normalise(Evaluate(target, binary.RightOperand, parent)));
                case ContainsOperator contains:
                    var items = (System.Collections.IEnumerable)Evaluate(target, contains.CollectionProperty, parent);
                    return items.Cast<object>().Any(item => Fit(item, contains.Condition, target));
                default:
                    return Evaluate(target, criteria, parent) as bool? == true;
            }
        }

        private static object Evaluate(object target, CriteriaOperator operand, object parent)
        {
            switch (operand)
            {
                case OperandValue value:
                    return value.Value;
                case OperandProperty property when property.PropertyName.StartsWith("^."):
                    return GetValue(parent, property.PropertyName.Substring(2));
                case OperandProperty property:
                    return GetValue(target, property.PropertyName);
                case FunctionOperator function when function.OperatorType == FunctionOperatorType.StartsWith:
                    var text = Evaluate(target, function.Operands[0], parent) as string;
                    var prefix = Evaluate(target, function.Operands[1], parent) as string;
                    return text != null && !string.IsNullOrEmpty(prefix) && text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
                case FunctionOperator function when CustomFunctions.TryGetValue(Evaluate(target, function.Operands[0], parent) as string ?? string.Empty, out var custom):
                    return custom(function.Operands.Skip(1).Select(o => Evaluate(target, o, parent)).ToArray());
                default:
                    throw new NotSupportedException("Criteria not supported: " + operand.GetType().Name);
            }
        }

        /// <summary>
        /// Reads a dotted path. A first segment that names the object's own type is skipped, so
        /// "Revision.Title" and "Title" both read a revision's title.
        /// </summary>
        public static object GetValue(object target, string path)
        {
            var names = path.Split('.');
            for (int i = 0; i < names.Length; i++)
            {
                var name = names[i];
                if (target == null)
                    return null;
                var property = target.GetType().GetProperty(name);
                if (property == null && i == 0 && name == target.GetType().Name)
                    continue;
                if (property == null)
                    throw new ArgumentException("Unknown property " + name + " on " + target.GetType().Name);
                target = property.GetValue(target);
            }
            return target;
        }

        private static object Normalise(object value)
        {
            return value != null && value.GetType().IsPrimitive && !(value is bool) ? Convert.ToDecimal(value) : value;
        }
    }
}
