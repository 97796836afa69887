/*
 * WCF contract for searching, creating, updating and deleting batches and work orders, acting on
 * batch approval items and linking batches to orders. Every operation takes the session id first,
 * and APIExceptionMarshallingBehavior is applied to the contract.
 */
using System;
using System.ServiceModel;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services.ExceptionHandling;

namespace CalroTix.xTend.Services
{

[ServiceContract]
[APIExceptionMarshallingBehavior]
public interface IBatchServices
{



		/// <summary>
		/// Criteria and sort directives are arrays, with paging set by pageSize and pageNumber.
		/// </summary>
		[OperationContract]
		PagedSearchResults<Batch> FindBatches(Guid sessionId, BatchSearchCriteria[] criteria, BatchSortDirective[] sorting, int pageSize, int pageNumber);


		[OperationContract]
		Batch CreateBatch(Guid sessionId, Batch newBatch);


		[OperationContract]
		Batch UpdateBatch(Guid sessionId, Batch batch);


		[OperationContract]
		void DeleteBatch(Guid sessionId, Guid batchId);


		[OperationContract]
		WorkOrder FindWorkOrderByNumber(Guid sessionId, string orderNumber);


		[OperationContract]
		WorkOrder CreateWorkOrder(Guid sessionId, WorkOrder newOrder);


		[OperationContract]
		WorkOrder UpdateWorkOrder(Guid sessionId, WorkOrder newOrder);


		[OperationContract]
		void DeleteWorkOrder(Guid sessionId, Guid orderId);


		[OperationContract]
		ApprovalItem GetBatchApproval(Guid sessionId, Guid batchId);


		/// <summary>
		/// The approval item is given by id, and the ApprovalStatus value is the action to be
		/// carried out.
		/// </summary>
		[OperationContract]
		void ExecuteApprovalItemAction(Guid sessionId, Guid approvalItemId, string userGroupName, string userName, ApprovalStatus action, string comments);


		[OperationContract]
		void UpdateWorkOrderLineItems(Guid sessionId, Guid orderId, OrderLineItem[] lineItems);


		/// <summary>
		/// Links an existing batch to an existing order, both given by id. RemoveBatchFromOrder
		/// takes the same pair.
		/// </summary>
		[OperationContract]
		void AddBatchToOrder(Guid sessionId, Guid orderId, Guid batchId);


		[OperationContract]
		void RemoveBatchFromOrder(Guid sessionId, Guid orderId, Guid batchId);
}

}
