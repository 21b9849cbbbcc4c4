/*
 * Copies training events between the contract type and the business object in both directions.
 * UpdateObjectFromContract checks the course with a list query and each attendee with a session
 * lookup, adds a BrokenRule for each missing one, and still copies course, date and attendees;
 * ObjectToContract copies them back with the ID and leaves BrokenRules unset.
 */
using System.Collections.Generic;
using System.Linq;
using OblaVo.Bacchus.BusinessObjects.Training;
using OblaVo.Bacchus.BusinessObjects.XPO.Common.Entities;
using OblaVo.Filters.Conditions;
using QPulseWebServices.Contracts.Data;
using QPulseWebServices.Core.XpoUtils;

namespace QPulseWebServices.Core.EntityTranslators
{
    public class TrainingEventTranslator
    {
        /// <summary>
        /// Fills the event from the contract. A course or attendee that cannot be found is
        /// returned as an Error broken rule instead of being thrown.
        /// </summary>
        internal List<BrokenRule> UpdateObjectFromContract(ref OblaVo.Bacchus.BusinessObjects.Training.TrainingEvent to, QPulseWebServices.Contracts.Data.TrainingEvent from)
        {
            var brokenRules = new List<BrokenRule>();

            var courses = TrainingEventTemplatesList.GetTrainingEventTemplatesList(new SimpleCondition("TrainingEventTemplate.ID", Operator.Equal, from.CourseID));
            if (!courses.Any())
            {
                brokenRules.Add(new BrokenRule { Description = string.Format("Course {0} does not exist.", from.CourseID), Severity = BrokenRuleSeverity.Error });
            }

            // A null AttendeePersonIDs counts as no attendees, so no person is checked and the
            // object gets an empty list.
            var attendees = from.AttendeePersonIDs ?? new int[0];
            using (var session = XpoApiSessionHelper.CreateSession())
            {
                // Each ID is looked up on its own, so a repeated unknown ID gives one rule per
                // repeat: {7, 7} with no person 7 yields two rules.
                foreach (int personId in attendees.Where(id => session.GetObjectByKey<Person>(id) == null))
                {
                    brokenRules.Add(new BrokenRule { Description = string.Format("Person {0} does not exist.", personId), Severity = BrokenRuleSeverity.Error });
                }
            }

            // These are copied whether or not rules were found; the returned list is the only sign
            // that the values failed a check.
            to.CourseID = from.CourseID;
            to.EventDate = from.EventDate;
            to.AttendeePersonIDs = attendees.ToList();

            return brokenRules;
        }

        internal QPulseWebServices.Contracts.Data.TrainingEvent ObjectToContract(OblaVo.Bacchus.BusinessObjects.Training.TrainingEvent bo)
        {
            return new QPulseWebServices.Contracts.Data.TrainingEvent
            {
                ID = bo.ID,
                CourseID = bo.CourseID,
                EventDate = bo.EventDate,
                AttendeePersonIDs = bo.AttendeePersonIDs.ToArray()
            };
        }
    }
}
