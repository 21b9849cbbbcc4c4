/*
 * Checks ServiceSession, the fault handler, parameter validation and token parsing against two
 * users that the constructor adds to a freshly cleared store: one directly granted the
 * add-completed-event command, and one whose password has expired. Tokens are '|'-separated text
 * holding the type, the database, and then the user name and password where the type needs them. A
 * ServiceSession opens in its constructor and closes on Dispose. While it is open, IdentityUtils
 * gives a current user session ID and ConditionTranslator.IdentityProvider is set. Failures reach
 * the caller as FaultException<ServiceFault>, and the asserts check its FaultCode.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using OblaVo.Bacchus.Security.Common;
using OblaVo.Bacchus.Xpo.Common;
using OblaVo.Filters.Conditions;
using QPulseWebServices.Contracts.Fault;
using QPulseWebServices.Core.ExceptionHandling;
using QPulseWebServices.Core.Sessions;
using QPulseWebServices.Core.Utils;
using Xunit;

namespace QPulseWebServices.Tests
{
    /// <summary>
    /// The rules the Training operations rest on: tokens, sessions, permissions, parameter checks
    /// and the fault replies.
    /// </summary>
    public class SessionRulesTests
    {
        /// <summary>
        /// The first user is granted Add directly. View is not granted to the user, so it passes
        /// only when the object's own commands include it.
        /// </summary>
        private static readonly SecurableCommandID Add = SecurableCommandID.Training_CanAddCompletedEvent;
        private static readonly SecurableCommandID View = SecurableCommandID.Document_CanView;

        public SessionRulesTests()
        {
            DataStore.Clear("QPulse");
            DataStore.Add(new User { Name = "alice", Password = "secret", WindowsAccount = @"QUALITY\alice", Permissions = new[] { Add } });
            // The expired password is accepted only when a session is opened with ignoreExpired.
            DataStore.Add(new User { Name = "carol", Password = "old", WindowsAccount = @"QUALITY\carol", PasswordExpired = true });
        }

        /// <summary>
        /// A Windows token needs only the account name. The expired user gets in only with
        /// ignoreExpired. A wrong password, an unknown account, another database and the undefined
        /// type 7 are all refused with the same code.
        /// </summary>
        [Theory]
        [InlineData("Anonymous|QPulse", false, true)]
        [InlineData("QPulse|QPulse|alice|secret", false, true)]
        [InlineData("Windows|QPulse|QUALITY\\alice", false, true)]
        [InlineData("WindowsUsernameAndPassword|QPulse|QUALITY\\alice|secret", false, true)]
        [InlineData("QPulse|QPulse|carol|old", true, true)]
        [InlineData("WindowsUsernameAndPassword|QPulse|QUALITY\\carol|old", true, true)]
        [InlineData("QPulse|QPulse|carol|old", false, false)]
        [InlineData("QPulse|QPulse|alice|wrong", false, false)]
        [InlineData("Windows|QPulse|QUALITY\\nobody", false, false)]
        [InlineData("QPulse|OtherDatabase|alice|secret", false, false)]
        [InlineData("7|QPulse|alice|secret", false, false)]
        public void EachTokenTypeLogsInThroughTheBusinessTier(string token, bool ignoreExpired, bool accepted)
        {
            if (accepted)
            {
                using (new ServiceSession(token, ignoreExpired))
                {
                    // The session ID exists only while the session is open and is null again once
                    // it has been disposed.
                    Assert.NotNull(IdentityUtils.GetCurrentUserSessionID());
                }
                Assert.Null(IdentityUtils.GetCurrentUserSessionID());
            }
            else
            {
                // A refused login surfaces from the constructor itself, so no session object is
                // ever created.
                var fault = Assert.Throws<FaultException<ServiceFault>>(() => new ServiceSession(token, ignoreExpired));
                Assert.Equal(ServiceFaultCode.Authentication_CouldNotAuthenticateUser, fault.Detail.FaultCode);
            }
        }

        [Fact]
        public void EndingASessionLeavesTheIdentityProviderToTheSessionsStillOpen()
        {
            using (new ServiceSession("QPulse|QPulse|alice|secret"))
            {
                // The inner session is disposed while the outer one is still open, and the
                // provider must survive until the outer session closes too.
                new ServiceSession("Anonymous|QPulse").Dispose();
                Assert.NotNull(ConditionTranslator.IdentityProvider);
            }
            Assert.Null(ConditionTranslator.IdentityProvider);
        }

        [Fact]
        public void ASessionNeedsAConnectedBusinessTier()
        {
            // Reflection sets the static IsConnected property to false so that opening a session
            // meets a disconnected business tier.
            typeof(DataStore).GetProperty("IsConnected").SetValue(null, false);

            var fault = Assert.Throws<FaultException<ServiceFault>>(() => new ServiceSession("Anonymous|QPulse"));
            Assert.Equal(ServiceFaultCode.BACCHUS_ExceptionInsideBusinessLogicTier, fault.Detail.FaultCode);
        }

        [Fact]
        public void PermissionsComeFromTheUserOrTheObject()
        {
            using (var session = new ServiceSession("QPulse|QPulse|alice|secret"))
            {
                // Add passes through the user's own grant with no object commands. View passes
                // because the object's command list holds it.
                session.VerifyPermission(Add, new SecurableCommandID[0]);
                session.VerifyPermission(View, new[] { View });
                // An empty list of required commands passes.
                session.VerifyAllPermissions(new SecurableCommandID[0], new SecurableCommandID[0]);
                // Each required command may come from either source: Add from the user and View
                // from the object.
                session.VerifyAllPermissions(new[] { Add, View }, new[] { View });
                // For the any-check, a single granted command, here Add from the user, is enough.
                session.VerifyAnyPermission(new[] { View, Add }, new SecurableCommandID[0]);

                // The failing cases are: View is needed but the object grants only Add; all are
                // required but View is missing; none of the listed commands is granted; and an
                // empty required list fails the any-check even when the object grants Add.
                AssertInsufficient(() => session.VerifyPermission(View, new[] { Add }));
                AssertInsufficient(() => session.VerifyAllPermissions(new[] { Add, View }, new SecurableCommandID[0]));
                AssertInsufficient(() => session.VerifyAnyPermission(new[] { View }, new SecurableCommandID[0]));
                AssertInsufficient(() => session.VerifyAnyPermission(new SecurableCommandID[0], new[] { Add }));
            }
            using (var anonymous = new ServiceSession("Anonymous|QPulse"))
            {
                // An anonymous session has no user commands, so a command the object does not
                // grant fails.
                AssertInsufficient(() => anonymous.VerifyPermission(Add, new SecurableCommandID[0]));
            }
        }

        [Fact]
        public void ProvideFault_MapsEachKindOfException()
        {
            // A CommunicationException wrapping an XmlException gives a serialization fault with
            // the outer message. A bare XmlException gives the generic message without its own
            // text. A DataPortalException under either namespace gives the business-tier code with
            // the inner message when there is one, and otherwise its own message.
            Assert.Equal("Serialization_Failed:outer", FaultOf(new CommunicationException("outer", new XmlException("bad xml"))));
            Assert.Equal("GeneralFault_UnhandledException:Unhandled exception. Please check server logs.", FaultOf(new XmlException("top-level")));
            Assert.Equal("BACCHUS_ExceptionInsideBusinessLogicTier:inner", FaultOf(new Csla.DataPortalException("portal", new InvalidOperationException("inner"))));
            Assert.Equal("BACCHUS_ExceptionInsideBusinessLogicTier:portal", FaultOf(new CSLA.DataPortalException("portal", null)));

            Message untouched = null;
            // An exception that is already a FaultException<ServiceFault> leaves the reply null.
            new ErrorHandlerBehaviorAttribute().ProvideFault(new FaultException<ServiceFault>(new ServiceFault()), MessageVersion.Soap11, ref untouched);
            Assert.Null(untouched);
        }

        [Fact]
        public void ValidateParams_NamesTheFirstMissingParameter()
        {
            // Values are matched to names by position, and 0 counts as present.
            ParameterValidation.ValidateParams(new List<object> { "token", 0 }, new List<string> { "token", "id" });

            // An empty string and null both count as missing, and the message names the parameter
            // at that position.
            var empty = Assert.Throws<FaultException<ServiceFault>>(() => ParameterValidation.ValidateParams(new List<object> { "x", "" }, new List<string> { "token", "name" }));
            var missing = Assert.Throws<FaultException<ServiceFault>>(() => ParameterValidation.ValidateParams(new List<object> { "x", null }, new List<string> { "token", "newEvent" }));
            Assert.Equal(ServiceFaultCode.Parameter_Missing, empty.Detail.FaultCode);
            Assert.Equal("Parameter 'name' is missing.", empty.Detail.Message);
            Assert.Equal("Parameter 'newEvent' is missing.", missing.Detail.Message);
        }

        [Fact]
        public void FromTextToken_ReadsTypeDatabaseUserAndPassword()
        {
            // The type name matches regardless of case, and the password keeps its own '|', giving
            // "pa|ss".
            var token = AuthenticationToken.FromTextToken("windowsusernameandpassword|QPulse|QUALITY\\alice|pa|ss");
            Assert.Equal(AuthenticationTokenType.WindowsUsernameAndPassword, token.TokenType);
            Assert.Equal("QPulse|QUALITY\\alice|pa|ss", token.Database + "|" + token.UserName + "|" + token.Password);

            // The numeric type 0 reads as Anonymous, and a token without a user name leaves
            // UserName null.
            var anonymous = AuthenticationToken.FromTextToken("0|QPulse");
            Assert.Equal(AuthenticationTokenType.Anonymous, anonymous.TokenType);
            Assert.Null(anonymous.UserName);

            // An unknown type name does not throw; it gives a value outside the defined token
            // types.
            Assert.False(Enum.IsDefined(typeof(AuthenticationTokenType), AuthenticationToken.FromTextToken("Kerberos|QPulse").TokenType));
        }

        private static void AssertInsufficient(Action verify)
        {
            Assert.Equal(ServiceFaultCode.AuthenticatedUserHasInsufficientPrivilege, Assert.Throws<FaultException<ServiceFault>>(verify).Detail.FaultCode);
        }

        private static string FaultOf(Exception error)
        {
            // ProvideFault fills the reply. MessageFault.CreateFault reads it back with no buffer
            // limit, and GetDetail deserializes the ServiceFault, so the helper returns
            // "Code:Message".
            Message reply = null;
            new ErrorHandlerBehaviorAttribute().ProvideFault(error, MessageVersion.Soap11, ref reply);
            var detail = MessageFault.CreateFault(reply, int.MaxValue).GetDetail<ServiceFault>();
            return detail.FaultCode + ":" + detail.Message;
        }
    }
}
