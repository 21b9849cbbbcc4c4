using System;

namespace QPulseWebServices.Core.Utils
{
    internal enum AuthenticationTokenType
    {
        Anonymous,
        QPulse,
        Windows,
        WindowsUsernameAndPassword
    }

    /// <summary>
    /// The caller's credentials, sent as the text "Type|Database|UserName|Password". The type is
    /// a name or number of AuthenticationTokenType; the password may hold "|".
    /// </summary>
    internal class AuthenticationToken
    {
        internal AuthenticationTokenType TokenType { get; private set; }

        internal string Database { get; private set; }

        internal string UserName { get; private set; }

        internal string Password { get; private set; }

        /// <summary>
        /// A type that is no name of AuthenticationTokenType gives an undefined type, which no
        /// login accepts.
        /// </summary>
        internal static AuthenticationToken FromTextToken(string token)
        {
            string[] parts = token.Split(new[] { '|' }, 4);
            AuthenticationTokenType type;
            return new AuthenticationToken
            {
                TokenType = Enum.TryParse(parts[0], true, out type) ? type : (AuthenticationTokenType)(-1),
                Database = parts.Length > 1 ? parts[1] : null,
                UserName = parts.Length > 2 ? parts[2] : null,
                Password = parts.Length > 3 ? parts[3] : null
            };
        }
    }
}
