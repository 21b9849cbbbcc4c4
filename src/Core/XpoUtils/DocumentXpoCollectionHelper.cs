/*
 * Configures full document searches over Revision objects. It gives the base XpoCollectionHelper
 * the same lookup helpers, translator type, "Documents" context and Document securable type as
 * DocumentSummaryXpoCollectionHelper. It differs from that helper only in its much larger prefetch
 * list.
 */
using DevExpress.Data.Filtering;
using OblaVo.Bacchus.Security.Common;
using OblaVo.Filters.Conditions;
using QPulseWebServices.Core.LookupHelpers;
using OblaVo.Bacchus.BusinessObjects.XPO.Documents;
using OblaVo.Bacchus.Xpo.Common;
using OblaVo.Bacchus.Xpo.Common.Security;
using System.Collections.Generic;

namespace QPulseWebServices.Core.XpoUtils
{
    /// <summary>
    /// Class for quering XPO collection based on passed FilterCriteria.
    /// </summary>
    public class DocumentXpoCollectionHelper : XpoCollectionHelper<Revision>
    {
        public DocumentXpoCollectionHelper(XpoClientSession session, IXpoAuthorisationManager authorisationManager = null) : base(session, authorisationManager)
        {
        }

        /// <summary>
        /// Appends the same eight lookup helpers, in the same order, as the summary helper. The
        /// list the base returns must accept Add.
        /// </summary>
        protected override System.Collections.Generic.IList<ILookupValueHelper> RegisterLookupHelpers(ILookupValues lookupValues)
        {
            IList<ILookupValueHelper> lookupValueHelpers = base.RegisterLookupHelpers(lookupValues);
            lookupValueHelpers.Add(new DocumentTypeLookupHelper(lookupValues));
            lookupValueHelpers.Add(new DepartmentLookupHelper(lookupValues));
            lookupValueHelpers.Add(new CustomerLookupHelper(lookupValues));
            lookupValueHelpers.Add(new SupplierLookupHelper(lookupValues));
            lookupValueHelpers.Add(new UserDefinedField1LookupHelper(lookupValues));
            lookupValueHelpers.Add(new UserDefinedField2LookupHelper(lookupValues));
            lookupValueHelpers.Add(new UserDefinedField3LookupHelper(lookupValues));
            lookupValueHelpers.Add(new UserDefinedField4LookupHelper(lookupValues));
            return lookupValueHelpers;
        }

        /// <summary>
        /// Gets the criteira translator.
        /// </summary>
        /// <returns></returns>
        protected override CriteriaPathTranslatorBase GetCriteiraTranslator()
        {
            // Shares DocumentSearchTranslator with the summary helper, so a change to that
            // translator affects both.
            return new DocumentSearchTranslator();
        }

        protected override string CriteriaContext()
        {
            return "Documents";
        }

        /// <summary>
        /// Gets the prefetch paths.
        /// </summary>
        /// <returns></returns>
        protected override string[] GetPrefetchPaths()
        {
            // Eleven paths, against the summary helper's four. The two "LastApprovalCycle" entries
            // reach approval cycle notes and items, which the summary helper does not prefetch.
            // "ApprovalCycles", "AttachmentItems", "Document.Notes" and "Document.Revisions"
            // appear in both lists.
            return new string[] { "CopyHolders", "DocumentActions", "ChangeRequests", "ApprovalCycles", 
                "LastApprovalCycle.ApprovalCycleNotes", "LastApprovalCycle.ApprovalItems", 
                "CheckOuts", "AttachmentItems", "Document.Notes", "Document.Reviews", "Document.Revisions"};
        }

        /// <summary>
        /// Gets the type of the securable object.
        /// </summary>
        /// <returns></returns>
        protected override SecurableObjectType GetSecurableObjectType()
        {
            return SecurableObjectType.Document;
        }
    }

}
