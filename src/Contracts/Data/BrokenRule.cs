using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>A rule that an object sent by the caller breaks.</summary>
    [DataContract]
    public class BrokenRule
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public BrokenRuleSeverity Severity { get; set; }
    }
}
