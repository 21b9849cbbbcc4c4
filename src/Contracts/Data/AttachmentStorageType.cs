using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>Where an attachment's files are stored.</summary>
    [DataContract]
    public enum AttachmentStorageType
    {
        [EnumMember]
        Inbox,
        [EnumMember]
        ImageChest
    }
}
