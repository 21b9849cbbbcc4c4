// Stand-in for DevExpress.Xpo: an in-memory session, collection, sorting and metadata
// dictionary. Objects are filtered with DevExpress.Data.Filtering.CriteriaEvaluator.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Data.Filtering;

namespace DevExpress.Xpo
{
    /// <summary>
    /// Base of the persistent classes that a ReflectionDictionary collects.
    /// </summary>
    public abstract class XPBaseObject
    {
    }

    /// <summary>
    /// A session serves the persistent objects of one type.
    /// </summary>
    public abstract class Session
    {
        protected internal abstract IEnumerable<object> GetObjects(Type type);
    }

    public enum SortingDirection { Ascending, Descending }

    public class SortProperty
    {
        public SortProperty(string propertyName, SortingDirection direction)
        {
            PropertyName = propertyName;
            Direction = direction;
        }

        public string PropertyName { get; }

        public SortingDirection Direction { get; }
    }

    public class SortingCollection : List<SortProperty>
    {
    }

    /// <summary>
    /// Holds the session's objects of type T that fit the criteria, sorted by the sort
    /// properties. Nothing is read before Load or the first enumeration.
    /// </summary>
    public class XPCollection<T> : IEnumerable<T>
    {
        private readonly Session mSession;
        private readonly CriteriaOperator mCriteria;
        private readonly SortProperty[] mSorting;
        private List<T> mObjects;

        public XPCollection(Session session, CriteriaOperator criteria, params SortProperty[] sorting)
        {
            mSession = session;
            mCriteria = criteria;
            mSorting = sorting ?? new SortProperty[0];
        }

        /// <summary>
        /// The objects are in memory already, so there is nothing to fetch ahead.
        /// </summary>
        public void PreFetch(params string[] propertyPaths)
        {
        }

        public void Load()
        {
            IEnumerable<T> objects = mSession.GetObjects(typeof(T)).OfType<T>().Where(o => CriteriaEvaluator.Fit(o, mCriteria));
            IOrderedEnumerable<T> sorted = null;
            foreach (var sort in mSorting)
            {
                Func<T, object> key = o => CriteriaEvaluator.GetValue(o, sort.PropertyName);
                bool descending = sort.Direction == SortingDirection.Descending;
                sorted = sorted == null
                    ? (descending ? objects.OrderByDescending(key) : objects.OrderBy(key))
                    : (descending ? sorted.ThenByDescending(key) : sorted.ThenBy(key));
            }
            mObjects = (sorted ?? objects).ToList();
        }

        public IEnumerator<T> GetEnumerator()
        {
            if (mObjects == null)
                Load();
            return mObjects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace DevExpress.Xpo.Metadata
{
    /// <summary>
    /// The persistent classes known to a session.
    /// </summary>
    public class ReflectionDictionary
    {
        public List<Type> Classes { get; } = new List<Type>();

        public void CollectClassInfos(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => !t.IsAbstract && typeof(XPBaseObject).IsAssignableFrom(t)))
            {
                if (!Classes.Contains(type))
                    Classes.Add(type);
            }
        }
    }
}
