/*
 * Defines the attachment data contract, so the data contract serializer can carry its ID, name,
 * storage type and items between the service and callers.
 */
using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>An attachment with its name, storage type and items.</summary>
    [DataContract]
    public class Attachment
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public AttachmentStorageType StorageType { get; set; }

        /// <summary>
        /// Stays null unless set, since the property has no initialiser.
        /// </summary>
        [DataMember]
        public AttachmentItem[] Items { get; set; }
    }
}
