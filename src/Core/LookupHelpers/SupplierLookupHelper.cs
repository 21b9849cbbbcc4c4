/*
 * Supplies the field names and calculated-path lookup for conditions on a supplier.
 * GetCalculatedPath resolves the condition's ID through the injected lookup provider, and whatever
 * the provider returns is passed back unchanged.
 */
using System;
using OblaVo.Filters.Conditions;

namespace QPulseWebServices.Core.LookupHelpers
{
    public sealed class SupplierLookupHelper : LookupHelperBase
    {
        #region Constructor

        public SupplierLookupHelper(ILookupValues lookupProvider)
            : base(lookupProvider)
        {
        }

        #endregion Constructor

        #region Variables

        private const string CalculatedPathFieldName = "CalculatedPath";
        private const string TargetFieldName = "Supplier";

        #endregion Variables

        #region ILookupValueHelper Members

        public override string GetCalculatedFieldName()
        {
            return CalculatedPathFieldName;
        }

        public override string GetCalculatedPath(SimpleCondition condition)
        {
            // Unboxing to int throws InvalidCastException for any other boxed type, and indexing
            // throws when Values is empty. The provider is keyed by the condition's FieldName.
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
