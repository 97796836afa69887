/*
 * Declares a WCF contract with one operation that takes a ReceivedMaterial and returns a Batch.
 */
using System;
using System.ServiceModel;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services.ExceptionHandling;

namespace CalroTix.xTend.Services
{
    [ServiceContract]
    [APIExceptionMarshallingBehavior]
    public interface IReceivingServices
    {
        [OperationContract]
        Batch ReceiveMatierials(Guid sessionId, ReceivedMaterial material);
    }
}
