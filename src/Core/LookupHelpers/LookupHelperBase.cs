using OblaVo.Filters.Conditions;

namespace QPulseWebServices.Core.LookupHelpers
{
    /// <summary>
    /// A lookup helper resolves the calculated path of one lookup list's values through the
    /// condition's lookup provider.
    /// </summary>
    public abstract class LookupHelperBase : ILookupValueHelper
    {
        protected LookupHelperBase(ILookupValues lookupProvider)
        {
            LookupProvider = lookupProvider;
        }

        protected ILookupValues LookupProvider { get; }

        public abstract string GetCalculatedFieldName();

        public abstract string GetCalculatedPath(SimpleCondition condition);

        public abstract string GetFieldName();

        public abstract string GetReferenceListFieldName();
    }
}
