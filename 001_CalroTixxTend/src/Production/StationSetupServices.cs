/*
 * Exposes station-setup queries and load/unload actions as a per-call WCF service, each forwarded
 * to a station-setup service proxy obtained through ChannelFactoryHelper. The query methods assign
 * the proxy's result to a local inside an anonymous delegate and return it afterwards. Each of
 * those locals starts as null, so null is returned if the delegate never assigns it. Items can be
 * addressed by Guid id or by UID string, and unloading is offered per item, per location or per
 * workstation. These variants differ only in which proxy operation they call.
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
	/// Performs centralized management of equipment setups, including both workstation setups
	/// and the contents of equipment support locations.
	/// </summary>
    [ServiceContract(Namespace = xTendServicesBase.TargetNamespace)]
	[ServiceBehavior(InstanceContextMode=InstanceContextMode.PerCall)]
    public class StationSetupServices : xTendServicesBase, IStationSetupServices
    {
		#region Interface IStationSetupServices
		public RequiredSetup GetRequiredSetup(Guid sessionId, Guid operationId, Guid workstationId, Guid? batchId)
		{
			RequiredSetup result = null;

			ChannelFactoryHelper.UsingStationSetupServiceClient(
				delegate(IStationSetupServices proxy)
				{
					result = proxy.GetRequiredSetup(sessionId, operationId, workstationId, batchId);
				}
			);

			return result;
		}

		public StationSetup GetCurrentSetup(Guid sessionId, Guid workstationId)
		{
			StationSetup result = null;

			ChannelFactoryHelper.UsingStationSetupServiceClient(
				delegate(IStationSetupServices proxy)
				{
					result = proxy.GetCurrentSetup(sessionId, workstationId);
				}
			);

			return result;
		}

		/// <summary>
		/// This method takes the same operation, workstation and optional batch ids as
		/// GetRequiredSetup. However, it calls a separate proxy operation that returns a
		/// StationSetup instead of a RequiredSetup.
		/// </summary>
		public StationSetup GetCurrentSetupWithRequirements(Guid sessionId, Guid operationId, Guid workstationId, Guid? batchId)
		{
			StationSetup result = null;

			ChannelFactoryHelper.UsingStationSetupServiceClient(
				delegate(IStationSetupServices proxy)
				{
					result = proxy.GetCurrentSetupWithRequirements(sessionId, operationId, workstationId, batchId);
				}
			);
			return result;
		}

		public void LoadItem(Guid sessionId, Guid operationId, Guid itemId, SetupLocation location)
		{
			ChannelFactoryHelper.UsingStationSetupServiceClient(
				delegate(IStationSetupServices proxy)
				{
					proxy.LoadItem(sessionId, operationId, itemId, location);
				}
			);
		}

		/// <summary>
		/// This works like LoadItem, except that the item is identified by its UID string rather
		/// than a Guid. Both methods take the operation id and the target SetupLocation.
		/// </summary>
		public void LoadItemByUID(Guid sessionId, Guid operationId, string itemUID, SetupLocation location)
		{
			ChannelFactoryHelper.UsingStationSetupServiceClient(
				delegate(IStationSetupServices proxy)
				{
					proxy.LoadItemByUID(sessionId, operationId, itemUID, location);
				}
			);
		}

		public void UnloadLocation(Guid sessionId, SetupLocation location)
		{
			ChannelFactoryHelper.UsingStationSetupServiceClient(
				delegate(IStationSetupServices proxy)
				{
					proxy.UnloadLocation(sessionId, location);
				}
			);
		}

		public void UnloadItem(Guid sessionId, Guid itemId)
		{
			ChannelFactoryHelper.UsingStationSetupServiceClient(
				delegate(IStationSetupServices proxy)
				{
					proxy.UnloadItem(sessionId, itemId);
				}
			);
		}

		/// <summary>
		/// This is the UID-string counterpart of UnloadItem, and the string is forwarded unchecked.
		/// </summary>
		public void UnloadItemByUID(Guid sessionId, string itemUID)
		{
			ChannelFactoryHelper.UsingStationSetupServiceClient(
				delegate(IStationSetupServices proxy)
				{
					proxy.UnloadItemByUID(sessionId, itemUID);
				}
			);
		}

		/// <summary>
		/// Unloads the specified workstation.
		/// </summary>
		public void UnloadStation(Guid sessionId, Guid workstationId)
		{
			ChannelFactoryHelper.UsingStationSetupServiceClient(
				delegate(IStationSetupServices proxy)
				{
					proxy.UnloadStation(sessionId, workstationId);
				}
			);
		}

		/// <summary>
		/// Looks up a location by its UID string and returns the proxy's SetupLocation, or null if
		/// the delegate never assigns one.
		/// </summary>
		public SetupLocation GetSetupLocation(Guid sessionId, string locationUID)
		{
			SetupLocation result = null;

			ChannelFactoryHelper.UsingStationSetupServiceClient(
				delegate(IStationSetupServices proxy)
				{
					result = proxy.GetSetupLocation(sessionId, locationUID);
				}
			);

			return result;
		}
		#endregion
    }
}
