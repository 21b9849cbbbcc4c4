/*
 * Tests the two revision search helpers, the view-type mapping, the search translator and the
 * lookup helpers against a data store that the constructor rebuilds before each test. Every search
 * runs on a fresh session from XpoApiSessionHelper.CreateSession. SearchBoth runs the full and
 * summary helpers on separate sessions and requires them to return the same revision IDs in the
 * same order. The expected IDs assume the store numbers each entity type from 1 in the order it
 * was added, so Head Office is department 1, Quality is 2 and Sales is 3. The nested
 * ExposedTranslator and FixedLookupValues let the translator's hooks and the lookup helpers be
 * called directly with fixed inputs.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using OblaVo.Bacchus.BusinessObjects.XPO.Common.Entities;
using OblaVo.Bacchus.BusinessObjects.XPO.Documents;
using OblaVo.Bacchus.Security.Common;
using OblaVo.Bacchus.ServiceClient;
using OblaVo.Bacchus.Xpo.Common;
using OblaVo.Bacchus.Xpo.Common.Security;
using OblaVo.Filters.Conditions;
using OblaVo.QueryBuilder;
using QPulseWebServices.Core.LookupHelpers;
using QPulseWebServices.Core.XpoUtils;
using Xunit;

namespace QPulseWebServices.Tests
{
    /// <summary>
    /// The document search helpers over the stand-in store: revisions 1 and 2 belong to document
    /// DOC-001 (Quality, a procedure), revision 3 to DOC-002 (Sales, a form), which holds the note
    /// "Review due". Revision 1 has approval cycles 1 and 2, revision 3 cycle 3.
    /// </summary>
    public class DocumentSearchTests
    {
        public DocumentSearchTests()
        {
            // xUnit runs the constructor for each test, and the expected IDs below depend on this
            // clear leaving the store empty before the adds.
            DataStore.Clear("QPulse");
            // This user becomes user 1, which matches UserID = 1 in the permission added at the
            // end of the constructor and the login used by the caching test.
            DataStore.Add(new User { Name = "alice", Password = "secret" });
            // Head Office is added first and on its own so that it becomes department 1. Quality's
            // path lies beneath it, which is why a condition on department 1 also finds DOC-001's
            // revisions.
            DataStore.Add(new Department { Name = "Head Office", CalculatedPath = "Head Office" });
            var quality = new Department { Name = "Quality", CalculatedPath = @"Head Office\Quality" };
            var sales = new Department { Name = "Sales", CalculatedPath = "Sales" };
            var procedure = new DocumentType { CalculatedPath = "Procedure" };
            var form = new DocumentType { CalculatedPath = "Form" };
            var customer = new Customer { CalculatedPath = "Acme" };
            var supplier = new Supplier { CalculatedPath = "Parts Ltd" };
            var north = new DocumentUserDefinedField1 { CalculatedPath = @"Region\North" };
            var doc1 = new Document { Number = "DOC-001", Department = quality, DocumentType = procedure, Customer = customer, UserDefinedField1 = north, Notes = new[] { new DocumentNote { NoteText = "Approved" } } };
            var doc2 = new Document { Number = "DOC-002", Department = sales, DocumentType = form, Supplier = supplier, Notes = new[] { new DocumentNote { NoteText = "Review due" } } };
            // The order of this list fixes the IDs the cases rely on: Quality 2, Sales 3,
            // Procedure 1, Form 2, and 1 for the customer, the supplier and the field value.
            // DOC-001 becomes document 1 and DOC-002 document 2.
            foreach (BaseObject entity in new BaseObject[] { quality, sales, procedure, form, customer, supplier, north, doc1, doc2 })
                DataStore.Add(entity);
            // Revision 1 has status 2 and two approval cycles. Its second attachment holds both
            // "exit" and "point".
            DataStore.Add(new Revision { Title = "Fire procedure", StatusID = 2, Document = doc1, ApprovalCycles = new[] { new ApprovalCycle { ID = 1 }, new ApprovalCycle { ID = 2 } }, AttachmentItems = Attachments("cover sheet", "fire exit route and assembly point") });
            // Revision 2 has status 4 and no approval cycle, so the current-cycle search leaves it
            // out. Its only attachment has "exit" but not "point".
            DataStore.Add(new Revision { Title = "Old fire procedure", StatusID = 4, Document = doc1, AttachmentItems = Attachments("fire exit") });
            DataStore.Add(new Revision { Title = "Order form", StatusID = 2, Document = doc2, ApprovalCycles = new[] { new ApprovalCycle { ID = 3 } }, AttachmentItems = Attachments("order form") });
            // Only object 1 is granted a command, so the other object searched ends up cached with
            // an empty command list.
            DataStore.Add(new ObjectPermission { UserID = 1, ObjectType = SecurableObjectType.Document, ObjectID = 1, Commands = new[] { SecurableCommandID.Document_CanView } });
        }

        [Fact]
        public void SummarySearch_FiltersByViewTypeAndSorts()
        {
            var sort = new SortingCollection { new SortProperty("Title", SortingDirection.Descending) };
            using (var helper = new DocumentSummaryXpoCollectionHelper(XpoApiSessionHelper.CreateSession()))
            {
                // View type 3 maps to status 2 (see the mapping theory), which selects revisions 1
                // and 3. Sorting by title descending puts "Order form" before "Fire procedure",
                // giving [3, 1].
                Assert.Equal(new[] { 3, 1 }, Ids(helper.Search(DocumentViewTypeMapper.GetViewTypeOperator((int?)3), sort)));
            }
        }

        /// <summary>
        /// Full-text rows split the value on runs of spaces and need every word in one attachment.
        /// "exit  point" matches only revision 1. "exit form" matches nothing, because revision 1
        /// has "exit" without "form" and revision 3 has "form" without "exit". Department 1 matches
        /// both DOC-001 revisions through the Head Office path.
        /// </summary>
        [Theory]
        [InlineData("Document.Revision.Title", "Old fire procedure", new[] { 2 })]
        [InlineData("Document.Number", "DOC-002", new[] { 3 })]
        [InlineData("Document.Department", 1, new[] { 1, 2 })]
        [InlineData("Document.Department", 3, new[] { 3 })]
        [InlineData("Document.Customer", 1, new[] { 1, 2 })]
        [InlineData("Document.Supplier", 1, new[] { 3 })]
        [InlineData("Document.DocumentType", 2, new[] { 3 })]
        [InlineData("Document.UserDefinedField1", 1, new[] { 1, 2 })]
        [InlineData("Document.Revision.RevisionAttachmentItem.FileData", "exit  point", new[] { 1 })]
        [InlineData("Document.Revision.RevisionAttachmentItem.FileData", "exit form", new int[0])]
        [InlineData("Document.DocumentNote.NoteText", "Review due", new[] { 3 })]
        [InlineData("Document.Revision.ApprovalCycle", 2, new[] { 1 })]
        public void Search_TranslatesConditions(string field, object value, int[] expected)
        {
            // Each row becomes a single Equal condition on the given field path, and that
            // condition is run through both helpers.
            Assert.Equal(expected, SearchBoth(new SimpleCondition(field, Operator.Equal, value)));
        }

        [Fact]
        public void Search_ByCurrentApprovalCycleLeavesOutRevisionsWithoutOne()
        {
            // The value is a Field naming the database function, not a constant, and the
            // translator turns it into a GetCurrentApprovalCycleID call. Revision 2 has no
            // approval cycle, so it drops out and [1, 3] remains.
            Assert.Equal(new[] { 1, 3 }, SearchBoth(new SimpleCondition("Document.Revision.ApprovalCycle.ID", Operator.Equal, new Field("dbo.GetCurrentApprovalCycleID({0})"))));
        }

        [Fact]
        public void Search_CachesEachResultsPermissionsOnlyForAnAuthorisationManager()
        {
            var manager = new XpoAuthorisationManager();
            // The permission lookup needs an open signed-in session. The session is ended before
            // the asserts, which read only what was cached during the search.
            var sessionId = SecurityClient.GetInstance().StartSession("alice", "secret", "QPulse", false);
            using (var helper = new DocumentXpoCollectionHelper(XpoApiSessionHelper.CreateSession(), manager))
            {
                helper.Search(DocumentViewTypeMapper.GetViewTypeOperator(DocumentViewType.Active));
            }
            SecurityClient.GetInstance().EndSession(sessionId);
            // Entry 1 holds the view command granted in the constructor. Entry 3 is present but
            // empty because nothing grants it a command.
            Assert.Equal(new[] { SecurableCommandID.Document_CanView }, manager.SecurityCache.Entries[1]);
            Assert.Empty(manager.SecurityCache.Entries[3]);

            // Without a session the lookup fails; the object is still cached, with no commands.
            var failed = new XpoAuthorisationManager();
            // The summary helper fills the cache in the same way as the full helper.
            new DocumentSummaryXpoCollectionHelper(XpoApiSessionHelper.CreateSession(), failed).Search(DocumentViewTypeMapper.GetViewTypeOperator(DocumentViewType.Active));
            Assert.Empty(failed.SecurityCache.Entries[1]);
        }

        [Fact]
        public void CreateSession_ServesTheEntityTypes()
        {
            using (var session = XpoApiSessionHelper.CreateSession())
            {
                // The session's dictionary also knows types that these searches never touch, such
                // as Person.
                Assert.Contains(typeof(Person), session.Dictionary.Classes);
                Assert.Contains(typeof(Revision), session.Dictionary.Classes);
                // Key 2 is Quality because Quality was the second department added.
                Assert.Equal("Quality", session.GetObjectByKey<Department>(2).Name);
            }
        }

        [Theory]
        [InlineData(1, 1)]
        [InlineData(2, 5)]
        [InlineData(3, 2)]
        [InlineData(4, 3)]
        [InlineData(5, 4)]
        [InlineData(9, null)]
        [InlineData(null, null)]
        public void GetViewTypeOperator_MapsViewTypesToStatusIds(int? viewType, int? statusId)
        {
            // The cast expects a BinaryOperator or null, and the null-conditional chain turns a
            // null operator into a null status, as the rows for 9 and null expect. The status IDs
            // do not follow view-type order: 2 gives 5 and 3 gives 2.
            var criteria = (BinaryOperator)DocumentViewTypeMapper.GetViewTypeOperator(viewType);
            Assert.Equal(statusId, (int?)((OperandValue)criteria?.RightOperand)?.Value);
        }

        [Fact]
        public void DocumentSearchTranslator_TranslatesPathsAndCustomisesCriteria()
        {
            var translator = new ExposedTranslator();
            // The approval-cycle path maps to the key column ID, which is why the theory's cycle
            // value 2 matches the cycle whose ID is 2. Paths with no mapping come back unchanged.
            Assert.Equal("ID", translator.Translate("Revision.ApprovalCycle"));
            Assert.Equal("Title", translator.Translate("Revision.Title"));
            Assert.Equal("Unmapped.Path", translator.Translate("Unmapped.Path"));

            // The value is trimmed and split into words joined by " AND ", so " abc def " becomes
            // "abc AND def". ReplaceWholeExpression set to true means the FullTextContains call
            // takes the place of the whole condition.
            var fullText = translator.Customise(new SimpleCondition("Document.Revision.RevisionAttachmentItem.FileData", Operator.Equal, " abc def "));
            Assert.True(fullText.ReplaceWholeExpression);
            Assert.Equal(new object[] { "FullTextContains", "FileData", "abc AND def" }, Operands((FunctionOperator)fullText.Criteria));
            // A run of several spaces between words counts as one separator.
            var spaced = translator.Customise(new SimpleCondition("Document.Revision.RevisionAttachmentItem.FileData", Operator.Equal, "abc   def"));
            Assert.Equal(new object[] { "FullTextContains", "FileData", "abc AND def" }, Operands((FunctionOperator)spaced.Criteria));
            // A condition with two values gets no custom criteria.
            Assert.Null(translator.Customise(new SimpleCondition("Document.Revision.RevisionAttachmentItem.FileData", Operator.Equal, "abc", "def")).Criteria);

            // "^.ID" is the XPO criteria form for the ID of the enclosing parent object, and the
            // call is not marked to replace the whole expression.
            var cycle = translator.Customise(new SimpleCondition("Document.Revision.ApprovalCycle.ID", Operator.Equal, new Field("dbo.GetCurrentApprovalCycleID({0})")));
            Assert.False(cycle.ReplaceWholeExpression);
            Assert.Equal(new object[] { "GetCurrentApprovalCycleID", "^.ID" }, Operands((FunctionOperator)cycle.Criteria));
            // Only a Field whose text names the function is customised; a bare placeholder Field
            // and a plain number both get no criteria.
            Assert.Null(translator.Customise(new SimpleCondition("Document.Revision.ApprovalCycle.ID", Operator.Equal, new Field("{0}"))).Criteria);
            Assert.Null(translator.Customise(new SimpleCondition("Document.Revision.ApprovalCycle.ID", Operator.Equal, 5)).Criteria);
        }

        [Fact]
        public void LookupHelpers_UseTheProviderAndOnlyDepartmentFallsBackToTheDatabase()
        {
            // A provider that always answers null pushes each helper onto its own fallback.
            var empty = new FixedLookupValues(null);
            // The department helper falls back to the store and finds department 2's path. An
            // unknown ID such as 99 gives null instead of throwing.
            Assert.Equal(@"Head Office\Quality", new DepartmentLookupHelper(empty).GetCalculatedPath(new SimpleCondition("Document.Department", Operator.Equal, 2)));
            Assert.Null(new DepartmentLookupHelper(empty).GetCalculatedPath(new SimpleCondition("Document.Department", Operator.Equal, 99)));
            // A path that the provider returns is used in place of the store's.
            Assert.Equal("Provided", new DepartmentLookupHelper(new FixedLookupValues("Provided")).GetCalculatedPath(new SimpleCondition("Document.Department", Operator.Equal, 2)));
            // The supplier helper has no fallback, so supplier 1 gives null even though it exists.
            Assert.Null(new SupplierLookupHelper(empty).GetCalculatedPath(new SimpleCondition("Document.Supplier", Operator.Equal, 1)));
        }

        private static int[] Ids(IEnumerable<Revision> revisions)
        {
            return revisions.Select(r => r.ID).ToArray();
        }

        /// <summary>
        /// The IDs that both helpers find, once they agree.
        /// </summary>
        private static int[] SearchBoth(SimpleCondition condition)
        {
            using (var full = new DocumentXpoCollectionHelper(XpoApiSessionHelper.CreateSession()))
            using (var summary = new DocumentSummaryXpoCollectionHelper(XpoApiSessionHelper.CreateSession()))
            {
                // Assert.Equal on arrays compares order as well as content, so the summary helper
                // must return the full helper's IDs in the same sequence.
                var ids = Ids(full.Search(condition));
                Assert.Equal(ids, Ids(summary.Search(condition)));
                return ids;
            }
        }

        private static RevisionAttachmentItem[] Attachments(params string[] texts)
        {
            // Each text becomes one attachment item's FileData, which is the field the full-text
            // condition searches.
            return texts.Select(text => new RevisionAttachmentItem { FileData = text }).ToArray();
        }

        private static object[] Operands(FunctionOperator function)
        {
            // Value operands give their value, and every other operand is cast to OperandProperty
            // to give its property name. Any other operand type throws InvalidCastException and
            // fails the test.
            return function.Operands.Select(o => o is OperandValue ? ((OperandValue)o).Value : ((OperandProperty)o).PropertyName).ToArray();
        }

        /// <summary>
        /// Builds the event args by hand, passes them to the translator's TranslatePath and
        /// CustomiseCriteria hooks, and returns what the hooks changed in place.
        /// </summary>
        internal class ExposedTranslator : DocumentSearchTranslator
        {
            public string Translate(string path)
            {
                var e = new TranslateTargetPathEventArgs { TargetPath = path };
                TranslatePath(e);
                return e.TargetPath;
            }

            public CustomCriteriaEventArgs Customise(SimpleCondition condition)
            {
                var e = new CustomCriteriaEventArgs { SourceCondition = condition };
                CustomiseCriteria(e);
                return e;
            }
        }

        private class FixedLookupValues : ILookupValues
        {
            private readonly string mPath;

            public FixedLookupValues(string path)
            {
                mPath = path;
            }

            /// <summary>
            /// Ignores both the field name and the ID, so every lookup gets the same path.
            /// </summary>
            public string GetCalculatedPath(string fieldName, int id) => mPath;

            /// <summary>
            /// Registering does nothing and GetHelper always answers null, so no other helper can
            /// be found through this provider.
            /// </summary>
            public void RegisterHelper(ILookupValueHelper helper) { }

            public ILookupValueHelper GetHelper(string fieldName) => null;
        }
    }
}
