/*
 * Declares the shared enumerations used by the data objects: result and status codes, search and
 * sort field keys, process, batch and part settings, and several bit-flag sets. The types hold no
 * logic; each member maps to a fixed integer, almost all given explicitly, so renumbering a member
 * changes the number it stands for wherever that number is used. Enums marked [Flags] give each
 * member its own power of two, apart from ProcessStepType.None and FactoryResourceType.All, so
 * members combine with bitwise OR. Where a type has no member with value 0, its default value has
 * no name.
 */
using System;

namespace CalroTix.xTend.DataObjects
{

	/// <summary>
	/// Success is 0, so default(FinishResultCode) reads as Success; an uninitialized result field
	/// cannot be told apart from a real success.
	/// </summary>
	public enum FinishResultCode
	{
		Success = 0,
		AlreadyFinished = 1,
		CannotScrap = 2,
		ConditionFailure = 3,
		ProductNotScrapped = 4,
		ConditionFailureReroute = 5,
	}

	/// <summary>
	/// Starts at 1 with no zero member, so the default is an unnamed 0; numbers differ from
	/// ItemSortFieldNames for the same name (StockLocation is 12 here, 22 there), so the two cannot
	/// be cast into each other.
	/// </summary>
	public enum ItemSearchFieldNames
	{
		UID = 1,
		LotNumber = 2,
		Vendor = 3,
		Status = 4,
		IsRoHS = 5,
		InternalPartNumber = 6,
		InternalPartRevision = 7,
		ManufacturerPartNumber = 8,
		VendorPartNumber = 9,
		GoodsReceiptNumber = 10,
		StockName = 11,
		StockLocation = 12,
		MSDLevel = 13,
		IsBlocked = 14,
		LEDBIN = 15,
		IsReserved = 16,
		ItemClassification = 17,
		SolderPasteSetting = 18,
	}

	public enum ReplacementPartType
	{
		Normal = 0x0,
		AlternatePart = 0x1,
		ReservedNotTransported = 0x2,
		ReservedOnShopFloor = 0x3,
		InTemperingOven = 0x4,
		InProduction = 0x5,
		InReceiving = 0x6,
		IncomingPO = 0x7,
	}

	public enum InStockCultureTypeEnum
	{
		en = 0,
		de = 1,
	}

	public enum RelationshipType
	{
		Parent = 0x0,
		Child = 0x1,
	}

	/// <summary>
	/// Auto is 0 and the default; Top and Bottom share values 1 and 2 with MountSide and
	/// DefectLayer, but the types are distinct and need an explicit cast.
	/// </summary>
	public enum OperationLocatorMode
	{
		Auto = 0x0,
		Top = 0x1,
		Bottom = 0x2,
	}

	public enum OperationGroupModeType
	{
		None = 0x0,
		AnyOrderMode = 0x1,
		OrMode = 0x2,
	}

	public enum DisplayUnits
	{
		Metric = 0x0,
		English = 0x1,
		ECADUnits = 0x2,
	}

	/// <summary>
	/// Values run from 0 to 0xC (12) without gaps; Other is 0 and therefore the default.
	/// </summary>
	public enum BOMIssueType
	{
		Other = 0x0,
		MismatchedReferenceToQuantity = 0x1,
		DuplicateReference = 0x2,
		MissingReference = 0x3,
		MissingCustomerPartNumbers = 0x4,
		MissingCustomers = 0x5,
		MissingVendorPartNumbers = 0x6,
		MissingVendors = 0x7,
		MissingManufacturerPartNumbers = 0x8,
		MissingManufacturers = 0x9,
		DuplicateLineItem = 0xA,
		MissingLineItem = 0xB,
		MissingIntenralPartNumber = 0xC,
	}

	public enum PartAttributeType
	{
		Number = 0x0,
		Text = 0x1,
		Boolean = 0x2,
		DateTime = 0x3,
		List = 0x4,
		DateOnly = 0x5,
		TimeOnly = 0x6,
	}

	public enum PartAttributeDateLimit
	{
		GreaterThan = 0x0,
		GreaterThanorEqual = 0x1,
		LessThan = 0x2,
		LessThanorEqual = 0x3,
		Equal = 0x4,
	}

	public enum PartAttributeValidateDateType
	{
		Yesterday = 0x0,
		Today = 0x1,
		Tomorrow = 0x2,
		NextWeek = 0x3,
		NextMonth = 0x4,
		Custom = 0x5,
	}

	public enum MeasurementStatus
	{
		Passed = 0x0,
		Failed = 0x1,
	}

	public enum MeasurementType
	{
		Unknown = 0x0,
		TestData = 0x1,
		ParametricData = 0x2,
	}

	public enum DefectLayer
	{
		Unknown = 0x0,
		Top = 0x1,
		Bottom = 0x2,
		Internal = 0x3,
	}

	/// <summary>
	/// Unknown is -1, not 0, so an unset DefectStatus reads as Open; code that relies on Unknown
	/// must assign it explicitly.
	/// </summary>
	public enum DefectStatus
	{
		Unknown = -1,
		Open = 0x0,
		Closed = 0x1,
		Fixed = 0x2,
		False = 0x3,
		Deleted = 0x4,
	}

	/// <summary>
	/// Sequential, not flags, and with no zero member; Panel and Circuit match FeatureType
	/// numerically, but casting Local (3) to FeatureType gives PanelFiducial | CircuitFiducial, not
	/// LocalFiducial (0x4).
	/// </summary>
	public enum FiducialType
	{
		Panel = 0x1,
		Circuit = 0x2,
		Local = 0x3,
	}

	public enum MountTechnologyType
	{
		None = 0x0,
		Through_Hole = 0x1,
		SMT = 0x2,
	}

	/// <summary>
	/// Each member is its own bit, so sets combine with OR, for example PanelFiducial |
	/// LocalFiducial is 0x5; there is no None member, so an empty set is an unnamed 0.
	/// </summary>
	[Flags]
	public enum FeatureType
	{
		PanelFiducial = 0x1,
		CircuitFiducial = 0x2,
		LocalFiducial = 0x4,
		ElectronicComponent = 0x8,
		MechanicalItem = 0x10,
		Hole = 0x20,
		Graphics = 0x40,
		Drill = 0x80,
		Origin = 0x100,
		ElectronicComponentSocket = 0x200,
	}

	public enum MountSide
	{
		Undefined = 0x0,
		Top = 0x1,
		Bottom = 0x2,
	}

	/// <summary>
	/// Bits are single and distinct, with 0x8000 unused between NeedsTaught (0x4000) and
	/// ForceSetupVerification (0x10000); test one with (value &amp; Handling.NeedsGlue) != 0 or
	/// HasFlag.
	/// </summary>
	[Flags]
	public enum Handling
	{
		GloballySkip = 0x1,
		NeedsGlue = 0x2,
		NeedsPlaced = 0x4,
		DisposeOnPlacementError = 0x8,
		ActivateCRDLMeasuring = 0x10,
		PerformCRDLMeasuring = 0x20,
		Dispense = 0x40,
		NeedsPlacedExclusive = 0x80,
		LowerTable = 0x100,
		NeedsCoplanarityCheck = 0x200,
		NoPolarity = 0x400,
		NeedsDipped = 0x800,
		HasIndividualWeight = 0x1000,
		DrawTransparent = 0x2000,
		NeedsTaught = 0x4000,
		ForceSetupVerification = 0x10000,
		SpliceDetection = 0x20000,
		ForceTraceability = 0x40000,
		UniqueReels = 0x80000,
	}

	/// <summary>
	/// Backed by short, so a cast from int keeps only 16 bits; Yes is 0 and therefore the default
	/// value.
	/// </summary>
	public enum BatchOperationSwitchingEnum : short
	{
		Yes = 0,
		No = 1,
		Prompt = 2,
	}

	/// <summary>
	/// Unknown is -1 but the default is Active (0); values form two ranges, 0 to 2 and 100 to 140,
	/// with gaps at 116 to 118 and 123 to 139, so a cast integer may have no name, which
	/// Enum.IsDefined reveals.
	/// </summary>
	public enum ItemStatus
	{
		Unknown = -1,
		Active = 0,
		OnHold = 1,
		Depleted = 2,
		Undefined = 100,
		NewItem = 101,
		ItemReceived = 102,
		ItemInStock = 103,
		Shortage = 104,
		PickingStarted = 105,
		ReservedForPicking = 106,
		AssignedToPickingList = 107,
		SentToTarget = 108,
		RemovedFromStock = 109,
		PickListTransferComplete = 110,
		AtPreSetupArea = 111,
		AtLine = 112,
		LeftLine = 113,
		ReturningToStock = 114,
		SpecialHandling = 115,
		Spliced = 119,
		ExternalProcess = 120,
		FixedSetup = 121,
		ItemExitedStock = 122,
		InFujiInterimStorage = 140,
	}

	/// <summary>
	/// No member is 0 and values are sparse between 3 and 23, so the default and most small
	/// integers have no name.
	/// </summary>
	public enum ItemClassification
	{
		Feeder = 3,
		Assembly = 10,
		Part = 12,
		Tooling = 14,
		Carrier = 18,
		Box = 19,
		Batch = 22,
		PCBPanel = 23,
	}

	public enum ItemSortFieldNames
	{
		Identifier = 1,
		LotNumber = 2,
		Quantity = 3,
		Vendor = 4,
		Status = 6,
		IsRoHS = 7,
		ManufacturerPartNumber = 8,
		ExpirationDate = 9,
		VendorPartNumber = 10,
		GoodsReceiptNumber = 11,
		StockName = 13,
		FIFOTimeStamp = 15,
		ManufacturedDate = 16,
		MSDOpenTimeStamp = 17,
		MSDOpenCounter = 18,
		BakingCount = 20,
		StockLocation = 22,
		StockedDate = 23,
		Manufacturer = 24,
		MSDLevel = 28,
		InternalPartNumber = 30,
		DateCode = 32,
		IsBlocked = 33,
		LEDBIN = 36,
		IsReserved = 40,
		ItemClassification = 41,
		StockedOutTimeStamp = 42,
		CoolingCount = 43,
		SolderPasteSetting = 44,
	}

	public enum ErrorCheckingOptions
	{
		Error = 0,
		Warning = 1,
		Ignore = 2,
	}

	public enum GerberConsolidateMode
	{
		Grouping = 0,
		Rectangle = 1,
	}

	/// <summary>
	/// NA is -1, so the default value is Fixed (0), not NA.
	/// </summary>
	public enum ReservationRecalculation
	{
		NA = -1,
		Fixed = 0,
		RePlan = 1,
	}

	public enum CompletedStatus
	{
		Complete = 0,
		Incomplete = 1,
	}

	/// <summary>
	/// Values skip 2 and 4 and jump to 10000 for the last three members; each name maps to its
	/// stated number, so renumbering breaks existing values.
	/// </summary>
	public enum ProcessActivityType
	{
		Standard = 0,
		Installation = 1,
		Inspection = 3,
		TextCollection = 5,
		DateTimeCollection = 6,
		DateTimeRangeCollection = 7,
		NumericCollection = 8,
		NumericRangeCollection = 9,
		TrueFalseCollection = 10,
		ListCollection = 11,
		WebFormCollection = 12,
		UploadfileCollection = 13,
		CaptureSubAssembly = 14,
		CaptureUnitHousing = 15,
		GenerateReport = 16,
		PrintLabel = 17,
		InitializeProduct = 18,
		LoadCarrier = 19,
		CaptureUnitAlias = 20,
		CaptureMaterials = 21,
		PackoutBox = 22,
		PackoutItem = 23,
		LateCircuitSerialization = 24,
		AttachFile = 25,
		MaterialSetup = 26,
		GuidedInspection = 27,
		LabelMaterial = 28,
		AtlasCopcoScrewdriver = 10000,
		FunctionalTestValidation = 10001,
		SemiDepanelization = 10002,
	}

	/// <summary>
	/// Shares member names with ApplyActivityApprovalType but not their numbers: AllActivities is 0
	/// here and 3 there, so an integer cast between the two changes meaning.
	/// </summary>
	public enum ApplyAcknowledgementType
	{
		AllActivities = 0,
		FirstActivity = 1,
		LastActivity = 2,
	}

	public enum ApplyActivityApprovalType
	{
		None = 0,
		FirstActivity = 1,
		LastActivity = 2,
		AllActivities = 3,
	}

	public enum ProcessActivityCompletionAcknowledgementType
	{
		None = 0,
		CurrentUser = 1,
		UserGroup = 2,
		UserRole = 3,
	}

	/// <summary>
	/// None (0) is the empty set and the other members are single bits, so Installation |
	/// Inspection is 0x14; HasFlag(ProcessStepType.None) returns true for any value.
	/// </summary>
	[Flags]
	public enum ProcessStepType
	{
		None = 0x0,
		Standard = 0x1,
		AutomatedInstallation = 0x2,
		Installation = 0x4,
		AutomatedInspection = 0x8,
		Inspection = 0x10,
		Custom = 0x20,
		Packout = 0x40,
		Automated = 0x80,
		Initalization = 0x100,
		MaterialSetup = 0x200,
		LoadCarrier = 0x400,
		GuidedInspection = 0x800,
		FirstArticleInspection = 0x1000,
		LabelMaterials = 0x2000,
	}

	public enum AuthType
	{
		DBAuth = 1,
		NTAuth = 2,
	}

	public enum BatchFieldNames
	{
		BatchName = 1,
		BatchId = 2,
		Description = 3,
		Status = 4,
		BatchType = 5,
		Priority = 6,
	}

	public enum BOMItemPartTypeEnum
	{
		None = 0,
		Generic = 1,
		Electronic = 2,
	}

	/// <summary>
	/// All is 0xFFFF, which covers every named bit (0x1 to 0x80) plus unused higher bits, so OR-ing
	/// all named members gives 0xFF and value == All fails; test membership with &amp; instead.
	/// </summary>
	[Flags]
	public enum FactoryResourceType
	{
		Factory = 0x1,
		Area = 0x2,
		Line = 0x4,
		Workstation = 0x8,
		ClusteredWorkstation = 0x10,
		Stock = 0x20,
		TemperingOven = 0x40,
		ColdStorage = 0x80,
		All = 0xFFFF,
	}

	public enum BatchPriority
	{
		Low = 0,
		Normal = 1,
		High = 2,
	}

	public enum BatchQuantityVerification
	{
		ContinuousBuild = 0,
		NoQtyVerification = 1,
		WarnQtyVerification = 2,
		ErrorQtyVerification = 3,
	}

	public enum ReservationStrategy
	{
		FIFO = 0,
		LocationFIFO = 1,
	}

	/// <summary>
	/// Value 2 is unused; Unscheduled (0) is the default.
	/// </summary>
	public enum BatchStatus
	{
		Unscheduled = 0,
		Pending = 1,
		Active = 3,
		OnHold = 4,
		Completed = 5,
		Closed = 6,
		Rejected = 7,
	}

	public enum BatchType
	{
		Production = 0,
		Receiving = 1,
		Outgoing = 2,
	}

	/// <summary>
	/// Bits combine, for example Internal | Vendor is 0x9.
	/// </summary>
	[Flags]
	public enum PartKind
	{
		Internal = 0x1,
		Customer = 0x2,
		Manufacturer = 0x4,
		Vendor = 0x8,
	}

	[Flags]
	public enum PartSearchType
	{
		InternalPartNumber = 0x1,
		ManufacturerPartNumber = 0x2,
		VendorPartNumber = 0x4,
		CustomerPartNumber = 0x8,
	}

	public enum MaterialRequisitionMode
	{
		EmailNotification = 0,
		GenerateTransportOrder = 1,
	}

	public enum NotificationIcons
	{
		None = 0,
		X = 0xE4,
		Exclamation = 0xE5,
		Information = 0xE6,
	}

	public enum GRNCreationTypeEnum
	{
		Integration = 0,
		Manual = 1,
	}

	public enum PartType
	{
		Generic = 0,
		Electronic = 1,
		Consumable = 2,
	}

	public enum PartMasterBOMPublishingSyncEnum
	{
		NeverOverride = 0,
		AlwaysOverride = 1,
		UpdateMissingInfo = 2,
		PromptUser = 3,
	}

	public enum PickListStrategy
	{
		BOPAssignments = 0,
		ERP = 2,
	}

	public enum QuantityValidation
	{
		EnterQuantity = 0,
		Acknowledgement = 1,
	}

	/// <summary>
	/// Flags backed by short; all five bits fit in 16 bits, and EveryItem | TimeBased is 0x9.
	/// </summary>
	[Flags]
	public enum Frequency : short
	{
		EveryItem = 0x1,
		ByItemCount = 0x2,
		JobBased = 0x4,
		TimeBased = 0x8,
		ByPercentOfTotal = 0x10,
	}

	public enum ReservationType : short
	{
		UseDefault = 0,
		UID = 1,
		Quantity = 2,
		FlexibleUID = 3,
	}

	public enum EmailSendAddressFrom
	{
		UseDefault = 0,
		UseGlobalEmail = 1,
	}

	public enum ComponentType
	{
		Unknown = 0,
		Capacitor = 1,
		TantalumCapacitor = 2,
		PolarizedTantalumCapacitor = 3,
		Resistor = 4,
		Diode = 5,
		ZenerDiode = 6,
		Coil = 7,
	}

	public enum AMLStrategy
	{
		SingleAML = 0,
		MultipleAML = 1,
	}

	public enum AVLStrategy
	{
		SingleAVL = 0,
		MultipleAVL = 1,
	}

	public enum AltIPNStrategy
	{
		SingleAltIPN = 0,
		MultipleAltIPN = 1,
	}

	public enum ProcessTrackingMode
	{
		Serialized = 0,
		NonSerialized = 1,
		Hybrid = 2,
	}

	public enum BOMIssueSeverity
	{
		Warning = 0,
		Error = 1,
	}

	public enum BOMOperationResultCode
	{
		Success = 0,
		ValidationFailure = 1,
		AssemblyRevisionLockedForProduction = 2,
		GeneralFailure = 3,
	}

	/// <summary>
	/// Shares numbers with ChartFormat for HTML, PDF, BMP, GIF, JPG and PNG, so those cast across
	/// unchanged; 4 is unused, and CSV, MSExcel, RTF, SimpleText and MSWord have no ChartFormat
	/// counterpart.
	/// </summary>
	public enum ReportFormat
	{
		HTML = 0,
		PDF = 1,
		BMP = 2,
		CSV = 3,
		MSExcel = 5,
		GIF = 6,
		JPG = 7,
		PNG = 8,
		RTF = 9,
		SimpleText = 10,
		MSWord = 11,
	}

	public enum ChartFormat
	{
		HTML = 0,
		PDF = 1,
		BMP = 2,
		GIF = 6,
		JPG = 7,
		PNG = 8,
	}

	/// <summary>
	/// Starts at 1 and is not flags, so the default 0 has no name.
	/// </summary>
	public enum ApprovalItemType
	{
		BOM = 0x1,
		CAD = 0x2,
		ProcessFlow = 0x3,
		Operation = 0x4,
		ActivityCompletion = 0x5,
		Batch = 0x6,
		Process = 0x7,
		Deviation = 0x8,
	}

	public enum BOMComparison_Reference
	{
		AllChecked = 0,
		Added = 1,
		Removed = 2,
		DifferentPN = 3,
	}

	public enum BOMComparison_Part
	{
		AllChecked = 0,
		Added = 1,
		Removed = 2,
		DifferentManufPart = 3,
		DifferentCustPart = 4,
		DifferentVendorPart = 5,
	}

	public enum ProcessType
	{
		BuildProcess = 0,
		OutgoingProcess = 1,
		ReceivingProcess = 2,
	}

	public enum ProductionPlanningStatus
	{
		Unplanned = 0,
		PartiallyPlanned = 1,
		Planned = 2,
	}

	public enum SortMode
	{
		ASC = 0,
		DESC = 1,
	}

	public enum OperationTrackingType
	{
		ViewMode = 0,
		TrackingMode = 1,
		StandardMode = 2,
		SampledMode = 3,
	}

	/// <summary>
	/// UnderConstruction (0) and PendingApproval (1) line up with ProcessProductionStatus, but
	/// value 2 is Approved here and ReleasedForProduction there.
	/// </summary>
	public enum ApprovalStatus
	{
		UnderConstruction = 0,
		PendingApproval = 1,
		Approved = 2,
		Rejected = 3,
		Unchanged = 4,
	}

	public enum EnforceRouting
	{
		Disabled = 0,
		Warn = 1,
		Enabled = 2,
	}

	public enum AssemblyKind
	{
		All = 0,
		AssembliesOnly = 1,
		BasicPartsOnly = 2,
	}

	public enum ParameterType
	{
		Text = 0,
		TextList = 1,
		Numeric = 2,
		NumericList = 3,
		Boolean = 4,
		DateTime = 5,
		DataTimeRange = 6,
	}

	public enum ProcessProductionStatus
	{
		UnderConstruction = 0,
		PendingApproval = 1,
		ReleasedForProduction = 2,
	}

	public enum ReadyForProductionUpdateStrategyEnum
	{
		Manual = 0,
		WhenApproved = 1,
		WhenApprovedAndTaskCompleted = 2,
	}

	public enum PackingItemVerificationMode
	{
		NoAction = 0,
		ScanUID = 1,
		ScanLot = 2,
		Acknowledge = 3,
	}

	public enum PackingItemValidationMode
	{
		NoValidation = 0,
		CompletedAllOperations = 1,
	}

	/// <summary>
	/// Not marked Flags and listed out of numeric order: Spare (0x10) is below Production (0x100),
	/// so ordering by value gives Locked, Prototype, Spare, Production.
	/// </summary>
	public enum ReleaseStatus
	{
		Locked = 0x0,
		Prototype = 0x1,
		Production = 0x100,
		Spare = 0x10,
	}

	public enum RevisionKind
	{
		AllRevisions = 0,
		CurentRevision = 1,
		LatestRevision = 2,
		CurrentOrLatestRevision = 3,
	}

	public enum RevisionMode
	{
		UseLatest = 0,
		UseSpecific = 1,
		UseSpecificorNewer = 2,
		UseSpecificorOlder = 3,
		UseAny = 4,
	}

	/// <summary>
	/// No explicit values, so the members are 0 and 1 by position; reordering them swaps their
	/// numbers, and the same holds for QueryTimeoutType below.
	/// </summary>
	public enum RemoveMaterialsModeEnum
	{
		RemoveActivityMaterialLeavesOperationMaterial,
		RemoveActivityMaterialRemovesOperationMaterial,
	}

	public enum QueryTimeoutType
	{
		Default,
		Custom,
	}
}
