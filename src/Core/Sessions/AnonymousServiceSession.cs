/*
 * Starts an anonymous business-tier session from a database name alone, without a token.
 */
namespace QPulseWebServices.Core.Sessions
{
    internal class AnonymousServiceSession: ServiceSession
    {
        internal AnonymousServiceSession(string databaseName)
        {
            this.InitAnonymous(databaseName);
        }
    }
}
