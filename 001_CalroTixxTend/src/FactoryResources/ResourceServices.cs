using System.Collections.Generic;
using CalroTix.xTend.API;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.FactoryResources;
using CalroTix.xTend.Services;

namespace CalroTix.xTend.FactoryResources
{
    public class ResourceServices : xTendServicesBase, IResourceServices
    {
        #region IResourceServices Members

        /// <summary>
        /// Gets all factories in the database
        /// </summary>
        /// <returns>Collection of all factory objects</returns>
        public IEnumerable<Factory> GetAllFactories(System.Guid sessionId)
        {
            IEnumerable<Factory> result = null;

            ChannelFactoryHelper.UsingResourceServiceClient((proxy) => result = proxy.GetAllFactories(sessionId));

            return result;
        }

        /// <summary>
        /// Retrieves resources of specified types
        /// </summary>
        /// <param name="types">Types of resources to retrieve</param>
        /// <returns>Collection of resource objects of the specified types</returns>
        public IEnumerable<ResourceBase> GetResourcesOfType(System.Guid sessionId, FactoryResourceType types)
        {
            IEnumerable<ResourceBase> result = null;

            ChannelFactoryHelper.UsingResourceServiceClient((proxy) => result = proxy.GetResourcesOfType(sessionId, types));

            return result;
        }

        /// <summary>
        /// Retrieves a resource by name and type
        /// </summary>
        /// <param name="name">Names of resource to get</param>
        /// <param name="types">Type of resource to retrieve</param>
        /// <returns>Resource in the form of a resource base if resource was found otherwise null</returns>
        public ResourceBase FindResource(System.Guid sessionId, string name, FactoryResourceType types)
        {
            ResourceBase result = null;

            ChannelFactoryHelper.UsingResourceServiceClient((proxy) => result = proxy.FindResource(sessionId, name, types));

            return result;
        }

        /// <summary>
        /// Gets all stock locations for specified parent id (factory or another stock location)
        /// </summary>
        /// <param name="parentId">Parent Guid</param>
        /// <returns>Collection of stock location objects</returns>
        public IEnumerable<StockLocation> GetStockLocations(System.Guid sessionId, System.Guid parentId)
        {
            IEnumerable<StockLocation> result = null;

            ChannelFactoryHelper.UsingResourceServiceClient((proxy) => result = proxy.GetStockLocations(sessionId, parentId));

            return result;
        }

        /// <summary>
        /// Updates a stock resource with new information
        /// </summary>
        /// <param name="stock">Stock object with updated information</param>
        public void UpdateStock(System.Guid sessionId, Stock stock)
        {
            ChannelFactoryHelper.UsingResourceServiceClient((proxy) => proxy.UpdateStock(sessionId, stock));
        }

        /// <summary>
        /// Updates a cold storage resource with new information
        /// </summary>
        /// <param name="coldStorage">Cold storage with updated information</param>
        public void UpdateColdStorage(System.Guid sessionId, ColdStorage coldStorage)
        {
            ChannelFactoryHelper.UsingResourceServiceClient((proxy) => proxy.UpdateColdStorage(sessionId, coldStorage));
        }

        /// <summary>
        /// Updates a tempering oven resource with new information
        /// </summary>
        /// <param name="oven">Oven with updated information</param>
        public void UpdateTemperingOven(System.Guid sessionId, TemperingOven oven)
        {
            ChannelFactoryHelper.UsingResourceServiceClient((proxy) => proxy.UpdateTemperingOven(sessionId, oven));
        }

        /// <summary>
        /// Defines stock locations for the specified stock resource
        /// </summary>
        /// <param name="resourceId">Stock resource Guid</param>
        /// <param name="stockLocations">Collection of stock locations to create</param>
        public void DefineStockLocations(System.Guid sessionId, System.Guid resourceId, StockLocation[] stockLocations)
        {
            ChannelFactoryHelper.UsingResourceServiceClient((proxy) => proxy.DefineStockLocations(sessionId, resourceId, stockLocations));
        }


        /// <summary>
        /// Updates stock location properties for the specified stockLocations
        /// </summary>
        /// <param name="stockLocations">Collection of stock locations to update</param>
        public void UpdateStockLocations(System.Guid sessionId, StockLocation[] stockLocations)
        {
            ChannelFactoryHelper.UsingResourceServiceClient((proxy) => proxy.UpdateStockLocations(sessionId, stockLocations));
        }

        /// <summary>
        /// Adds  stock locations below the parent StockLocation
        /// </summary>
        /// <param name="parentId">Id of the parent under which to nest locations</param>
        /// <param name="newStockLocations">Collection of stock locations to create</param>
        public void AddStockLocations(System.Guid sessionId, System.Guid parentId, StockLocation[] newStockLocations)
        {
            ChannelFactoryHelper.UsingResourceServiceClient((proxy) => proxy.AddStockLocations(sessionId, parentId, newStockLocations));
        }

        /// <summary>
        /// Deletes the specified stockLocations
        /// </summary>
        /// <param name="stockLocations">Collection of stock locations to delete</param>
        public void DeleteStockLocations(System.Guid sessionId, StockLocation[] stockLocations)
        {
            ChannelFactoryHelper.UsingResourceServiceClient((proxy) => proxy.DeleteStockLocations(sessionId, stockLocations));
        }

        #endregion
    }   
}
