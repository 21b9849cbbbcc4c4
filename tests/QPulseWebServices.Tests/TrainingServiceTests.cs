/*
 * Runs the Training service end to end through a real SOAP channel. xUnit builds a new class
 * instance for each test, so every test starts from a cleared and reseeded "QPulse" data store and
 * its own host and client; Dispose tears both down. Tests call the client with a pipe-separated
 * credential string and check the returned data, broken rules or fault codes. The assembly
 * attribute keeps tests from running at once, which matters because each one clears and fills the
 * same DataStore.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Course = OblaVo.Bacchus.BusinessObjects.Training.TrainingEventTemplate;
using OblaVo.Bacchus.BusinessObjects.TrainingCommon;
using OblaVo.Bacchus.BusinessObjects.XPO.Common.Entities;
using OblaVo.Bacchus.Security.Common;
using OblaVo.Bacchus.Xpo.Common;
using TrainingEvent = QPulseWebServices.Contracts.Data.TrainingEvent;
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

        /// <summary>
        /// The tests and the requirements below use person IDs 1 and 2 and course ID 1 for these
        /// seeded records.
        /// </summary>
        public TrainingServiceTests()
        {
            DataStore.Clear("QPulse");
            // Only alice holds the add-completed-event permission. Bob can sign in without it, and
            // carol's password is marked expired.
            DataStore.Add(new User { Name = "alice", Password = "secret", Permissions = new[] { SecurableCommandID.Training_CanAddCompletedEvent } });
            DataStore.Add(new User { Name = "bob", Password = "secret" });
            DataStore.Add(new User { Name = "carol", Password = "old", PasswordExpired = true });
            DataStore.Add(new Person { FullName = "Alice Adams" });
            DataStore.Add(new Person { FullName = "Bob Brown" });
            DataStore.Add(new Course { Name = "Fire safety" });
            DataStore.Add(new Course { Name = "Old induction", IsArchived = true });
            // Both people must take Fire safety, so each is outstanding until an event records
            // them as attendees.
            DataStore.Add(new TrainingRequirement { PersonID = 1, CourseID = 1 });
            DataStore.Add(new TrainingRequirement { PersonID = 2, CourseID = 1 });

            // Next(1000) returns 0 to 999, so the port falls between 18000 and 18999. For example,
            // 437 gives port 18437.
            var address = new Uri("http://127.0.0.1:" + (18000 + new Random().Next(1000)) + "/Training.svc");
            host = QPulseWebServices.Host.Program.CreateHost(address);
            host.Open();
            factory = new ChannelFactory<ITraining>(new BasicHttpBinding(), new EndpointAddress(address));
            client = factory.CreateChannel();
        }

        public void Dispose()
        {
            // Abort drops the channel and host without a graceful close, so cleanup does not wait
            // on or throw from a channel a fault test left faulted.
            factory.Abort();
            host.Abort();
        }

        [Fact]
        public void GetCourses_LeavesOutArchivedCourses()
        {
            // Of the four credential parts, the last two are the user name and password.
            var courses = client.GetCourses("QPulse|QPulse|alice|secret");

            Assert.Equal(new[] { "Fire safety" }, courses.Select(c => c.Name));
        }
    
        [Fact]
        public void GetOutstandingRequirements_ListsRequiredPeopleWithoutACompletedEvent()
        {
            // Person 1 attended course 1 today, which leaves only person 2 outstanding.
            DataStore.Add(new OblaVo.Bacchus.BusinessObjects.Training.TrainingEvent { CourseID = 1, EventDate = DateTime.Today, AttendeePersonIDs = { 1 } });

            var outstanding = client.GetOutstandingRequirements("QPulse|QPulse|alice|secret", new[] { 1, 2 });

            // Each result is flattened to "course:person:name" so one comparison checks all three
            // fields.
            Assert.Equal(new[] { "1:2:Bob Brown" }, outstanding.Select(o => o.CourseID + ":" + o.PersonID + ":" + o.PersonName));
            Assert.Empty(client.GetOutstandingRequirements("QPulse|QPulse|alice|secret", new int[0]));
        }

        [Fact]
        public void AddCompletedEvent_SavesAValidEventAndThePersonIsNoLongerOutstanding()
        {
            var saved = client.AddCompletedEvent("QPulse|QPulse|alice|secret", new TrainingEvent { CourseID = 1, EventDate = DateTime.Today, AttendeePersonIDs = new[] { 2 } });

            // The first event saved after the store is cleared gets ID 1.
            Assert.Equal(1, saved.ID);
            Assert.Null(saved.BrokenRules);
            // Person 2 now has an event, so only person 1 is still outstanding for course 1.
            Assert.Equal(new[] { 1 }, client.GetOutstandingRequirements("QPulse|QPulse|alice|secret", new[] { 1 }).Select(o => o.PersonID));
        }

        [Theory]
        [InlineData(9, 1, 0, "Course 9 does not exist.")]
        [InlineData(1, 7, 0, "Person 7 does not exist.")]
        [InlineData(1, 1, 3, "The training event is not valid: A completed event cannot take place in the future.")]
        public void AddCompletedEvent_ReturnsTheCallersEventWithBrokenRules(int courseId, int personId, int daysAhead, string rule)
        {
            var sent = new TrainingEvent { CourseID = courseId, EventDate = DateTime.Today.AddDays(daysAhead), AttendeePersonIDs = new[] { personId } };

            var returned = client.AddCompletedEvent("QPulse|QPulse|alice|secret", sent);

            // An ID of 0 and the unchanged CourseID show that the caller's own event came back
            // unsaved. The check below confirms nothing was stored.
            Assert.Equal(0, returned.ID);
            Assert.Equal(courseId, returned.CourseID);
            // Exactly one rule is expected, and its severity must be Error.
            Assert.Equal(new[] { rule + ":Error" }, returned.BrokenRules.Select(r => r.Description + ":" + r.Severity));
            Assert.Empty(DataStore.All<OblaVo.Bacchus.BusinessObjects.Training.TrainingEvent>());
        }

        [Fact]
        public void Faults_CarryTheirServiceFaultCode()
        {
            var newEvent = new TrainingEvent { CourseID = 1, EventDate = DateTime.Today, AttendeePersonIDs = new[] { 1 } };
            // Bob signs in but lacks permission. A wrong password and an expired one both fail
            // sign-in, and each null argument gives Parameter_Missing.
            Assert.Equal(ServiceFaultCode.AuthenticatedUserHasInsufficientPrivilege, FaultCodeOf(() => client.AddCompletedEvent("QPulse|QPulse|bob|secret", newEvent)));
            Assert.Equal(ServiceFaultCode.Authentication_CouldNotAuthenticateUser, FaultCodeOf(() => client.GetCourses("QPulse|QPulse|alice|wrong")));
            Assert.Equal(ServiceFaultCode.Authentication_CouldNotAuthenticateUser, FaultCodeOf(() => client.GetCourses("QPulse|QPulse|carol|old")));
            Assert.Equal(ServiceFaultCode.Parameter_Missing, FaultCodeOf(() => client.GetCourses(null)));
            Assert.Equal(ServiceFaultCode.Parameter_Missing, FaultCodeOf(() => client.AddCompletedEvent("QPulse|QPulse|alice|secret", null)));
            Assert.Equal(ServiceFaultCode.Parameter_Missing, FaultCodeOf(() => client.GetOutstandingRequirements("QPulse|QPulse|alice|secret", null)));
        }

        private static ServiceFaultCode FaultCodeOf(Action call)
        {
            // Assert.Throws passes only for exactly this exception type, and its Detail carries
            // the service's fault code.
            return Assert.Throws<FaultException<ServiceFault>>(call).Detail.FaultCode;
        }
    }
}
