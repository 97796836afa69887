using System;
using System.Net.Security;
using System.ServiceModel;
using CalroTix.xTend.API;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services;

namespace CalroTix.xTend.Messaging
{
    /// <summary>
    /// Façade for taking care of all xTend AlarmServices calls.
    /// </summary>
    public class AlarmServices : xTendServicesBase, IAlarmServices
    {
        /// <summary>
        /// Runs an alarm reaction defined in xEngineering with specific parameters.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="alarmReactionName">Name of the alarm reaction.</param>
        /// <param name="cause">The cause to send to the alarm.</param>
        /// <param name="itemUID">The item UID that is the likely cause of the alarm.</param>
        /// <param name="assemblyId">The assembly id.</param>
        /// <param name="processId">The process id.</param>
        /// <param name="batchId">The batch id.</param>
        public void RunAlarmReaction(Guid sessionId, string alarmReactionName, string cause, string itemUID, Guid? assemblyId = null, Guid? processId = null, Guid? batchId = null)
        {
            ChannelFactoryHelper.UsingAlarmServiceClient((IAlarmServices proxy) =>
                                                             {
                                                                 proxy.RunAlarmReaction(sessionId, alarmReactionName, cause, itemUID, assemblyId, processId, batchId);
                                                             }
                );
        }
    }
}
