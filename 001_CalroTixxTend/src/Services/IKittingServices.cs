/*
 * Declares the WCF contract for kitting. It reserves materials for a batch, a batch group or a
 * named destination resource, reads and replaces a batch picking list, and picks against the
 * resulting transport orders. The reservation calls return TransportOrder objects, which
 * FindTransportOrders pages through. The pick, unpick, short and swap calls address one transport
 * order item by its Guid.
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
    public interface IKittingServices
    {
        [OperationContract]
        IEnumerable<TransportOrder> ReserveMaterialsForBatch(Guid sessionId, Guid batchId, bool allowMissingParts, DateTime transportOrderExecutionTime);

        /// <summary>
        /// The PickingList passed here has the same type that GetBatchPickingList and
        /// SetBatchPickingList return, so a list can be read, adjusted and sent back.
        /// </summary>
        [OperationContract]
        IEnumerable<TransportOrder> ReserveMaterialsForBatchWithPickingList(Guid sessionId, Guid batchId, PickingList pickingList, bool allowMissingParts, DateTime transportOrderExecutionTime);

        [OperationContract]
        IEnumerable<TransportOrder> ReserveMaterialsForBatchGroup(Guid sessionId, Guid[] batchIds, bool allowMissingParts, DateTime transportOrderExecutionTime);

        [OperationContract]
        IEnumerable<TransportOrder> ReserveMaterials(Guid sessionId, string reservationName, string destinationResource, PickingList pickingList, bool allowMissingParts, DateTime transportOrderExecutionTime);

        [OperationContract]
        PickingList GetBatchPickingList(Guid sessionId, Guid batchId);

        [OperationContract]
        PickingList SetBatchPickingList(Guid sessionId, Guid batchId, PickingList pickingList);

        [OperationContract]
        PagedSearchResults<TransportOrder> FindTransportOrders(Guid sessionId, TransportOrderSearchCriteria[] criteria, TransportOrderSortDirective[] sorting, int pageSize, int pageNumber);

        [OperationContract]
        void PickItem(Guid sessionId, Guid transportOrderItemId, string UID);

        /// <summary>
        /// Unlike PickItem, this returns an Item and takes a quantity, a second UID and a printer
        /// name. FindSubstituteItem below returns the ReplacementItem type that SwapItem accepts.
        /// </summary>
        [OperationContract]
        Item PickItemByQuantity(Guid sessionId, Guid transportOrderItemId, string UID, double quantity, string newUID, string printerName);

        [OperationContract]
        void UnpickItem(Guid sessionId, Guid transportOrderItemId);

        [OperationContract]
        void ShortItem(Guid sessionId, Guid transportOrderItemId);

        [OperationContract]
        IEnumerable<ReplacementItem> FindSubstituteItem(Guid sessionId, Guid transportOrderItemId);

        [OperationContract]
        IEnumerable<TransportOrderItem> SwapItem(Guid sessionId, Guid transportOrderItemId, ReplacementItem[] items);

        [OperationContract]
        IEnumerable<PickedItem> GetPickedItems(Guid sessionId, Guid batchId, string kitGroup);

    }
}
