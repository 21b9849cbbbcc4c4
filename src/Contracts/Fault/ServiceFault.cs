using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Fault
{
    /// <summary>The detail of every fault that the services send.</summary>
    [DataContract]
    public class ServiceFault
    {
        [DataMember]
        public ServiceFaultCode FaultCode { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
