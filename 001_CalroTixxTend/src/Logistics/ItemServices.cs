using System;
using System.Linq;
using System.Collections.Generic;
using System.Net.Security;
using System.ServiceModel;

using CalroTix.xTend.API;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services;

namespace CalroTix.xTend.Logistics
{
    /// <summary>
    /// Facade for taking care of all xTend ItemServices calls
    /// </summary>
    public class ItemServices : xTendServicesBase, IItemServices
    {
        /// <summary>
        /// Finds the specified sessionId.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="searchCriteria">The Search Critera</param>
        /// <param name="sorting">The sorting.</param>
        /// <param name="pageSize">The page Size.</param>
        /// <param name="pageNumber">The pageNumber </param>
        public PagedSearchResults<Item> FindItems(Guid sessionId, ItemSearchCriteria[] searchCriteria, ItemSortDirective[] sorting, Int32 pageSize, Int32 pageNumber)
        {
            PagedSearchResults<Item> results = null;

            ChannelFactoryHelper.UsingItemServiceClient((IItemServices proxy) =>
            {
                results = proxy.FindItems(sessionId, searchCriteria, sorting, pageSize, pageNumber);
            });

            return results;
        }

        /// <summary>
        /// Gets the Item that matches the input Unique Identification.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="itemUID">The item UID.</param>
        /// <returns>A matching item</returns>
        public Item GetItem(Guid sessionId, String itemUID)
        {
            Item item = null;
            ChannelFactoryHelper.UsingItemServiceClient((IItemServices proxy) =>
            {
                item = proxy.GetItem(sessionId, itemUID);
            });

            return item;
        }

        /// <summary>
        /// Gets an Item with a specific Classification.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="itemUID">The item UID.</param>
        /// <param name="classification">The item classification.</param>
        /// <returns>An item, or null if no Item with that UID and Classification exists</returns>
        public Item GetItemWithClassification(Guid sessionId, String itemUID, ItemClassification classification)
        {
            Item item = null;
            ChannelFactoryHelper.UsingItemServiceClient((IItemServices proxy) =>
            {
                item = proxy.GetItemWithClassification(sessionId, itemUID, classification);
            });

            return item;
        }

        /// <summary>
        /// Gets the Item for the specified identifier.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="itemId">The item identifier.</param>
        /// <returns>An item, or null if no Item with that identifier exists</returns>
        public Item GetItemById(Guid sessionId, Guid itemId)
        {
            Item item = null;
            ChannelFactoryHelper.UsingItemServiceClient((IItemServices proxy) =>
            {
                item = proxy.GetItemById(sessionId, itemId);
            });

            return item;
        }

        /// <summary>
        /// Gets an Item with all its children.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="itemUID">The item UID.</param>
        /// <param name="classification">The item classification.</param>
        /// <param name="allDescendants">All descendants.</param>
        /// <returns>An Item with all its children.</returns>
        public Item GetItemWithChildren(Guid sessionId, String itemUID, ItemClassification classification, bool allDescendants)
        {
            Item item = null;
            ChannelFactoryHelper.UsingItemServiceClient((IItemServices proxy) =>
            {
                item = proxy.GetItemWithChildren(sessionId, itemUID, classification, allDescendants);
            });

            return item;
        }

        /// <summary>
        ///     Retrieves the parent of an Item.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="itemId">The ID of the Item who's parent we need to retrieve.</param>
        /// <returns>
        ///     Current parent of the specified Item. Null if the item has no parent.
        /// </returns>
        public Item GetItemParent(Guid sessionId, Guid itemId)
        {
            Item item = null;
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                item = proxy.GetItemParent(sessionId, itemId);
            });

            return item;
        }

        /// <summary>
        /// Gets the direct children of an item. If allDecendants is true, all items in the item hierarchy are returned.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="itemId">The item identifier.</param>
        /// <param name="allDescendants">All descendants.</param>
        /// <returns></returns>
        public IEnumerable<Item> GetItemChildren(Guid sessionId, Guid itemId, bool allDescendants)
        {
            IEnumerable<Item> items = null;
            ChannelFactoryHelper.UsingItemServiceClient(
                delegate (IItemServices proxy)
                {
                    items = proxy.GetItemChildren(sessionId, itemId, allDescendants);
                }
            );
            return items;
        }

        /// <summary>
        /// Gets the historical relationships (origins and descendants).
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="itemId">The item identifier.</param>
        /// <returns></returns>
        public IEnumerable<HistoricalRelationship> GetItemHistoricalRelationships(Guid sessionId, Guid itemId)
        {
            IEnumerable<HistoricalRelationship> relationships = null;
            ChannelFactoryHelper.UsingItemServiceClient(
                delegate (IItemServices proxy)
                {
                    relationships = proxy.GetItemHistoricalRelationships(sessionId, itemId);
                }
            );
            return relationships;
        }

        /// <summary>
        /// Creates the Item.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="newItem">The item.</param>
        /// <returns></returns>
        public Item CreateItem(Guid sessionId, Item newItem)
        {
            Item item = null;
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                item = proxy.CreateItem(sessionId, newItem);
            });

            return item;
        }

        /// <summary>
        /// Creates an item if the item does not exists or update the item if the item exists.
        /// 
        /// Creates a new item (equivalent of calling CreateItem), or updates an existing item,
        /// based on the existence of an item with the same primary UID value. If an Item exists
        /// then the same rules apply as the UpdateItem, if not, then the same roles as CreateItem
        /// applies.
        /// 
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public Item CreateOrUpdateItem(Guid sessionId, Item item)
        {
            Item result = null;
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                result = proxy.CreateOrUpdateItem(sessionId, item);
            });

            return result;
        }

        /// <summary>
        /// Updates an Item. The following fields can be modified/upddated: Quantity, Version,
        /// Condition, Expiration Date, Status, the last modified by and the last modified
        /// date fields to values provided through the method call. Improper update attempts may 
        /// result in complex failure cases.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="item">The item.</param>
        /// <returns>The item, or null if not found.</returns>
        public Item UpdateItem(Guid sessionId, Item item)
        {
            Item result = null;
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                result = proxy.UpdateItem(sessionId, item);
            });

            return result;
        }

        /// <summary>
        /// Updates the item primary UID.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="itemId">The itemId of the item to be updated.</param>
        /// <param name="newUID">String to use as new ID.</param>
        public void UpdateItemPrimaryUID(Guid sessionId, Guid itemId, String newUID)
        {
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                proxy.UpdateItemPrimaryUID(sessionId, itemId, newUID);
            });
        }

        /// <summary>
        /// Deletes the Item.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="itemId">The item identifier.</param>
        public void DeleteItem(Guid sessionId, Guid itemId)
        {
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                proxy.DeleteItem(sessionId, itemId);
            });
        }

        /// <summary>
        /// Consume an item by quantity if it supports quantity or removed an item from being a part of an assembly.
        /// If the item supports quantity, the quantity passed in reduces the Item quantity. Once the item quantity
        /// value reaches zero, the item status becomes Consumed.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="itemId">The item identifier.</param>
        /// <param name="quantity">The quantity.</param>
        /// <param name="batchName">Name of the batch.</param>
        public void ConsumeItem(Guid sessionId, Guid itemId, double quantity, String batchName)
        {
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                proxy.ConsumeItem(sessionId, itemId, quantity, batchName);
            });
        }

        /// <summary>
        /// Move the Item to a specific storage location. This will create a material transfer that
        /// will be executed by the Logistics engine. If the end point of the tranfer is remote to
        /// the system, then an export will be performed.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="itemId">The item identifier.</param>
        /// <param name="locationCode">The location code.</param>
        public void MoveItem(Guid sessionId, Guid itemId, String locationCode)
        {
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                proxy.MoveItem(sessionId, itemId, locationCode);
            });
        }

        /// <summary>
        ///     Removes an Item from the system.  This methode is used to physically delete an
        ///     Item from the Item registry. Depending on the Item type, the Item may be deactivated,
        ///     actually removed from the system if an no other object is linked to it or a composite
        ///     item may react to that action by extracting the Item from its composition before
        ///     removing it.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="itemId">The id of the item we need to delete.</param>
        public void RemoveItemFromStock(Guid sessionId, Guid itemId)
        {
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                proxy.RemoveItemFromStock(sessionId, itemId);
            });
        }

        /// <summary>
        ///     Decommissions an existing item. Decommission an Item forcing the system 
        ///     to move the item to the exit location and performing any pre-destruction actions, as required for the specific case.
        /// </summary>
        /// <param name="sessionId">The sesison ID.</param>
        /// <param name="itemId">The target item id.</param>
        public void DecommissionItem(Guid sessionId, Guid itemId)
        {
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                proxy.DecommissionItem(sessionId, itemId);
            });
        }

        /// <summary>
        ///     Blocks an item.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="itemId">The target item id.</param>
        public void BlockItem(Guid sessionId, Guid itemId)
        {
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                proxy.BlockItem(sessionId, itemId);
            });
        }

        /// <summary>
        ///     Unblocks an item.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="itemId">The target item id.</param>
        public void UnblockItem(Guid sessionId, Guid itemId)
        {
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                proxy.UnblockItem(sessionId, itemId);
            });
        }

        /// <summary>
        /// Splits an item by quantity in two halves of equal quantity, the original item and a new item of equal quantity and returns the new item.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="itemId">The item identifier.</param>
        /// <param name="newItemQuantity">The new item quantity.</param>
        /// <returns></returns>
        public Item SplitItem(Guid sessionId, Guid itemId, double newItemQuantity)
        {
            Item item = null;
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                item = proxy.SplitItem(sessionId, itemId, newItemQuantity);
            });

            return item;
        }

        /// <summary>
        /// Splices and item passes as a parameter to the item on which the call is made.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="leadingItemId">The leading item id.</param>
        /// <param name="extensionItemId">The extension item id.</param>
        /// <returns></returns>
        public Item SpliceItem(Guid sessionId, Guid leadingItemId, Guid extensionItemId)
        {
            Item item = null;
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                item = proxy.SpliceItem(sessionId, leadingItemId, extensionItemId);
            });

            return item;
        }

        /// <summary>
        /// Open an item. 
        /// Method triggers the handling of an item that has its exposure time restricted. 
        /// When opening an item that supports MSD behavior, the item's exposure time starts counting.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="itemId">The item id.</param>
        public void OpenMSDItem(Guid sessionId, Guid itemId)
        {
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                proxy.OpenMSDItem(sessionId, itemId);
            });
        }

        /// <summary>
        /// Seal an item.
        /// Method triggers the handling of an item that has its exposure time restricted. 
        /// When sealing an item that supports MSD behavior, the item's exposure time is accumulated, 
        /// and the item will need to be thermally cured before with the restored available time exposure.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="itemId">The item id.</param>
        public void SealMSDItem(Guid sessionId, Guid itemId)
        {
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                proxy.SealMSDItem(sessionId, itemId);
            });
        }

        /// <summary>
        /// Resets an item's available exposure time. 
        /// Method triggers a thermal cure to the targeted item and resets its available exposure time. 
        /// The item must be already sealed.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="itemId">The item id.</param>
        public void ResetMSDExposureTime(Guid sessionId, Guid itemId)
        {
            ChannelFactoryHelper.UsingItemServiceClient(proxy =>
            {
                proxy.ResetMSDExposureTime(sessionId, itemId);
            });
        }
    }
}
