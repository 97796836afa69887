/*
 * Client-side implementation of ITrackingServices that forwards every call, with its arguments
 * unchanged, to a proxy obtained through ChannelFactoryHelper.UsingTrackingServiceClient. Each
 * method follows one pattern: a local result starts as null (or Guid.Empty for operation ids), a
 * lambda assigns the proxy's return value to it through the closure, and the local is returned
 * after the helper call. The class holds no state of its own, so the methods can be called in any
 * order; the session id given first in each call goes straight to the proxy with the rest.
 */
using System;
using System.ServiceModel;
using CalroTix.xTend.API;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services;
using CalroTix.xTend.Services.ExceptionHandling;
using System.Collections.Generic;

namespace CalroTix.xTend.Production

{
/// <summary>
/// Adds no fields to xTendServicesBase, so every call carries all of its context in its own
/// parameters.
/// </summary>
public class TrackingServices : xTendServicesBase, ITrackingServices
{


		/// <summary>
		/// Returns the Item the proxy gives back for a single UID in the batch.
		/// </summary>
		public Item InitializeProduct(Guid sessionId, Guid batchId, string UID)
		{
			// Captured by the lambda below. Only the assignment inside the closure carries the
			// proxy's return value out, and the null set here is what is returned if the lambda is
			// never run.
			Item result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.InitializeProduct(sessionId, batchId, UID);
			});
			return result;
		}


		/// <summary>
		/// Sends the whole UIDs array in one proxy call rather than looping over InitializeProduct,
		/// so a null or empty array is passed on as it is.
		/// </summary>
		public IEnumerable<Item> InitializeProducts(Guid sessionId, Guid batchId, string[] UIDs)
		{
			IEnumerable<Item> result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.InitializeProducts(sessionId, batchId, UIDs);
			});
			return result;
		}


		/// <summary>
		/// Returns the PCBPanelItem produced by the proxy, which is a separate value from the panel
		/// argument that was sent.
		/// </summary>
		public PCBPanelItem InitializePanel(Guid sessionId, Guid batchId, PCBPanelItem panel)
		{
			PCBPanelItem result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.InitializePanel(sessionId, batchId, panel);
			});
			return result;
		}


		/// <summary>
		/// Nothing comes back, so no local is captured and the lambda only forwards the quantity
		/// for the batch.
		/// </summary>
		public void InitializeQuantity(Guid sessionId, Guid batchId, int quantity)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.InitializeQuantity(sessionId, batchId, quantity);
			});
		}


		/// <summary>
		/// The alias is attached to an item given by its id. RemoveAliasUID below finds the alias
		/// by its string alone, with no item id.
		/// </summary>
		public void AddAliasUID(Guid sessionId, Guid itemId, string aliasUID)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.AddAliasUID(sessionId, itemId, aliasUID);
			});
		}


		public void RemoveAliasUID(Guid sessionId, string aliasUID)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.RemoveAliasUID(sessionId, aliasUID);
			});
		}


		/// <summary>
		/// The quantity here is a double, unlike the int quantities taken by the operation and
		/// batch methods.
		/// </summary>
		public Item InitializeMaterial(Guid sessionId, Guid batchId, string UID, double quantity)
		{
			Item result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.InitializeMaterial(sessionId, batchId, UID, quantity);
			});
			return result;
		}


		/// <summary>
		/// Multi-item counterpart of InitializeMaterial: it takes InitializationItem entries in
		/// place of a UID plus quantity pair.
		/// </summary>
		public IEnumerable<Item> InitializeMaterials(Guid sessionId, Guid batchId, InitializationItem[] UIDs)
		{
			IEnumerable<Item> result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.InitializeMaterials(sessionId, batchId, UIDs);
			});
			return result;
		}


		/// <summary>
		/// batchId is nullable and is forwarded as null when the caller has none.
		/// </summary>
		public StartValidationResult ValidateWorkstationSetup(Guid sessionId, Guid operationId, Guid workstationId, Guid? batchId)
		{
			StartValidationResult result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.ValidateWorkstationSetup(sessionId, operationId, workstationId, batchId);
			});
			return result;
		}


		/// <summary>
		/// Checks only the operator user name against the operation and takes no item, batch or
		/// workstation.
		/// </summary>
		public StartValidationResult ValidateOperatorCertification(Guid sessionId, Guid operationId, string operatorUserName)
		{
			StartValidationResult result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.ValidateOperatorCertification(sessionId, operationId, operatorUserName);
			});
			return result;
		}


		/// <summary>
		/// Checks a start for one UID. batchId and workstationId may be null, and
		/// evaluateConditions is passed through unchanged.
		/// </summary>
		public StartValidationResult ValidateStartOperation(Guid sessionId, Guid operationId, string UID, Guid? batchId, bool evaluateConditions, Guid? workstationId, string operatorUserName)
		{
			StartValidationResult result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.ValidateStartOperation(sessionId, operationId, UID, batchId, evaluateConditions, workstationId, operatorUserName);
			});
			return result;
		}


		/// <summary>
		/// Quantity form of ValidateStartOperation. Here batchId is required rather than nullable,
		/// since no UID identifies the items.
		/// </summary>
		public StartValidationResult ValidateStartOperationQuantity(Guid sessionId, Guid operationId, int quantity, Guid batchId, bool evaluateConditions, Guid? workstationId, string operatorUserName)
		{
			StartValidationResult result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.ValidateStartOperationQuantity(sessionId, operationId, quantity, batchId, evaluateConditions, workstationId, operatorUserName);
			});
			return result;
		}


		/// <summary>
		/// The start time is supplied by the caller and is not taken from the local clock here.
		/// </summary>
		public StartResult StartOperation(Guid sessionId, DateTime startTime, Guid operationId, string UID, Guid workstationId, string operatorUserName)
		{
			StartResult result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.StartOperation(sessionId, startTime, operationId, UID, workstationId, operatorUserName);
			});
			return result;
		}


		/// <summary>
		/// Quantity form of StartOperation, so the batch and a count take the place of a UID.
		/// </summary>
		public StartResult StartOperationQuantity(Guid sessionId, DateTime startTime, Guid operationId, Guid batchId, int quantity, Guid workstationId, string operatorUserName)
		{
			StartResult result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.StartOperationQuantity(sessionId, startTime, operationId, batchId, quantity, workstationId, operatorUserName);
			});
			return result;
		}


		/// <summary>
		/// Identifies the work by transactionId and not by operation id. workstationId may be null.
		/// </summary>
		public void PauseOperation(Guid sessionId, DateTime pauseTime, Guid transactionId, Guid? workstationId)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.PauseOperation(sessionId, pauseTime, transactionId, workstationId);
			});
		}


		/// <summary>
		/// proceedOnConditionFailures, statusCode and the nullable exitPathwayId are handed to the
		/// proxy without any check here.
		/// </summary>
		public FinishResult FinishOperation(Guid sessionId, DateTime finishTime, Guid transactionId, bool proceedOnConditionFailures, string statusCode, Guid? exitPathwayId)
		{
			FinishResult result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.FinishOperation(sessionId, finishTime, transactionId, proceedOnConditionFailures, statusCode, exitPathwayId);
			});
			return result;
		}


		/// <summary>
		/// Same as FinishOperation, plus an int quantity for a transaction that was started by
		/// count.
		/// </summary>
		public FinishResult FinishOperationQuantity(Guid sessionId, DateTime finishTime, Guid transactionId, int quantity, bool proceedOnConditionFailures, string statusCode, Guid? exitPathwayId)
		{
			FinishResult result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.FinishOperationQuantity(sessionId, finishTime, transactionId, quantity, proceedOnConditionFailures, statusCode, exitPathwayId);
			});
			return result;
		}


		/// <summary>
		/// Start and finish times travel together in this one call, so no separate transaction id
		/// is passed in or needed.
		/// </summary>
		public TrackingResult TrackThroughOperation(Guid sessionId, DateTime startTime, DateTime finishTime, Guid operationId, string UID, bool proceedOnConditionFailures, string statusCode, Guid? exitPathwayId, Guid workstationId, string operatorUserName)
		{
			TrackingResult result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.TrackThroughOperation(sessionId, startTime, finishTime, operationId, UID, proceedOnConditionFailures, statusCode, exitPathwayId, workstationId, operatorUserName);
			});
			return result;
		}


		/// <summary>
		/// Quantity form of TrackThroughOperation, with a count and a required batchId in place of
		/// a UID.
		/// </summary>
		public TrackingResult TrackQuantityThroughOperation(Guid sessionId, DateTime startTime, DateTime finishTime, Guid operationId, int quantity, Guid batchId, bool proceedOnConditionFailures, string statusCode, Guid? exitPathwayId, Guid workstationId, string operatorUserName)
		{
			TrackingResult result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.TrackQuantityThroughOperation(sessionId, startTime, finishTime, operationId, quantity, batchId, proceedOnConditionFailures, statusCode, exitPathwayId, workstationId, operatorUserName);
			});
			return result;
		}


		/// <summary>
		/// Returns the collection produced by the proxy, which may differ from the newDataItems
		/// array that was sent.
		/// </summary>
		public IEnumerable<TrackedDataItem> RecordNewItemData(Guid sessionId, Guid transactionId, TrackedDataItem[] newDataItems)
		{
			IEnumerable<TrackedDataItem> result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.RecordNewItemData(sessionId, transactionId, newDataItems);
			});
			return result;
		}


		/// <summary>
		/// Same shape as RecordNewItemData, for items that already exist on the transaction.
		/// </summary>
		public IEnumerable<TrackedDataItem> RecordUpdatedItemData(Guid sessionId, Guid transactionId, TrackedDataItem[] updatedDataItems)
		{
			IEnumerable<TrackedDataItem> result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.RecordUpdatedItemData(sessionId, transactionId, updatedDataItems);
			});
			return result;
		}


		/// <summary>
		/// The filters, pageSize and pageNumber go to the proxy unchecked, so any limits or
		/// numbering base are set by the service side.
		/// </summary>
		public PagedSearchResults<TrackedDataItem> GetTrackedItemData(Guid sessionId, Guid itemId, TrackedDataItemFilter filters, int pageSize, int pageNumber)
		{
			PagedSearchResults<TrackedDataItem> result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.GetTrackedItemData(sessionId, itemId, filters, pageSize, pageNumber);
			});
			return result;
		}


		/// <summary>
		/// Links every id in defectIds to one symptom within the given transaction.
		/// </summary>
		public void LinkDefectsToSymptom(Guid sessionId, Guid transactionId, Guid symptomId, Guid[] defectIds)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.LinkDefectsToSymptom(sessionId, transactionId, symptomId, defectIds);
			});
		}


		/// <summary>
		/// Mirror of LinkDefectsToSymptom that takes the same arguments.
		/// </summary>
		public void UnlinkDefectsToSymptom(Guid sessionId, Guid transactionId, Guid symptomId, Guid[] defectIds)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.UnlinkDefectsToSymptom(sessionId, transactionId, symptomId, defectIds);
			});
		}


		/// <summary>
		/// Template and printer are given by name strings and are forwarded without any check.
		/// </summary>
		public void PrintLabel(Guid sessionId, Guid transactionId, string labelTemplateName, string printerName)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.PrintLabel(sessionId, transactionId, labelTemplateName, printerName);
			});
		}


		/// <summary>
		/// itemId is nullable, so materials can be recorded against the transaction without naming
		/// an item.
		/// </summary>
		public void RecordCapturedMaterials(Guid sessionId, Guid transactionId, Guid? itemId, RecordedMaterial[] materials)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.RecordCapturedMaterials(sessionId, transactionId, itemId, materials);
			});
		}


		/// <summary>
		/// parentItemId and position are both nullable and are passed through as null when absent.
		/// </summary>
		public SubAssemblyLoadResult LoadSubAssembly(Guid sessionId, Guid transactionId, Guid? parentItemId, int? position, Guid subAssyItemId, SubAssemblyLoadVerifications verifications)
		{
			SubAssemblyLoadResult result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.LoadSubAssembly(sessionId, transactionId, parentItemId, position, subAssyItemId, verifications);
			});
			return result;
		}


		/// <summary>
		/// Needs only the sub-assembly's own id and takes no transaction, parent or position.
		/// </summary>
		public SubAssemblyLoadResult UnloadSubAssembly(Guid sessionId, Guid subAssyItemId)
		{
			SubAssemblyLoadResult result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.UnloadSubAssembly(sessionId, subAssyItemId);
			});
			return result;
		}


		/// <summary>
		/// Takes the same arguments as LoadSubAssembly and returns the same SubAssemblyLoadResult
		/// type.
		/// </summary>
		public SubAssemblyLoadResult ReplaceSubAssembly(Guid sessionId, Guid transactionId, Guid? parentItemId, int? position, Guid subAssyItemId, SubAssemblyLoadVerifications verifications)
		{
			SubAssemblyLoadResult result=null;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				result = proxy.ReplaceSubAssembly(sessionId, transactionId, parentItemId, position, subAssyItemId, verifications);
			});
			return result;
		}


		/// <summary>
		/// Loads items by UID strings, while RemoveFromCarrier below removes them by item Guids.
		/// </summary>
		public void LoadCarrier(Guid sessionId, Guid carrierId, Guid? transactionId, string[] itemUIDs)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.LoadCarrier(sessionId, carrierId, transactionId, itemUIDs);
			});
		}


		/// <summary>
		/// Puts a single UID at a numbered position. transactionId may be null here as in
		/// LoadCarrier.
		/// </summary>
		public void LoadCarrierPosition(Guid sessionId, Guid carrierId, int position, Guid? transactionId, string itemUID)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.LoadCarrierPosition(sessionId, carrierId, position, transactionId, itemUID);
			});
		}


		/// <summary>
		/// Needs only the carrier id and takes no item list.
		/// </summary>
		public void UnloadCarrier(Guid sessionId, Guid carrierId)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.UnloadCarrier(sessionId, carrierId);
			});
		}


		/// <summary>
		/// Removes by item ids. RemoveFromCarrierByPosition below removes by slot number instead.
		/// </summary>
		public void RemoveFromCarrier(Guid sessionId, Guid carrierId, Guid[] itemIds)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.RemoveFromCarrier(sessionId, carrierId, itemIds);
			});
		}


		/// <summary>
		/// Removes whatever sits at the given position of the carrier.
		/// </summary>
		public void RemoveFromCarrierByPosition(Guid sessionId, Guid carrierId, int position)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.RemoveFromCarrierByPosition(sessionId, carrierId, position);
			});
		}


		/// <summary>
		/// Starts at Guid.Empty, which is what the method returns if the lambda never assigns the
		/// proxy's result.
		/// </summary>
		public Guid GetNextOperation(Guid sessionId, string UID)
		{
			Guid operationId=Guid.Empty;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				operationId = proxy.GetNextOperation(sessionId, UID);
			});
			return operationId;
		}


		/// <summary>
		/// side is a nullable MountSide and is forwarded as null when the caller gives none. The
		/// result defaults to Guid.Empty as in GetNextOperation.
		/// </summary>
		public Guid LookupOperationByWorkstation(Guid sessionId, string UID, Guid workstationId, MountSide? side)
		{
			Guid operationId=Guid.Empty;
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				operationId = proxy.LookupOperationByWorkstation(sessionId, UID, workstationId, side);
			});
			return operationId;
		}


		/// <summary>
		/// Both times come from the caller. workstationId and operatorUserName are forwarded as
		/// they are, including null.
		/// </summary>
		public void RecordIndirectTouchTime(Guid sessionId, Guid batchId, string trackingCode, DateTime startTime, DateTime finishTime, Guid? workstationId, string operatorUserName)
		{
			ChannelFactoryHelper.UsingTrackingServiceClient(proxy =>
			{
				proxy.RecordIndirectTouchTime(sessionId, batchId, trackingCode, startTime, finishTime, workstationId, operatorUserName);
			});
		}


}

}
