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
    /// Facade for taking care of all xTend KittingServices calls
    /// </summary>
    public class KittingServices : xTendServicesBase, IKittingServices
    {
        /// <summary>
        ///     Reserve materials for an existing Batch.
        ///     Finds all the materials needed and not currently reserved for the
        ///     specified Batch and creates the corresponding reservation transport
        ///     orders.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="batchId">The id of the batch whose materials we want to reserve</param>
        /// <param name="allowMissingParts">
        ///     If allowed, create a reservation for what is available, instead of
        ///     failing the whole operation. If not allowed, fail the attempt to create a reservation.
        /// </param>
        /// <param name="transportOrderExecutionTime">
        ///     The time at which the transport order must be executed
        /// </param>
        /// <returns>List of transport orders created to effect the required Material transfers</returns>
        public IEnumerable<TransportOrder> ReserveMaterialsForBatch(Guid sessionId, Guid batchId, Boolean allowMissingParts, DateTime transportOrderExecutionTime)
        {
            IEnumerable<TransportOrder> transportOrders = null;
            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    transportOrders = kittingClient.ReserveMaterialsForBatch(sessionId, batchId, allowMissingParts, transportOrderExecutionTime);
                }
            );

            return transportOrders;
        }

        /// <summary>
        ///     Reserve materials for an existing Batch using a custom Picking List.
        ///     Finds all the materials needed and not currently reserved for the
        ///     specified Batch and creates the corresponding reservation transport
        ///     orders.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="batchId">The id of the batch whose materials we want to reserve</param>
        /// <param name="pickingList">The material Picking list.</param>
        /// <param name="allowMissingParts">
        ///     If allowed, create a reservation for what is available, instead of
        ///     failing the whole operation. If not allowed, fail the attempt to create a reservation.
        /// </param>
        /// <param name="transportOrderExecutionTime">
        ///     The time at which the transport order must be executed
        /// </param>
        /// <returns>Transport orders created to effect the required Material transfers</returns>
        public IEnumerable<TransportOrder> ReserveMaterialsForBatchWithPickingList(Guid sessionId, Guid batchId, PickingList pickingList, Boolean allowMissingParts, DateTime transportOrderExecutionTime)
        {
            IEnumerable<TransportOrder> transportOrders = null;
            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    transportOrders = kittingClient.ReserveMaterialsForBatchWithPickingList(sessionId, batchId, pickingList, allowMissingParts, transportOrderExecutionTime);
                }
            );

            return transportOrders;
        }

        /// <summary>
        ///     Reserve materials for an existing Batch Groups.
        ///     Finds all the materials needed and not currently reserved for the
        ///     specified Batches and creates the corresponding reservation transport
        ///     orders.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="batchIds">The ids of the batches whose materials we want to reserve</param>
        /// <param name="allowMissingParts">
        ///     If allowed, create a reservation for what is available, instead of
        ///     failing the whole operation. If not allowed, fail the attempt to create a reservation.
        /// </param>
        /// <param name="transportOrderExecutionTime">
        ///     The time at which the transport order must be executed
        /// </param>
        /// <returns>Transport orders created to effect the required Material transfers</returns>
        public IEnumerable<TransportOrder> ReserveMaterialsForBatchGroup(Guid sessionId, Guid[] batchIds, Boolean allowMissingParts, DateTime transportOrderExecutionTime)
        {
            IEnumerable<TransportOrder> transportOrders = null;
            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    transportOrders = kittingClient.ReserveMaterialsForBatchGroup(sessionId, batchIds, allowMissingParts, transportOrderExecutionTime);
                }
            );

            return transportOrders;
        }

        /// <summary>
        ///     Reserves the specified material and returns the corresponding reservation transport
        ///     orders.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="reservationName">Unique reservation name.</param>
        /// <param name="destinationResource">The destination resource</param>
        /// <param name="pickingList">The pickingList.</param>
        /// <param name="allowMissingParts">
        ///     If allowed, create a reservation for what is available, instead of
        ///     failing the whole operation. If not allowed, fail the attempt to create a reservation.
        /// </param>
        /// <param name="transportOrderExecutionTime">
        ///     The time at which the transport order must be executed
        /// </param>
        /// <returns>Transport orders created to effect the required Material transfers</returns>
        public IEnumerable<TransportOrder> ReserveMaterials(Guid sessionId, String reservationName, String destinationResource, PickingList pickingList, Boolean allowMissingParts, DateTime transportOrderExecutionTime)
        {
            IEnumerable<TransportOrder> transportOrders = null;
            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    transportOrders = kittingClient.ReserveMaterials(sessionId, reservationName, destinationResource, pickingList, allowMissingParts, transportOrderExecutionTime);
                }
            );

            return transportOrders;
        }

        /// <summary>
        ///     Gets the batch material picking list defaults.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="batchId">The batchId.</param>
        /// <returns>
        ///     The picking list containing all the Batch materials.
        /// </returns>
        public PickingList GetBatchPickingList(Guid sessionId, Guid batchId)
        {
            PickingList pickingList = null;
            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    pickingList = kittingClient.GetBatchPickingList(sessionId, batchId);
                }
            );

            return pickingList;
        }

        /// <summary>
        ///     Stores the batch picking list.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="batchId">Id of the batch.</param>
        /// <param name="pickingList">The picking list.</param>
        /// <returns>The persited list.</returns>
        public PickingList SetBatchPickingList(Guid sessionId, Guid batchId, PickingList pickingList)
        {
            PickingList persistedList = null;
            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    persistedList = kittingClient.SetBatchPickingList(sessionId, batchId, pickingList);
                }
            );

            return persistedList;
        }

        /// <summary>
        ///     Finds the specified sessionId.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="criteria">The criteria.</param>
        /// <param name="sorting">The sorting.</param>
        /// <param name="pageSize">The page Size.</param>
        /// <param name="pageNumber">The pageNumber </param>
        public PagedSearchResults<TransportOrder> FindTransportOrders(Guid sessionId, TransportOrderSearchCriteria[] criteria, TransportOrderSortDirective[] sorting, Int32 pageSize, Int32 pageNumber)
        {
            PagedSearchResults<TransportOrder> transportOrders = null;

            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    transportOrders = kittingClient.FindTransportOrders(sessionId, criteria, sorting, pageSize, pageNumber);
                }
            );

            return transportOrders;
        }

        /// <summary>
        ///     Pick the specified item. Validates the item and register the event.
        ///     The item is marked as picked in the system. 
        ///     If the item is expected to be part of a kit, checks if all the items corresponding 
        ///     to the TransportOrder has been picked and if so, composes a new item with 
        ///     will be the representation of the entire kit, and all the components from this 
        ///     kit are updated to reflect the correct location: they are put in the kit.
        ///     The kit is then taken to the exit.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="transportOrderItemId">The id of the transportOrderItem.</param>
        /// <param name="UID">The UID.</param>
        public void PickItem(Guid sessionId, Guid transportOrderItemId, String UID)
        {
            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    kittingClient.PickItem(sessionId, transportOrderItemId, UID);
                }
            );
        }

        /// <summary>
        ///     Pick the specified amount from the item UID. This is useful for blankets CI, RM. For Items that do not support quantity, 
        ///     the entire quantity is used.
        ///     If the item is expected to be part of a kit, checks if all the items corresponding 
        ///     to the TransportOrder has been picked and if so, composes a new item with 
        ///     will be the representation of the entire kit, and all the components from this 
        ///     kit are updated to reflect the correct location: they are put in the kit.
        ///     The kit is then taken to the exit.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="transportOrderItemId">The id of the transportOrderItem.</param>
        /// <param name="UID">The unique identifier of the item that needs to be picked.</param>
        /// <param name="quantity">The quantity.</param>
        /// <param name="newUID">The new UID.</param>
        /// <param name="printerName">Name of the printer to print the new label.</param>
        public Item PickItemByQuantity(Guid sessionId, Guid transportOrderItemId, String UID, Double quantity, String newUID, String printerName)
        {
            Item item = null;
            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    item = kittingClient.PickItemByQuantity(sessionId, transportOrderItemId, UID, quantity, newUID, printerName);
                }
            );

            return item;
        }

        /// <summary>
        ///     Removes an item from the kitting buffer and marked the transportOrderItem unpicked.
        ///     The item is brought back to its origins location (typically it goes back inside the kitting rack).
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="transportOrderItemId">The id of the transportOrderItem.</param>
        public void UnpickItem(Guid sessionId, Guid transportOrderItemId)
        {
            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    kittingClient.UnpickItem(sessionId, transportOrderItemId);
                }
            );
        }

        /// <summary>
        ///     Shorts an item. Shorts the item for which the corresponding kittingd
        ///     transportOrderItem is the one specified. The item is inserted in a local
        ///     quarantine and, if there is an alternative in a different location, kitting
        ///     tries to find one.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="transportOrderItemId">The id of the transportOrderItem.</param>
        public void ShortItem(Guid sessionId, Guid transportOrderItemId)
        {
            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    kittingClient.ShortItem(sessionId, transportOrderItemId);
                }
            );
        }

        /// <summary>
        ///     Finds the substitute item for the item.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="transportOrderItemId">The id of the transportOrderItem.</param>
        /// <returns></returns>
        public IEnumerable<ReplacementItem> FindSubstituteItem(Guid sessionId, Guid transportOrderItemId)
        {
            IEnumerable<ReplacementItem> replacementItemList = null;
            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    replacementItemList = kittingClient.FindSubstituteItem(sessionId, transportOrderItemId);
                }
            );

            return replacementItemList;
        }

        /// <summary>
        ///     Swaps the item with a substitute item as reported from the FindSubstituteItem method.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="transportOrderItemId">The id of the transportOrderItem.</param>
        /// <param name="items">The items.</param>
        /// <returns></returns>
        public IEnumerable<TransportOrderItem> SwapItem(Guid sessionId, Guid transportOrderItemId, ReplacementItem[] items)
        {
            IEnumerable<TransportOrderItem> transportOrderItemList = null;
            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    transportOrderItemList = kittingClient.SwapItem(sessionId, transportOrderItemId, items);
                }
            );

            return transportOrderItemList;
        }

        /// <summary>
        ///     Gets the items for the specified batch which were picked and not cleared.
        /// </summary>
        /// <param name="sessionId">Session ID.</param>
        /// <param name="batchId">The batch id.</param>
        /// <param name="kitGroup">The kit group.</param>
        /// <returns></returns>
        public IEnumerable<PickedItem> GetPickedItems(Guid sessionId, Guid batchId, String kitGroup)
        {
            IEnumerable<PickedItem> pickedItemList = null;
            ChannelFactoryHelper.UsingKittingServiceClient(
                delegate(IKittingServices kittingClient)
                {
                    pickedItemList = kittingClient.GetPickedItems(sessionId, batchId, kitGroup);
                }
            );

            return pickedItemList;
        }
    }
}
