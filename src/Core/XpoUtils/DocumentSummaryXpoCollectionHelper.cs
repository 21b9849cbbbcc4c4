/*
 * Configures document searches over Revision objects for a summary result. The helper subclass
 * gives the base XpoCollectionHelper its lookup helpers, a criteria translator, the "Documents"
 * context, a short prefetch list and the Document securable type. DocumentSearchTranslator does
 * the query-specific work. It redirects one exact path to ID. It turns an attachment file-data
 * text search into a FullTextContains function call, and a current-approval-cycle field into a
 * GetCurrentApprovalCycleID call. It also publishes two tables that map query-builder collection
 * and property paths to shorter property paths. DocumentXpoCollectionHelper returns the same
 * translator type, so any edit to the translator changes both helpers.
 */
using DevExpress.Data.Filtering;
using OblaVo.Bacchus.BusinessObjects.XPO.Documents;
using OblaVo.Bacchus.Security.Common;
using OblaVo.Bacchus.Xpo.Common;
using OblaVo.Bacchus.Xpo.Common.Security;
using OblaVo.Filters.Conditions;
using OblaVo.QueryBuilder;
using QPulseWebServices.Core.LookupHelpers;
using System;
using System.Collections.Generic;

namespace QPulseWebServices.Core.XpoUtils
{
    /// <summary>
    /// Class for quering XPO collection based on passed FilterCriteria.
    /// </summary>
    public class DocumentSummaryXpoCollectionHelper : XpoCollectionHelper<Revision>
    {
        /// <summary>
        /// Both arguments go straight to the base constructor. Leaving out the authorisation
        /// manager passes null, and this class adds no handling of its own for that case.
        /// </summary>
        public DocumentSummaryXpoCollectionHelper(XpoClientSession session, IXpoAuthorisationManager authorisationManager = null) : base(session, authorisationManager)
        {
        }

        /// <summary>
        /// Extends the base helper list rather than replacing it, so the list the base returns must
        /// accept Add (a read-only IList throws NotSupportedException). The eight helpers below are
        /// appended after whatever the base supplied, in the order shown. All of them share the one
        /// lookupValues instance passed in.
        /// </summary>
        protected override System.Collections.Generic.IList<ILookupValueHelper> RegisterLookupHelpers(ILookupValues lookupValues)
        {
            IList<ILookupValueHelper> lookupValueHelpers = base.RegisterLookupHelpers(lookupValues);
            // Document type, department, customer and supplier come before the four user-defined
            // field helpers. This method adds no helper for UserDefinedField5Person, although
            // GetPropertyPaths still maps that field to Document.UserDefinedField5Person.
            lookupValueHelpers.Add(new DocumentTypeLookupHelper(lookupValues));
            lookupValueHelpers.Add(new DepartmentLookupHelper(lookupValues));
            lookupValueHelpers.Add(new CustomerLookupHelper(lookupValues));
            lookupValueHelpers.Add(new SupplierLookupHelper(lookupValues));
            lookupValueHelpers.Add(new UserDefinedField1LookupHelper(lookupValues));
            lookupValueHelpers.Add(new UserDefinedField2LookupHelper(lookupValues));
            lookupValueHelpers.Add(new UserDefinedField3LookupHelper(lookupValues));
            lookupValueHelpers.Add(new UserDefinedField4LookupHelper(lookupValues));
            return lookupValueHelpers;
        }

        /// <summary>
        /// Gets the criteira translator.
        /// </summary>
        /// <returns></returns>
        protected override CriteriaPathTranslatorBase GetCriteiraTranslator()
        {
            // A new translator is built on every call. It has no fields, so nothing carries over
            // between queries.
            return new DocumentSearchTranslator();
        }

        /// <summary>
        /// The returned "Documents" is also the leading segment of most keys in
        /// DocumentSearchTranslator.GetCollectionPaths: 19 of the 26, such as
        /// "Documents.ChangeRequest".
        /// </summary>
        protected override string CriteriaContext()
        {
            return "Documents";
        }

        /// <summary>
        /// Gets the prefetch paths.
        /// </summary>
        /// <returns></returns>
        protected override string[] GetPrefetchPaths()
        {
            // Only these four relation paths are prefetched, against eleven in
            // DocumentXpoCollectionHelper. Copy holders, document actions, change requests,
            // check-outs, reviews and the last approval cycle's notes and items are therefore not
            // in this list.
            return new string[] {
                    "ApprovalCycles",
                    "AttachmentItems",
                    "Document.Notes",
                    "Document.Revisions"};
        }

        /// <summary>
        /// Gets the type of the securable object.
        /// </summary>
        /// <returns></returns>
        protected override SecurableObjectType GetSecurableObjectType()
        {
            // Returns the same Document securable type that DocumentXpoCollectionHelper returns,
            // although the collection this helper queries holds Revision objects.
            return SecurableObjectType.Document;
        }
    }

    /// <summary>
    /// Has no access modifier, so it is internal to its assembly. It overrides four members of
    /// CriteriaPathTranslatorBase and keeps no fields, so each instance behaves the same however
    /// many queries it translates.
    /// </summary>
    class DocumentSearchTranslator : CriteriaPathTranslatorBase
    {
        /// <summary>
        /// Only the exact path "Revision.ApprovalCycle" is redirected, and string.Equals here is
        /// ordinal and case-sensitive. Every other path goes to the base translation unchanged,
        /// including longer ones such as "Revision.ApprovalCycle.Status".
        /// </summary>
        protected override void TranslatePath(TranslateTargetPathEventArgs e)
        {
            if (e.TargetPath.Equals("Revision.ApprovalCycle"))
            {
                // The target path is overwritten in place on the event args. The base translation
                // is not called for this path, so any mapping it would apply is skipped.
                e.TargetPath = "ID";
            }
            else
            {
                base.TranslatePath (e);
            }
        }

        /// <summary>
        /// Replaces the criteria for two specific field names and changes nothing for any other
        /// field. The two tests are separate ifs, but both compare the same FieldName against
        /// different exact strings, so at most one of them can match.
        /// </summary>
        protected override void CustomiseCriteria(CustomCriteriaEventArgs e)
        {
            // The field name here starts with "Document.", whereas the matching key in
            // GetPropertyPaths, "Revision.RevisionAttachmentItem.FileData", does not. Both strings
            // must be matched exactly as written.
            if (e.SourceCondition.FieldName.Equals("Document.Revision.RevisionAttachmentItem.FileData"))
            {
                // Only a single string value is rewritten. A condition with several values, or
                // whose one value is null or not a string, keeps its original criteria.
                if (e.SourceCondition.Values.Count == 1 && e.SourceCondition.Values[0] is string)
                {
                    // Worked example: "  annual  report " is trimmed to "annual  report", split on
                    // spaces with empty entries dropped into ["annual", "report"], and joined as
                    // "annual AND report". Only the space character splits, so a tab stays inside
                    // a word. A value made only of spaces becomes an empty string, which is still
                    // passed to FullTextContains.
                    string tempCondition = e.SourceCondition.Values[0] as string;
                    // Every run of spaces becomes AND, so "abc  def" is sent as "abc AND def".
                    tempCondition = string.Join(" AND ", tempCondition.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                    /* Execute a function to avoid issues with special characters that throw xpo 
                     * into believing that it is a full text expression when it is not.
                     * For example, the search value "abc.007" would be treated as a full text search with XPO.
                     * Instead use a CONTAINS fuction in the WHERE clause. */
                    e.Criteria = new DevExpress.Data.Filtering.FunctionOperator(DevExpress.Data.Filtering.FunctionOperatorType.CustomNonDeterministic, new OperandValue("FullTextContains"), new OperandProperty("FileData"), new OperandValue(tempCondition));
                    // Only this branch sets ReplaceWholeExpression. The approval-cycle branch
                    // below assigns e.Criteria without setting it, so the two replacements are not
                    // flagged the same way.
                    e.ReplaceWholeExpression = true;
                }
            }
            // Values.Count is checked first, so the Values[0] reads below cannot go out of range.
            // A condition with zero or several values is left alone.
            if (e.SourceCondition.FieldName.Equals("Document.Revision.ApprovalCycle.ID") 
                && e.SourceCondition.Values.Count == 1)
            {
                // A plain value rather than a Field leaves the condition untouched and returns
                // early. This works only because this is the last check in the method; any check
                // added below it would be skipped for such values.
                if (!(e.SourceCondition.Values[0] is Field))
                {
                    return;
                }

                Field field = (Field)e.SourceCondition.Values[0];
                // The Format text must match exactly, including case and spacing. Any other Field
                // keeps its original criteria, and e.Criteria is not assigned.
                if (field.Format.Equals("dbo.GetCurrentApprovalCycleID({0})"))
                {
                    // In DevExpress criteria syntax the caret in "^.ID" refers to the parent
                    // object of the current collection context. The ID passed to
                    // GetCurrentApprovalCycleID is therefore the enclosing object's, not the
                    // approval cycle's own.
                    e.Criteria = new DevExpress.Data.Filtering.FunctionOperator(DevExpress.Data.Filtering.FunctionOperatorType.CustomNonDeterministic, new OperandValue("GetCurrentApprovalCycleID"), new OperandProperty("^.ID"));
                }
            }
        }

        /// <summary>
        /// Maps query-builder collection paths (keys) to collection property paths (values). Keys
        /// use the default case-sensitive string comparer. Most start with "Documents.", but some
        /// start with "Document." or "Revision.", and each must match its incoming path exactly.
        /// </summary>
        protected override IDictionary<string, string> GetCollectionPaths()
        {
            // A new dictionary is built on every call. The collection initializer throws
            // ArgumentException if two keys are equal, so keys must stay unique. Values may
            // repeat, as "OwnerPerson.PersonGroups" does for two different keys.
            return new Dictionary<string, string>()
                       {
                           {"Documents.ChangeRequest.DocumentID.Revision", "Revisions"},
                           {"Documents.ChangeRequest", "ChangeRequests"},
                           {"Documents.Document.DocumentNote", "Document.Notes"},
                           {"Documents.Document.Revision.CopyHolder", "CopyHolders"},
                           {"Documents.Document.Revision.NotifiedOnly", "NotifiedOnlys"},
                           {"Documents.Document.ChangeRequest", "Document.ChangeRequests"},
                           {"Documents.Document.Revision.DocumentRevisionCheckOut", "CheckOuts"},
                           {"Documents.Document.Revision.ApprovalCycle", "ApprovalCycles"},
                           {"Document.Revision.ApprovalCycle.ApprovalItem", "ApprovalItems"},
                           {"Document.Revision.ApprovalCycle.ApprovalCycleNote", "ApprovalCycleNotes"},
                           {"Documents.Document.DocumentReview", "Document.Reviews"},
                           {"Document.DocumentReview.DocumentReviewAction", "Actions"},
                           {"Documents.DocumentReview", "Reviews"},
                           {"Documents.Document.RelatedAreaOfStandard", "Document.RelatedAreaOfStandards"},
                           {"Documents.Document.RelatedDocument", "Document.RelatedDocuments"},
                           {"Documents.Document.RelatedProcess", "Document.RelatedProcesses"},
                           {"Documents.Document.RelatedDepartment", "Document.RelatedDepartments"},
                           {"Documents.Document.Revision.DocumentTag", "DocumentTags"},
                           {"Documents.Document.DocumentFolderDocument", "Document.DocumentFolders"},
                           {"Documents.Document.Revision.DocumentAction", "DocumentActions"},
                           {"Documents.Document.Revision.RevisionAttachmentItem", "AttachmentItems"},
                           {"Documents.Document.Revision.OwnerPersonID.PersonGroup", "OwnerPerson.PersonGroups"},
                           {"Document.Revision.CopyHolder.PersonID.PersonGroup", "Person.PersonGroups"},
                           {"Revision.ApprovalCycle.ApprovalItem.NotifiedPersonID.PersonGroup", "NotifiedPerson.PersonGroups"},
                           {"Document.DocumentReview.ReviewedByPersonID.PersonGroup", "ReviewedByPerson.PersonGroups"},
                           {"Document.Revision.DocumentAction.OwnerPersonID.PersonGroup", "OwnerPerson.PersonGroups"},
                       };
        }

        /// <summary>
        /// Maps query-builder property paths to property paths, under the same unique-key rule as
        /// GetCollectionPaths. Several keys share a target: "Revision.CopyHolder",
        /// "Revision.CopyHolder.Person" and "Revision.NotifiedOnly.Person" all map to "Person".
        /// Five PersonGroup.Group keys map to plain "Group", while
        /// "Revision.DocumentAction.OwnerPerson.PersonGroup.Group" keeps the longer
        /// "OwnerPerson.PersonGroup.Group".
        /// </summary>
        protected override IDictionary<string, string> GetPropertyPaths()
        {
            // Some entries rename as well as shorten: "Revision.Status" becomes "StatusID", the
            // property DocumentViewTypeMapper compares, and
            // "DocumentReviewAction.ReviewedDateTime" becomes "ReviewedDate".
            // "Revision.RevisionAttachmentItem.FileData" maps to "FileData", the property the
            // FullTextContains criteria names. "Revision.DocumentAction" maps to "ID", much as
            // TranslatePath does for "Revision.ApprovalCycle".
            return new Dictionary<string, string>()
                       {
                           {"DocumentFolderDocument.DocumentFolderID", "DocumentFolder.ID"},
                           {"DocumentType", "Document.DocumentType"},
                           {"DocumentType.Name", "Document.DocumentType.Name"},
                           {"Revision.DocumentRevisionCheckOut.CheckOutPerson", "CheckOutPerson"},
                           {"Revision.DocumentRevisionCheckOut.CheckOutPerson.FullName", "CheckOutPerson.FullName"},
                           {"Revision.ActiveDateTime", "ActiveDateTime"},
                           {"Revision.ObsoleteDateTime", "ObsoleteDateTime"},
                           {"Revision.InactiveDateTime", "InactiveDateTime"},
                           {"Revision.AuthorPerson", "AuthorPerson"},
                           {"Revision.AuthorPerson.FullName", "AuthorPerson.FullName"},
                           {"Revision.ChangeDetails", "ChangeDetails"},
                           {"Revision.AttachmentName", "AttachmentName"},
                           {"Revision.Keywords", "Keywords"},
                           {"Number", "Document.Number"},
                           {"Revision.OwnerPerson", "OwnerPerson"},
                           {"Revision.OwnerPerson.Department", "OwnerPerson.Department"},
                           {"Revision.OwnerPerson.Department.Description", "OwnerPerson.Department.Description"},
                           {"Revision.OwnerPerson.FullName", "OwnerPerson.FullName"},
                           {"Revision.ReviewDateTime", "ReviewDateTime"},
                           {"Revision.RevisionReference", "RevisionReference"},
                           {"Revision.Status", "StatusID"},
                           {"Revision.Status.Name", "StatusName"},
                           {"Revision.Title", "Title"},
                           {"Revision.ImplementByDateTime", "ImplementByDateTime"},
                           {"Revision.CreatedByPerson", "CreatedByPerson"},
                           {"Revision.CreatedByPerson.FullName", "CreatedByPerson.FullName"},
                           {"Revision.CopyHolder", "Person"},
                           {"Revision.ChangeAttachmentName", "ChangeAttachmentName"},
                           {"UserDefinedField1", "Document.UserDefinedField1"},
                           {"UserDefinedField1.Name", "Document.UserDefinedField1.Name"},
                           {"UserDefinedField2", "Document.UserDefinedField2"},
                           {"UserDefinedField2.Name", "Document.UserDefinedField2.Name"},
                           {"UserDefinedField3", "Document.UserDefinedField3"},
                           {"UserDefinedField3.Name", "Document.UserDefinedField3.Name"},
                           {"UserDefinedField4", "Document.UserDefinedField4"},
                           {"UserDefinedField4.Name", "Document.UserDefinedField4.Name"},
                           {"UserDefinedField5Person", "Document.UserDefinedField5Person"},
                           {"UserDefinedField5Person.FullName", "Document.UserDefinedField5Person.FullName"},
                           {"RelatedAreaOfStandard.AreaOfStandard", "AreaOfStandard"},
                           {"RelatedAreaOfStandard.AreaOfStandard.Name", "AreaOfStandard.Name"},
                           {"RelatedDepartment.Department", "Department"},
                           {"RelatedDepartment.Department.Name", "Department.Name"},
                           {"RelatedDocument.RelatedDocument", "RelatedDocument"},
                           {"RelatedDocument.RelatedDocument.Number", "RelatedDocument.Number"},
                           {"RelatedProcess.Process", "Process"},
                           {"RelatedProcess.Process.Name", "Process.Name"},
                           {"DocumentNote.NoteText", "NoteText"},
                           {"DocumentNote.NoteSubject", "NoteSubject"},
                           {"DocumentNote.CreatedByPerson", "CreatedByPerson"},
                           {"DocumentNote.CreatedByPerson.FullName", "CreatedByPerson.FullName"},
                           {"ChangeRequest.Details", "Details"},
                           {"ChangeRequest.RaisedAgainstRevision.Title", "RaisedAgainstRevision.Title"},
                           {"ChangeRequest.ImplementedInRevision", "ImplementedInRevision"},
                           {"ChangeRequest.ImplementedInRevision.Title", "ImplementedInRevision.Title"},
                           {"ChangeRequest.OwnerPerson", "OwnerPerson"},
                           {"ChangeRequest.OwnerPerson.FullName", "OwnerPerson.FullName"},
                           {"ChangeRequest.Number", "Number"},
                           {"ChangeRequest.RaisedByPerson", "RaisedByPerson"},
                           {"ChangeRequest.RaisedByPerson.FullName", "RaisedByPerson.FullName"},
                           {"ChangeRequest.RaisedDate", "RaisedDate"},
                           {"ChangeRequest.ResponseComment", "ResponseComment"},
                           {"ChangeRequest.Severity", "Severity"},
                           {"ChangeRequest.Severity.Name", "Severity.Name"},
                           {"ChangeRequest.Status", "Status"},
                           {"ChangeRequest.Status.Name", "Status.Name"},
                           {"ChangeRequest.TargetDateTime", "TargetDateTime"},
                           {"ChangeRequest.AttachmentName", "AttachmentName"},
                           {"Revision.ApprovalCycle.Revision.Title", "Revision.Title"},
                           {"Revision.ApprovalCycle.StartDateTime", "StartDateTime"},
                           {"Revision.ApprovalCycle.Status", "Status"},
                           {"Revision.ApprovalCycle.Status.Name", "Status.Name"},
                           {"Revision.ApprovalCycle.InitiatorPerson", "InitiatorPerson"},
                           {"Revision.ApprovalCycle.InitiatorPerson.FullName", "InitiatorPerson.FullName"},
                           {"ApprovalCycle.ApprovalItem.NotifiedPerson", "NotifiedPerson"},
                           {"ApprovalCycle.ApprovalItem.NotifiedPerson.Department", "NotifiedPerson.Department"},
                           {"ApprovalCycle.ApprovalItem.NotifiedPerson.Department.Description", "NotifiedPerson.Department.Description"},
                           {"ApprovalCycle.ApprovalItem.NotifiedPerson.FullName", "NotifiedPerson.FullName"},
                           {"ApprovalCycle.ApprovalItem.RespondedByPerson", "RespondedByPerson"},
                           {"ApprovalCycle.ApprovalItem.RespondedByPerson.FullName", "RespondedByPerson.FullName"},
                           {"ApprovalCycle.ApprovalItem.NotifyDateTime", "NotifyDateTime"},
                           {"ApprovalCycle.ApprovalItem.ResponseDateTime", "ResponseDateTime"},
                           {"ApprovalCycle.ApprovalItem.Response", "Response"},
                           {"ApprovalCycle.ApprovalItem.ResponseName", "ResponseName"},
                           {"ApprovalCycle.ApprovalCycleNote.NoteText", "NoteText"},
                           {"ApprovalCycle.ApprovalCycleNote.NoteSubject", "NoteSubject"},
                           {"ApprovalCycle.ApprovalCycleNote.CreatedByPerson", "CreatedByPerson"},
                           {"ApprovalCycle.ApprovalCycleNote.CreatedByPerson.FullName", "CreatedByPerson.FullName"},
                           {"Revision.CopyHolder.CopyType", "CopyType"},
                           {"Revision.CopyHolder.CopyType.Name", "CopyType.Name"},
                           {"Revision.CopyHolder.AcknowledgedDateTime", "AcknowledgedDateTime"},
                           {"Revision.CopyHolder.NotifiedDateTime", "NotifiedDateTime"},
                           {"Revision.CopyHolder.CopyNumber", "CopyNumber"},
                           {"Revision.CopyHolder.Person", "Person"},
                           {"Revision.CopyHolder.Person.FullName", "Person.FullName"},
                           {"Revision.CopyHolder.AcknowledgedByPerson", "AcknowledgedByPerson"},
                           {"Revision.CopyHolder.AcknowledgedByPerson.FullName", "AcknowledgedByPerson.FullName"},
                           {"Revision.CopyHolder.Person.Department", "Person.Department"},
                           {"Revision.CopyHolder.Person.Customer", "Person.Customer"},
                           {"Revision.CopyHolder.Person.Supplier", "Person.Supplier"},
                           {"Revision.CopyHolder.Comment", "Comment"},
                           {"Revision.NotifiedOnly.NotifiedDateTime", "NotifiedDateTime"},
                           {"Revision.NotifiedOnly.Person", "Person"},
                           {"Revision.NotifiedOnly.Person.FullName", "Person.FullName"},
                           {"Revision.NotifiedOnly.Person.Department", "Person.Department"},
                           {"Revision.NotifiedOnly.Person.Customer", "Person.Customer"},
                           {"Revision.NotifiedOnly.Person.Supplier", "Person.Supplier"},
                           {"Revision.NotifiedOnly.Comment", "Comment"},
                           {"DocumentReview.ReviewedDateTime", "ReviewedDateTime"},
                           {"DocumentReview.ReviewedByPerson", "ReviewedByPerson"},
                           {"DocumentReview.ReviewedByPerson.FullName", "ReviewedByPerson.FullName"},
                           {"DocumentReview.ReviewedByPerson.Department", "ReviewedByPerson.Department"},
                           {"DocumentReview.Comment", "Comment"},
                           {"DocumentReview.Outcome", "Outcome"},
                           {"DocumentReview.Outcome.Name", "Outcome.Name"},
                           {"DocumentReview.RevisionReference", "RevisionReference"},
                           {"DocumentReviewAction.Comment", "Comment"},
                           {"DocumentReviewAction.ActionRequired", "ActionRequired"},
                           {"DocumentReviewAction.ReviewedDateTime", "ReviewedDate"},
                           {"DocumentReviewAction.TargetDateTime", "TargetDate"},
                           {"DocumentReviewAction.ReviewerPerson", "ReviewerPerson"},
                           {"DocumentReviewAction.ReviewerPerson.FullName", "ReviewerPerson.FullName"},
                           {"Revision.DocumentTag.TagSource", "TagSource"},
                           {"Revision.DocumentTag.TagReference", "TagReference"},
                           {"Revision.DocumentTag.TagText", "TagText"},
                           {"Revision.DocumentAction.CompletedDateTime", "CompletedDateTime"},
                           {"Revision.DocumentAction.TargetDateTime", "TargetDateTime"},
                           {"Revision.DocumentAction.Details", "Details"},
                           {"Revision.DocumentAction.Response", "Response"},
                           {"Revision.DocumentAction.OwnerPerson", "OwnerPerson"},
                           {"Revision.DocumentAction.OwnerPerson.FullName", "OwnerPerson.FullName"},
                           {"Revision.DocumentAction.OwnerPerson.Department", "OwnerPerson.Department"},
                           {"Revision.DocumentAction.OwnerPerson.PersonGroup.Group", "OwnerPerson.PersonGroup.Group"},
                           {"DocumentType.ApprovalTemplate.UseDraftApproved", "Document.DocumentType.ApprovalTemplate.UseDraftApproved"},
                           {"DocumentType.ApprovalTemplate", "Document.DocumentType.ApprovalTemplate"},
                           {"Revision.DocumentAction", "ID"},
                           {"Revision.RevisionAttachmentItem.FileData", "FileData" },
                           {"Revision.OwnerPerson.PersonGroup.Group", "Group"},
                           {"CopyHolder.Person.PersonGroup.Group", "Group"},
                           {"ApprovalItem.NotifiedPerson.PersonGroup.Group", "Group"},
                           {"ReviewedByPerson.PersonGroup.Group", "Group"},
                           {"DocumentAction.OwnerPerson.PersonGroup.Group", "Group"},
                       };
        }
    }
}
