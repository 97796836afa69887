/*
 * Declares the WCF contract for factory resources. It lists factories, and lists or finds
 * resources by FactoryResourceType. It updates stock, cold storage and tempering oven resources,
 * and manages the stock locations under a parent resource. Stock locations are read by parent Guid
 * and then defined, updated, added or deleted as arrays, several per call.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services.ExceptionHandling;

namespace CalroTix.xTend.Services
{
    [ServiceContract]
    [APIExceptionMarshallingBehavior]
    public interface IResourceServices
    {
        [OperationContract]
        IEnumerable<Factory> GetAllFactories(Guid sessionId);

        /// <summary>
        /// If FactoryResourceType is declared with the Flags attribute, several resource kinds can
        /// be combined in the one types value.
        /// </summary>
        [OperationContract]
        IEnumerable<ResourceBase> GetResourcesOfType(Guid sessionId, FactoryResourceType types);

        [OperationContract]
        ResourceBase FindResource(Guid sessionId, string name, FactoryResourceType types);

        [OperationContract]
        IEnumerable<StockLocation> GetStockLocations(Guid sessionId, Guid parentId);

        [OperationContract]
        void UpdateStock(Guid sessionId, Stock stock);

        [OperationContract]
        void UpdateColdStorage(Guid sessionId, ColdStorage coldStorage);

        [OperationContract]
        void UpdateTemperingOven(Guid sessionId, TemperingOven oven);

        [OperationContract]
        void DefineStockLocations(Guid sessionId, Guid resourceId, StockLocation[] stockLocations);

        [OperationContract]
        void UpdateStockLocations(Guid sessionId, StockLocation[] stockLocations);

        [OperationContract]
        void AddStockLocations(Guid sessionId, Guid parentId, StockLocation[] newStockLocation);

        [OperationContract]
        void DeleteStockLocations(Guid sessionId, StockLocation[] stockLocations);
    }
}
