/*
 * Moves server exceptions across WCF to the client as real exception objects. The behavior
 * attribute adds an error handler to channel dispatchers on the service side and a message
 * inspector to the client runtime, at service, endpoint or contract level. The error handler logs
 * each error and turns any non-fault exception into a SOAP fault. Its detail is written with
 * NetDataContractSerializer. The client inspector copies fault replies, reads that detail back and
 * throws it, so callers catch the server's exception type instead of a generic fault.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;
using System.IO;
using Zaldazo.Utilities;
using Zaldazo.Utilities.Logging;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace CalroTix.xTend.Services.ExceptionHandling
{
    /// <summary>
    /// This class is used to enable exception marshalling from a service to a client.
    /// </summary>
    public class APIExceptionMarshallingBehavior                
        : Attribute, IServiceBehavior, IEndpointBehavior, IContractBehavior
    {
        #region Implementation of IContractBehavior

        void IContractBehavior.AddBindingParameters(ContractDescription contract, ServiceEndpoint endpoint, BindingParameterCollection parameters)
        {
        }

        void IContractBehavior.ApplyClientBehavior(ContractDescription contract, ServiceEndpoint endpoint, ClientRuntime runtime)
        {
            // The contract-level client path shares the duplicate check with the endpoint path, so
            // applying the attribute at both levels still adds only one inspector.
            ApplyClientBehavior(runtime);
        }

        void IContractBehavior.ApplyDispatchBehavior(ContractDescription contract, ServiceEndpoint endpoint, DispatchRuntime runtime)
        {
            // This adds the handler only to the dispatcher serving this contract's endpoint, while
            // the service-level path covers every dispatcher of the host.
            ApplyDispatchBehavior(runtime.ChannelDispatcher);
        }

        void IContractBehavior.Validate(ContractDescription contract, ServiceEndpoint endpoint)
        {
        }

        #endregion Implementation of IContractBehavior

        #region Implementation of IEndpointBehavior

        void IEndpointBehavior.AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection parameters)
        {
        }

        void IEndpointBehavior.ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime runtime)
        {
            ApplyClientBehavior(runtime);
        }

        void IEndpointBehavior.ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher dispatcher)
        {
            ApplyDispatchBehavior(dispatcher.ChannelDispatcher);
        }

        void IEndpointBehavior.Validate(ServiceEndpoint endpoint)
        {
        }


        #endregion 

        #region Implementation of IServiceBehavior

        void IServiceBehavior.AddBindingParameters(ServiceDescription service, ServiceHostBase host, Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters)
        {
        }

        void IServiceBehavior.ApplyDispatchBehavior(ServiceDescription service, ServiceHostBase host)
        {
            // Each channel dispatcher of the host gets the error handler, and the duplicate check
            // in ApplyDispatchBehavior keeps it to one per dispatcher.
            foreach (ChannelDispatcher channelDispatcher in host.ChannelDispatchers)
            {
                ApplyDispatchBehavior(channelDispatcher);
            }
        }

        void IServiceBehavior.Validate(ServiceDescription service, ServiceHostBase host)
        {
        }

        #endregion Implementation of IServiceBehavior

        #region Helper Methods

        private void ApplyClientBehavior(ClientRuntime runtime)
        {
            // Returns early if an inspector of this type is already registered, because the same
            // attribute can be applied at several levels.
            foreach (var inspector in runtime.MessageInspectors)
            {
                if (inspector is APIExceptionMarshallingMessageInspector)
                    return;
            }
            runtime.MessageInspectors.Add(new APIExceptionMarshallingMessageInspector());
        }

        private void ApplyDispatchBehavior(ChannelDispatcher dispatcher)
        {
            // This uses the same one-per-dispatcher check as the client path, so the error is not
            // handled twice.
            foreach (var errorHandler in dispatcher.ErrorHandlers)
            {
                if (errorHandler is APIExceptionMarshallingErrorHandler)
                    return;
            }
            dispatcher.ErrorHandlers.Add(new APIExceptionMarshallingErrorHandler());
        }

        #endregion

    }

    /// <summary>
    /// This class is used to log error from service operations.
    /// </summary>
    public class APIExceptionMarshallingErrorHandler : IErrorHandler
    {
        #region Implementation of IErrorHandler

        bool IErrorHandler.HandleError(Exception error)
        {
            // Every error is logged, including FaultException, before the return value is chosen.
            AppLog.Error(error);

            // HandleError returns false for FaultException and true for all other exceptions. In
            // WCF, returning true keeps the session and instance context instead of aborting them.
            if (error is FaultException) return false;

            
            return true;
        }

        void IErrorHandler.ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            // A FaultException already carries a fault the client can read, so the fault WCF built
            // is left as it is.
            if (error is FaultException)
                return;

            var code = new FaultCode("Sender");
            var reason = new FaultReason(error.Message);
            object detail;
            // Exceptions of the two base types, or any ArgumentException, go through unchanged as
            // the detail. Any other exception, such as an InvalidOperationException, is wrapped in
            // ZaldazoServerConvertedException. Its message is a resource prefix, a blank line,
            // then the original message.
            if (!(error is ZaldazoExceptionBase) && !(error is xTendExceptionBase) && !(error is ArgumentException))
            {
                detail = new ZaldazoServerConvertedException(Zaldazo.Utilities.Properties.Resources.ZaldazoServerConvertedException_Message + "\r\n\r\n" + error.Message, error);
            }
            else
            {
                detail = error;
            }
            // NetDataContractSerializer writes CLR type information into the detail, and the
            // client inspector needs it to rebuild the same exception type.
            MessageFault faultMessage = MessageFault.CreateFault(code, reason, detail, new System.Runtime.Serialization.NetDataContractSerializer());
            fault = Message.CreateMessage(version, faultMessage, (string)null);
        }

        #endregion
    }

    /// <summary>
    /// This class inspects error messages from the service
    /// </summary>
    internal class APIExceptionMarshallingMessageInspector : IClientMessageInspector
    {
        #region Implementation of IClientMessageInspector

        void IClientMessageInspector.AfterReceiveReply(ref Message reply, object correlationState)
        {
            // Replies that are not faults pass through untouched.
            if (reply.IsFault)
            {
                // The caller closes these messages, hence the using statements.
                using (MessageBuffer buffer = reply.CreateBufferedCopy(int.MaxValue))
                {
                    using (var copy = buffer.CreateMessage()) //this is the copy that we can examine
                    {
                        reply = buffer.CreateMessage(); //this is the copy that gets passed back to the wcf world.

                        object detail = ReadFaultDetail(copy);
                        Exception exception = detail as Exception;

                        if (exception != null)
                        {
                            // Throwing here brings the server's exception to the caller. A detail
                            // that is not an Exception, or cannot be read, leaves the fault to
                            // normal WCF handling.
                            throw exception;
                        }
                    }

                }
            }
        }

        object IClientMessageInspector.BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            return null;
        }

        private static object ReadFaultDetail(Message reply)
        {
            using (var reader = reply.GetReaderAtBodyContents())
            {
                // This scans forward to the first Detail element. If there is none, the reader
                // ends on another node, and the check below returns null.
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "Detail")
                    {
                        break;
                    }
                }

                if (!(reader.NodeType == XmlNodeType.Element && reader.LocalName == "Detail"))
                {
                    return null;
                }
                // This steps inside Detail onto its first child, which holds the serialized
                // object.
                if (!reader.Read())
                {
                    return null;
                }
                var serializer = new System.Runtime.Serialization.NetDataContractSerializer();
                // Type resolution while reading the detail goes through the binder from
                // Zaldazo.Utilities.
                serializer.Binder = new Zaldazo.Utilities.WCFExceptionHandling.ExceptionSerializationBinder();
                try
                {
                    return serializer.ReadObject(reader);
                }
                catch (FileNotFoundException)
                {
                    return null;
                }
                catch (SerializationException)
                {
                        // Malformed or unreadable serialized detail also returns null, so the
                        // original fault goes on to normal handling.
                        return null;
                }
            }
        }


        #endregion
    }
}
