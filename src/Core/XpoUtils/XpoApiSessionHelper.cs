namespace QPulseWebServices.Core.XpoUtils
{
    using System.Reflection;

    using OblaVo.Bacchus.BusinessObjects.XPO.Common.Entities;
    using OblaVo.Bacchus.BusinessObjects.XPO.Documents;
    using OblaVo.Bacchus.Xpo.Common;

    using DevExpress.Xpo.Metadata;

    /// <summary>
    /// Builds XPO sessions whose metadata holds the entity types from the assemblies of Person and
    /// Document.
    /// </summary>
    public static class XpoApiSessionHelper
    {
        /// <summary>
        /// Creates a Xpo client session that is appropriatly populated with database authentacators.
        /// </summary>
        public static XpoClientSession CreateSession()
        {
            var reflectionDictionary = new ReflectionDictionary();

            // Register all the types that might be used in the queries.
            reflectionDictionary.CollectClassInfos(typeof(Person).Assembly);

            // Document and Person may live in the same assembly; collecting that assembly twice is
            // then repeated work.
            reflectionDictionary.CollectClassInfos(typeof(Document).Assembly);

            return XpoClientSession.CreateSession(reflectionDictionary);
        }
    }
}
