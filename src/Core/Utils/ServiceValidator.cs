using OblaVo.Bacchus.Xpo.Common;
using QPulseWebServices.Contracts.Fault;

namespace QPulseWebServices.Core.Utils
{
    internal static class ServiceValidator
    {
        /// <summary>
        /// Throws a ServiceFault when Global.Init has not connected the business tier.
        /// </summary>
        internal static void Validate()
        {
            if (!DataStore.IsConnected)
            {
                Global.Throw("The service is not set up: the business tier is not connected.", ServiceFaultCode.BACCHUS_ExceptionInsideBusinessLogicTier);
            }
        }
    }
}
