namespace QPulseWebServices.Services
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class WebServicesResource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;
        internal WebServicesResource()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    var temp = new global::System.Resources.ResourceManager("QPulseWebServices.Services.WebServicesResource", typeof(WebServicesResource).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }

            set
            {
                resourceCulture = value;
            }
        }
        internal static string SOccurrenceAlreadyAccepted
        {
            get
            {
                return ResourceManager.GetString("SOccurrenceAlreadyAccepted", resourceCulture);
            }
        }

        internal static string SOccurrenceAlreadyRejected
        {
            get
            {
                return ResourceManager.GetString("SOccurrenceAlreadyRejected", resourceCulture);
            }
        }

        internal static string SOccurrenceNotFound
        {
            get
            {
                return ResourceManager.GetString("SOccurrenceNotFound", resourceCulture);
            }
        }

        internal static string SPrimaryEmailDoesNotExist
        {
            get
            {
                return ResourceManager.GetString("SPrimaryEmailDoesNotExist", resourceCulture);
            }
        }

        internal static string SReferenceListNotFoundError
        {
            get
            {
                return ResourceManager.GetString("SReferenceListNotFoundError", resourceCulture);
            }
        }

        internal static string SReportTypeImageNotFound
        {
            get
            {
                return ResourceManager.GetString("SReportTypeImageNotFound", resourceCulture);
            }
        }

        internal static string SReportTypeNotFound
        {
            get
            {
                return ResourceManager.GetString("SReportTypeNotFound", resourceCulture);
            }
        }

        internal static string SUserDoesNotExist
        {
            get
            {
                return ResourceManager.GetString("SUserDoesNotExist", resourceCulture);
            }
        }
    }
}
