namespace QPulseWebServices.Core.Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ErrorStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;
        internal ErrorStrings()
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
                    var temp = new global::System.Resources.ResourceManager("QPulseWebServices.Core.Resources.ErrorStrings", typeof(ErrorStrings).Assembly);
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

        internal static string AssetCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("AssetCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string AuditCalendarCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("AuditCalendarCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string AuditStatusCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("AuditStatusCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string CountryCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("CountryCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string CustomerCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("CustomerCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string DepartmentCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("DepartmentCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string DocumentTypeCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("DocumentTypeCannotBeResolvedError", resourceCulture);
            }
        }
        internal static string FormIDNotFoundError
        {
            get
            {
                return ResourceManager.GetString("FormIDNotFoundError", resourceCulture);
            }
        }

        internal static string IncidentPriorityCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("IncidentPriorityCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string IncidentStatusCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("IncidentStatusCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string InvalidFormLayoutXml
        {
            get
            {
                return ResourceManager.GetString("InvalidFormLayoutXml", resourceCulture);
            }
        }

        internal static string InvalidURL
        {
            get
            {
                return ResourceManager.GetString("InvalidURL", resourceCulture);
            }
        }

        internal static string LocationCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("LocationCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string ManagedLinkedAttachmentsUnsupported
        {
            get
            {
                return ResourceManager.GetString("ManagedLinkedAttachmentsUnsupported", resourceCulture);
            }
        }

        internal static string NonConformanceSeverityCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("NonConformanceSeverityCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string NonConformanceSourceCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("NonConformanceSourceCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string NonConformanceStatusCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("NonConformanceStatusCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string PersonCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("PersonCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string ReferenceListItemIDCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("ReferenceListItemIDCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string ReferenceListItemNameCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("ReferenceListItemNameCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string ReferenceListNotFoundError
        {
            get
            {
                return ResourceManager.GetString("ReferenceListNotFoundError", resourceCulture);
            }
        }

        internal static string ReportTypeHasNoAssociatedForm
        {
            get
            {
                return ResourceManager.GetString("ReportTypeHasNoAssociatedForm", resourceCulture);
            }
        }

        internal static string ReportTypeNameCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("ReportTypeNameCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string SOccurrenceLocationNotFound
        {
            get
            {
                return ResourceManager.GetString("SOccurrenceLocationNotFound", resourceCulture);
            }
        }

        internal static string SRefer
        {
            get
            {
                return ResourceManager.GetString("SRefer", resourceCulture);
            }
        }

        internal static string SupplierCannotBeResolvedError
        {
            get
            {
                return ResourceManager.GetString("SupplierCannotBeResolvedError", resourceCulture);
            }
        }

        internal static string UnknownErrorGetFormData
        {
            get
            {
                return ResourceManager.GetString("UnknownErrorGetFormData", resourceCulture);
            }
        }
    }
}
