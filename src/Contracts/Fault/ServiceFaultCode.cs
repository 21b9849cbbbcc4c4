/*
 * Lists the codes sent in ServiceFault; [EnumMember] with no Value sends each member's name as
 * text, so renaming a member changes what clients receive.
 */
using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Fault
{
    /// <summary>What went wrong in a call.</summary>
    [DataContract]
    public enum ServiceFaultCode
    {
        [EnumMember]
        GeneralFault_UnhandledException,
        [EnumMember]
        Serialization_Failed,
        [EnumMember]
        BACCHUS_ExceptionInsideBusinessLogicTier,
        [EnumMember]
        Authentication_CouldNotAuthenticateUser,
        [EnumMember]
        AuthenticatedUserHasInsufficientPrivilege,
        [EnumMember]
        Parameter_Missing
    }
}
