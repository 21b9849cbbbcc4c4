/*
 * Turns an approval item business object into the Approver contract, which describes one approver
 * and the response recorded against them.
 */
using OblaVo.Bacchus.BusinessObjects.Common;
using OblaVo.Bacchus.BusinessObjects.Core;
using OblaVo.Bacchus.BusinessObjects.Documents;

namespace QPulseWebServices.Core.EntityTranslators
{
    public class ApproverTransaltor
    {
        /// <summary>
        /// The approver ID comes from CreatedByPersonID and the approver name from DisplayName. The
        /// RespondedBy pair is copied separately from the approver pair, so the two are kept apart.
        /// A null input throws on the first read.
        /// </summary>
        internal static QPulseWebServices.Contracts.Data.Approver ObjectToContract(OblaVo.Bacchus.BusinessObjects.Documents.ApprovalItem boApprover)
        {
            return new QPulseWebServices.Contracts.Data.Approver
            {
                ApproverPersonID = boApprover.CreatedByPersonID,
                ApproverPersonName = boApprover.DisplayName,
                ResponseID = boApprover.ResponseID,
                Response = boApprover.ApproverResponse,
                ResponseDate = boApprover.ResponseDate,
                ResponseDateTime = boApprover.ResponseDateTime,
                RespondedByPersonID = boApprover.RespondedByPersonID,
                RespondedByPersonName = boApprover.RespondedByPersonName
            };
        }
    }
}
