/*
 * Supplies the field names and calculated-path lookup for conditions that filter on a document
 * type. GetCalculatedPath passes the condition's field name and ID to the injected lookup provider
 * and returns its answer with no fallback.
 */
using System;
using OblaVo.Filters.Conditions;

namespace QPulseWebServices.Core.LookupHelpers
{
    public sealed class DocumentTypeLookupHelper : LookupHelperBase
    {
        #region Constructor

        public DocumentTypeLookupHelper(ILookupValues lookupProvider)
            : base(lookupProvider)
        {
        }

        #endregion Constructor

        #region Variables

        private const string CalculatedPathFieldName = "CalculatedPath";
        private const string TargetFieldName = "DocumentType";

        #endregion Variables

        #region ILookupValueHelper Members

        public override string GetCalculatedFieldName()
        {
            return CalculatedPathFieldName;
        }

        public override string GetCalculatedPath(SimpleCondition condition)
        {
            // The first value must be a boxed int; an empty Values throws, as does a long or a
            // string. The provider receives condition.FieldName, not TargetFieldName.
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
