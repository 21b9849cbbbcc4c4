using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using OblaVo.Bacchus.Xpo.Common;
using QPulseWebServices.Contracts.Fault;

namespace QPulseWebServices
{
    /// <summary>
    /// The one-time set-up that every call needs, and the way the services raise a ServiceFault.
    /// </summary>
    public static class Global
    {
        private static readonly object sync = new object();

        /// <summary>
        /// Connects the business tier to the data file that the "BusinessTierDataFile" setting
        /// names, relative to the application's folder. Once connected, later calls do nothing;
        /// without the setting the business tier stays unconnected.
        /// </summary>
        public static void Init()
        {
            lock (sync)
            {
                string dataFile = ConfigurationManager.AppSettings["BusinessTierDataFile"];
                if (!DataStore.IsConnected && !string.IsNullOrEmpty(dataFile))
                {
                    DataStore.Connect(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dataFile));
                }
            }
        }

        /// <summary>
        /// Throws a ServiceFault with the code and message.
        /// </summary>
        public static void Throw(string message, ServiceFaultCode faultCode)
        {
            throw new FaultException<ServiceFault>(new ServiceFault() { FaultCode = faultCode, Message = message }, new FaultReason(message));
        }
    }
}
