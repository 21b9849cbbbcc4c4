// Stand-in for the maker's training business objects: courses (training event templates),
// training requirements and completed events, kept in the in-memory store.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using OblaVo.Bacchus.BusinessObjects.Training;
using OblaVo.Bacchus.BusinessObjects.XPO.Common.Entities;
using OblaVo.Bacchus.Security.Common;
using OblaVo.Bacchus.Xpo.Common;
using OblaVo.Filters.Conditions;

namespace OblaVo.Bacchus.BusinessObjects.Training
{
    public class TrainingEventTemplate : BaseObject
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsArchived { get; set; }
    }

    public class TrainingEventTemplatesList : List<TrainingEventTemplate>
    {
        /// <summary>
        /// The courses that fit the condition.
        /// </summary>
        public static TrainingEventTemplatesList GetTrainingEventTemplatesList(Condition condition)
        {
            var criteria = ConditionTranslator.ToCriteria(condition, "Training");
            var list = new TrainingEventTemplatesList();
            list.AddRange(DataStore.All<TrainingEventTemplate>().Where(course => CriteriaEvaluator.Fit(course, criteria)));
            return list;
        }
    }

    /// <summary>
    /// A completed training event: the course, the date and the people who attended.
    /// </summary>
    public class TrainingEvent : BaseObject
    {
        private readonly List<string> mBrokenRules = new List<string>();

        public int CourseID { get; set; }

        public DateTime EventDate { get; set; }

        public List<int> AttendeePersonIDs { get; set; } = new List<int>();

        /// <summary>
        /// The commands that this object grants beyond the user's own; a new event grants none.
        /// </summary>
        public SecurableCommandID[] ExtendedSecurityInfo { get; } = new SecurableCommandID[0];

        public static TrainingEvent NewTrainingEvent()
        {
            return new TrainingEvent();
        }

        public void CheckAllRules()
        {
            mBrokenRules.Clear();
            if (EventDate == default(DateTime))
                mBrokenRules.Add("The event date is required.");
            if (EventDate.Date > DateTime.Today)
                mBrokenRules.Add("A completed event cannot take place in the future.");
            if (AttendeePersonIDs.Count == 0)
                mBrokenRules.Add("At least one attendee is required.");
        }

        public List<string> GetAllBrokenRules()
        {
            return mBrokenRules.ToList();
        }

        /// <summary>
        /// Stores a valid event under a new ID; an invalid one throws.
        /// </summary>
        public object Save()
        {
            CheckAllRules();
            if (mBrokenRules.Any())
                throw new InvalidOperationException("The training event is not valid: " + string.Join(" ", mBrokenRules));
            DataStore.Add(this);
            return this;
        }
    }
}

namespace OblaVo.Bacchus.BusinessObjects.TrainingCommon
{
    /// <summary>
    /// The person must do the course.
    /// </summary>
    public class TrainingRequirement : BaseObject
    {
        public int PersonID { get; set; }

        public int CourseID { get; set; }
    }

    public class PossibleAttendeesList : List<Person>
    {
        /// <summary>
        /// The people who fit the condition; with outstandingOnly, only those required to do the
        /// course who have no completed event of it.
        /// </summary>
        public static PossibleAttendeesList GetPossibleAttendeesList(Condition condition, int courseId, bool outstandingOnly)
        {
            var criteria = ConditionTranslator.ToCriteria(condition, "Training");
            var required = DataStore.All<TrainingRequirement>().Where(r => r.CourseID == courseId).Select(r => r.PersonID).ToList();
            var attended = DataStore.All<TrainingEvent>().Where(e => e.CourseID == courseId).SelectMany(e => e.AttendeePersonIDs).ToList();
            var list = new PossibleAttendeesList();
            list.AddRange(DataStore.All<Person>().Where(p => CriteriaEvaluator.Fit(p, criteria)
                && (!outstandingOnly || (required.Contains(p.ID) && !attended.Contains(p.ID)))));
            return list;
        }
    }
}
