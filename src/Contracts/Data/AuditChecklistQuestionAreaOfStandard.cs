using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>An area of standard linked to an audit checklist question.</summary>
    [DataContract]
    public class AuditChecklistQuestionAreaOfStandard
    {
        [DataMember]
        public int AreaOfStandardID { get; set; }

        [DataMember]
        public string StandardName { get; set; }

        [DataMember]
        public string StandardDescription { get; set; }
    }
}
