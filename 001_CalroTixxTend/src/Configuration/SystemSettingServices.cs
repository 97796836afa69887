/*
 * Forwards reads and writes of system and personal settings to the remote settings service. Each
 * method hands ChannelFactoryHelper one lambda that makes a single proxy call on a fresh channel,
 * and the getters return whatever value that lambda captured. When ChannelFactoryHelper.ServerName
 * is blank, Using returns without running the lambda, so getters return null and setters do
 * nothing.
 */
using System;
using CalroTix.xTend.API;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services;

namespace CalroTix.xTend.Configuration
{
    /// <summary>
    /// This class handles system setting and personal setting requests.
    /// </summary>
    public class SystemSettingServices : xTendServicesBase, ISystemSettingServices
    {
        #region Implements ISystemSettingServices
        public object GetSystemSetting(Guid sessionId, SystemSettings setting)
        {
            // This stays null if no server name is set, because the lambda never runs.
            object result = null;
            ChannelFactoryHelper.UsingSystemSettingsServiceClient(proxy => result = proxy.GetSystemSetting(sessionId, setting));
            return result;
        }

        public object GetPersonalSetting(Guid sessionId, SystemSettings setting, string userName)
        {
            object result = null;
            ChannelFactoryHelper.UsingSystemSettingsServiceClient(proxy => result = proxy.GetPersonalSetting(sessionId, setting, userName));
            return result;
        }

        public void SetSystemSetting(Guid sessionId, SystemSettings setting, object newValue)
        {
            ChannelFactoryHelper.UsingSystemSettingsServiceClient(proxy => proxy.SetSystemSetting(sessionId, setting, newValue));
        }

        public void SetPersonalSetting(Guid sessionId, SystemSettings setting, string userName, object newValue)
        {
            ChannelFactoryHelper.UsingSystemSettingsServiceClient(proxy => proxy.SetPersonalSetting(sessionId, setting, userName, newValue));
        }
        #endregion        
    }
}
