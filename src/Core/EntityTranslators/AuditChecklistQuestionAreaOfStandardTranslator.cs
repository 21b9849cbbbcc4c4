/*
 * Copies an audit checklist question's area of standard into its contract. The business object's
 * ID is exposed as AreaOfStandardID, alongside the standard's name and description.
 */
namespace QPulseWebServices.Core.EntityTranslators
{
    public class AuditChecklistQuestionAreaOfStandardTranslator
    {
        internal static QPulseWebServices.Contracts.Data.AuditChecklistQuestionAreaOfStandard ObjectToContract(OblaVo.Bacchus.BusinessObjects.Audits.AuditChecklistQuestionAreaOfStandard boAOS)
        {
            return new QPulseWebServices.Contracts.Data.AuditChecklistQuestionAreaOfStandard
            {
                AreaOfStandardID = boAOS.ID,
                StandardName = boAOS.StandardName,
                StandardDescription = boAOS.StandardDescription
            };
        }
    }
}
