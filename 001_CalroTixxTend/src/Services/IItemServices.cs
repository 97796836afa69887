/*
 * Declares the WCF contract for item records. It covers paged search, lookups by string UID or by
 * Guid, child, parent and historical-relationship navigation, and create and update. It also holds
 * state-changing calls such as consume, move, block, split and splice. Every operation takes a
 * session Guid first, and the mutating calls address an item by its Guid id.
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
    public interface IItemServices
    {
        /// <summary>
        /// The criteria and sort arrays are serialized whole, so a null array and an empty array
        /// reach the implementation as different values; pageSize and pageNumber pick the page of
        /// results returned.
        /// </summary>
        [OperationContract]
        PagedSearchResults<Item> FindItems(Guid sessionId, ItemSearchCriteria[] searchCriteria, ItemSortDirective[] sorting, int pageSize, int pageNumber);

        [OperationContract]
        Item GetItem(Guid sessionId, string itemUID);

        /// <summary>
        /// Each GetItem variant has its own method name because a WCF contract cannot hold two
        /// operations with the same name; adding an overload without an explicit OperationContract
        /// Name makes the contract fail to load.
        /// </summary>
        [OperationContract]
        Item GetItemWithClassification(Guid sessionId, string itemUID, ItemClassification classification);

        [OperationContract]
        Item GetItemById(Guid sessionId, Guid itemId);

        [OperationContract]
        Item GetItemWithChildren(Guid sessionId, string itemUID, ItemClassification classification, bool allDescendants);

        /// <summary>
        /// WCF serializes a returned IEnumerable after the method body has returned, so a lazily
        /// yielding implementation runs its work, and throws its errors, during serialization.
        /// </summary>
        [OperationContract]
        IEnumerable<Item> GetItemChildren(Guid sessionId, Guid itemId, bool allDescendants);

        [OperationContract]
        Item GetItemParent(Guid sessionId, Guid itemId);

        [OperationContract]
        IEnumerable<HistoricalRelationship> GetItemHistoricalRelationships(Guid sessionId, Guid itemId);

        [OperationContract]
        Item CreateItem(Guid sessionId, Item newItem);

        [OperationContract]
        Item CreateOrUpdateItem(Guid sessionId, Item item);

        [OperationContract]
        Item UpdateItem(Guid sessionId, Item item);

        [OperationContract]
        void UpdateItemPrimaryUID(Guid sessionId, Guid itemId, string newUID);

        [OperationContract]
        void DeleteItem(Guid sessionId, Guid itemId);

        [OperationContract]
        void ConsumeItem(Guid sessionId, Guid itemId, double quantity, string batchName);

        [OperationContract]
        void MoveItem(Guid sessionId, Guid itemId, string locationCode);

        [OperationContract]
        void RemoveItemFromStock(Guid sessionId, Guid itemId);

        [OperationContract]
        void DecommissionItem(Guid sessionId, Guid itemId);

        [OperationContract]
        void BlockItem(Guid sessionId, Guid itemId);

        [OperationContract]
        void UnblockItem(Guid sessionId, Guid itemId);

        [OperationContract]
        Item SplitItem(Guid sessionId, Guid itemId, double newItemQuantity);

        [OperationContract]
        Item SpliceItem(Guid sessionId, Guid leadingItemId, Guid extensionItemId);

        [OperationContract]
        void OpenMSDItem(Guid sessionId, Guid itemId);

        [OperationContract]
        void SealMSDItem(Guid sessionId, Guid itemId);

        [OperationContract]
        void ResetMSDExposureTime(Guid sessionId, Guid itemId);

    }
}
