using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>Whether an attachment item is a URL or a file.</summary>
    [DataContract]
    public enum AttachmentItemType
    {
        [EnumMember]
        URL,
        [EnumMember]
        File
    }
}
