/*
 * Carries one audit non-conformance finding to callers as a WCF data contract with a flat list of
 * members. Every property has [DataMember] without Name or Order, so DataContractSerializer writes
 * each under its property name, in alphabetical order, and renaming a property changes what
 * callers receive. The five costs and their total travel as strings next to CurrencyName and
 * CurrencySymbol, while the five times and TotalTime are decimals, so a cost reaches the caller as
 * text and a time as a number.
 */
using System;
using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>An audit non-conformance finding, with costs sent as strings.</summary>
    [DataContract]
    public class NonConformanceFinding
    {
        [DataMember]
        public string AuditFindingType { get; set; }

        [DataMember]
        public string AuditTitle { get; set; }

        [DataMember]
        public bool CanClose { get; set; }

        [DataMember]
        public string ClosedByPersonName { get; set; }

        /// <summary>
        /// ClosedDate, like RaisedDate and TargetDate, is a non-nullable DateTime, so a finding
        /// with no such date is sent with DateTime.MinValue when the property was never set.
        /// </summary>
        [DataMember]
        public DateTime ClosedDate { get; set; }

        /// <summary>
        /// Cost1String to Cost5String and TotalCostString are independent strings; nothing here
        /// derives the total from the five costs, so callers get whatever the code that builds this
        /// object sets.
        /// </summary>
        [DataMember]
        public string Cost1String { get; set; }

        [DataMember]
        public string Cost2String { get; set; }

        [DataMember]
        public string Cost3String { get; set; }

        [DataMember]
        public string Cost4String { get; set; }

        [DataMember]
        public string Cost5String { get; set; }

        [DataMember]
        public string CurrencyName { get; set; }

        [DataMember]
        public string CurrencySymbol { get; set; }

        /// <summary>
        /// DeleteIncident and CanClose are plain bools and are sent as false when unset.
        /// </summary>
        [DataMember]
        public bool DeleteIncident { get; set; }

        [DataMember]
        public string Details { get; set; }

        [DataMember]
        public string DurationUnitName { get; set; }

        [DataMember]
        public string FaultCategoryPath { get; set; }

        [DataMember]
        public string FriendlyName { get; set; }

        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Keywords { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public int OccurrenceIncidentID { get; set; }

        [DataMember]
        public int OwnerPersonID { get; set; }

        [DataMember]
        public string OwnerPersonName { get; set; }

        [DataMember]
        public string RaisedAgainst { get; set; }

        [DataMember]
        public string RaisedAgainstAreaOfStandardPath { get; set; }

        [DataMember]
        public string RaisedAgainstDepartmentPath { get; set; }

        [DataMember]
        public string RaisedAgainstName { get; set; }

        [DataMember]
        public string RaisedAgainstPersonName { get; set; }

        [DataMember]
        public string RaisedAgainstProcessDescription { get; set; }

        [DataMember]
        public string RaisedAgainstProductServiceDescription { get; set; }

        [DataMember]
        public string RaisedAgainstRevisionTitle { get; set; }

        [DataMember]
        public string RaisedAgainstSupplierPath { get; set; }

        [DataMember]
        public DateTime RaisedDate { get; set; }

        [DataMember]
        public string RaisingContactName { get; set; }

        [DataMember]
        public string RaisingCustomerPath { get; set; }

        [DataMember]
        public string RaisingName { get; set; }

        [DataMember]
        public string RaisingPersonName { get; set; }

        [DataMember]
        public string RecordedByPersonName { get; set; }

        [DataMember]
        public string ResolutionPath { get; set; }

        [DataMember]
        public string RootCausePath { get; set; }

        [DataMember]
        public string SeverityName { get; set; }

        /// <summary>
        /// Status, StatusID and StatusName are three separate members; nothing here keeps them
        /// consistent with each other.
        /// </summary>
        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public int StatusID { get; set; }

        [DataMember]
        public string StatusName { get; set; }

        [DataMember]
        public DateTime TargetDate { get; set; }

        /// <summary>
        /// Time1 to Time5 and TotalTime are decimals, and as with the costs no code here sums the
        /// five into TotalTime.
        /// </summary>
        [DataMember]
        public decimal Time1 { get; set; }

        [DataMember]
        public decimal Time2 { get; set; }

        [DataMember]
        public decimal Time3 { get; set; }

        [DataMember]
        public decimal Time4 { get; set; }

        [DataMember]
        public decimal Time5 { get; set; }

        [DataMember]
        public string TotalCostString { get; set; }

        [DataMember]
        public decimal TotalTime { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string UserDefinedField1Path { get; set; }

        [DataMember]
        public string UserDefinedField2Path { get; set; }

        [DataMember]
        public string UserDefinedField3 { get; set; }

        [DataMember]
        public string UserDefinedField4 { get; set; }

        [DataMember]
        public string UserDefinedField5PersonName { get; set; }

        [DataMember]
        public string UserDefinedField6PersonName { get; set; }

        [DataMember]
        public string UserDefinedField7 { get; set; }

        [DataMember]
        public string UserDefinedField8 { get; set; }
    }
}
