/*
 * Carries one course's ID, name and description to callers as a data contract, filled by
 * TrainingEventTemplateTranslator.
 */
using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>A training course.</summary>
    [DataContract]
    public class TrainingEventTemplate
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
