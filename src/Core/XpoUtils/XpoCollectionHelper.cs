/*
 * Runs filtered, sorted XPO queries for one business-object type and caches per-object permissions
 * for the loaded results. A derived class supplies prefetch paths, the securable type and a
 * criteria context, and may also supply a criteria translator and lookup helpers. Search stores
 * its inputs in the public properties, and CollectionCriteria combines them into one GroupOperator
 * while the translator is hooked. The collection is then loaded eagerly. When an authorisation
 * manager was given, each object's permissions are fetched from the security client and added to
 * its cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using OblaVo.Bacchus.Xpo.Common;
using OblaVo.Filters.Conditions;
using OblaVo.Bacchus.Xpo.Common.Security;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using OblaVo.Bacchus.ServiceClient;
using OblaVo.Bacchus.Security.Common;
using OblaVo.Bacchus.BusinessObjects.Common;

namespace QPulseWebServices.Core.XpoUtils
{
    /// <summary>
    /// T is constrained to BaseObject so that each result has the ID used as the security-cache
    /// key.
    /// </summary>
    public abstract class XpoCollectionHelper<T> : IDisposable where T : BaseObject
    {
        #region Constructor

        /// <summary>
        /// GetCriteiraTranslator is virtual and is called from here, so a derived override runs
        /// before the derived constructor body and must not rely on fields that body sets.
        /// </summary>
        protected XpoCollectionHelper(XpoClientSession session, IXpoAuthorisationManager authorisationManager)
        {
            mSession = session;
            mAuthorisationManager = authorisationManager;
            InitaliseController();
        }

        #endregion Constructor

        #region Variables

        /// <summary>
        /// Created once, in the constructor, and hooked only while CollectionCriteria is being
        /// built. It is null when the derived class supplies none, and hooking is then skipped.
        /// </summary>
        private CriteriaPathTranslatorBase mCriteriaTranslator;
        private readonly XpoClientSession mSession;
        private readonly IXpoAuthorisationManager mAuthorisationManager;
        private Condition mSearchCondition;
        #endregion Variables

        #region Controller

        private void InitaliseController()
        {
            InitConditionTranslator();
        }

        /// <summary>
        /// Each shorter Search overload fills its missing arguments with null and ends in the
        /// three-argument virtual overload.
        /// </summary>
        public IEnumerable<T> Search(CriteriaOperator criteria)
        {
            return Search(criteria, null, null);
        }

        public IEnumerable<T> Search(CriteriaOperator criteria, SortingCollection sortInfo)
        {
            return Search(criteria, null, sortInfo);
        }

        public IEnumerable<T> Search(Condition condition)
        {
            return Search(null, condition);
        }

        public IEnumerable<T> Search(Condition condition, SortingCollection sortInfo)
        {
            return Search(null, condition, sortInfo);
        }

        public IEnumerable<T> Search(CriteriaOperator xpoCriteria, Condition condition)
        {
            return Search(xpoCriteria, condition, null);
        }

        /// <summary>
        /// The inputs stay in the properties after the call, and CollectionCriteria reads them back
        /// from there. For that reason, two searches on one instance must not overlap.
        /// </summary>
        public virtual IEnumerable<T> Search(CriteriaOperator xpoCriteria, Condition condition, SortingCollection sortInfo)
        {
            XpoSearchCriteria = xpoCriteria;
            SearchCondition = condition;
            XpoSortInfo = sortInfo;

            // Reading CollectionCriteria here performs the condition translation. A null sort
            // collection passes a null sort array.
            var results = new XPCollection<T>(mSession, CollectionCriteria, XpoSortInfo != null ? XpoSortInfo.ToArray() : null);

            // GetPrefetchPaths must return an array, not null, because Any is called on it; an
            // empty array skips prefetching.
            var prefetchPaths = GetPrefetchPaths();
            if (prefetchPaths.Any())
                results.PreFetch(prefetchPaths);

            // Load runs the query now, so the security loop below works on fetched objects and
            // query errors surface inside Search. With no authorisation manager, neither
            // permissions nor the cache are touched.
            results.Load();

            if (mAuthorisationManager != null)
            {
                GetSecurableCommands(results, GetSecurableObjectType());
            }

            return results;
        }

        /// <summary>
        /// Makes one security-client call per result, so 200 objects means 200 calls. A failure for
        /// one object is published and the loop continues. The finally block then caches an empty
        /// permission array for that ID, so the object is cached with no commands instead of being
        /// left out.
        /// </summary>
        protected void GetSecurableCommands(XPCollection<T> results, SecurableObjectType securableType)
        {
            // With None, the loop and every cache write are skipped.
            if (securableType == SecurableObjectType.None)
                return;

            foreach (var obj in results)
            {
                SecurableCommandID[] securableCommands = null;
                try
                {
                    securableCommands = SecurityClient.GetInstance().GetInstanceSpecificPermissions(IdentityUtils.GetCurrentUserSessionID(), securableType, IdentityUtils.GetCurrentUserID(), obj.ID, IdentityUtils.GetCurrentUserConnectionID());
                }
                catch (Exception ex)
                {
                    ExceptionManager.Publish(ex);
                }
                finally
                {
                    mAuthorisationManager.SecurityCache.AddSecurity(obj.ID, securableCommands ?? new SecurableCommandID[0]);
                }
            }
        }

        #endregion Controller

        #region Properties

        /// <summary>
        /// Set by the Services. The sort order applied to the collection.
        /// </summary>
        public SortingCollection XpoSortInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Set by the Services. This is a <see cref="CriteriaOperator"/> that can be 
        /// subsequentally extended to enable layers of criteria to be incrementally
        /// applied.
        /// </summary>
        public CriteriaOperator XpoSearchCriteria
        {
            get;
            set;
        }

        /// <summary>
        /// Set by the Services. This condition will be applied to the filtering for the
        /// collection.
        /// </summary>
        public Condition SearchCondition
        {
            get => mSearchCondition;
            // Assigning a condition stores the result of
            // ConditionTranslator.ConvertInvalidConditions, so the getter may return a different
            // object from the one set. Null is stored without conversion.
            set => mSearchCondition = value != null ? ConditionTranslator.ConvertInvalidConditions(value) : null;
        }

        /// <summary>
        /// The criteria to be used for this lookup
        /// </summary>
        protected virtual GroupOperator CollectionCriteria
        {
            // Rebuilt on every read from XpoSearchCriteria and SearchCondition. With neither set,
            // the group has no operands.
            get
            {
                var criteria = new GroupOperator();
                try
                {
                    // The translator is hooked before any conversion, so ToCriteria runs with it
                    // attached. The finally block unhooks it even when conversion throws.
                    SubscribeConditionTranslator();

                    if (XpoSearchCriteria != null)
                        criteria.Operands.Add(XpoSearchCriteria);

                    if (SearchCondition != null)
                    {
                        var condition = SearchCondition;
                        // A condition without a BusinessObjectDataProvider gets a new one, filled
                        // with the helpers from RegisterLookupHelpers. One that already has such a
                        // provider keeps its helpers. Either way, the stored SearchCondition
                        // itself is changed.
                        if (!(condition.LookupValues is OblaVo.Bacchus.Common.Customisation.BusinessObjectDataProvider))
                        {
                            condition.LookupValues = new OblaVo.Bacchus.Common.Customisation.BusinessObjectDataProvider();
                            foreach (var lookupHlper in RegisterLookupHelpers(condition.LookupValues))
                                condition.LookupValues.RegisterHelper(lookupHlper);
                        }

                        // CriteriaContext comes from the derived class. A null result from
                        // ToCriteria adds nothing to the group.
                        var conditionFilter = ConditionTranslator.ToCriteria(condition, CriteriaContext());
                        if (conditionFilter != null)
                            criteria.Operands.Add(conditionFilter);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    UnsubscribeConditionTranslator();
                }

                return criteria;
            }
        }

        #endregion Properties

        #region Construction

        private void InitConditionTranslator()
        {
            if (mCriteriaTranslator != null)
                return;

            mCriteriaTranslator = GetCriteiraTranslator();
        }

        private void SubscribeConditionTranslator()
        {
            mCriteriaTranslator?.HookTranslator();
        }

        private void UnsubscribeConditionTranslator()
        {
            mCriteriaTranslator?.UnhookTranslator();
        }

        /// <summary>
        /// Unhooks before disposing and then clears the field, so a second Dispose finds null and
        /// returns at once.
        /// </summary>
        private void DisposeConditionTranslator()
        {
            if (mCriteriaTranslator == null)
                return;

            mCriteriaTranslator.UnhookTranslator();
            mCriteriaTranslator.Dispose();
            mCriteriaTranslator = null;
        }

        #endregion Construction

        #region Overrides

        public void Dispose()
        {
            DisposeConditionTranslator();
        }

        /// <summary>
        /// The default returns null, so no translator is hooked during criteria building.
        /// </summary>
        protected virtual CriteriaPathTranslatorBase GetCriteiraTranslator()
        {
            return null;
        }

        protected abstract string[] GetPrefetchPaths();

        /// <summary>
        /// The default returns an empty list, so a newly attached provider gets no helpers.
        /// </summary>
        protected virtual IList<ILookupValueHelper> RegisterLookupHelpers(ILookupValues lookupValues)
        {
            return new List<ILookupValueHelper>();
        }

        protected abstract SecurableObjectType GetSecurableObjectType();

        protected abstract string CriteriaContext();

        #endregion Overrides

        /// <summary>
        /// Get/Set the security Auth. manager for this call context
        /// </summary>
        public IXpoAuthorisationManager XpoAuthorisationManager => mAuthorisationManager;
    }
}
