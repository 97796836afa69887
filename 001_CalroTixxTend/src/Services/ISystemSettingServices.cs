/*
 * Declares the WCF contract for reading and writing system-wide and per-user settings, each chosen
 * by a SystemSettings value. The setting's value travels typed as object, so
 * DataContractSerializer can only carry runtime types it has been told about. The ServiceKnownType
 * list on the interface supplies those types.
 */
using System;
using System.ServiceModel;
using CalroTix.xTend.DataObjects;
using CalroTix.xTend.Services.ExceptionHandling;

namespace CalroTix.xTend.Services
{
    // Every enum or struct that a setting value may hold must appear in this list; a value of an
    // unlisted type fails at serialization, on the service when returned or on the client when
    // sent. Primitive types and string need no entry. System.Windows.Media.Color comes from WPF,
    // so this contract depends on that assembly.
    [ServiceContract]
    [APIExceptionMarshallingBehavior]
    [ServiceKnownType(typeof(DataObjects.SourceType))]
    [ServiceKnownType(typeof(DataObjects.DisplayUnits))]
    [ServiceKnownType(typeof(DataObjects.ReadyForProductionUpdateStrategyEnum))]
    [ServiceKnownType(typeof(DataObjects.RemoveMaterialsModeEnum))]
    [ServiceKnownType(typeof(DataObjects.BatchOperationSwitchingEnum))]
    [ServiceKnownType(typeof(DataObjects.NotificationIcons))]
    [ServiceKnownType(typeof(DataObjects.AuthType))]
    [ServiceKnownType(typeof(DataObjects.ReservationType))]
    [ServiceKnownType(typeof(DataObjects.ReservationRecalculation))]
    [ServiceKnownType(typeof(DataObjects.QuantityValidation))]
    [ServiceKnownType(typeof(DataObjects.PickListStrategy))]
    [ServiceKnownType(typeof(DataObjects.TransportOrderDeliveryStatus))]
    [ServiceKnownType(typeof(DataObjects.GerberConsolidateMode))]
    [ServiceKnownType(typeof(DataObjects.TransportOrderExecutionDurationType))]
    [ServiceKnownType(typeof(DataObjects.TransportOrderExecutionType))]
    [ServiceKnownType(typeof(DataObjects.MaterialRequisitionMode))]
    [ServiceKnownType(typeof(DataObjects.InStockCultureTypeEnum))]
    [ServiceKnownType(typeof(DataObjects.ErrorCheckingOptions))]
    [ServiceKnownType(typeof(System.Windows.Media.Color))]
    [ServiceKnownType(typeof(DataObjects.QueryTimeoutType))]
    [ServiceKnownType(typeof(DataObjects.EmailSendAddressFrom))]
    [ServiceKnownType(typeof(DataObjects.ReservationStrategy))]
    [ServiceKnownType(typeof(DataObjects.GRNCreationTypeEnum))]
    [ServiceKnownType(typeof(DataObjects.AVLStrategy))]
    [ServiceKnownType(typeof(DataObjects.AltIPNStrategy))]
    [ServiceKnownType(typeof(DataObjects.AMLStrategy))]
    [ServiceKnownType(typeof(DataObjects.BOMItemPartTypeEnum))]
    [ServiceKnownType(typeof(DataObjects.BOMComparison_Part))]
    [ServiceKnownType(typeof(DataObjects.PartMasterBOMPublishingSyncEnum))]
    [ServiceKnownType(typeof(DataObjects.BOMComparison_Reference))]
    
    public interface ISystemSettingServices
    {  
        // The returned object arrives on the client as one of the known types or a primitive, and
        // the caller must cast it to the type the requested setting uses.
        [OperationContract]
        object GetSystemSetting(Guid sessionId, SystemSettings setting);

        [OperationContract]
        object GetPersonalSetting(Guid sessionId, SystemSettings setting, string userName);

        [OperationContract]
        void SetSystemSetting(Guid sessionId, SystemSettings setting, object newValue);

        [OperationContract]
        void SetPersonalSetting(Guid sessionId, SystemSettings setting, string userName, object newValue);
    }
}
