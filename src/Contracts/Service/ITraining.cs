/*
 * Declares the Training operations that the BasicHttpBinding host exposes; each takes the caller's
 * token first and declares ServiceFault as its fault, so the FaultException<ServiceFault> raised
 * by Global.Throw reaches clients as a typed fault.
 */
using System.ServiceModel;
using QPulseWebServices.Contracts.Data;
using QPulseWebServices.Contracts.Fault;

namespace QPulseWebServices.Contracts.Service
{
    /// <summary>
    /// Training courses, the people who still have to do them, and completed events.
    /// </summary>
    [ServiceContract(Namespace = "http://www.qualitysuite.example/QPulseWebServices/v1.2/")]
    public interface ITraining
    {
        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        TrainingEventTemplate[] GetCourses(string token);

        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        OutstandingRequirement[] GetOutstandingRequirements(string token, int[] courseIDs);

        [OperationContract]
        [FaultContract(typeof(ServiceFault))]
        TrainingEvent AddCompletedEvent(string token, TrainingEvent newEvent);
    }
}
