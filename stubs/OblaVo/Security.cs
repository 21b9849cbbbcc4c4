// Stand-in for the maker's security service and its client libraries: the login calls, the
// current user's session, the user's permissions and the per-object permissions, read from the
// in-memory store.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using OblaVo.Bacchus.Security.Common;
using OblaVo.Bacchus.Xpo.Common;

namespace OblaVo.CommonInterfaces
{
    /// <summary>
    /// Tells the condition translator who the current user is.
    /// </summary>
    public interface IIdentityProvider
    {
    }
}

namespace OblaVo.Bacchus.Security.Common
{
    public enum SecurableCommandID
    {
        Training_CanAddCompletedEvent,
        Document_CanView,
        Document_CanEdit
    }

    public enum SecurableObjectType
    {
        None,
        Document
    }

    public class User : BaseObject
    {
        public string Name { get; set; }

        public string Password { get; set; }

        public string WindowsAccount { get; set; }

        public bool PasswordExpired { get; set; }

        public SecurableCommandID[] Permissions { get; set; } = new SecurableCommandID[0];
    }

    /// <summary>
    /// The commands a user may run on one object.
    /// </summary>
    public class ObjectPermission : BaseObject
    {
        public int UserID { get; set; }

        public SecurableObjectType ObjectType { get; set; }

        public int ObjectID { get; set; }

        public SecurableCommandID[] Commands { get; set; } = new SecurableCommandID[0];
    }

    internal class UserSession
    {
        public string ID { get; } = Guid.NewGuid().ToString("N");

        public User User { get; set; }

        public ArrayList Permissions { get; set; } = new ArrayList();
    }

    /// <summary>
    /// The identity of the session that the current thread started.
    /// </summary>
    public class IdentityUtils : OblaVo.CommonInterfaces.IIdentityProvider
    {
        private static readonly IdentityUtils sInstance = new IdentityUtils();

        [ThreadStatic]
        internal static UserSession Current;

        public static IdentityUtils Instance()
        {
            return sInstance;
        }

        public static string GetCurrentUserSessionID()
        {
            return Current?.ID;
        }

        public static int GetCurrentUserID()
        {
            return Current?.User?.ID ?? 0;
        }

        public static string GetCurrentUserConnectionID()
        {
            return DataStore.DatabaseName;
        }
    }
}

namespace OblaVo.Bacchus.ServiceClient
{
    /// <summary>
    /// The client of the security service. A refused login gives string.Empty.
    /// </summary>
    public class SecurityClient
    {
        private static readonly SecurityClient sInstance = new SecurityClient();
        private static readonly ConcurrentDictionary<string, UserSession> sSessions = new ConcurrentDictionary<string, UserSession>();

        public static SecurityClient GetInstance()
        {
            return sInstance;
        }

        public string StartSession(string database)
        {
            return Open(database, null);
        }

        public string StartSession(string userName, string password, string database, bool ignoreExpired)
        {
            var user = CheckPassword(FindUser(u => u.Name == userName), password, ignoreExpired);
            return user == null ? string.Empty : Open(database, user);
        }

        public string StartWindowsSession(string account, string database)
        {
            var user = FindUser(u => string.Equals(u.WindowsAccount, account, StringComparison.OrdinalIgnoreCase));
            return user == null ? string.Empty : Open(database, user);
        }

        public string StartWindowsSession(string account, string password, string database, bool ignoreExpired)
        {
            var user = CheckPassword(FindUser(u => string.Equals(u.WindowsAccount, account, StringComparison.OrdinalIgnoreCase)), password, ignoreExpired);
            return user == null ? string.Empty : Open(database, user);
        }

        public void EndSession(string sessionID)
        {
            if (sessionID != null && sSessions.TryRemove(sessionID, out var session) && IdentityUtils.Current == session)
                IdentityUtils.Current = null;
        }

        /// <summary>
        /// The commands that the session's user may run on the object.
        /// </summary>
        public SecurableCommandID[] GetInstanceSpecificPermissions(string sessionID, SecurableObjectType objectType, int userID, int objectID, string connectionID)
        {
            if (sessionID == null || !sSessions.ContainsKey(sessionID) || connectionID != DataStore.DatabaseName)
                throw new UnauthorizedAccessException("Unknown session.");
            return DataStore.All<ObjectPermission>()
                .Where(p => p.UserID == userID && p.ObjectType == objectType && p.ObjectID == objectID)
                .SelectMany(p => p.Commands).Distinct().ToArray();
        }

        private static User FindUser(Func<User, bool> match)
        {
            return DataStore.All<User>().FirstOrDefault(match);
        }

        private static User CheckPassword(User user, string password, bool ignoreExpired)
        {
            return user != null && user.Password == password && (!user.PasswordExpired || ignoreExpired) ? user : null;
        }

        /// <summary>
        /// Opens a session on the connected database; a user of null is anonymous.
        /// </summary>
        private static string Open(string database, User user)
        {
            if (!DataStore.IsConnected || database != DataStore.DatabaseName)
                return string.Empty;
            var session = new UserSession { User = user };
            sSessions[session.ID] = session;
            IdentityUtils.Current = session;
            return session.ID;
        }
    }
}

namespace OblaVo.Bacchus.Common.Security
{
    public class AuthorisationManager
    {
        public static AuthorisationManager Instance { get; } = new AuthorisationManager();

        /// <summary>
        /// Reads the current user's permissions from the store into the session.
        /// </summary>
        public void Refresh()
        {
            var session = IdentityUtils.Current;
            if (session != null)
                session.Permissions = new ArrayList(session.User?.Permissions ?? new SecurableCommandID[0]);
        }
    }
}

namespace OblaVo.Bacchus.BusinessObjects.Common
{
    public static class SecurityInfoCollection
    {
        /// <summary>
        /// The current user's permissions as the last refresh read them.
        /// </summary>
        public static ArrayList GetNISPermissions()
        {
            return IdentityUtils.Current?.Permissions ?? new ArrayList();
        }
    }
}

namespace OblaVo.Bacchus.Xpo.Common.Security
{
    public interface IXpoAuthorisationManager
    {
        SecurityCache SecurityCache { get; }
    }

    public class XpoAuthorisationManager : IXpoAuthorisationManager
    {
        public SecurityCache SecurityCache { get; } = new SecurityCache();
    }

    /// <summary>
    /// The commands permitted on each object, by object ID.
    /// </summary>
    public class SecurityCache
    {
        public Dictionary<int, SecurableCommandID[]> Entries { get; } = new Dictionary<int, SecurableCommandID[]>();

        public void AddSecurity(int id, SecurableCommandID[] commands)
        {
            Entries[id] = commands;
        }
    }
}
