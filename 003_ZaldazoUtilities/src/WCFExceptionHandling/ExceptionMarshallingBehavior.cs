/*
 * A WCF behavior that installs this namespace's exception handling types; it can be placed as an
 * attribute on interfaces or added through ExceptionMarshallingElement in configuration. It hooks
 * in at service, endpoint or contract level. Each dispatch-side hook ends in adding an
 * ExceptionMarshallingErrorHandler to a channel dispatcher, and each client-side hook ends in
 * adding an ExceptionMarshallingMessageInspector to the client runtime. Both helpers skip the add
 * when one of their type is already present, so attaching the behavior at more than one level
 * still installs a single instance per runtime.
 */
namespace Zaldazo.Utilities.WCFExceptionHandling
{
    #region Using Statements.
    using System;
    using System.Collections.ObjectModel;
    using System.ServiceModel;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    #endregion

    /// <summary>
    /// Add this behavior to I{Service} interface definitions.
    /// This is a workaround for .NET 4.0 so that it won't marshall exceptions, which by default it does for some unknown reason.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface, Inherited=false)]
    public class ExceptionMarshallingBehavior : Attribute, IServiceBehavior, IEndpointBehavior, IContractBehavior
    {
        void IContractBehavior.AddBindingParameters(ContractDescription contract, ServiceEndpoint endpoint, BindingParameterCollection parameters)
        {
        }

        void IContractBehavior.ApplyClientBehavior(ContractDescription contract, ServiceEndpoint endpoint, ClientRuntime runtime)
        {
            ApplyClientBehavior(runtime);
        }

        void IContractBehavior.ApplyDispatchBehavior(ContractDescription contract, ServiceEndpoint endpoint, DispatchRuntime runtime)
        {
            // The contract hook works on the channel dispatcher that owns this contract's dispatch
            // runtime.
            ApplyDispatchBehavior(runtime.ChannelDispatcher);
        }

        void IContractBehavior.Validate(ContractDescription contract, ServiceEndpoint endpoint)
        {
        }

        void IEndpointBehavior.AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection parameters)
        {
        }

        void IEndpointBehavior.ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime runtime)
        {
            ApplyClientBehavior(runtime);
        }

        void IEndpointBehavior.ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher dispatcher)
        {
            // The endpoint hook reaches the same channel dispatcher, so combined with the contract
            // hook the duplicate check below matters.
            ApplyDispatchBehavior(dispatcher.ChannelDispatcher);
        }

        void IEndpointBehavior.Validate(ServiceEndpoint endpoint)
        {
        }

        void IServiceBehavior.AddBindingParameters(ServiceDescription service, ServiceHostBase host, System.Collections.ObjectModel.Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters)
        {
        }

        /// <summary>
        /// At service level the handler goes onto every channel dispatcher of the host, covering
        /// all of its endpoints.
        /// </summary>
        void IServiceBehavior.ApplyDispatchBehavior(ServiceDescription service, ServiceHostBase host)
        {
            foreach (ChannelDispatcher channelDispatcher in host.ChannelDispatchers)
            {
                ApplyDispatchBehavior(channelDispatcher);
            }
        }

        void IServiceBehavior.Validate(ServiceDescription service, ServiceHostBase host)
        {
        }

        private void ApplyClientBehavior(ClientRuntime runtime)
        {
            // Make sure the behavior isn't applied to the same runtime more than once.
            foreach (IClientMessageInspector inspector in runtime.MessageInspectors)
            {
                if (inspector is ExceptionMarshallingMessageInspector)
                {
                    return;
                }
            }

            // The inspector is appended after any inspectors already registered on the runtime.
            runtime.MessageInspectors.Add(new ExceptionMarshallingMessageInspector());
        }

        private void ApplyDispatchBehavior(ChannelDispatcher dispatcher)
        {
            // Make sure the behavior isn't applied to the same runtime more than once.
            foreach (IErrorHandler handler in dispatcher.ErrorHandlers)
            {
                if (handler is ExceptionMarshallingErrorHandler)
                {
                    return;
                }
            }

            // Appended to the end of ErrorHandlers, so WCF runs it after handlers already in the
            // collection.
            dispatcher.ErrorHandlers.Add(new ExceptionMarshallingErrorHandler());
        }
    }
}
