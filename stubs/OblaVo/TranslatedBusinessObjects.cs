// Stand-in for the maker's business-object library (OblaVo.Bacchus.BusinessObjects.*): plain classes with the members the entity translators read.
using System;
using System.Collections.Generic;

namespace OblaVo.Bacchus.BusinessObjects.Documents
{
    public class ApprovalCycleNote
    {
        public int ApprovalCycleID { get; set; }
        public int CreatedByPersonID { get; set; }
        public string CreatedByPersonName { get; set; }
        public DateTime DateCreated { get; set; }
        public string NoteSubject { get; set; }
        public string NoteText { get; set; }
    }

    public class ApprovalItem
    {
        public int CreatedByPersonID { get; set; }
        public string DisplayName { get; set; }
        public int ResponseID { get; set; }
        public string ApproverResponse { get; set; }
        public DateTime ResponseDate { get; set; }
        public DateTime ResponseDateTime { get; set; }
        public int RespondedByPersonID { get; set; }
        public string RespondedByPersonName { get; set; }
    }
}

namespace OblaVo.Bacchus.BusinessObjects.Core
{
    public enum FileStorageType
    {
        Inbox,
        ImageChest,
        Other
    }

    public class Attachment
    {
        public Attachment()
        {
            AttachmentItems = new List<AttachmentItem>();
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public FileStorageType StorageType { get; set; }
        public List<AttachmentItem> AttachmentItems { get; set; }
    }

    public class AttachmentItem
    {
        public string AbsolutePath { get; set; }
        public string DisplayFileName { get; set; }
        public long FileSize { get; set; }
        public bool IsIndex { get; set; }
        public DateTime ModifiedDateTime { get; set; }
        public string RelativePath { get; set; }
        public bool IsURL { get; set; }
    }
}

namespace OblaVo.Bacchus.BusinessObjects.Common
{
    public enum FileStorageType
    {
        Inbox,
        ImageChest,
        Other
    }

    public class Attachment
    {
        public Attachment()
        {
            AttachmentItems = new List<AttachmentItem>();
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public FileStorageType StorageType { get; set; }
        public List<AttachmentItem> AttachmentItems { get; set; }
    }

    public class AttachmentItem
    {
        public string AbsolutePath { get; set; }
        public string DisplayFileName { get; set; }
        public long FileSize { get; set; }
        public bool IsIndex { get; set; }
        public DateTime ModifiedDateTime { get; set; }
        public string RelativePath { get; set; }
        public bool IsURL { get; set; }
    }
}

namespace OblaVo.Bacchus.BusinessObjects.Audits
{
    public class AuditChecklistQuestionAreaOfStandard
    {
        public int ID { get; set; }
        public string StandardName { get; set; }
        public string StandardDescription { get; set; }
    }

    public class AuditIncidentFinding
    {
        public string AuditFindingType { get; set; }
        public string AuditTitle { get; set; }
        public bool CanClose { get; set; }
        public string ClosedByPersonName { get; set; }
        public DateTime ClosedDate { get; set; }
        public decimal Cost1 { get; set; }
        public decimal Cost2 { get; set; }
        public decimal Cost3 { get; set; }
        public decimal Cost4 { get; set; }
        public decimal Cost5 { get; set; }
        public string CurrencyName { get; set; }
        public string CurrencySymbol { get; set; }
        public bool DeleteIncident { get; set; }
        public string Details { get; set; }
        public string DurationUnitName { get; set; }
        public string FaultCategoryPath { get; set; }
        public string FriendlyName { get; set; }
        public int ID { get; set; }
        public string Keywords { get; set; }
        public string Number { get; set; }
        public int OccurrenceIncidentID { get; set; }
        public int OwnerPersonID { get; set; }
        public string OwnerPersonName { get; set; }
        public string RaisedAgainst { get; set; }
        public string RaisedAgainstAreaOfStandardPath { get; set; }
        public string RaisedAgainstDepartmentPath { get; set; }
        public string RaisedAgainstName { get; set; }
        public string RaisedAgainstPersonName { get; set; }
        public string RaisedAgainstProcessDescription { get; set; }
        public string RaisedAgainstProductServiceDescription { get; set; }
        public string RaisedAgainstRevisionTitle { get; set; }
        public string RaisedAgainstSupplierPath { get; set; }
        public DateTime RaisedDate { get; set; }
        public string RaisingContactName { get; set; }
        public string RaisingCustomerPath { get; set; }
        public string RaisingName { get; set; }
        public string RaisingPersonName { get; set; }
        public string RecordedByPersonName { get; set; }
        public string ResolutionPath { get; set; }
        public string RootCausePath { get; set; }
        public string SeverityName { get; set; }
        public string Status { get; set; }
        public int StatusID { get; set; }
        public string StatusName { get; set; }
        public DateTime TargetDate { get; set; }
        public decimal Time1 { get; set; }
        public decimal Time2 { get; set; }
        public decimal Time3 { get; set; }
        public decimal Time4 { get; set; }
        public decimal Time5 { get; set; }
        public decimal TotalCost { get; set; }
        public decimal TotalTime { get; set; }
        public string Type { get; set; }
        public string UserDefinedField1Path { get; set; }
        public string UserDefinedField2Path { get; set; }
        public string UserDefinedField3 { get; set; }
        public string UserDefinedField4 { get; set; }
        public string UserDefinedField5PersonName { get; set; }
        public string UserDefinedField6PersonName { get; set; }
        public string UserDefinedField7 { get; set; }
        public string UserDefinedField8 { get; set; }
    }

    public class AuditChecklistQuestionAuditorAction
    {
        public string Reference { get; set; }
        public string Action { get; set; }
        public bool IsChecked { get; set; }
    }
}
