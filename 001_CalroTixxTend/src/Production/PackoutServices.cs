/*
 * Exposes packing-list lookups and pack/unpack actions as a per-call WCF service, forwarding each
 * one to a packout service proxy obtained through ChannelFactoryHelper. The lookup methods capture
 * the proxy's result in a local inside an anonymous delegate and return it. The pack and unpack
 * methods return nothing.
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
    [ServiceContract(Namespace = xTendServicesBase.TargetNamespace)]
	[ServiceBehavior(InstanceContextMode=InstanceContextMode.PerCall)]
    public class PackoutServices : xTendServicesBase, IPackoutServices
    {
		#region Interface IPackoutServices
		/// <summary>
		/// The optional step and batch ids are forwarded as they are, null included, so this method
		/// gives a null id no meaning of its own.
		/// </summary>
		public PackingList GetPackingList(Guid sessionId, Guid operationId, Guid? stepId, Guid? batchId)
		{
			PackingList packingList = null;
			ChannelFactoryHelper.UsingPackoutServiceClient(
				delegate(IPackoutServices proxy)
				{
					packingList = proxy.GetPackingList(sessionId, operationId, stepId, batchId);
				}
			);
			return packingList;
		}

		public PackingList GetGlobalPackingList(Guid sessionId, string packoutOperation)
		{
			PackingList packingList = null;
			ChannelFactoryHelper.UsingPackoutServiceClient(
				delegate(IPackoutServices proxy)
				{
					packingList = proxy.GetGlobalPackingList(sessionId, packoutOperation);
				}
			);
			return packingList;
		}

		/// <summary>
		/// Every argument is passed to the proxy unchanged, including null optional ids, and
		/// nothing is validated here.
		/// </summary>
		public void PackItem(Guid sessionId, PackingListItem listItem, string containerUID, string itemUID, 
			Guid? batchId, Guid? operationId, Guid? workstationId)
		{
			ChannelFactoryHelper.UsingPackoutServiceClient(
				delegate(IPackoutServices proxy)
				{
					proxy.PackItem(sessionId, listItem, containerUID, itemUID, batchId, operationId, workstationId);
				}
			);
		}

		public void UnpackItem(Guid sessionId, PackingListItem listItem, string containerUID, string itemUID)
		{
			ChannelFactoryHelper.UsingPackoutServiceClient(
				delegate(IPackoutServices proxy)
				{
					proxy.UnpackItem(sessionId, listItem, containerUID, itemUID);
				}
			);
		}
		#endregion
    }
}
