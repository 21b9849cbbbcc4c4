using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>How serious a broken rule is.</summary>
    [DataContract]
    public enum BrokenRuleSeverity
    {
        [EnumMember]
        Error
    }
}
