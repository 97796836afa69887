/*
 * Declares a family of serializable exception types, all derived directly from xTendExceptionBase,
 * so callers can tell failure conditions apart by catch clause. Every type offers the same
 * default, message and serialization constructors, each forwarding to the base; PackingException
 * alone adds a PackingErrorType code and two extra constructors. None derives from another, so
 * catching one type never catches a sibling, even where names overlap, such as BatchException and
 * BatchNotApprovedException; a catch on xTendExceptionBase catches them all. SerializableAttribute
 * is not inherited, which is why it is repeated on each class.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend
{
    /// <summary>
    /// Unrelated by inheritance to ApprovalNotUnderConstructionException below, so a handler for
    /// one approval condition does not see the other.
    /// </summary>
    [Serializable()]
    public class ApprovingOutofOrderException : xTendExceptionBase
    {
        public ApprovingOutofOrderException() : base()
        { }

        public ApprovingOutofOrderException(string message) : base(message)
        { }

        public ApprovingOutofOrderException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

    }

    /// <summary>
    /// Sits beside ApprovalNotPendingException and NotApprovedException as a separate type; each
    /// approval-state mismatch needs its own catch clause or a catch on the base.
    /// </summary>
    [Serializable()]
    public class ApprovalNotUnderConstructionException : xTendExceptionBase
    {
        public ApprovalNotUnderConstructionException() : base()
        { }

        public ApprovalNotUnderConstructionException(string message) : base(message)
        { }

        public ApprovalNotUnderConstructionException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Carries only the optional message; any count or identity of the transactions involved has to
    /// be written into that text when it is thrown.
    /// </summary>
    [Serializable()]
    public class UnitTransactionsExistException : xTendExceptionBase
    {
        public UnitTransactionsExistException() : base()
        { }

        public UnitTransactionsExistException(string message) : base(message)
        { }

        public UnitTransactionsExistException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Adds no state, so deserializing it restores only what the base serialization constructor
    /// restores.
    /// </summary>
    [Serializable()]
    public class BOMNotPublishedException : xTendExceptionBase
    {
        public BOMNotPublishedException() : base()
        { }

        public BOMNotPublishedException(string message) : base(message)
        { }

        public BOMNotPublishedException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// The parameterless constructor leaves the message to whatever the base class supplies by
    /// default; pass a message to give handlers detail.
    /// </summary>
    [Serializable()]
    public class PickListGenerationException : xTendExceptionBase
    {
        public PickListGenerationException() : base()
        { }

        public PickListGenerationException(string message) : base(message)
        { }

        public PickListGenerationException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

    }

    /// <summary>
    /// Not a base of BatchNotApprovedException, so catching NotApprovedException leaves batch
    /// approval failures uncaught.
    /// </summary>
    [Serializable()]
    public class NotApprovedException : xTendExceptionBase
    {
        public NotApprovedException() : base()
        { }

        public NotApprovedException(string message) : base(message)
        { }

        public NotApprovedException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

    }

    /// <summary>
    /// Separate from WorkOrderNotFoundException and TrackingCodeNotFoundException; the not-found
    /// conditions share no common subtype, only xTendExceptionBase.
    /// </summary>
    [Serializable()]
    public class LocationNotFoundException : xTendExceptionBase
    {
        public LocationNotFoundException() : base()
        { }

        public LocationNotFoundException(string message) : base(message)
        { }

        public LocationNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

    }

    /// <summary>
    /// Sibling of InvalidItemStatusException and InvalidBatchTypeException; the rejected value is
    /// not kept in a field, so it reaches handlers only through the message.
    /// </summary>
    [Serializable()]
    public class InvalidItemClassificationException : xTendExceptionBase
    {
        public InvalidItemClassificationException() : base()
        { }

        public InvalidItemClassificationException(string message) : base(message)
        { }

        public InvalidItemClassificationException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

    }

    /// <summary>
    /// Has no subclasses among the batch-related types here, so catch (BatchException) does not
    /// catch BatchNotApprovedException, BatchIsPanelizedException, MultipleBatchesFoundException or
    /// InvalidBatchTypeException.
    /// </summary>
    [Serializable()]
    public class BatchException : xTendExceptionBase
    {
        public BatchException() : base()
        { }

        public BatchException(string message) : base(message)
        { }

        public BatchException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Its constructors are pure pass-throughs, including the SerializationInfo one that runtime
    /// serialization calls when rebuilding the exception.
    /// </summary>
    [Serializable()]
    public class InvalidQuantityVerificationModeException : xTendExceptionBase
    {
        public InvalidQuantityVerificationModeException() : base()
        { }

        public InvalidQuantityVerificationModeException(string message) : base(message)
        { }

        public InvalidQuantityVerificationModeException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Unrelated by type to AssemblyRevisionLockedForProductionException, so production-release
    /// failures for processes and for assembly revisions are caught separately.
    /// </summary>
    [Serializable()]
    public class ProcessNotReleasedForProductionException : xTendExceptionBase
    {
        public ProcessNotReleasedForProductionException() : base()
        { }

        public ProcessNotReleasedForProductionException(string message) : base(message)
        { }

        public ProcessNotReleasedForProductionException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Unlike its siblings, carries a PackingErrorType so one catch clause can branch on the
    /// specific packing failure; ErrorType stays General unless a constructor that takes a code is
    /// used.
    /// </summary>
    [Serializable()]
    public class PackingException : xTendExceptionBase
    {
        public PackingException() : base()
        { }

        /// <summary>
        /// Chains implicitly to the base parameterless constructor, so Message is the base default;
        /// the two-argument overload supplies both code and text.
        /// </summary>
        public PackingException(PackingErrorType errorType)
        {
            this.ErrorType = errorType;
        }

        public PackingException(string message) : base(message)
        { }

        /// <summary>
        /// Sets both parts; for example PackingException(PackingErrorType.ItemNotFound, text) gives
        /// ErrorType 4 and passes text to the base message constructor.
        /// </summary>
        public PackingException(PackingErrorType errorType, string message) : base(message)
        {
            this.ErrorType = errorType;
        }

        public PackingException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

        /// <summary>
        /// The protected setter lets only this class and its subclasses change the code after
        /// construction; callers can only read it.
        /// </summary>
        public PackingErrorType ErrorType { get; protected set; }

        /// <summary>
        /// Members take implicit values 0 through 8 in declaration order, so General is 0 and is
        /// what an unset ErrorType reads; inserting a member renumbers every one after it.
        /// </summary>
        public enum PackingErrorType
        {
            General,
            ContainerInvalid,
            ContainerNotFound,
            ItemIncorrect,
            ItemNotFound,
            ItemWrongRevision,
            ItemOpenDefects,
            ItemNotCompleted,
            ItemFailed
        }
    }

    /// <summary>
    /// Not a base of WorkOrderNotFoundException or WorkOrderLineItemEditException; a handler meant
    /// for every work-order failure has to list each type.
    /// </summary>
    [Serializable()]
    public class WorkOrderException : xTendExceptionBase
    {
        public WorkOrderException() : base()
        { }

        public WorkOrderException(string message) : base(message)
        { }

        public WorkOrderException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    [Serializable()]
    public class WorkOrderNotFoundException : xTendExceptionBase
    {
        public WorkOrderNotFoundException() : base()
        { }

        public WorkOrderNotFoundException(string message) : base(message)
        { }

        public WorkOrderNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Opposite condition to BatchNotPanelizedException; the two are unrelated types, so code that
    /// must handle either state catches both.
    /// </summary>
    [Serializable()]
    public class BatchIsPanelizedException : xTendExceptionBase
    {
        public BatchIsPanelizedException() : base()
        { }

        public BatchIsPanelizedException(string message) : base(message)
        { }

        public BatchIsPanelizedException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Carries no list of validation errors; any detail about which part of the template failed
    /// must go in the message.
    /// </summary>
    [Serializable()]
    public class BarcodeTemplateValidationException : xTendExceptionBase
    {
        public BarcodeTemplateValidationException() : base()
        { }

        public BarcodeTemplateValidationException(string message) : base(message)
        { }

        public BarcodeTemplateValidationException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Distinct from the framework's System.TypeInitializationException; catching one does not
    /// catch the other.
    /// </summary>
    [Serializable()]
    public class InitializationException : xTendExceptionBase
    {
        public InitializationException() : base()
        { }

        public InitializationException(string message) : base(message)
        { }

        public InitializationException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    [Serializable()]
    public class BatchNotPanelizedException : xTendExceptionBase
    {
        public BatchNotPanelizedException() : base()
        { }

        public BatchNotPanelizedException(string message) : base(message)
        { }

        public BatchNotPanelizedException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    [Serializable()]
    public class BatchNotApprovedException : xTendExceptionBase
    {
        public BatchNotApprovedException() : base()
        { }

        public BatchNotApprovedException(string message) : base(message)
        { }

        public BatchNotApprovedException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Has no field listing the batches that matched; a handler that must offer a choice gets them
    /// only through the message or by other means.
    /// </summary>
    [Serializable()]
    public class MultipleBatchesFoundException : xTendExceptionBase
    {
        public MultipleBatchesFoundException() : base()
        { }

        public MultipleBatchesFoundException(string message) : base(message)
        { }

        public MultipleBatchesFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Separate from StationSetupException and ResourceRequiredException; a prerequisite check that
    /// can fail in several of these ways needs a catch for each.
    /// </summary>
    [Serializable()]
    public class MaterialSetupRequiredException : xTendExceptionBase
    {
        public MaterialSetupRequiredException() : base()
        { }

        public MaterialSetupRequiredException(string message) : base(message)
        { }

        public MaterialSetupRequiredException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Unrelated by inheritance to TrackingTypeException and TrackingCodeNotFoundException, though
    /// the names overlap.
    /// </summary>
    [Serializable()]
    public class NonTrackingException : xTendExceptionBase
    {
        public NonTrackingException() : base()
        { }

        public NonTrackingException(string message) : base(message)
        { }

        public NonTrackingException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    [Serializable()]
    public class ResourceRequiredException : xTendExceptionBase
    {
        public ResourceRequiredException() : base()
        { }

        public ResourceRequiredException(string message) : base(message)
        { }

        public ResourceRequiredException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    [Serializable()]
    public class TrackingTypeException : xTendExceptionBase
    {
        public TrackingTypeException() : base()
        { }

        public TrackingTypeException(string message) : base(message)
        { }

        public TrackingTypeException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Holds no expected or actual count; those numbers reach handlers only if they are written
    /// into the message.
    /// </summary>
    [Serializable()]
    public class CircuitCountException : xTendExceptionBase
    {
        public CircuitCountException() : base()
        { }

        public CircuitCountException(string message) : base(message)
        { }

        public CircuitCountException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Its constructors take no inner exception, so a lower-level error can be passed on here only
    /// through the message text.
    /// </summary>
    [Serializable()]
    public class LabelPrintingException : xTendExceptionBase
    {
        public LabelPrintingException() : base()
        { }

        public LabelPrintingException(string message) : base(message)
        { }

        public LabelPrintingException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    [Serializable()]
    public class InvalidBatchTypeException : xTendExceptionBase
    {
        public InvalidBatchTypeException() : base()
        { }

        public InvalidBatchTypeException(string message) : base(message)
        { }

        public InvalidBatchTypeException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    [Serializable()]
    public class CarrierLoadedException : xTendExceptionBase
    {
        public CarrierLoadedException() : base()
        { }

        public CarrierLoadedException(string message) : base(message)
        { }

        public CarrierLoadedException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Unrelated to UnitTransactionsExistException even though both concern transactions; each is
    /// caught separately.
    /// </summary>
    [Serializable()]
    public class OpenTransactionException : xTendExceptionBase
    {
        public OpenTransactionException() : base()
        { }

        public OpenTransactionException(string message) : base(message)
        { }

        public OpenTransactionException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    [Serializable()]
    public class TrackingCodeNotFoundException : xTendExceptionBase
    {
        public TrackingCodeNotFoundException() : base()
        { }

        public TrackingCodeNotFoundException(string message) : base(message)
        { }

        public TrackingCodeNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    [Serializable()]
    public class WorkOrderLineItemEditException : xTendExceptionBase
    {
        public WorkOrderLineItemEditException() : base()
        { }

        public WorkOrderLineItemEditException(string message) : base(message)
        { }

        public WorkOrderLineItemEditException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    [Serializable()]
    public class InvalidItemStatusException : xTendExceptionBase
    {
        public InvalidItemStatusException() : base()
        { }

        public InvalidItemStatusException(string message) : base(message)
        { }

        public InvalidItemStatusException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Records no depth or limit value; the message is the only place to report the numbers
    /// involved.
    /// </summary>
    [Serializable()]
    public class StockLocationDepthLimitException : xTendExceptionBase
    {
        public StockLocationDepthLimitException() : base()
        { }

        public StockLocationDepthLimitException(string message) : base(message)
        { }

        public StockLocationDepthLimitException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    [Serializable()]
    public class NoLicenseException : xTendExceptionBase
    {
        public NoLicenseException() : base()
        { }

        public NoLicenseException(string message) : base(message)
        { }

        public NoLicenseException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }

    /// <summary>
    /// Has the same [Serializable], three-constructor shape as every class here; a new sibling
    /// needs that shape to deserialize the same way.
    /// </summary>
    [Serializable()]
    public class StationSetupException : xTendExceptionBase
    {
        public StationSetupException() : base()
        { }

        public StationSetupException(string message) : base(message)
        { }

        public StationSetupException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
}
