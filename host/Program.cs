using System;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.Threading;
using QPulseWebServices.Contracts.Service;
using QPulseWebServices.Services;

namespace QPulseWebServices.Host
{
    /// <summary>
    /// Serves the Training service with a BasicHttpBinding endpoint until the process is stopped.
    /// </summary>
    public static class Program
    {
        public static ServiceHost CreateHost(Uri address)
        {
            var host = new ServiceHost(typeof(Training));
            host.AddServiceEndpoint(typeof(ITraining), new BasicHttpBinding(), address);

            // Mono's ServiceHost leaves out the behaviours given as attributes on the service
            // class, so [ErrorHandlerBehavior] is added here. AspNetCompatibilityRequirements only
            // applies under ASP.NET hosting, and Mono does not implement it.
            foreach (var behavior in typeof(Training).GetCustomAttributes(true).OfType<IServiceBehavior>().Where(b => !(b is AspNetCompatibilityRequirementsAttribute)))
            {
                if (!host.Description.Behaviors.Contains(behavior.GetType()))
                    host.Description.Behaviors.Add(behavior);
            }

            return host;
        }

        public static void Main()
        {
            var address = new Uri(ConfigurationManager.AppSettings["TrainingServiceUrl"]);
            using (var host = CreateHost(address))
            {
                host.Open();
                Console.WriteLine("Training service listening at {0}", address);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
