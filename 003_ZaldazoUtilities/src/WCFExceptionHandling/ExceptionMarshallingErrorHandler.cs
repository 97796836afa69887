namespace Zaldazo.Utilities.WCFExceptionHandling
{
    #region Using Statements.
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Dispatcher;
    using Zaldazo.Utilities.Logging;
    using Zaldazo.Utilities.Properties;
    #endregion

    /// <summary>
    /// The ExceptionMarshallingErrorHandler for .NET 4.0.
    /// For reasons unknown .NET 4.0 has the behavior of marshalling exceptions. 
    /// This means that if an exception gets thrown within a service on the server it gets passed to the client that consumes the service.
    /// For resilency this is bad, so we turn that off by returning true for HandleError.  Cool.
    /// </summary>
    public class ExceptionMarshallingErrorHandler : IErrorHandler
    {
        bool IErrorHandler.HandleError(Exception error)
        {
            AppLog.Error(error);
            if (error is FaultException)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        void IErrorHandler.ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
            // If it is a FaultException then it is already labled with an error
            // and thus it is up to the server to send back the error that it specified
            // to the user.
            if(error is FaultException)
            {
                return;
            }

            // Create the FaultCode and Reason.
            FaultCode faultCode = new FaultCode("Sender");
            FaultReason faultReason = new FaultReason(error.Message);

            // Create the section of text version that fits what is needed in the XML.
            string convertedMessage = 
                Resources.ZaldazoServerConvertedException_Message + "\r\n\r\n" + error.Message;

            // For .NET, try to send back a fault if we can.
            if (error is ZaldazoExceptionBase)
            {
                fault = Message.CreateMessage(version, MessageFault.CreateFault(faultCode, faultReason, error, new NetDataContractSerializer()), null);
                
            }
            else
            {
                ZaldazoServerConvertedException convertedException = new ZaldazoServerConvertedException(convertedMessage, error);
                fault = Message.CreateMessage(version, MessageFault.CreateFault(faultCode, faultReason, convertedException, new NetDataContractSerializer()), null);
            }
        }
    }
}
