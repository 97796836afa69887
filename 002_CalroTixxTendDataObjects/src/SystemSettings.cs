/*
 * Gives each system setting a fixed integer index, and defines a bit-flag filter over kinds of
 * tracked data. SystemSettings sets no explicit values, so each member's index is its position in
 * the list counted from 0. The group comments only label lines and do not affect numbering.
 * Because the index is the key shared with other code, inserting, removing or reordering a member
 * shifts every member after it, and the list grows by appending at the end. TrackedDataItemFilter
 * stands apart from SystemSettings, takes its FlagsAttribute from the using directive and is meant
 * to be combined with bitwise OR.
 */
using System;

namespace CalroTix.xTend.DataObjects
{
    /*
     *  Indexes used for accessing System Settings data.  Used by the DataUtils implementation in both C# and C++
     */
    public enum SystemSettings
    {
        //General
        GeneralReportQueryTimeoutSettings_QueryTimeoutType,
        /// <summary>
        /// Index 1: the member above it is 0, and each following member is one higher.
        /// </summary>
        GeneralReportQueryTimeoutSettings_CustomValue,

        //BOM Management
        BOMManagement_ErrorChecking_References,
        BOMManagement_ErrorChecking_MismatchedReferencesToQuantity,
        BOMManagement_ErrorChecking_MPN,
        BOMManagement_ErrorChecking_Manufacturer,
        BOMManagement_ErrorChecking_CPN,
        BOMManagement_ErrorChecking_Customer,
        BOMManagement_ErrorChecking_DuplicateReferences,
        BOMManagement_ErrorChecking_DuplicateLineItems,
        BOMManagement_ErrorChecking_AutoMergeDuplicateLineItems,
        BOMManagement_ErrorChecking_GenericPartBOMLineItemMissingReference,
        BOMManagement_Publishing_CreateNewPartRevisionForEachBOM,
        BOMManagement_ErrorChecking_MissingLineItem,
        BOMManagement_TreatPartNumbersAsElectricalbyDefault,
        BOMManagement_PublishingSync_AltIPNStrategy,
        BOMManagement_PublishingSync_AMLStrategy,
        BOMManagement_PublishingSync_AMLStrategy_AutoMergeImportedAML,
        BOMManagement_PublishingSync_PartMaster_IPN,
        BOMManagement_PublishingSync__PartMaster_IPNRelationships,
        BOMManagement_PublishingSync_PartMaster_MPN,
        BOMManagement_PublishingSync_PartMaster_CPN,
        BOMManagement_AutoPublish,
        BOMManagement_Comparison_Reference,
        BOMManagement_Comparison_Part,
        BOMManagement_Comparison_IncludeQuantity,
        BOMManagement_Comparison_Include_Revision_Info,
        BOMManagement_Comparison_Include_MovedLine,
        /// <summary>
        /// Index 28 ends the first BOM Management block, and the ECAD group continues at 29.
        /// </summary>
        BOMManagement_Comparison_Include_Unique_Parts,

        //ECAD Management
        ECADManagement_GerberToFootprintMatchingTolerance,
        ECADManagement_GerberAutoGenerateFootprintNames,
        ECADManagement_ECADNoPopColor,
        ECADManagement_ECADBackgroundColor,
        ECADManagement_TopSolderLayerColor,
        ECADManagement_TopInstallLayerColor,
        ECADManagement_TopGlueLayerColor,
        ECADManagement_TopSilkScreenLayerColor,
        ECADManagement_TopMaskLayerColor,
        ECADManagement_TopPasteLayerColor,
        ECADManagement_BottomSolderLayerColor,
        ECADManagement_BottomInstallLayerColor,
        ECADManagement_BottomGlueLayerColor,
        ECADManagement_BottomSilkScreenLayerColor,
        ECADManagement_BottomMaskLayerColor,
        ECADManagement_BottomPasteLayerColor,
        ECADManagement_SelectionToolColor,
        /// <summary>
        /// Index 46, and Process Planning follows at 47.
        /// </summary>
        ECADManagement_PinOneColor,

        //Process Planning
        ProcessPlanning_CustomAssembliesDirectory,
        ProcessPlanning_UseCustomLibrary,
        ProcessPlanning_RequireApprovalToRelease,
        ProcessPlanning_ApprovingProcessApprovesAllChildren,
        ProcessPlanning_WarnMaterialsAssignedMultipleOperations,
        ProcessPlanning_AllowMultipleInstallationMaterialAssignments,
        ProcessPlanning_ShowEntireBOMForMaterialAssignments,
        ProcessPlanning_RemoveMaterialsMode,
        ProcessPlanning_OperationAllowScrap,
        ProcessPlanning_PromptCheckinOnSelfCheckedout,

        //Shop Floor
        ShopFloor_DefectCollectionAlwaysPromptCircuitSelection,
        /// <summary>
        /// Several members share this line, and each still takes the next index, so this line
        /// covers 58 to 62.
        /// </summary>
        ShopFloor_RequireResources, ShopFloor_AllowAutoBatchSwitch, ShopFloor_AllowAutoOperationSwitch, ShopFloor_AlwaysPromptForBatchSelection, ShopFloor_StartBarcodeFromHomeScreen,
        ShopFloor_InfoIcon, ShopFloor_WarningIcon, ShopFloor_ErrorIcon, ShopFloor_AlertIcon, ShopFloor_MessageIcon,
        ShopFloor_InfoConfirmation, ShopFloor_WarningConfirmation, ShopFloor_ErrorConfirmation, ShopFloor_AlertConfirmation, ShopFloor_MessageConfirmation,
        ShopFloor_InfoDelay, ShopFloor_WarningDelay, ShopFloor_ErrorDelay, ShopFloor_MessageDelay, ShopFloor_AlertDelay, ShopFloor_AdminOverrideDelay,
        ShopFloor_InfoSoundsEnabled, ShopFloor_WarningSoundsEnabled, ShopFloor_ErrorSoundsEnabled, ShopFloor_MessageSoundsEnabled, ShopFloor_AlertSoundsEnabled,
        /// <summary>
        /// Ends the Shop Floor block at index 88, with these five sound settings at 84 to 88.
        /// </summary>
        ShopFloor_InfoSounds, ShopFloor_WarningSounds, ShopFloor_ErrorSounds, ShopFloor_MessageSounds, ShopFloor_AlertSounds,

        //Real Time Analysis
        RealTimeAnalysis_EnableConnection,
        RealTimeAnalysis_ServerName,
        RealTimeAnalysis_ServerPort,

        /// <summary>
        /// These Shop Floor settings sit apart from the Shop Floor group at 92 and 93, because
        /// position, not prefix, sets the index.
        /// </summary>
        ShopFloor_ActivityOverrideLabelTemplate,
        ShopFloor_ActivityPrintPackoutLabelOnBoxCompletion,

        //General
        General_SMTPServer,
        General_EmailAddress,
        LicenseServer_Name,

        //ActiveDirectory
        ActiveDirectory_AdminUserName,
        ActiveDirectory_AdminPassword,
        ActiveDirectory_DomainName,
        
        //diplanTraceImport module
        DiplanTraceImport_TraceFileLocation,
        DiplanTraceImport_DeleteProcessedFile,
        DiplanTraceImport_DeleteProcessedFileDays,
        /// <summary>
        /// Index 103. Renaming a member keeps its index, but moving it does not.
        /// </summary>
        diplanTraceImport_GlobalOptionsManager_DiplanSideSelectionMode,

        /// <summary>
        /// There are two members on one line: General_EmailPassword is 104 and
        /// General_EmailUsername is 105.
        /// </summary>
        General_EmailPassword, General_EmailUsername,
        General_DefaultFont,

        ProjectScheduling_Enable,

        ProcessPlanning_enforceQuantityOnActivityAssignments,

        ActiveDirectory_UseSSL,

        User_allowChangePassword,

        //ECAD Management
        ECADManagement_GerberConsolidationMode,

        General_BarcodeScanning_Prefix,
        General_BarcodeScanning_Suffix,

        //Logistics
        Logistics_AutoCloseOrder,
        Logistics_GRNCreation,
        Logistics_AutoOpenClosePackage,
        Logistics_EnforceFIFO,

        //Version 7 Legacy DB connection
        Legacy_Version7DSN,
        /// <summary>
        /// The legacy connection block starts at 118 on the line above and ends at 122.
        /// </summary>
        Legacy_Version7Authenication,
        Legacy_Version7Username,
        Legacy_Version7Password,
        Legacy_Version7ImportCPFFiles,

        ShopFloor_TraceRouteHistoryIncludeActivityDetail,

        //Scheduling
        ShopFloor_UseBatchScheduling,

        //BOM Management
        BOMManagement_ErrorChecking_VPN,
        BOMManagement_ErrorChecking_Vendor,

        BOMManagement_PublishingSync_AVLStrategy,
        BOMManagement_PublishingSync_AVLStrategy_AutoMergeImportedAVL,
        BOMManagement_PublishingSync_PartMaster_VPN,


        //ECAD Management
        ECADManagement_DisplayUnits,

        ProcessPlanning_AutoRouteMaterials,

        ECADManagement_UpdateFootprintsOnImport,

        MachineProgramming_DefaultProgramPath,

        GeneralEmailEnableSSL,
        GeneralEmailPortNumber,

        // Version 8.3.1
        ProductionPlanning_ReservationRecalculation,
        ProductionPlanning_ReservationType,
        ProductionPlanning_QuantityValidation,
        ProductionPlanning_PickListStrategy,
        ProductionPlanning_AutoResolveAltParts,
        ProductionPlanning_TOrderDeliveryStatus,
        ProductionPlanning_ReservationStrategy,
        ProductionPlanning_EnforceAML,
        ProductionPlanning_TOrderExecutionType,
        ProductionPlanning_TOrderExecutionDuration,
        ProductionPlanning_TOrderExecutionDurationUnits,
        ProductionPlanning_MaterialRequisitionMode,

        ShopFloor_ActivityPackoutXMLExportLocation,
        ProductionPlanning_AutoConfirmReservations,

        // Version 8.3.1 Project Logistics
        //InStock settings
        Logistics_EnforceStockLocationPartAssignements,
        Logistics_InStock_SelectedCulture,
        Logistics_InStock_AutoConfirmRemove,
        Logistics_InStock_AutoConfirmMove,
        Logistics_InStock_AutoConfirmSplice,
        Logistics_InStock_AutoConfirmPicking,
        Logistics_InStock_AutoPrintLabelSplit,

        ShopFloor_NonSerializedOnStart,

        General_DefaultEmailAccount,
        General_SendEmailFrom,

        ShopFloor_ShowUnActivatedBatchesInSchedule,

        //NPI
        ProductionPlanning_EnforceAVL,

        //Email Notifications
        ProcessPlanning_EmailTemplateTaskAssigned,
        ProcessPlanning_EmailTemplateTaskActivated,

        //Project Logistics Setting
        General_DefaultPageSize,
        ShopFloor_AutoLogoutTimeLimit,
        ShopFloor_AutoLogoutMessageDuration,

        //Replaces Logistics_BarcodeScanning_Prefix and   Logistics_BarcodeScanning_Suffix
        //because this is xTEND setting and can be queried in the client code.
        Logistics_InStock_BarcodeScanning_Prefix,
        Logistics_InStock_BarcodeScanning_Suffix,

        /// <summary>
        /// ShopFloor_ChangeProductRevision is 169, and the member after the leading comma is 170,
        /// the highest index, so a member appended after it would get 171.
        /// </summary>
        ShopFloor_ChangeProductRevision
        , ShopFloor_PreventAnOperatorFixingAndClosingaDefect
    }

    /// <summary>
    /// Each member is a distinct power of two, so values combine with bitwise OR: Defect |
    /// Measurement is 5, and (filter &amp; Symptom) != 0 tests for one kind.
    /// </summary>
    [Flags]
    public enum TrackedDataItemFilter
    {
        /// <summary>
        /// No zero member is declared, so a value of 0 means no kinds are selected and has no name.
        /// </summary>
        Defect = 0x00000001, Symptom = 0x00000002, Measurement = 0x00000004
    }
}
