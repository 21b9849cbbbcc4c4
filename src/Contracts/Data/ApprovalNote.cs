using System;
using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>A note written on an approval cycle, with its author and creation date.</summary>
    [DataContract]
    public class ApprovalNote
    {
        [DataMember]
        public int ApprovalCycleID { get; set; }

        [DataMember]
        public int CreatedByPersonID { get; set; }

        [DataMember]
        public string CreatedByPersonName { get; set; }

        [DataMember]
        public DateTime DateCreated { get; set; }

        [DataMember]
        public string NoteSubject { get; set; }

        [DataMember]
        public string NoteText { get; set; }
    }
}
