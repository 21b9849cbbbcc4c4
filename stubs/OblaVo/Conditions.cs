// Stand-in for the maker's filter-condition, query-builder and customisation libraries: turns
// a condition into DevExpress criteria, through the hooked path translator and the lookup
// helpers that the condition's lookup provider holds.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using OblaVo.Bacchus.BusinessObjects.XPO.Documents;
using OblaVo.Bacchus.Xpo.Common;
using OblaVo.CommonInterfaces;
using OblaVo.QueryBuilder;

namespace OblaVo.Filters.Conditions
{
    public enum Operator
    {
        Equal,
        IsFalse
    }

    public class Condition
    {
        public ILookupValues LookupValues { get; set; }
    }

    /// <summary>
    /// Compares the field, a dotted path whose first part names its table, with the values.
    /// </summary>
    public class SimpleCondition : Condition
    {
        public SimpleCondition()
        {
        }

        public SimpleCondition(string fieldName, Operator op, params object[] values)
        {
            FieldName = fieldName;
            Operator = op;
            Values.AddRange(values);
        }

        public string FieldName { get; set; }

        public Operator Operator { get; set; }

        public List<object> Values { get; } = new List<object>();
    }

    /// <summary>
    /// A condition value that is an expression over a field rather than a constant.
    /// </summary>
    public class Field
    {
        public Field(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }

    public interface ILookupValueHelper
    {
        string GetCalculatedFieldName();

        string GetCalculatedPath(SimpleCondition condition);

        string GetFieldName();

        string GetReferenceListFieldName();
    }

    public interface ILookupValues
    {
        string GetCalculatedPath(string fieldName, int id);

        void RegisterHelper(ILookupValueHelper helper);

        /// <summary>
        /// The registered helper of the field's lookup list, or null.
        /// </summary>
        ILookupValueHelper GetHelper(string fieldName);
    }

    /// <summary>
    /// Translates condition field paths into the property paths of the queried class.
    /// </summary>
    public abstract class CriteriaPathTranslatorBase : IDisposable
    {
        public void HookTranslator()
        {
            ConditionTranslator.Translator = this;
        }

        public void UnhookTranslator()
        {
            if (ConditionTranslator.Translator == this)
                ConditionTranslator.Translator = null;
        }

        public void Dispose()
        {
            UnhookTranslator();
        }

        internal void Translate(TranslateTargetPathEventArgs e)
        {
            TranslatePath(e);
        }

        internal void Customise(CustomCriteriaEventArgs e)
        {
            CustomiseCriteria(e);
        }

        internal IDictionary<string, string> CollectionPaths()
        {
            return GetCollectionPaths();
        }

        protected virtual void TranslatePath(TranslateTargetPathEventArgs e)
        {
            if (GetPropertyPaths().TryGetValue(e.TargetPath, out string path))
                e.TargetPath = path;
        }

        protected virtual void CustomiseCriteria(CustomCriteriaEventArgs e)
        {
        }

        protected virtual IDictionary<string, string> GetCollectionPaths()
        {
            return new Dictionary<string, string>();
        }

        protected abstract IDictionary<string, string> GetPropertyPaths();
    }

    public static class ConditionTranslator
    {
        [ThreadStatic]
        internal static CriteriaPathTranslatorBase Translator;

        public static IIdentityProvider IdentityProvider { get; set; }

        /// <summary>
        /// An Equal condition without a value filters nothing, so it becomes an empty condition.
        /// </summary>
        public static Condition ConvertInvalidConditions(Condition condition)
        {
            var simple = condition as SimpleCondition;
            if (simple != null && simple.Operator == Operator.Equal && simple.Values.Count == 0)
                return new SimpleCondition { LookupValues = condition.LookupValues };
            return condition;
        }

        /// <summary>
        /// The hooked translator maps the field's path below its table; an unmapped field keeps
        /// its whole path. A field with a lookup helper matches the entries under the value's
        /// calculated path. When the context and a leading part of the field name, the longest
        /// one, are a key of the translator's collection paths, the condition matches an object
        /// when some item of that collection fits; an unmapped path is then the rest of the name.
        /// An empty condition gives null.
        /// </summary>
        public static CriteriaOperator ToCriteria(Condition condition, string context)
        {
            var simple = condition as SimpleCondition;
            if (string.IsNullOrEmpty(simple?.FieldName))
                return null;

            var parts = simple.FieldName.Split('.');
            var collections = Translator?.CollectionPaths() ?? new Dictionary<string, string>();
            var collection = Enumerable.Range(1, parts.Length).Reverse().Select(n => string.Join(".", parts.Take(n)))
                .FirstOrDefault(part => collections.ContainsKey(context + "." + part));
            var unmapped = collection == null ? simple.FieldName : simple.FieldName.Substring(collection.Length).TrimStart('.');

            var relative = string.Join(".", parts.Skip(1));
            var target = new TranslateTargetPathEventArgs { TargetPath = relative };
            Translator?.Translate(target);
            var comparison = Compare(simple, target.TargetPath == relative ? unmapped : target.TargetPath);
            return collection == null ? comparison : new ContainsOperator(collections[context + "." + collection], comparison);
        }

        private static CriteriaOperator Compare(SimpleCondition simple, string path)
        {
            var helper = simple.LookupValues?.GetHelper(simple.FieldName);
            if (helper != null)
                return new FunctionOperator(FunctionOperatorType.StartsWith, new OperandProperty(path + "." + helper.GetCalculatedFieldName()), new OperandValue(helper.GetCalculatedPath(simple)));

            var custom = new CustomCriteriaEventArgs { SourceCondition = simple };
            Translator?.Customise(custom);
            if (custom.Criteria != null && custom.ReplaceWholeExpression)
                return custom.Criteria;
            if (simple.Operator == Operator.IsFalse)
                return new BinaryOperator(path, false, BinaryOperatorType.Equal);
            return new BinaryOperator(new OperandProperty(path), custom.Criteria ?? new OperandValue(simple.Values[0]), BinaryOperatorType.Equal);
        }
    }
}

namespace OblaVo.QueryBuilder
{
    public class TranslateTargetPathEventArgs : EventArgs
    {
        public string TargetPath { get; set; }
    }

    /// <summary>
    /// Criteria set here replace the condition's value, or with ReplaceWholeExpression the
    /// whole comparison.
    /// </summary>
    public class CustomCriteriaEventArgs : EventArgs
    {
        public OblaVo.Filters.Conditions.SimpleCondition SourceCondition { get; set; }

        public CriteriaOperator Criteria { get; set; }

        public bool ReplaceWholeExpression { get; set; }
    }
}

namespace OblaVo.Bacchus.Common.Customisation
{
    using OblaVo.Filters.Conditions;

    /// <summary>
    /// Reads the calculated paths of the lookup lists from the store. A field's list is named
    /// by its last part, alone or after its table: Document.UserDefinedField1 is in the list
    /// DocumentUserDefinedField1.
    /// </summary>
    public class BusinessObjectDataProvider : ILookupValues
    {
        private readonly List<ILookupValueHelper> mHelpers = new List<ILookupValueHelper>();

        public string GetCalculatedPath(string fieldName, int id)
        {
            return DataStore.All<LookupListEntity>().FirstOrDefault(e => e.ID == id && IsListOf(fieldName, e.GetType().Name))?.CalculatedPath;
        }

        public void RegisterHelper(ILookupValueHelper helper)
        {
            mHelpers.Add(helper);
        }

        public ILookupValueHelper GetHelper(string fieldName)
        {
            return mHelpers.FirstOrDefault(h => IsListOf(fieldName, h.GetFieldName()));
        }

        private static bool IsListOf(string fieldName, string listName)
        {
            var parts = fieldName.Split('.');
            return listName == parts.Last() || listName == parts.First() + parts.Last();
        }
    }
}
