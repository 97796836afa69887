using System;
using System.Collections.Generic;
using System.ServiceModel;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services.ExceptionHandling;

namespace CalroTix.xTend.Services
{
    [ServiceContract]
    [APIExceptionMarshallingBehavior]
    public interface ITrackingServices
    {


        /// <summary>
        /// This method initializes a new product every time it is called it does not use any existing product in the system.
        /// If an existing product is required use LoadCarrier or InitializeMaterial instead.
        /// </summary>
        /// <param name="sessionId">The ID of an open Session</param>
        /// <param name="batchId">The ID of an existing batch</param>
        /// <param name="UID">The Unique identifier for the product (Barcode)<br />
        /// Either this or one of itemId, or carrierId must be specified</param>
        /// <returns>Return an item object for the new product</returns>
        [OperationContract]
        Item InitializeProduct(Guid sessionId,Guid batchId, string UID);

        /// <summary>
        /// This method initializes a new products every time it is called it does not use any existing products in the system.
        /// If existing products are required use LoadCarrier or InitializeMaterial instead.
        /// </summary>
        /// <param name="sessionId">The ID of an open Session</param>
        /// <param name="batchId">The ID of an existing batch</param>
        /// <param name="UIDs">The Unique identifiers for the products (Barcode)<br /></param>
        /// <returns>Collection of item objects</returns>
        [OperationContract]
        IEnumerable<Item> InitializeProducts(Guid sessionId, Guid batchId, string[] UIDs);

        /// <summary>
        /// This method initializes a new product every time it is called it does not use any existing product in the system.
        /// If an existing product is required use LoadCarrier or InitializeMaterial instead.
        /// </summary>
        /// <param name="sessionId">The ID of an open Session</param>
        /// <param name="batchId">The ID of an existing batch</param>
        /// <param name="panel">The detail of the PCB panel to create, this can either be a user specified UID or attributes can be specified
        /// which will cause the system to generate the correct UID</param>
        /// <returns>Returns an item containing the details of the new panel</returns>
        [OperationContract]
        PCBPanelItem InitializePanel(Guid sessionId, Guid batchId, PCBPanelItem panel);


        /// <summary>
        /// Initializes a quantity of products in the system with a given batch
        /// </summary>
        /// <param name="sessionId">The ID of an open Session</param>
        /// <param name="batchId">The ID of an existing batch</param>
        /// <param name="quantity">The quantity of product to initialize</param>
        [OperationContract]
        void InitializeQuantity(Guid sessionId, Guid batchId, int quantity);


        [OperationContract]
        void AddAliasUID(Guid sessionId, Guid itemId, string aliasUID);

        [OperationContract]
        void RemoveAliasUID(Guid sessionId, string aliasUID);

        /// <summary>
        /// This method initializes a new material every time it is called it does not use any existing material in the system.
        /// </summary>
        /// <param name="sessionId">The ID of an open Session</param>
        /// <param name="batchId">The ID of an existing batch</param>
        /// <param name="UID">The Unique identifier for the material (Barcode)<br />
        /// Either this or one of itemId, or carrierId must be specified</param>
        /// <param name="quantity">The quantity of the material to some internal UOM. If No quantity is specified a quantity of 1 will be assumed</param>
        /// <returns>Returns an item obejct for the new material</returns>
        [OperationContract]
        Item InitializeMaterial(Guid sessionId, Guid batchId, string UID, double quantity);


        [OperationContract]
        IEnumerable<Item> InitializeMaterials(Guid sessionId, Guid batchId, InitializationItem[] UIDs);


        /// <summary>
        /// This method performs a set of validations and returns a StartValidationResult describing the outcome of those validations, the following validations
        /// are performed -<br />
        /// <ul><li>If a workstationId is specified does that workstation allow checking item setup, if not then it is ignored</li>
        /// <li>If a workstationId and batchId are specified does the batch match the one setup on the workstation, if not then it is ignored.</li></ul>
        /// </summary>
        /// <param name="sessionId">The ID of an open Session</param>
        /// <param name="operationId">The ID of an Operation to be started</param>
        /// <param name="workstationId">The ID of the workstation where the operation will be performed. A null or a Guid.Empty can be specified if no workstation is available
        /// this will result in fewer validations being performed.</param>
        /// <param name="batchId">The ID of the products batch if available. if not available a null can be specified, this will skip validations relating to batches</param>
        /// <returns>Returns a StartValidationResult with the results of validations performed</returns>
        [OperationContract]
        StartValidationResult ValidateWorkstationSetup(Guid sessionId,Guid operationId, Guid workstationId, Guid? batchId);

        /// <summary>
        /// This method performs a set of validations and returns a StartValidationResult describing the outcome of those validations, the following validations
        /// are performed -<br />
        /// <ul><li>If an operatorUserName is specified does that operator have all the certifications required for the operation</li></ul>
        /// </summary>
        /// <param name="sessionId">The ID of an open Session</param>
        /// <param name="operationId">The ID of an Operation to be started</param>
        /// <param name="operatorUserName">The username of the person performming the operation a null or empty string can be specified and this validation will be skipped.</param>
        /// <returns>Returns a StartValidationResult with the results of validations performed</returns>
        [OperationContract]
        StartValidationResult ValidateOperatorCertification(Guid sessionId, Guid operationId, string operatorUserName);

        /// <summary>
        /// This method performs a set of validations and returns a StartValidationResult describing the outcome of those validations, the following validations
        /// are performed -<br />
        /// <ul><li>If a workstationId is specified does that workstation allow checking item setup, if not then it is ignored</li>
        /// <li>If a workstationId and batchId related to the index are specified does the batch match the one setup on the workstation, if not then it is ignored.</li>
        /// <li>If a UID is specified is the item found in the system in the collection of carriers</li>
        /// <li>Is the operation valid for an item / carrier in that location</li>
        /// <li>Do the required conditions pass</li>
        /// <li>Does an operator have all the required certifications</li></ul>
        /// </summary>
        /// <param name="sessionId">The ID of an open Session</param>
        /// <param name="operationId">The ID of an Operation to be started</param>
        /// <param name="UID">The UID of the Product or Carrier to be started at the operation. A null or empty string can be specified to skip related validations</param>
        /// <param name="batchId">The ID of the products batch if available. A null can be specified if not available</param>
        /// <param name="evaluateConditions">If condition evaluations should be performed default should be true</param>
        /// <param name="workstationId">The ID of the workstation where the operation will be performed.</param>
        /// <param name="operatorUserName">The username of the person performming the operation. Where null or an empty string is specified the validation
        /// for operator certifications will be skipped.</param>
        /// <returns>Returns a StartValidationResult with the results of validations performed</returns>
        [OperationContract]
        StartValidationResult ValidateStartOperation(Guid sessionId, Guid operationId, string UID, Guid? batchId, bool evaluateConditions,
            Guid? workstationId, string operatorUserName);

        /// <summary>
        /// This method performs a set of validations and returns a StartValidationResult describing the outcome of those validations, the following validations
        /// are performed -<br />
        /// <ul><li>If a workstationId is specified does that workstation allow checking item setup, if not then it is ignored</li>
        /// <li>If a workstationId and batchId related to the index are specified does the batch match the one setup on the workstation, if not then it is ignored.</li>
        /// <li>Is the operation valid for the supplied quantity and batch</li>
        /// <li>Does an operator have all the required certifications</li></ul>
        /// </summary>
        /// <param name="sessionId">The ID of an open Session</param>
        /// <param name="operationId">The ID of an Operation to be started</param>
        /// <param name="quantity">The quantity of the material</param>
        /// <param name="batchId">The ID of the products batch if available. Batch is required for quantities of materials at the moment, future release
        /// would try tp refine serach using other attributes</param>
        /// <param name="evaluateConditions">If condition evaluations should be performed default should be true</param>
        /// <param name="workstationId">The ID of the workstation where the operation will be performed.</param>
        /// <param name="operatorUserName">The username of the person performming the operation. Where null or an empty string is specified the validation
        /// for operator certifications will be skipped.</param>
        /// <returns>Returns a StartValidationResult with the results of validations performed</returns>
        [OperationContract]
        StartValidationResult ValidateStartOperationQuantity(Guid sessionId, Guid operationId, int quantity, Guid batchId, bool evaluateConditions,
            Guid? workstationId, string operatorUserName);

        [OperationContract]
        StartResult StartOperation(Guid sessionId,DateTime startTime,Guid operationId, string UID, Guid workstationId, string operatorUserName);

        [OperationContract]
        StartResult StartOperationQuantity(Guid sessionId, DateTime startTime, Guid operationId, Guid batchId, int quantity, Guid workstationId, string operatorUserName);

      
        
        

        [OperationContract]
        void PauseOperation(Guid sessionId,DateTime pauseTime, Guid transactionId, Guid? worstationId);

        [OperationContract]
        FinishResult FinishOperation(Guid sessionId, DateTime finishTime, Guid transactionId, bool proceedOnConditionFailures, string statusCode, Guid? exitPathwayId);

        [OperationContract]
        FinishResult FinishOperationQuantity(Guid sessionId, DateTime finishTime, Guid transactionId, int quantity, bool proceedOnConditionFailures, string statusCode, Guid? exitPathwayId);

        [OperationContract]
        TrackingResult TrackThroughOperation(Guid sessionId, DateTime startTime,DateTime finishTime,Guid operationId, string UID,bool proceedOnConditionFailures, string statusCode, Guid? exitPathwayId,
            Guid workstationId, string operatorUserName);

        [OperationContract]
        TrackingResult TrackQuantityThroughOperation(Guid sessionId, DateTime startTime, DateTime finishTime, Guid operationId, int quantity,
            Guid batchId, bool proceedOnConditionFailures, string statusCode, Guid? exitPathwayId,
            Guid workstationId, string operatorUserName);

        [OperationContract]
        IEnumerable<TrackedDataItem> RecordNewItemData(Guid sessionId, Guid transactionId, TrackedDataItem[] newDataItems);

        [OperationContract]
        IEnumerable<TrackedDataItem> RecordUpdatedItemData(Guid sessionId, Guid transactionId, TrackedDataItem[] updatedDataItems);

        [OperationContract]
        PagedSearchResults<TrackedDataItem> GetTrackedItemData(Guid sessionId, Guid itemId, TrackedDataItemFilter filters, int pageSize, int pageNumber);

        [OperationContract]
        void LinkDefectsToSymptom(Guid sessionId, Guid transactionId, Guid symptomId, Guid[] defectIds);

        [OperationContract]
        void UnlinkDefectsToSymptom(Guid sessionId, Guid transactionId, Guid symptomId, Guid[] defectIds);

        [OperationContract]
        void PrintLabel(Guid sessionId, Guid transactionId, string labelTemplateName, string printerName);

        [OperationContract]
        void RecordCapturedMaterials(Guid sessionId, Guid transactionId, Guid? itemId, RecordedMaterial[] materials);

        // if position is 0 or less the materials will be loaded at first opertion position
        // if position is greater than the length of the routing the material will be loaded at last operation
        [OperationContract]
        SubAssemblyLoadResult LoadSubAssembly(Guid sessionId, Guid transactionId, Guid? parentItemId, int? position, Guid subAssyItemId, SubAssemblyLoadVerifications verifications);

        [OperationContract]
        SubAssemblyLoadResult UnloadSubAssembly(Guid sessionId, Guid subAssyItemId);

        [OperationContract]
        SubAssemblyLoadResult ReplaceSubAssembly(Guid sessionId, Guid transactionId, Guid? parentItemId, int? position, Guid subAssyItemId, SubAssemblyLoadVerifications verifications);

        [OperationContract]
        void LoadCarrier(Guid sessionId, Guid carrierId, Guid? transactionId, string[] itemUIDs);

        [OperationContract]
        void LoadCarrierPosition(Guid sessionId, Guid carrierId, int position, Guid? transactionId, string itemUID);

        [OperationContract]
        void UnloadCarrier(Guid sessionId, Guid carrierId);

        [OperationContract]
        void RemoveFromCarrier(Guid sessionId, Guid carrierId, Guid[] itemIds);

        [OperationContract]
        void RemoveFromCarrierByPosition(Guid sessionId, Guid carrierId, int position);

        /// <summary>
        /// Gets the next operation of an item based off its status and route position.
        /// </summary>
        /// <param name="sessionId">The ID of an open Session</param>
        /// <param name="UID">The UID of the product to get the operation for</param>
        /// <returns>Item's next operation.</returns>
        [OperationContract]
        Guid GetNextOperation(Guid sessionId, string UID);

        /// <summary>
        /// Gets the next operation of an item based off its status and route position.  Then gets the Operation Workstation 
        /// that corresponds to the supplied workstationId and returns the new operation if the work station applies to the current operation.  
        /// ELSE the same operation is returned.
        /// </summary>
        /// <param name="sessionId">The ID of an open Session</param>
        /// <param name="UID">The UID of the product to get the operation for</param>
        /// <param name="workstationId">The Id of the workstation being checked against</param>
        /// <param name="side">The side being mounted or null when not mounting componentes</param>
        /// <returns>returns the operation of the workstation if the work station applies to the current operation.  
        /// ELSE the same operation is returned</returns>
        [OperationContract]
        Guid LookupOperationByWorkstation(Guid sessionId, string UID, Guid workstationId, MountSide? side);

        [OperationContract]
        void RecordIndirectTouchTime(Guid sessionId, Guid batchId, string trackingCode, DateTime start, DateTime finish, Guid? workstationId, string operatorUserName);


    }
}
