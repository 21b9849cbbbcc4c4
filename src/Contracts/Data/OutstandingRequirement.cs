using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>A person who is required to do a course and has not done it yet.</summary>
    [DataContract]
    public class OutstandingRequirement
    {
        [DataMember]
        public int CourseID { get; set; }

        [DataMember]
        public int PersonID { get; set; }

        [DataMember]
        public string PersonName { get; set; }
    }
}
