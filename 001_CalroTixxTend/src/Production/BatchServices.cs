/*
 * Exposes batch, work-order and approval operations as a WCF service and passes every call on to a
 * remote service proxy, with arguments and results unchanged. Each method hands an anonymous
 * delegate to a ChannelFactoryHelper method, which supplies the proxy. The delegate makes the
 * matching call and, where the operation has a return value, stores it in a local that the method
 * then returns. The calls share no state, because the service is created per call. Every operation
 * goes through the batch service client except the approval action, which uses the process service
 * client.
 */
using System;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;

using CalroTix.xTend.API;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services;

namespace CalroTix.xTend.Production
{
	/// <summary>
	/// PerCall instancing gives each incoming request a new instance, so no state carries over
	/// between requests. The contract namespace comes from the constant on the shared base class.
	/// </summary>
	[ServiceContract(Namespace = xTendServicesBase.TargetNamespace)]
	[ServiceBehavior(InstanceContextMode=InstanceContextMode.PerCall)]
	public class BatchServices : xTendServicesBase, IBatchServices
	{
		#region interface IBatchServices

		public PagedSearchResults<Batch> FindBatches(Guid sessionId, BatchSearchCriteria[] criteria, BatchSortDirective[] sorting, int pageSize, int pageNumber)
		{
			// The local must be definitely assigned before the delegate can set it, so it starts
			// as null, and null is what the caller gets if the delegate never assigns it. The
			// criteria, sorting, page size and page number are passed on without any check, so
			// this method sets no paging rules of its own.
			PagedSearchResults<Batch> resultList = null;
			ChannelFactoryHelper.UsingBatchServiceClient(
				delegate(IBatchServices proxy)
				{
					resultList = proxy.FindBatches(sessionId, criteria, sorting, pageSize, pageNumber);
				}
			);

			return resultList;
		}

		/// <summary>
		/// This method follows the same pattern as the rest of the class: a null-initialised local
		/// is captured by the delegate and returned after the helper finishes.
		/// </summary>
		public Batch CreateBatch(Guid sessionId, Batch newBatch)
		{
			Batch result = null;
			ChannelFactoryHelper.UsingBatchServiceClient(
				delegate(IBatchServices proxy)
				{
					result = proxy.CreateBatch(sessionId, newBatch);
				}
			);

			return result;
		}

		public Batch UpdateBatch(Guid sessionId, Batch batch)
		{
			Batch result = null;
			ChannelFactoryHelper.UsingBatchServiceClient(
				delegate(IBatchServices proxy)
				{
					result = proxy.UpdateBatch(sessionId, batch);
				}
			);

			return result;
		}

		public void DeleteBatch(Guid sessionId, Guid batchId)
		{
			ChannelFactoryHelper.UsingBatchServiceClient(
				delegate(IBatchServices proxy)
				{
					proxy.DeleteBatch(sessionId, batchId);
				}
			);
		}

		public WorkOrder FindWorkOrderByNumber(Guid sessionId, string orderNumber)
		{
			WorkOrder result = null;
			ChannelFactoryHelper.UsingBatchServiceClient(
				delegate(IBatchServices proxy)
				{
					result = proxy.FindWorkOrderByNumber(sessionId, orderNumber);
				}
			);

			return result;
		}

		public WorkOrder CreateWorkOrder(Guid sessionId, WorkOrder newOrder)
		{
			WorkOrder result = null;
			ChannelFactoryHelper.UsingBatchServiceClient(
				delegate(IBatchServices proxy)
				{
					result = proxy.CreateWorkOrder(sessionId, newOrder);
				}
			);

			return result;
		}

		public WorkOrder UpdateWorkOrder(Guid sessionId, WorkOrder order)
		{
			WorkOrder result = null;
			ChannelFactoryHelper.UsingBatchServiceClient(
				delegate(IBatchServices proxy)
				{
					result = proxy.UpdateWorkOrder(sessionId, order);
				}
			);

			return result;
		}

		public void DeleteWorkOrder(Guid sessionId, Guid orderId)
		{
			ChannelFactoryHelper.UsingBatchServiceClient(
				delegate(IBatchServices proxy)
				{
					proxy.DeleteWorkOrder(sessionId, orderId);
				}
			);
		}

		public ApprovalItem GetBatchApproval(Guid sessionId, Guid batchId)
		{
			ApprovalItem result = null;
			ChannelFactoryHelper.UsingBatchServiceClient(
				delegate(IBatchServices proxy)
				{
					result = proxy.GetBatchApproval(sessionId, batchId);
				}
			);

			return result;
		}

		/// <summary>
		/// Unlike every other operation in this class, this call is routed through the process
		/// service client and an IProcessServices proxy rather than the batch client. The approval
		/// status and comments are forwarded exactly as given.
		/// </summary>
		public void ExecuteApprovalItemAction(Guid sessionId, Guid approvalItemId, 
			string userGroupName, string userName, ApprovalStatus action, string comments)
		{
			ChannelFactoryHelper.UsingProcessServiceClient(
				delegate(IProcessServices proxy)
				{
					proxy.ExecuteApprovalItemAction(sessionId, approvalItemId, userGroupName, userName, action, comments);
				}
			);
		}

		public void UpdateWorkOrderLineItems(Guid sessionId, Guid orderId, OrderLineItem[] lineItems)
		{
			ChannelFactoryHelper.UsingBatchServiceClient(
				delegate(IBatchServices proxy)
				{
					proxy.UpdateWorkOrderLineItems(sessionId, orderId, lineItems);
				}
			);
		}

		public void AddBatchToOrder(Guid sessionId, Guid orderId, Guid batchId)
		{
			ChannelFactoryHelper.UsingBatchServiceClient(
				delegate(IBatchServices proxy)
				{
					proxy.AddBatchToOrder(sessionId, orderId, batchId);
				}
			);
		}

		public void RemoveBatchFromOrder(Guid sessionId, Guid orderId, Guid batchId)
		{
			ChannelFactoryHelper.UsingBatchServiceClient(
				delegate(IBatchServices proxy)
				{
					proxy.RemoveBatchFromOrder(sessionId, orderId, batchId);
				}
			);
		}
		#endregion		
	}
}
