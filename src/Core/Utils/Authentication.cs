/*
 * Wraps the SecurityClient singleton's session calls, one method per kind of login; each Start
 * returns the session ID that End later takes.
 */
using OblaVo.Bacchus.ServiceClient;

namespace QPulseWebServices.Core.Utils
{
    /// <summary>
    /// Starts and ends business-tier sessions. A refused login gives string.Empty.
    /// </summary>
    internal static class Authentication
    {
        internal static string Start(string database)
        {
            return SecurityClient.GetInstance().StartSession(database);
        }

        internal static string Start(string userName, string password, string database, bool ignoreExpired)
        {
            return SecurityClient.GetInstance().StartSession(userName, password, database, ignoreExpired);
        }

        /// <summary>
        /// Picked over Start(database) by argument count: two strings select the Windows login.
        /// </summary>
        internal static string Start(string windowsUserName, string database)
        {
            return SecurityClient.GetInstance().StartWindowsSession(windowsUserName, database);
        }

        /// <summary>
        /// Named apart from Start because a Start overload with these parameter types would clash
        /// with the QPulse login above.
        /// </summary>
        internal static string StartWindowsUserAndPassword(string windowsUserName, string password, string database, bool ignoreExpired)
        {
            return SecurityClient.GetInstance().StartWindowsSession(windowsUserName, password, database, ignoreExpired);
        }

        internal static void End(string sessionID)
        {
            SecurityClient.GetInstance().EndSession(sessionID);
        }
    }
}
