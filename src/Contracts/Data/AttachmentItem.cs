using System;
using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>One file or URL within an attachment, with its paths, size and modified date.</summary>
    [DataContract]
    public class AttachmentItem
    {
        [DataMember]
        public string AbsolutePath { get; set; }

        [DataMember]
        public string DisplayFileName { get; set; }

        [DataMember]
        public long FileSize { get; set; }

        [DataMember]
        public bool IsIndex { get; set; }

        [DataMember]
        public DateTime ModifiedDate { get; set; }

        [DataMember]
        public string RelativePath { get; set; }

        [DataMember]
        public AttachmentItemType AttachmentType { get; set; }
    }
}
