/*
 * Declares the WCF contract for workstation setup. It compares the setup an operation requires
 * with what a workstation currently holds, and loads or unloads material at setup locations. Items
 * can be addressed by Guid or by string UID. GetSetupLocation turns a location UID into the
 * SetupLocation object that the load and UnloadLocation calls take.
 */
using System;
using System.ServiceModel;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services.ExceptionHandling;

namespace CalroTix.xTend.Services
{
    [ServiceContract]
    [APIExceptionMarshallingBehavior]
    public interface IStationSetupServices
    {
        /// <summary>
        /// batchId is nullable and may be sent as null.
        /// </summary>
        [OperationContract]
        RequiredSetup GetRequiredSetup(Guid sessionId, Guid operationId, Guid workstationId, Guid? batchId);

        [OperationContract]
        StationSetup GetCurrentSetup(Guid sessionId, Guid workstationId);

        [OperationContract]
        StationSetup GetCurrentSetupWithRequirements(Guid sessionId, Guid operationId, Guid workstationId, Guid? batchId);

        [OperationContract]
        void LoadItem(Guid sessionId, Guid operationId, Guid itemId, SetupLocation location);

        [OperationContract]
        void LoadItemByUID(Guid sessionId, Guid operationId, string itemUID, SetupLocation location);

        [OperationContract]
        void UnloadLocation(Guid sessionId, SetupLocation location);

        [OperationContract]
        void UnloadItem(Guid sessionId, Guid itemId);

        [OperationContract]
        void UnloadItemByUID(Guid sessionId, string itemUID);

        [OperationContract]
        void UnloadStation(Guid sessionId, Guid workstationId);

        [OperationContract]
        SetupLocation GetSetupLocation(Guid sessionId, string locationUID);

    }
}
