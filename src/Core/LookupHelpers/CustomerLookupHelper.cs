/*
 * Supplies the field names and the calculated-path lookup used when a condition filters on a
 * customer. TargetFieldName names the field, and GetCalculatedPath resolves a condition's ID to
 * its path through the injected lookup provider.
 */
using System;
using OblaVo.Filters.Conditions;

namespace QPulseWebServices.Core.LookupHelpers
{
    public sealed class CustomerLookupHelper : LookupHelperBase
    {
        #region Constructor

        public CustomerLookupHelper(ILookupValues lookupProvider)
            : base(lookupProvider)
        {
        }

        #endregion Constructor

        #region Variables

        private const string CalculatedPathFieldName = "CalculatedPath";
        private const string TargetFieldName = "Customer";

        #endregion Variables

        #region ILookupValueHelper Members

        public override string GetCalculatedFieldName()
        {
            return CalculatedPathFieldName;
        }

        public override string GetCalculatedPath(SimpleCondition condition)
        {
            // Values[0] must be a boxed int. An empty Values throws, and a long or a string there
            // throws InvalidCastException. The condition's own FieldName, not TargetFieldName, is
            // the one sent to the provider.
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
