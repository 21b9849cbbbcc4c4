/*
 * Maps attachment items into the single contract AttachmentItem type from two business-object item
 * classes that share the same property names. Both overloads produce identical contracts. Overload
 * resolution on the argument's static type picks which one runs, and AttachmentTranslator calls
 * each overload from its matching Attachment overload.
 */
using System.Linq;
using OblaVo.Bacchus.BusinessObjects.Common;
using OblaVo.Bacchus.BusinessObjects.Core;
using OblaVo.Bacchus.BusinessObjects.Documents;
using QPulseWebServices.Contracts.Data;

namespace QPulseWebServices.Core.EntityTranslators
{
    public class AttachmentItemTranslator
    {
        /// <summary>
        /// ModifiedDateTime is copied into ModifiedDate. The IsURL flag picks the type: true gives
        /// URL, false gives File.
        /// </summary>
        internal static QPulseWebServices.Contracts.Data.AttachmentItem ObjectToContract(OblaVo.Bacchus.BusinessObjects.Core.AttachmentItem from)
        {
            return new QPulseWebServices.Contracts.Data.AttachmentItem
            {
                AbsolutePath = from.AbsolutePath,
                DisplayFileName = from.DisplayFileName,
                FileSize = from.FileSize,
                IsIndex = from.IsIndex,
                ModifiedDate = from.ModifiedDateTime,
                RelativePath = from.RelativePath,
                AttachmentType = from.IsURL ? AttachmentItemType.URL : AttachmentItemType.File
            };
        }

        /// <summary>
        /// Same mapping as the other overload, written for the other item class. When a field is
        /// added to one, the other must be updated to match, or the two will produce different
        /// contracts.
        /// </summary>
        internal static QPulseWebServices.Contracts.Data.AttachmentItem ObjectToContract(OblaVo.Bacchus.BusinessObjects.Common.AttachmentItem from)
        {
            return new QPulseWebServices.Contracts.Data.AttachmentItem
            {
                AbsolutePath = from.AbsolutePath,
                DisplayFileName = from.DisplayFileName,
                FileSize = from.FileSize,
                IsIndex = from.IsIndex,
                ModifiedDate = from.ModifiedDateTime,
                RelativePath = from.RelativePath,
                AttachmentType = from.IsURL ? QPulseWebServices.Contracts.Data.AttachmentItemType.URL : QPulseWebServices.Contracts.Data.AttachmentItemType.File
            };
        }
    }
}
