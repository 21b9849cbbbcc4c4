using System;
using System.Linq;
using System.ServiceModel;
using OblaVo.Bacchus.BusinessObjects.Training;
using OblaVo.Bacchus.BusinessObjects.TrainingCommon;
using OblaVo.Bacchus.BusinessObjects.XPO.Common.Entities;
using OblaVo.Bacchus.Security.Common;
using OblaVo.Bacchus.Xpo.Common;
using QPulseWebServices.Contracts.Fault;
using QPulseWebServices.Contracts.Service;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QPulseWebServices.Tests
{
    /// <summary>
    /// The Training service as the host serves it: SOAP over HTTP on the loopback address.
    /// </summary>
    public class TrainingServiceTests : IDisposable
    {
        private readonly ServiceHost host;
        private readonly ChannelFactory<ITraining> factory;
        private readonly ITraining client;

        public TrainingServiceTests()
        {
            DataStore.Clear("QPulse");
            DataStore.Add(new User { Name = "alice", Password = "secret", Permissions = new[] { SecurableCommandID.Training_CanAddCompletedEvent } });
            DataStore.Add(new User { Name = "bob", Password = "secret" });
            DataStore.Add(new Person { FullName = "Alice Adams" });
            DataStore.Add(new Person { FullName = "Bob Brown" });
            DataStore.Add(new TrainingEventTemplate { Name = "Fire safety" });
            DataStore.Add(new TrainingEventTemplate { Name = "Old induction", IsArchived = true });
            DataStore.Add(new TrainingRequirement { PersonID = 1, CourseID = 1 });
            DataStore.Add(new TrainingRequirement { PersonID = 2, CourseID = 1 });

            var address = new Uri("http://127.0.0.1:" + (18000 + new Random().Next(1000)) + "/Training.svc");
            host = QPulseWebServices.Host.Program.CreateHost(address);
            host.Open();
            factory = new ChannelFactory<ITraining>(new BasicHttpBinding(), new EndpointAddress(address));
            client = factory.CreateChannel();
        }

        public void Dispose()
        {
            factory.Abort();
            host.Abort();
        }

        [Fact]
        public void GetCourses_LeavesOutArchivedCourses()
        {
            var courses = client.GetCourses("QPulse|QPulse|alice|secret");

            Assert.Equal(new[] { "Fire safety" }, courses.Select(c => c.Name));
        }
    }
}
