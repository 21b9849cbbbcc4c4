/*
 * Supplies the field names and calculated-path lookup for conditions on the second document
 * user-defined field. GetCalculatedPath resolves the condition's ID through the injected lookup
 * provider and returns whatever that gives.
 */
using System;
using OblaVo.Filters.Conditions;

namespace QPulseWebServices.Core.LookupHelpers
{
    public sealed class UserDefinedField2LookupHelper : LookupHelperBase
        {
        #region Constructor

        public UserDefinedField2LookupHelper(ILookupValues lookupProvider)
            : base(lookupProvider)
        {
        }

        #endregion Constructor

        #region Variables

        private const string CalculatedPathFieldName = "CalculatedPath";
        private const string TargetFieldName = "DocumentUserDefinedField2";

        #endregion Variables

        #region ILookupValueHelper Members

        public override string GetCalculatedFieldName()
        {
            return CalculatedPathFieldName;
        }

        public override string GetCalculatedPath(SimpleCondition condition)
        {
            // Only a boxed int in Values[0] unboxes here; an empty Values or another type throws.
            // The lookup is keyed by condition.FieldName.
            var id = (int)condition.Values[0];
            return LookupProvider.GetCalculatedPath(condition.FieldName, id);
        }

        public override string GetFieldName()
        {
            return TargetFieldName;
        }

        public override string GetReferenceListFieldName()
        {
            throw new NotImplementedException();
        }

        #endregion ILookupValueHelper Members
    }
}
