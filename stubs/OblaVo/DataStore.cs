// Stand-in for the maker's business tier and its database: one in-memory store, loaded from the
// XML data file that the web service's configuration names (or filled in code), served to the
// business objects and to XPO sessions. Also the XPO entities that the document search reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

namespace OblaVo.Bacchus.Xpo.Common
{
    public abstract class BaseObject : XPBaseObject
    {
        public int ID { get; set; }
    }

    public static class DataStore
    {
        private static readonly object Sync = new object();
        private static List<BaseObject> sObjects = new List<BaseObject>();

        /// <summary>
        /// Serves the database function GetCurrentApprovalCycleID to criteria.
        /// </summary>
        static DataStore()
        {
            CriteriaEvaluator.CustomFunctions["GetCurrentApprovalCycleID"] = args => GetCurrentApprovalCycleID(Convert.ToInt32(args[0]));
        }

        /// <summary>
        /// The ID of the revision's current approval cycle, its highest-ID one, or null when it
        /// has none.
        /// </summary>
        public static int? GetCurrentApprovalCycleID(int revisionId)
        {
            return All<OblaVo.Bacchus.BusinessObjects.XPO.Documents.Revision>().Where(r => r.ID == revisionId).SelectMany(r => r.ApprovalCycles).Select(c => (int?)c.ID).Max();
        }

        public static bool IsConnected { get; private set; }

        public static string DatabaseName { get; private set; }

        /// <summary>
        /// Loads the data file. Its root's Database attribute names the database; each element
        /// below it is one object of the class of that name, each attribute one property. A
        /// property of an entity type holds the ID of an object listed before it, and an array
        /// property a comma-separated list.
        /// </summary>
        public static void Connect(string dataFile)
        {
            var root = XDocument.Load(dataFile).Root;
            lock (Sync)
            {
                Clear((string)root.Attribute("Database"));
                foreach (var element in root.Elements())
                {
                    var type = typeof(DataStore).Assembly.GetTypes().Single(t => t.Name == element.Name.LocalName && typeof(BaseObject).IsAssignableFrom(t));
                    var entity = (BaseObject)Activator.CreateInstance(type);
                    foreach (var attribute in element.Attributes())
                    {
                        var property = type.GetProperty(attribute.Name.LocalName);
                        property.SetValue(entity, Parse(property.PropertyType, attribute.Value));
                    }
                    Add(entity);
                }
            }
        }

        /// <summary>
        /// Empties the store and connects it to the named database.
        /// </summary>
        public static void Clear(string databaseName)
        {
            lock (Sync)
            {
                sObjects = new List<BaseObject>();
                DatabaseName = databaseName;
                IsConnected = true;
            }
        }

        /// <summary>
        /// Stores the object; one without an ID gets the next free ID of its class.
        /// </summary>
        public static void Add(BaseObject entity)
        {
            lock (Sync)
            {
                if (entity.ID == 0)
                    entity.ID = sObjects.Where(o => o.GetType() == entity.GetType()).Select(o => o.ID).DefaultIfEmpty().Max() + 1;
                sObjects.Add(entity);
            }
        }

        public static List<T> All<T>()
        {
            return All(typeof(T)).Cast<T>().ToList();
        }

        public static List<object> All(Type type)
        {
            lock (Sync)
            {
                return sObjects.Where(type.IsInstanceOfType).Cast<object>().ToList();
            }
        }

        private static object Parse(Type type, string text)
        {
            if (type.IsArray)
            {
                var items = text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++)
                    array.SetValue(Parse(type.GetElementType(), items[i].Trim()), i);
                return array;
            }
            if (typeof(BaseObject).IsAssignableFrom(type))
                return All(type).Cast<BaseObject>().Single(o => o.ID == int.Parse(text));
            if (type.IsEnum)
                return Enum.Parse(type, text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// An XPO session over the store, serving the classes of its dictionary.
    /// </summary>
    public class XpoClientSession : Session, IDisposable
    {
        private bool mDisposed;

        private XpoClientSession(ReflectionDictionary dictionary)
        {
            Dictionary = dictionary;
        }

        public ReflectionDictionary Dictionary { get; }

        public static XpoClientSession CreateSession(ReflectionDictionary dictionary)
        {
            return new XpoClientSession(dictionary);
        }

        public T GetObjectByKey<T>(int id) where T : BaseObject
        {
            return GetObjects(typeof(T)).Cast<T>().FirstOrDefault(o => o.ID == id);
        }

        protected internal override IEnumerable<object> GetObjects(Type type)
        {
            if (mDisposed)
                throw new ObjectDisposedException(nameof(XpoClientSession));
            if (!Dictionary.Classes.Contains(type))
                throw new InvalidOperationException(type.Name + " is not in the session's dictionary.");
            return DataStore.All(type);
        }

        public void Dispose()
        {
            mDisposed = true;
        }
    }
}

namespace OblaVo.Bacchus.BusinessObjects.XPO.Common.Entities
{
    public class Person : OblaVo.Bacchus.Xpo.Common.BaseObject
    {
        public string FullName { get; set; }
    }
}

namespace OblaVo.Bacchus.BusinessObjects.XPO.Documents
{
    using OblaVo.Bacchus.Xpo.Common;

    /// <summary>
    /// An entry of a hierarchical lookup list; the list is named by the class.
    /// </summary>
    public abstract class LookupListEntity : BaseObject
    {
        public string Name { get; set; }

        public string CalculatedPath { get; set; }
    }

    public class Department : LookupListEntity { }

    public class Customer : LookupListEntity { }

    public class Supplier : LookupListEntity { }

    public class DocumentType : LookupListEntity { }

    public class DocumentUserDefinedField1 : LookupListEntity { }

    public class DocumentUserDefinedField2 : LookupListEntity { }

    public class DocumentUserDefinedField3 : LookupListEntity { }

    public class DocumentUserDefinedField4 : LookupListEntity { }

    public class Document : BaseObject
    {
        public string Number { get; set; }

        public DocumentType DocumentType { get; set; }

        public Department Department { get; set; }

        public Customer Customer { get; set; }

        public Supplier Supplier { get; set; }

        public DocumentUserDefinedField1 UserDefinedField1 { get; set; }

        public DocumentUserDefinedField2 UserDefinedField2 { get; set; }

        public DocumentUserDefinedField3 UserDefinedField3 { get; set; }

        public DocumentUserDefinedField4 UserDefinedField4 { get; set; }

        public DocumentNote[] Notes { get; set; } = new DocumentNote[0];
    }

    public class DocumentNote : BaseObject
    {
        public string NoteText { get; set; }
    }

    public class ApprovalCycle : BaseObject { }

    /// <summary>
    /// A file attached to a revision; the full-text search reads its text.
    /// </summary>
    public class RevisionAttachmentItem : BaseObject
    {
        public string FileData { get; set; }
    }

    public class Revision : BaseObject
    {
        public string Title { get; set; }

        public int StatusID { get; set; }

        public Document Document { get; set; }

        public ApprovalCycle[] ApprovalCycles { get; set; } = new ApprovalCycle[0];

        public RevisionAttachmentItem[] AttachmentItems { get; set; } = new RevisionAttachmentItem[0];
    }
}
