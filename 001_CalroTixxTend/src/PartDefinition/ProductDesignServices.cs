using System;
using System.Collections.Generic;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services;
using CalroTix.xTend.API;
using CalroTix.xTend;
using System.ServiceModel;

namespace CalroTix.xTend.PartDefinition
{
    /// <summary>
    /// Implements the IProductDesignServices service contract
    /// </summary>
    public class ProductDesignServices : xTendServicesBase, IProductDesignServices
    {
        #region IProductDesignServices Implementation

        /// <summary>
        /// Gets the ECAD information for an assembly part.
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="partId">The ID of the assembly to return</param>
        /// <returns>A PCBPanel instance for the requested assembly.</returns>
        public DataObjects.PCBPanel GetECAD(Guid sessionId, Guid partId)
        {
            PCBPanel pcbPanel = null;

            ChannelFactoryHelper.UsingProductDesignServiceClient(productDesignServices =>
                pcbPanel = productDesignServices.GetECAD(sessionId, partId));

            return pcbPanel;
        }

        /// <summary>
        /// Imports a set of product design files for an assembly part.
        /// The sessionId passed must have ProductDesignManagement privileges for the customer
        /// that the part is associated with.
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="partId">The ID of the assembly to import data for</param>
        /// <param name="dataFiles">The set files with their contents to import</param>
        /// <remarks>file.FileId will be assigned by the xTend system on each file</remarks>
        /// <exception type="CalroTix.xTend.Exceptions.ProductDesignImportException | CalroTix.xTend.Exceptions.PartNumberNotFoundException | CalroTix.xTend.Exceptions.SessionExpiredException | CalroTix.xTend.Exceptions.FiberInsufficientPrivilegesException">
        /// </exception>
        public void ImportDesignFiles(Guid sessionId, Guid partId, FileContent[] dataFiles)
        {
            ChannelFactoryHelper.UsingProductDesignServiceClient(productDesignServices =>
                productDesignServices.ImportDesignFiles(sessionId, partId, dataFiles));
        }

        /// <summary>
        /// Retrieves a list of the design data files imported for an assembly part.
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="partId">The ID of the assembly or part to retrieve the files for</param>
        /// <returns>A list of FileItem objects</returns>
        public IEnumerable<DataObjects.FileItem> GetDesignFiles(Guid sessionId, Guid partId)
        {
            IEnumerable<DataObjects.FileItem> files = null;

            ChannelFactoryHelper.UsingProductDesignServiceClient(productDesignServices =>
                files = productDesignServices.GetDesignFiles(sessionId, partId));

            return files;
        }

        /// <summary>
        /// Retrieves the file content for a design data file
        /// </summary>
        /// <param name="sessionId">The users session id</param>
        /// <param name="fileItemId">The ID of the FileItem to retrieve</param>
        /// <returns>The FileContent instance representing the data content</returns>
        public FileContent GetDesignFileContent(Guid sessionId, Guid fileItemId)
        {
            FileContent content = null;

            ChannelFactoryHelper.UsingProductDesignServiceClient(productDesignServices =>
                content = productDesignServices.GetDesignFileContent(sessionId, fileItemId));

            return content;
        }
        #endregion
    }
}
