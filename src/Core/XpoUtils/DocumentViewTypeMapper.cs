/*
 * Turns a document view type into an equality test on StatusID. The nullable and int overloads
 * both funnel into the enum overload, and null is returned for any case without a mapping.
 */
using DevExpress.Data.Filtering;
using System;

/// <summary>
/// Maps the viewtype enum to an operator used to find out the statuses on the
/// revision.
/// </summary>
namespace QPulseWebServices.Core.XpoUtils
{
    public static class DocumentViewTypeMapper
    {
        public static CriteriaOperator GetViewTypeOperator(int? viewType)
        {
            // A missing value yields null instead of a criterion.
            if(!viewType.HasValue)
            {
                return null;
            }
            return GetViewTypeOperator( viewType.Value);
        }
         
        public static CriteriaOperator GetViewTypeOperator(int viewType)
        {
            // The cast accepts any int, so a number that is not a defined member of the enum
            // reaches the default case and returns null.
            return GetViewTypeOperator((DocumentViewType)viewType);
        }

        public static CriteriaOperator GetViewTypeOperator(DocumentViewType viewType)
        {
            switch (viewType)
            {
                // The case order does not follow the numbers: DraftApproved compares against 5
                // while Active compares against 2.
                case DocumentViewType.Draft:
                    return new BinaryOperator("StatusID", 1, BinaryOperatorType.Equal);
                      
                case DocumentViewType.DraftApproved:
                    return new BinaryOperator( "StatusID", 5, BinaryOperatorType.Equal);
                      
                case DocumentViewType.Active:
                    return new BinaryOperator( "StatusID", 2, BinaryOperatorType.Equal);
                 
                case DocumentViewType.Inactive:
                    return new BinaryOperator( "StatusID", 3, BinaryOperatorType.Equal);
                 
                case DocumentViewType.Obsolete:
                    return new BinaryOperator( "StatusID", 4, BinaryOperatorType.Equal);
                  
                default:
                    return null;
            }
        }
    }
}
