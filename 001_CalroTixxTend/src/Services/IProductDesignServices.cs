/*
 * Declares the WCF contract for a part's design data: its ECAD panel, importing design files,
 * listing them as FileItem entries and fetching one file's content by that entry's Guid.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services.ExceptionHandling;

namespace CalroTix.xTend.Services
{
    [ServiceContract]
    [APIExceptionMarshallingBehavior]
    public interface IProductDesignServices
    {
        [OperationContract]
        PCBPanel GetECAD(Guid sessionId, Guid partId);

        /// <summary>
        /// All files travel in one message, so their combined size is bounded by the binding's
        /// maximum received message size.
        /// </summary>
        [OperationContract]
        void ImportDesignFiles(Guid sessionId, Guid partId, FileContent[] dataFiles);

        [OperationContract]
        IEnumerable<FileItem> GetDesignFiles(Guid sessionId, Guid partId);

        [OperationContract]
        FileContent GetDesignFileContent(Guid sessionId, Guid fileItemId);
    }
}
