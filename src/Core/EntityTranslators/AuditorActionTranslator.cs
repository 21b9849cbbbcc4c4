/*
 * Moves auditor-action data both ways between the checklist business object and the AuditorAction
 * contract, copying Reference, Action and IsChecked.
 */
using System;
using System.Linq;
using OblaVo.Bacchus.BusinessObjects.Audits;

namespace QPulseWebServices.Core.EntityTranslators
{
    public class AuditorActionTranslator
    {
        internal static QPulseWebServices.Contracts.Data.AuditorAction ObjectToContract(OblaVo.Bacchus.BusinessObjects.Audits.AuditChecklistQuestionAuditorAction boAuditorAction)
        {
            return new QPulseWebServices.Contracts.Data.AuditorAction
            {
                Reference=boAuditorAction.Reference,
                Action=boAuditorAction.Action,
                IsChecked=boAuditorAction.IsChecked
            };
        }

        /// <summary>
        /// Writes onto the existing object instead of creating a new one, so any other properties
        /// it holds are left as they were.
        /// </summary>
        internal static void UpdateObjectFromContract(ref OblaVo.Bacchus.BusinessObjects.Audits.AuditChecklistQuestionAuditorAction to, QPulseWebServices.Contracts.Data.AuditorAction from)
        {
            to.Reference = from.Reference;
            to.Action = from.Action;
            to.IsChecked = from.IsChecked;
        }
    }
}
