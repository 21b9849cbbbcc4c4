/*
 * Checks the rules of the entity translators that turn business objects into service contracts,
 * building each object by hand with no data store involved. The attachment translators are called
 * with both the Core and the Common business types, which are separate types with the same
 * members, and both variants must give the same contract values. The finding test changes the
 * thread's current culture and restores it in a finally block, so a failed assertion cannot leave
 * later tests running under the invariant culture.
 */
using System;
using System.Globalization;
using OblaVo.Bacchus.BusinessObjects.Audits;
using OblaVo.Bacchus.BusinessObjects.Documents;
using QPulseWebServices.Contracts.Data;
using QPulseWebServices.Core.EntityTranslators;
using Xunit;
using CoreBo = OblaVo.Bacchus.BusinessObjects.Core;
using CommonBo = OblaVo.Bacchus.BusinessObjects.Common;

namespace QPulseWebServices.Tests
{
    public class EntityTranslatorTests
    {
        [Fact]
        public void AttachmentTranslators_MapTypesAndItems()
        {
            // IsURL set to true gives URL, and its default of false gives File.
            Assert.Equal(AttachmentItemType.URL, AttachmentItemTranslator.ObjectToContract(new CoreBo.AttachmentItem { IsURL = true }).AttachmentType);
            Assert.Equal(AttachmentItemType.File, AttachmentItemTranslator.ObjectToContract(new CoreBo.AttachmentItem()).AttachmentType);
            Assert.Equal(AttachmentItemType.URL, AttachmentItemTranslator.ObjectToContract(new CommonBo.AttachmentItem { IsURL = true }).AttachmentType);
            Assert.Equal(AttachmentItemType.File, AttachmentItemTranslator.ObjectToContract(new CommonBo.AttachmentItem()).AttachmentType);

            // The Other storage type comes out as Inbox. The empty item list created by the
            // constructor gives empty contract Items.
            var core = AttachmentTranslator.ObjectToContract(new CoreBo.Attachment { StorageType = CoreBo.FileStorageType.Other });
            Assert.Equal(AttachmentStorageType.Inbox, core.StorageType);
            Assert.Empty(core.Items);
            var common = AttachmentTranslator.ObjectToContract(new CommonBo.Attachment { StorageType = CommonBo.FileStorageType.Other });
            Assert.Equal(AttachmentStorageType.Inbox, common.StorageType);
            Assert.Empty(common.Items);

            // The undefined value 99 throws ArgumentOutOfRangeException for both variants.
            Assert.Throws<ArgumentOutOfRangeException>(() => AttachmentTranslator.ObjectToContract(new CoreBo.Attachment { StorageType = (CoreBo.FileStorageType)99 }));
            Assert.Throws<ArgumentOutOfRangeException>(() => AttachmentTranslator.ObjectToContract(new CommonBo.Attachment { StorageType = (CommonBo.FileStorageType)99 }));
        }

        [Fact]
        public void OtherTranslators_ApplyTheirRules()
        {
            var action = new AuditChecklistQuestionAuditorAction { Reference = "R1", Action = "Fix", IsChecked = true };
            // The update overwrites every field from the contract, including unset ones: Action
            // becomes null and IsChecked becomes false, replacing "Fix" and true.
            AuditorActionTranslator.UpdateObjectFromContract(ref action, new AuditorAction { Reference = "R2" });
            Assert.Equal(("R2", (string)null, false), (action.Reference, action.Action, action.IsChecked));

            // The approver ID comes from CreatedByPersonID (7), not RespondedByPersonID (9).
            var approver = ApproverTransaltor.ObjectToContract(new ApprovalItem { CreatedByPersonID = 7, RespondedByPersonID = 9 });
            Assert.Equal(7, approver.ApproverPersonID);

            var culture = CultureInfo.CurrentCulture;
            try
            {
                // The invariant culture fixes the decimal separator, so 1234.5m formats as
                // "1234.5" and not "1234,5" as it would under a comma culture.
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                var finding = AuditNonConformanceFindingTranslator.ObjectToContract(new AuditIncidentFinding { Cost1 = 1234.5m, TotalCost = 1236.5m });
                Assert.Equal(("1234.5", "1236.5"), (finding.Cost1String, finding.TotalCostString));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
