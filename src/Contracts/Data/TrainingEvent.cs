using System;
using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>A completed training event, with the rules it broke when it could not be saved.</summary>
    [DataContract]
    public class TrainingEvent
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public int CourseID { get; set; }

        [DataMember]
        public DateTime EventDate { get; set; }

        [DataMember]
        public int[] AttendeePersonIDs { get; set; }

        [DataMember]
        public BrokenRule[] BrokenRules { get; set; }
    }
}
