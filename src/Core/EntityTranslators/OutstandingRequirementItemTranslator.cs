using System.Collections.Generic;
using OblaVo.Bacchus.BusinessObjects.TrainingCommon;

namespace QPulseWebServices.Core.EntityTranslators
{
    public class OutstandingRequirementItemTranslator
    {
        /// <summary>
        /// Appends one contract per person of the list to result, each tagged with courseId.
        /// </summary>
        internal static void ObjectListToContractList(PossibleAttendeesList boList, int courseId, List<QPulseWebServices.Contracts.Data.OutstandingRequirement> result)
        {
            foreach (var person in boList)
            {
                result.Add(new QPulseWebServices.Contracts.Data.OutstandingRequirement
                {
                    CourseID = courseId,
                    PersonID = person.ID,
                    PersonName = person.FullName
                });
            }
        }
    }
}
