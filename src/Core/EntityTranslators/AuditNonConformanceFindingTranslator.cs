/*
 * Flattens an audit incident finding into the NonConformanceFinding contract, with one contract
 * property per business-object field. Most values pass through unchanged; the five costs and the
 * total cost are the only ones converted, each to text. Categories, causes, departments and
 * user-defined fields arrive on the business object already resolved to paths or person names. As
 * a result, no extra queries are made while translating.
 */
using System;
using OblaVo.Bacchus.BusinessObjects.Audits;

namespace QPulseWebServices.Core.EntityTranslators
{
    public class AuditNonConformanceFindingTranslator
    {
        #region Static Methods
     
        /// <summary>
        /// Unlike the sibling translators, this method is public. Cost1 to Cost5 and TotalCost
        /// become strings through their own type's ToString, so the output format is whatever that
        /// call yields. Time1 to Time5 and TotalTime are copied as they are. TotalCost is read as
        /// stored and is not recomputed from the five costs. A null bo throws
        /// NullReferenceException.
        /// </summary>
        public static Contracts.Data.NonConformanceFinding ObjectToContract(AuditIncidentFinding bo)
        {
            return new Contracts.Data.NonConformanceFinding()
            {
                AuditFindingType = bo.AuditFindingType,
                AuditTitle = bo.AuditTitle,
                CanClose = bo.CanClose,
                ClosedByPersonName = bo.ClosedByPersonName,
                ClosedDate = bo.ClosedDate,
                Cost1String = bo.Cost1.ToString(),
                Cost2String = bo.Cost2.ToString(),
                Cost3String = bo.Cost3.ToString(),
                Cost4String = bo.Cost4.ToString(),
                Cost5String = bo.Cost5.ToString(),
                CurrencyName = bo.CurrencyName,
                CurrencySymbol = bo.CurrencySymbol,
                DeleteIncident = bo.DeleteIncident,
                Details = bo.Details,
                DurationUnitName = bo.DurationUnitName,
                FaultCategoryPath = bo.FaultCategoryPath,
                FriendlyName = bo.FriendlyName,
                ID = bo.ID,
                Keywords = bo.Keywords,
                Number = bo.Number,
                OccurrenceIncidentID = bo.OccurrenceIncidentID,
                OwnerPersonID = bo.OwnerPersonID,
                OwnerPersonName = bo.OwnerPersonName,
                RaisedAgainst = bo.RaisedAgainst,
                RaisedAgainstAreaOfStandardPath = bo.RaisedAgainstAreaOfStandardPath,
                RaisedAgainstDepartmentPath = bo.RaisedAgainstDepartmentPath,
                RaisedAgainstName = bo.RaisedAgainstName,
                RaisedAgainstPersonName = bo.RaisedAgainstPersonName,
                RaisedAgainstProcessDescription = bo.RaisedAgainstProcessDescription,
                RaisedAgainstProductServiceDescription = bo.RaisedAgainstProductServiceDescription,
                RaisedAgainstRevisionTitle = bo.RaisedAgainstRevisionTitle,
                RaisedAgainstSupplierPath = bo.RaisedAgainstSupplierPath,
                RaisedDate = bo.RaisedDate,
                RaisingContactName = bo.RaisingContactName,
                RaisingCustomerPath = bo.RaisingCustomerPath,
                RaisingName = bo.RaisingName,
                RaisingPersonName = bo.RaisingPersonName,
                RecordedByPersonName = bo.RecordedByPersonName,
                ResolutionPath = bo.ResolutionPath,
                RootCausePath = bo.RootCausePath,
                SeverityName = bo.SeverityName,
                Status = bo.Status,
                StatusID = bo.StatusID,
                StatusName = bo.StatusName,
                TargetDate = bo.TargetDate,
                Time1 = bo.Time1,
                Time2 = bo.Time2,
                Time3 = bo.Time3,
                Time4 = bo.Time4,
                Time5 = bo.Time5,
                TotalCostString = bo.TotalCost.ToString(),
                TotalTime = bo.TotalTime,
                Type = bo.Type,
                UserDefinedField1Path = bo.UserDefinedField1Path,
                UserDefinedField2Path = bo.UserDefinedField2Path,
                UserDefinedField3 = bo.UserDefinedField3,
                UserDefinedField4 = bo.UserDefinedField4,
                UserDefinedField5PersonName = bo.UserDefinedField5PersonName,
                UserDefinedField6PersonName = bo.UserDefinedField6PersonName,
                UserDefinedField7 = bo.UserDefinedField7,
                UserDefinedField8 = bo.UserDefinedField8
            };
        }

        #endregion Static Methods
    }
}
