using System.Collections.Generic;
using QPulseWebServices.Contracts.Fault;

namespace QPulseWebServices.Core.Utils
{
    internal static class ParameterValidation
    {
        /// <summary>
        /// Throws a ServiceFault naming the first parameter whose value is null or an empty string.
        /// The two lists are in step: names[i] is the name of values[i].
        /// </summary>
        internal static void ValidateParams(List<object> values, List<string> names)
        {
            for (int i = 0; i < values.Count; i++)
            {
                if (values[i] == null || values[i] as string == string.Empty)
                {
                    Global.Throw(string.Format("Parameter '{0}' is missing.", names[i]), ServiceFaultCode.Parameter_Missing);
                }
            }
        }
    }
}
