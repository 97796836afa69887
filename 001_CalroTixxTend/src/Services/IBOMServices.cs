/*
 * WCF contract that reads a BOM by part id or by part number plus revision, and validates or
 * imports and publishes one.
 */
using System;
using System.ServiceModel;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services.ExceptionHandling;

namespace CalroTix.xTend.Services
{
[ServiceContract]
[APIExceptionMarshallingBehavior]
public interface IBOMServices
{



		[OperationContract]
		BOM GetBOM(Guid sessionId, Guid partId);


		[OperationContract]
		BOM GetBOMByPartNumber(Guid sessionId, string partNumber, string revision);


		/// <summary>
		/// Takes the BOM together with the part id and returns BOMOperationResults, the same result
		/// type as ImportAndPublishBOM.
		/// </summary>
		[OperationContract]
		BOMOperationResults ValidateBOM(Guid sessionId, Guid partId, BOM bom);


		[OperationContract]
		BOMOperationResults ImportAndPublishBOM(Guid sessionId, Guid partId, BOM bom);
}

}
