/*
 * Supplies the department field names and calculated-path lookup for conditions on a department.
 * GetCalculatedPath asks the injected lookup provider first. Only when that returns null or empty
 * does it fall back to loading the Department object by ID in a new XPO session.
 */
using System;
using OblaVo.Bacchus.Xpo.Common;
using OblaVo.Filters.Conditions;
using QPulseWebServices.Core.XpoUtils;

namespace QPulseWebServices.Core.LookupHelpers
{
    public sealed class DepartmentLookupHelper : LookupHelperBase
    {
        #region Constructor

        public DepartmentLookupHelper(ILookupValues lookupProvider)
            : base(lookupProvider)
        {
        }

        #endregion Constructor

        #region Variables

        private const string CalculatedPathFieldName = "CalculatedPath";
        private const string TargetFieldName = "Department";

        #endregion Variables

        #region ILookupValueHelper Members

        public override string GetCalculatedFieldName()
        {
            return CalculatedPathFieldName;
        }

        public override string GetCalculatedPath(SimpleCondition condition)
        {
            // Unboxing needs an int in Values[0]; an empty Values or a value of another type
            // throws.
            var id = (int)condition.Values[0];
            var result = LookupProvider.GetCalculatedPath(condition.FieldName, id);

            if (!string.IsNullOrEmpty(result))
                return result;

            // A session is opened for each fallback call and disposed when the using block ends.
            // If no Department has that key, the provider's null or empty result is returned
            // unchanged.
            using (var session = XpoApiSessionHelper.CreateSession())
            {
                var dept = session.GetObjectByKey<OblaVo.Bacchus.BusinessObjects.XPO.Documents.Department>(id);
                if (dept != null)
                    result = dept.CalculatedPath;
                return result;
            }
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
