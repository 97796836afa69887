using System;

using CalroTix.xTend.API;
using CalroTix.xTend.Services;
using CalroTix.xTend.DataObjects;

namespace CalroTix.xTend.PartDefinition
{
    /// <summary>
    /// Façade for taking care of all xTend BOMServices service calls.
    /// </summary>
    public class BOMServices : xTendServicesBase, IBOMServices
    {
        /// <summary>
        /// Retrieves the bom by the part identifier.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="partId">The part id.</param>
        /// <returns></returns>
        public BOM GetBOM(Guid sessionId, Guid partId)
        {
            BOM bom = null;
            ChannelFactoryHelper.UsingBOMServiceClient((IBOMServices proxy) => 
            { 
                bom =  proxy.GetBOM(sessionId, partId);
            });

            return bom;
        }

        /// <summary>
        /// Retrieves the bom by the part number.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="partNumber">The part number.</param>
        /// <param name="revision">The part revision.</param>
        /// <returns></returns>
        public BOM GetBOMByPartNumber(Guid sessionId, string partNumber, string revision)
        {
            BOM bom = null;
            ChannelFactoryHelper.UsingBOMServiceClient((IBOMServices proxy) =>
            {
                bom = proxy.GetBOMByPartNumber(sessionId, partNumber, revision);
            });

            return bom;
        }

        /// <summary>
        /// Validates the bom.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="partId">The part id.</param>
        /// <param name="bom">The bom.</param>
        /// <returns></returns>
        public BOMOperationResults ValidateBOM(Guid sessionId, Guid partId, BOM bom)
        {
            BOMOperationResults results = null;
            ChannelFactoryHelper.UsingBOMServiceClient((IBOMServices proxy) =>
            {
                results = proxy.ValidateBOM(sessionId, partId, bom);
            });

            return results;
        }

        /// <summary>
        /// Imports the and publish bom.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        /// <param name="partId">The part id.</param>
        /// <param name="bom">The bom.</param>
        /// <returns></returns>
        public BOMOperationResults ImportAndPublishBOM(Guid sessionId, Guid partId, BOM bom)
        {
            BOMOperationResults results = null;
            ChannelFactoryHelper.UsingBOMServiceClient((IBOMServices proxy) =>
            {
                results = proxy.ImportAndPublishBOM(sessionId, partId, bom);
            });

            return results;
        }
    }
}
