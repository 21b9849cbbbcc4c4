using System;
using QPulseWebServices.Contracts.Fault;
using QPulseWebServices.Contracts.Service;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using Microsoft.ApplicationBlocks.ExceptionManagement;
using Message = System.ServiceModel.Channels.Message;

namespace QPulseWebServices.Core.ExceptionHandling
{
    /// <summary>
    /// A service behavior that adds itself as error handler on every channel dispatcher.
    /// HandleError publishes the exception, and ProvideFault maps it to a ServiceFault code.
    /// </summary>
    public class ErrorHandlerBehaviorAttribute : Attribute, IErrorHandler, IServiceBehavior
    {
        /// <summary>
        /// Converts an exception into a faulted message
        /// </summary>
        /// <param name="error"></param>
        /// <param name="version"></param>
        /// <param name="msg"></param>
        public void ProvideFault(Exception error, MessageVersion version, ref Message msg)
        {
            #region catch ordinary Exceptions, don't rethrow

            // Only the inner exception is tested, so a top-level XmlException falls through to the
            // unhandled-exception case.
            if (error.InnerException is XmlException || error.InnerException is SerializationException)
            {
                ReplaceException(version, ref msg, ServiceFaultCode.Serialization_Failed, error.Message);
                return;
            }

            // Both the Csla and CSLA DataPortalException types are matched. The inner message is
            // sent when there is one.
            if (error is Csla.DataPortalException || error is CSLA.DataPortalException)
            {
                //do not reveal server datafiles
                ReplaceException(version, ref msg, ServiceFaultCode.BACCHUS_ExceptionInsideBusinessLogicTier, error.InnerException == null ? error.Message : error.InnerException.Message);
                return;
            }

            #endregion

            #region catch ServiceFaultExceptions generated via "Global.throw()"

            // The exception already carries a ServiceFault, so leaving msg untouched sends it as
            // thrown.
            if (error is FaultException<ServiceFault>)
            {
                return;
            }

            #endregion

            #region catch unhandled exceptions

            // Any other exception gets a fixed message, so its details reach only the published
            // log.
            ReplaceException(version, ref msg, ServiceFaultCode.GeneralFault_UnhandledException, "Unhandled exception. Please check server logs.");

            #endregion
        }

        /// <summary>
        /// Logs the exception through MS Exception Management
        /// </summary>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool HandleError(Exception error)
        {
            ExceptionManager.Publish(error);
            // Returning true tells WCF the error is handled, so the session and instance context
            // are not aborted.
            return true;
        }

        /// <summary>
        /// Validate method used for IServiceBehavior
        /// Does nothing.
        /// </summary>
        /// <param name="serviceDescription"></param>
        /// <param name="serviceHostBase"></param>
        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // Do nothing.
        }

        /// <summary>
        /// AddBindingParameters added for IServiceBehavior
        /// Does nothing.
        /// </summary>
        /// <param name="serviceDescription"></param>
        /// <param name="serviceHostBase"></param>
        /// <param name="endpoints"></param>
        /// <param name="bindingParameters"></param>
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
            // Do nothing.
        }

        /// <summary>
        /// Adds this error handler to the list of error handlers maintained by the IServiceBehavior interface.
        /// </summary>
        /// <param name="serviceDescription"></param>
        /// <param name="serviceHostBase"></param>
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase disp in serviceHostBase.ChannelDispatchers)
            {
                ChannelDispatcher dispatcher = disp as ChannelDispatcher;
                if (dispatcher != null)
                {
                    // Only ChannelDispatcher exposes ErrorHandlers, so other dispatcher types are
                    // skipped.
                    dispatcher.ErrorHandlers.Add(this);
                }
            }
        }

        /// <summary>
        /// Convers a .NET Exception into a Faulted Message
        /// </summary>
        /// <param name="version"></param>
        /// <param name="msg"></param>
        /// <param name="faultCode"></param>
        /// <param name="errorMessage"></param>
        private static void ReplaceException(MessageVersion version, ref Message msg, ServiceFaultCode faultCode, string errorMessage) 
        {
            // The fault detail message and the fault reason carry the same text.
            MessageFault fault = new FaultException<ServiceFault>(new ServiceFault() {FaultCode = faultCode, Message = errorMessage}, new FaultReason(errorMessage)).CreateMessageFault();
            // The third argument is the reply's action, so the error message is used as the action
            // too.
            msg = Message.CreateMessage(version, fault, errorMessage);
        }
    }
}
