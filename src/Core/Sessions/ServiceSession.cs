using System;
using System.Linq;

using OblaVo.Filters.Conditions;
using OblaVo.CommonInterfaces;
using OblaVo.Bacchus.Common.Security;
using OblaVo.Bacchus.Security.Common;
using QPulseWebServices.Core.Utils;

using OblaVo.Bacchus.BusinessObjects.Common;
using QPulseWebServices.Contracts.Fault;

namespace QPulseWebServices.Core.Sessions
{
    /// <summary>
    /// Holds one business-tier authentication session for a single call. Meant for a using block:
    /// Dispose ends the session, and the last open session that Init gave the static
    /// ConditionTranslator identity provider clears it.
    /// </summary>
    internal class ServiceSession : IDisposable
    {
        private static readonly object identityProviderSync = new object();
        private static int identityProviderSessions = 0;
        private bool _identityProviderRegistered = false;
        private bool _ignoreExpired = false;
        private string _authenticationSessionID = string.Empty;

        protected ServiceSession() { }
        
        internal ServiceSession(string token)
        {
            Init(token);
        }
        
        /// <summary>
        /// ignoreExpired is forwarded only to the QPulse and Windows username/password logins.
        /// </summary>
        internal ServiceSession(string token, bool ignoreExpired)
        {
            _ignoreExpired = ignoreExpired;
            Init(token);
        }

        protected void InitAnonymous(string db)
        {
            ServiceValidator.Validate();
            _authenticationSessionID = QPulseWebServices.Core.Utils.Authentication.Start(db);
        }

        protected void Init(string token)
        {
            ServiceValidator.Validate();
            AuthenticationToken auth_token = AuthenticationToken.FromTextToken(token);

            // Start the QPulse authentication session with the business logic tier
            // Either anonymously (using the token database as a starting point for DB info)
            // or with a valid username/password, both of which are embedded in the token:
            switch (auth_token.TokenType)
            {
                case AuthenticationTokenType.Anonymous:
                    _authenticationSessionID = QPulseWebServices.Core.Utils.Authentication.Start(auth_token.Database);
                    break;

                case AuthenticationTokenType.QPulse:
                    _authenticationSessionID = QPulseWebServices.Core.Utils.Authentication.Start(auth_token.UserName, auth_token.Password, auth_token.Database, _ignoreExpired);
                    break;

                case AuthenticationTokenType.Windows:
                    _authenticationSessionID = QPulseWebServices.Core.Utils.Authentication.Start(auth_token.UserName, auth_token.Database);
                    break;

                case AuthenticationTokenType.WindowsUsernameAndPassword:
                    _authenticationSessionID = QPulseWebServices.Core.Utils.Authentication.StartWindowsUserAndPassword(auth_token.UserName, auth_token.Password, auth_token.Database, _ignoreExpired);
                    break;
            }

            // If the authentication raised no exception, but has resulted in an empty session ID, the user could not be authenticated
            if (_authenticationSessionID == string.Empty)
            {
                // This also catches a token type that none of the cases handle, because the
                // session ID then stays empty.
                Global.Throw("User could not be authenticated.", ServiceFaultCode.Authentication_CouldNotAuthenticateUser);
            }

            // Register the standard IdentityProvider for the ConditionTranslator
            // This is necessary for constructing conditions, which require a language code
            lock (identityProviderSync)
            {
                identityProviderSessions++;
                _identityProviderRegistered = true;
                OblaVo.Filters.Conditions.ConditionTranslator.IdentityProvider = IdentityUtils.Instance();
            }
            AuthorisationManager.Instance.Refresh();

        }

        public void Dispose()
        {
            // We end the QPulse authentication session with the business logic tier
            QPulseWebServices.Core.Utils.Authentication.End(_authenticationSessionID);
            // IdentityProvider is static and shared by the calls that run at once, so only the
            // last session that registered it clears it.
            lock (identityProviderSync)
            {
                if (_identityProviderRegistered && --identityProviderSessions == 0)
                    OblaVo.Filters.Conditions.ConditionTranslator.IdentityProvider = null;
            }
        }

        internal void VerifyPermission(SecurableCommandID command, SecurableCommandID[] objectSecurityInfo)
        {
            if (HasInsufficientPermission(command, objectSecurityInfo))
                ThrowInsufficientPermissionException();
        }

        /// <summary>
        /// Throws at the first command that is not permitted. An empty list passes.
        /// </summary>
        internal void VerifyAllPermissions(SecurableCommandID[] permissionsToVerify, SecurableCommandID[] objectSecurityInfo)
        {
            foreach (var command in permissionsToVerify)
            {
                VerifyPermission(command, objectSecurityInfo);
            }
        }

        /// <summary>
        /// Passes if at least one command is permitted. An empty list always throws, since Any
        /// returns false.
        /// </summary>
        internal void VerifyAnyPermission(SecurableCommandID[] permissionsToVerify, SecurableCommandID[] objectSecurityInfo)
        {
            bool hasAnyPermission = permissionsToVerify.Any(command => !HasInsufficientPermission(command, objectSecurityInfo));
            if (!hasAnyPermission)
                ThrowInsufficientPermissionException();
        }

        /// <summary>
        /// A command counts as permitted if it appears in either the NIS permission list or
        /// objectSecurityInfo. It is insufficient only when absent from both. For example, a
        /// command present only in objectSecurityInfo returns false.
        /// </summary>
        internal bool HasInsufficientPermission(SecurableCommandID command, SecurableCommandID[] objectSecurityInfo)
        {
            return !((SecurableCommandID[])SecurityInfoCollection.GetNISPermissions().ToArray(typeof(SecurableCommandID))).Any(item => item == command) 
                && !objectSecurityInfo.Any(item => item == command);
        }

        private void ThrowInsufficientPermissionException()
        {
            Global.Throw("Insufficient permission to perform requested operation", ServiceFaultCode.AuthenticatedUserHasInsufficientPrivilege);
        }
    }
}
