/*
 * Copies an approval cycle note business object into the web-service ApprovalNote contract, field
 * by field, with no lookups or conversions.
 */
using OblaVo.Bacchus.BusinessObjects.Common;
using OblaVo.Bacchus.BusinessObjects.Core;
using OblaVo.Bacchus.BusinessObjects.Documents;

namespace QPulseWebServices.Core.EntityTranslators
{
    public class ApprovalNoteTranslator
    {
        /// <summary>
        /// Each of the six properties is read straight across, and any other contract properties
        /// keep their defaults. A null boApprovalNote throws NullReferenceException at the first
        /// read.
        /// </summary>
        internal static QPulseWebServices.Contracts.Data.ApprovalNote ObjectToContract(OblaVo.Bacchus.BusinessObjects.Documents.ApprovalCycleNote boApprovalNote)
        {
            return new QPulseWebServices.Contracts.Data.ApprovalNote
            {
                ApprovalCycleID = boApprovalNote.ApprovalCycleID,
                CreatedByPersonID = boApprovalNote.CreatedByPersonID,
                CreatedByPersonName = boApprovalNote.CreatedByPersonName,
                DateCreated = boApprovalNote.DateCreated,
                NoteSubject = boApprovalNote.NoteSubject,
                NoteText = boApprovalNote.NoteText,
            };
        }
    }
}
