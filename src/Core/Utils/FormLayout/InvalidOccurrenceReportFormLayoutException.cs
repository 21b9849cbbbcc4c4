using System;

namespace QPulseWebServices.Core.Utils.FormLayout
{
    /// <summary>
    /// The layout XML is not a DataLayoutControl layout of the supported version.
    /// </summary>
    public class InvalidOccurrenceReportFormLayoutException : Exception
    {
        public InvalidOccurrenceReportFormLayoutException()
            : base("The occurrence report form layout is not valid.")
        {
        }
    }
}
