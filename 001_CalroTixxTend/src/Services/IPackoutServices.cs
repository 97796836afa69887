/*
 * Declares the WCF contract for packing out. It fetches a packing list per operation or globally
 * by packout operation name, and packs or unpacks a PackingListItem into a container named by UID.
 */
using System;
using System.ServiceModel;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services.ExceptionHandling;

namespace CalroTix.xTend.Services
{
    [ServiceContract]
    [APIExceptionMarshallingBehavior]
    public interface IPackoutServices
    {

        [OperationContract]
        PackingList GetPackingList(Guid sessionId, Guid operationId, Guid? stepId, Guid? batchId);

        [OperationContract]
        PackingList GetGlobalPackingList(Guid sessionId, string packoutOperation);

        [OperationContract]
        void PackItem(Guid sessionId, PackingListItem listItem, string containerUID, string itemUID, Guid? batchId, Guid? operationId, Guid? workstationId);

        [OperationContract]
        void UnpackItem(Guid sessionId, PackingListItem listItem, string containerUID, string itemUID);
    }
}
