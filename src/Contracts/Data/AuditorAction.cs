using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>An auditor action on an audit checklist question and whether it is checked.</summary>
    [DataContract]
    public class AuditorAction
    {
        [DataMember]
        public string Reference { get; set; }

        [DataMember]
        public string Action { get; set; }

        [DataMember]
        public bool IsChecked { get; set; }
    }
}
