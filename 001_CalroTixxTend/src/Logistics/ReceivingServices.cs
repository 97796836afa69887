using System;
using System.Linq;
using System.Net.Security;
using System.ServiceModel;

using CalroTix.xTend.API;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services;

namespace CalroTix.xTend.Logistics
{
    /// <summary>
    /// Facade for taking care of all xTend ReceivingServices calls
    /// </summary>
    public class ReceivingServices : xTendServicesBase, IReceivingServices
    {
        /// <summary>
        /// Receives materials from a supplier. The received materials 
        /// will trigger the creation of a batch.
        /// </summary>
        /// <param name="sessionId">The sessionId.</param>
        /// <param name="material">The material.</param>
        public Batch ReceiveMatierials(Guid sessionId, ReceivedMaterial material)
        {
            Batch returnValue = null;
            ChannelFactoryHelper.UsingReceivingServiceClient((IReceivingServices proxy) =>
            {
                returnValue = proxy.ReceiveMatierials(sessionId, material);
            });

            return returnValue;
        }
    }
}
