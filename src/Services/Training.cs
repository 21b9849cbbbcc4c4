/*
 * Serves training operations to web-service callers. Each operation times itself with
 * PerformanceCounterHelper, checks its named parameters, then opens a ServiceSession from the
 * caller's token for the rest of the call. Inside that session it queries or saves business
 * objects and converts them to contract types with the matching translator. Disposing the session
 * at the end of each using block ends the authentication session. Read failures surface as faults,
 * while AddCompletedEvent reports validation and save failures back on the event it was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Activation;
using OblaVo.Filters.Conditions;
using OblaVo.Bacchus.BusinessObjects.TrainingCommon;
using OblaVo.Bacchus.BusinessObjects.Training;
using QPulseWebServices.Core.Sessions;
using QPulseWebServices.Core.Utils;
using QPulseWebServices.Contracts.Data;
using QPulseWebServices.Core.EntityTranslators;

namespace QPulseWebServices.Services
{
    /// <summary>
    /// The error handler attribute adds itself to every channel dispatcher, so an exception
    /// escaping an operation reaches the client as a ServiceFault message, and a
    /// FaultException&lt;ServiceFault&gt; passes through unchanged.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [QPulseWebServices.Core.ExceptionHandling.ErrorHandlerBehavior]
    [System.ServiceModel.ServiceBehaviorAttribute(Namespace = "http://www.qualitysuite.example/QPulseWebServices/v1.2/")]
    public class Training : ServiceBase, QPulseWebServices.Contracts.Service.ITraining
    {
        public QPulseWebServices.Contracts.Data.TrainingEventTemplate[] GetCourses(string token)
        {
            using (new PerformanceCounterHelper("Training.GetCourses", 2))
            {
                ParameterValidation.ValidateParams(new List<object> { token }, new List<string> { "token" });

                // The condition below is built inside the session because opening the session sets
                // the condition translator's identity provider, and disposing the last open
                // session clears it again.
                using (new ServiceSession(token))
                {
                    // The query returns only templates whose IsArchived flag is false.
                    TrainingEventTemplatesList templateList = TrainingEventTemplatesList.GetTrainingEventTemplatesList(
                        new SimpleCondition("TrainingEventTemplate.IsArchived", OblaVo.Filters.Conditions.Operator.IsFalse));

                    return TrainingEventTemplateTranslator.ObjectListToContractList(templateList);
                }
            }
        }

        public QPulseWebServices.Contracts.Data.OutstandingRequirement[] GetOutstandingRequirements(string token, int[] courseIDs)
        {
            using (new PerformanceCounterHelper("Training.GetOutstandingRequirements", 2))
            {
                ParameterValidation.ValidateParams(new List<object> { token, courseIDs }, new List<string> { "token", "courseIDs" });

                using (new ServiceSession(token))
                {
                    var result = new List<QPulseWebServices.Contracts.Data.OutstandingRequirement>();

                    // Every course ID appends its rows into the one shared result list, so an
                    // empty courseIDs array returns an empty array.
                    foreach (int courseId in courseIDs)
                    {
                        OutstandingRequirementItemTranslator.ObjectListToContractList(
                            PossibleAttendeesList.GetPossibleAttendeesList(new SimpleCondition(), courseId, true),
                            courseId,
                            result);
                    }

                    return result.ToArray();
                }
            }
        }

        public QPulseWebServices.Contracts.Data.TrainingEvent AddCompletedEvent(string token, QPulseWebServices.Contracts.Data.TrainingEvent newEvent)
        {
            using (new PerformanceCounterHelper("Training.AddCompletedEvent", 10))
            {
                ParameterValidation.ValidateParams(new List<object> { token, newEvent }, new List<string> { "token", "newEvent" });

                // If the user lacks Training_CanAddCompletedEvent in both the NIS permissions and
                // the new event's extended security info, VerifyPermission throws through
                // Global.Throw. That failure is not caught here, so it escapes as a fault rather
                // than a broken rule.
                using (ServiceSession session = new ServiceSession(token))
                {
                    OblaVo.Bacchus.BusinessObjects.Training.TrainingEvent saved_evt = null;
                    QPulseWebServices.Contracts.Data.TrainingEvent result = null;
                    var brokenRules = new List<QPulseWebServices.Contracts.Data.BrokenRule>();

                    var venueResolver = new QPulseWebServices.Core.Utils.ManagedLists.ReferenceListItemResolver();

                    // Create the event object
                    OblaVo.Bacchus.BusinessObjects.Training.TrainingEvent trainingEvent = OblaVo.Bacchus.BusinessObjects.Training.TrainingEvent.NewTrainingEvent();

                    // Check they can post this type of event
                    session.VerifyPermission(OblaVo.Bacchus.Security.Common.SecurableCommandID.Training_CanAddCompletedEvent, trainingEvent.ExtendedSecurityInfo);

                    // Fill the event object with data from the contract object
                    TrainingEventTranslator tr = new TrainingEventTranslator();
                    // The translator fills trainingEvent by reference and returns the rules broken
                    // while mapping the contract fields.
                    var trBrokenRules = tr.UpdateObjectFromContract(ref trainingEvent, newEvent);

                    trainingEvent.CheckAllRules();
                    trainingEvent.GetAllBrokenRules();

                    // Return any validation errors from the translator
                    if (trBrokenRules.Any())
                    {
                        // Translator errors skip the save entirely.
                        brokenRules.AddRange(trBrokenRules);
                    }
                    else
                    {
                        // Save exceptions become an Error broken rule instead of a fault, so the
                        // error handler never sees them.
                        try
                        {
                            // Attempt to save the event
                            saved_evt = (OblaVo.Bacchus.BusinessObjects.Training.TrainingEvent)trainingEvent.Save();
                            // A null from Save still yields a non-null, empty contract event.
                            result = saved_evt != null ? tr.ObjectToContract(saved_evt) : new QPulseWebServices.Contracts.Data.TrainingEvent();
                        }
                        catch (Exception ex)
                        {
                            brokenRules.Add(new QPulseWebServices.Contracts.Data.BrokenRule() { Description = ex.Message, Severity = BrokenRuleSeverity.Error });
                        }
                    }

                    // Any broken rule sends back the caller's own newEvent with BrokenRules set,
                    // for example one unmapped field gives newEvent with one rule and nothing
                    // saved.
                    if (brokenRules.Count > 0)
                    {
                        newEvent.BrokenRules = brokenRules.ToArray();
                        return newEvent;
                    }

                    // This is reached only after a save that raised no exception.
                    return result;
                }
            }
        }
    }
}
