/*
 * Converts attachment business objects into the Attachment contract, from either of two attachment
 * classes. Each ObjectToContract overload copies ID and Name and maps the storage enum through the
 * matching GetStorageType overload. It then converts every child item through
 * AttachmentItemTranslator and stores the results as an array. The class has no access modifier,
 * so it is internal to its assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OblaVo.Bacchus.BusinessObjects.Core;
using OblaVo.Bacchus.BusinessObjects.Documents;

namespace QPulseWebServices.Core.EntityTranslators
{
    class AttachmentTranslator
    {
        /// <summary>
        /// Items keep the enumeration order of from.AttachmentItems. An empty item collection
        /// yields an empty array, not null.
        /// </summary>
        internal static Contracts.Data.Attachment ObjectToContract(OblaVo.Bacchus.BusinessObjects.Core.Attachment from)
        {
            var attachment = new Contracts.Data.Attachment
            {
                ID = from.ID,
                Name = from.Name,
                StorageType = GetStorageType(from.StorageType)
            };

            var dataItems = new List<Contracts.Data.AttachmentItem>();
            foreach (var item in from.AttachmentItems)
            {
                dataItems.Add(AttachmentItemTranslator.ObjectToContract(item));
            }

            attachment.Items = dataItems.ToArray();

            return attachment;
        }

        internal static Contracts.Data.Attachment ObjectToContract(OblaVo.Bacchus.BusinessObjects.Common.Attachment from)
        {
            var attachment = new Contracts.Data.Attachment
            {
                ID = from.ID,
                Name = from.Name,
                StorageType = GetStorageType(from.StorageType)
            };

            var dataItems = new List<Contracts.Data.AttachmentItem>();
            // The loop variable is typed explicitly, so each element is cast to the second
            // namespace's item class and that AttachmentItemTranslator overload is chosen.
            foreach (OblaVo.Bacchus.BusinessObjects.Common.AttachmentItem item in from.AttachmentItems)
            {
                dataItems.Add(AttachmentItemTranslator.ObjectToContract(item));
            }

            attachment.Items = dataItems.ToArray();

            return attachment;
        }

        /// <summary>
        /// Inbox and ImageChest map to their namesakes, and Other also yields Inbox. Any other
        /// value, such as an undefined integer cast to the enum, throws ArgumentOutOfRangeException
        /// naming type.
        /// </summary>
        private static Contracts.Data.AttachmentStorageType GetStorageType(OblaVo.Bacchus.BusinessObjects.Core.FileStorageType type)
        {
            switch (type)
            {
                case OblaVo.Bacchus.BusinessObjects.Core.FileStorageType.Inbox:
                    return Contracts.Data.AttachmentStorageType.Inbox;
                case OblaVo.Bacchus.BusinessObjects.Core.FileStorageType.ImageChest:
                    return Contracts.Data.AttachmentStorageType.ImageChest;
                case OblaVo.Bacchus.BusinessObjects.Core.FileStorageType.Other:
                    return Contracts.Data.AttachmentStorageType.Inbox;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Mirrors the other GetStorageType for the second enum of the same name, with the same
        /// three cases and the same exception.
        /// </summary>
        private static Contracts.Data.AttachmentStorageType GetStorageType(OblaVo.Bacchus.BusinessObjects.Common.FileStorageType type)
        {
            switch (type)
            {
                case OblaVo.Bacchus.BusinessObjects.Common.FileStorageType.Inbox:
                    return Contracts.Data.AttachmentStorageType.Inbox;
                case OblaVo.Bacchus.BusinessObjects.Common.FileStorageType.ImageChest:
                    return Contracts.Data.AttachmentStorageType.ImageChest;
                case OblaVo.Bacchus.BusinessObjects.Common.FileStorageType.Other:
                    return Contracts.Data.AttachmentStorageType.Inbox;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }
    }
}
