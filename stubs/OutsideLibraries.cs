// Stand-ins for two outside libraries: the CSLA data portal's exception (under both of its
// namespace spellings) and the Microsoft Exception Management Application Block's publisher.
using System;

namespace Csla
{
    public class DataPortalException : Exception
    {
        public DataPortalException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

namespace CSLA
{
    public class DataPortalException : Exception
    {
        public DataPortalException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

namespace Microsoft.ApplicationBlocks.ExceptionManagement
{
    public static class ExceptionManager
    {
        /// <summary>
        /// Publishes the exception to standard error.
        /// </summary>
        public static void Publish(Exception exception)
        {
            Console.Error.WriteLine("{0:u} {1}", DateTime.UtcNow, exception);
        }
    }
}
