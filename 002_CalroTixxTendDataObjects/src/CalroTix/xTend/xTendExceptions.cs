using System;
using System.Runtime.Serialization;


namespace CalroTix.xTend
{
    /// <summary>
    /// Base exception for the xTend exceptions.
    /// </summary>
    [Serializable()]
    public abstract class xTendExceptionBase : System.Exception
    {
        /// <summary>
        /// Default constructor for the base exception class
        /// </summary>
        public xTendExceptionBase()
            : base()
        {
        }

        /// <summary>
        /// Constructor with the capability to just send a string for simplicity
        /// </summary>
        /// <param name="message">String message to be passed when thrown</param>
        public xTendExceptionBase(String message)
            : base(message)
        {
        }
        
        /// <summary>
        /// constructor for including an inner exception
        /// </summary>
        /// <param name="message">String message to be passed when thrown</param>
        /// <param name="innerException">The inner exception to resent along with the messages</param>
        public xTendExceptionBase(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// constructor required to allow serializable exceptions.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public xTendExceptionBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }

    /// <summary>
    /// All-purpose xTend exception type.
    /// </summary>
    [Serializable()]
    public class xTendException : xTendExceptionBase
    {
        /// <summary>
        /// Constructor with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public xTendException(String message)
            : base(message)
        {

        }

        /// <summary>
        /// constructor required to allow serializable exceptions.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public xTendException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }
    }


    /// <summary>
    /// Exception to be passed when the xTend Client used to  make a call cannot contact 
    /// the xTend Server.
    /// </summary>
    [Serializable()]
    public class CannotContactServerException : xTendExceptionBase
    {
        /// <summary>
        /// Public constructor for the exception
        /// </summary>
        /// <param name="message">Message to send with the exception</param>
        public CannotContactServerException(String message) : base(message) {}

        /// <summary>
        /// Serialization constructor for the exception
        /// </summary>
        /// <param name="info">Serialization information required to serialize or deserialize this exception</param>
        /// <param name="context">Streaming context required to serialize or deserialize this exception</param>
        public CannotContactServerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// Exception to bubble up to the client that they don't have the correct privilege level to perform an opration
    /// </summary>
    [Serializable()]
    public class NotAuthorizedException : xTendExceptionBase
    {
        /// <summary>
        /// Basic constructor for the not authorized exception.
        /// </summary>
        public NotAuthorizedException()
            : base()
        {
        }

        /// <summary>
        /// Similar to the base class method, allows a custom message.
        /// </summary>
        /// <param name="message"></param>
        public NotAuthorizedException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public NotAuthorizedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Invalid session exception thrown if the session is invalid.
    /// </summary>
    [Serializable()]
    public class InvalidSessionException : xTendExceptionBase
    {
        /// <summary>
        /// default constructor for the excepton.
        /// </summary>
        public InvalidSessionException()
            : base()
        {
        }

        /// <summary>
        /// Similar to the base class method, allows a custom message.
        /// </summary>
        /// <param name="message"></param>
        public InvalidSessionException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public InvalidSessionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

    }

    /// <summary>
    /// Invalid database exception thrown if the selected database does not exist or is somehow damaged or malformed
    /// </summary>
    [Serializable()]
    public class InvalidDatabaseException : xTendExceptionBase
    {
        /// <summary>
        /// Constructor for the invalid database exception.
        /// </summary>
        /// <param name="message"></param>
        public InvalidDatabaseException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public InvalidDatabaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Invalid database version exception thrown if the selected database's version does not match the
    /// expected version.
    /// </summary>
    [Serializable()]
    public class InvalidDatabaseVersionException : xTendExceptionBase
    {
        /// <summary>
        /// Constructor for the invalid database version exception.
        /// </summary>
        /// <param name="message"></param>
        public InvalidDatabaseVersionException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public InvalidDatabaseVersionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// The user group specified in the command is not
    /// found on the server
    /// </summary>
    [Serializable()]
    public class UserGroupNotFoundException : xTendExceptionBase
    {
        /// <summary>
        /// Basic constructor for the user group not found exception.
        /// </summary>
        public UserGroupNotFoundException()
            : base()
        {
        }

        /// <summary>
        /// Similar to the base class method, allows a custom message.
        /// </summary>
        /// <param name="message"></param>
        public UserGroupNotFoundException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public UserGroupNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// The certification specified in the command is not found on the server.
    /// </summary>
    [Serializable()]
    public class CertificationNotFoundException : xTendExceptionBase
    {
        /// <summary>
        /// Basic constructor for the certification not found exception.
        /// </summary>
        public CertificationNotFoundException()
            : base()
        {
        }

        /// <summary>
        /// Similar to the base class method, allows a custom message.
        /// </summary>
        /// <param name="message"></param>
        public CertificationNotFoundException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public CertificationNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }


    /// <summary>
    /// An invalid password was specified for the user doing the login.
    /// </summary>
    [Serializable()]
    public class InvalidPasswordException : xTendExceptionBase
    {
        /// <summary>
        /// Basic constructor for the invalid password exception
        /// </summary>
        public InvalidPasswordException()
            : base()
        {
        }

        /// <summary>
        /// Similar to the base class method, allows a custom message.
        /// </summary>
        /// <param name="message"></param>
        public InvalidPasswordException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public InvalidPasswordException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Invalid data type exception thrown if the configurable setting is the incorrect type.
    /// </summary>
    [Serializable()]
    public class InvalidDataTypeException : xTendExceptionBase
    {

        /// <summary>
        /// Default constructor for the type mismatch exception
        /// </summary>
        public InvalidDataTypeException()
            : base()
        {
        }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public InvalidDataTypeException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public InvalidDataTypeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Invalid setting value exception thrown if the setting value is not valid (IE outside the max range
    /// or equal to 0 where zero is not allowed)
    /// </summary>
    [Serializable()]
    public class InvalidSettingValueException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the invalid setting value
        /// </summary>
        public InvalidSettingValueException()
            : base()
        {
        }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public InvalidSettingValueException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public InvalidSettingValueException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception thrown if the requested setting is not found in the database.
    /// </summary>
    [Serializable()]
    public class SettingNotFoundException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the setting not found exception.
        /// </summary>
        public SettingNotFoundException()
            : base()
        {
        }

        /// <summary>
        /// Constructors exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public SettingNotFoundException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public SettingNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// xTend Exception class for when an attempt is made to change a setting which is not allowed for users to change
    /// </summary>
    [Serializable()]
    public class UserSettingNotAllowedException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the user setting not allowed exception
        /// </summary>
        public UserSettingNotAllowedException()
            : base()
        {
        }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public UserSettingNotAllowedException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public UserSettingNotAllowedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// xTend Exception class for the case when an assembly configuration part is configured to contain the
    /// minimum subassemnbly number of zero (0).
    /// </summary>
    [Serializable()]
    public class ConvertAssemblyToPartException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the convert assembly to part exception
        /// </summary>
        public ConvertAssemblyToPartException()
            : base()
        {
        }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public ConvertAssemblyToPartException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public ConvertAssemblyToPartException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for the case when a customer does not exists
    /// </summary>
    [Serializable()]
    public class CustomerDoesNotExistsException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the customer not existing.
        /// </summary>
        public CustomerDoesNotExistsException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public CustomerDoesNotExistsException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public CustomerDoesNotExistsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for the case when a manufacturer does not exists
    /// </summary>
    [Serializable()]
    public class ManufacturerDoesNotExistsException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the manufacturer not existing.
        /// </summary>
        public ManufacturerDoesNotExistsException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public ManufacturerDoesNotExistsException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public ManufacturerDoesNotExistsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for the case when when a command is not allowed to be deleted because it is being used elsewhere
    /// </summary>
    [Serializable()]
    public class CannotDeleteException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the case when when a command 
        /// is not allowed to be deleted because it is being used elsewhere
        /// </summary>
        public CannotDeleteException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public CannotDeleteException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public CannotDeleteException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for the case when a vendor does not exists
    /// </summary>
    [Serializable()]
    public class VendorDoesNotExistsException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the vendor not existing.
        /// </summary>
        public VendorDoesNotExistsException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public VendorDoesNotExistsException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public VendorDoesNotExistsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for the case when an attempt is made to reference a null item
    /// </summary>
    [Serializable()]
    public class RelatedItemException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the attempt is made to reference a null item
        /// </summary>
        public RelatedItemException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public RelatedItemException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public RelatedItemException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for the case when the related item is an unrecognized type
    /// </summary>
    [Serializable()]
    public class RelatedItemTypeException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the case when the related item 
        /// is an unrecognized type
        /// </summary>
        public RelatedItemTypeException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public RelatedItemTypeException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public RelatedItemTypeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for the case when a attribute type is not supported
    /// </summary>
    [Serializable()]
    public class PartAttributeTypeException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the case when an attribute 
        /// type is not supported
        /// </summary>
        public PartAttributeTypeException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public PartAttributeTypeException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public PartAttributeTypeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// xTend Exception class for part attributes that are a list with no 
    /// values or a list with several values but a missing delaut value
    /// </summary>
    [Serializable()]
    public class PartAttributeListValueException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the part attribute list value exception
        /// </summary>
        public PartAttributeListValueException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public PartAttributeListValueException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public PartAttributeListValueException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Variant of Invalid setting value
    /// <para>Exception for the case when an attribute value is 
    /// required to be a valid unit selection but the selected unit is incorrect </para>
    /// </summary>
    [Serializable()]
    public class PartAttributeInvalidValueUnitsException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the case when an attribute value is 
        /// required to be a valid unit selection
        /// but the selected unit is incorrect 
        /// </summary>
        public PartAttributeInvalidValueUnitsException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public PartAttributeInvalidValueUnitsException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public PartAttributeInvalidValueUnitsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for the case of a duplicate item being found.
    /// </summary>
    [Serializable()]
    public class DuplicateItemException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the duplicate item found.
        /// </summary>
        public DuplicateItemException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public DuplicateItemException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public DuplicateItemException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for the case when missing information is need to complete a method.
    /// </summary>
    [Serializable()]
    public class MissingInformationException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the case when missing 
        /// information is need to complete a method
        /// </summary>
        public MissingInformationException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public MissingInformationException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public MissingInformationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for the case of a batch not found.
    /// </summary>
    [Serializable()]
    public class BatchNotFoundException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the batch not found.
        /// </summary>
        public BatchNotFoundException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public BatchNotFoundException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public BatchNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for the case of a stockLocation not being found.
    /// </summary>
    [Serializable()]
    public class StockLocationNotFoundException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the stockLocation not found.
        /// </summary>
        public StockLocationNotFoundException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public StockLocationNotFoundException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public StockLocationNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for the case of a stockLocation Violation being found.
    /// </summary>
    [Serializable()]
    public class StockLocationViolationException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the stockLocation Violation.
        /// </summary>
        public StockLocationViolationException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public StockLocationViolationException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public StockLocationViolationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Problem creting / editing / etc. the given item.
    /// </summary>
    [Serializable()]
    public class ItemException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for a item exception.
        /// </summary>
        public ItemException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public ItemException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public ItemException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for attempting to send an invalid file type.
    /// </summary>
    [Serializable()]
    public class InvalidFileTypesException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for an invalid filetypes exception.
        /// </summary>
        public InvalidFileTypesException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public InvalidFileTypesException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public InvalidFileTypesException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for reservation problems
    /// </summary>
    [Serializable()]
    public class ReservationException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the reservation exception.
        /// </summary>
        public ReservationException()
            : base()
        { }

        /// <summary>
        /// Constructor using the reservation error type supplied.
        /// </summary>
        /// <param name="errorType">reservation error type</param>
        public ReservationException(ReservationErrorType errorType)
        {
            ErrorType = errorType;
        }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public ReservationException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public ReservationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ErrorType = (ReservationErrorType)info.GetValue("ErrorType", typeof(ReservationErrorType));
        }

        /// <summary>
        /// Writes the error type along with the exception.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ErrorType", ErrorType, typeof(ReservationErrorType));
        }

        /// <summary>
        /// The type of error that caused the reservation exception.
        /// </summary>
        public ReservationErrorType ErrorType { get; protected set; }

        /// <summary>
        /// Enumeration to define the erros that can occur when processing a reservation.
        /// </summary>
        public enum ReservationErrorType
        {
            /// <summary>
            /// The materials being processed have already been picked.
            /// </summary>
            MaterialsAlreadyPicked,

            /// <summary>
            /// The strategy for this server is not set as using an external ERP bill of materials.
            /// </summary>
            PickingListStrategyNotERP,

            /// <summary>
            /// The batch being processed has already been grouped into a kit.
            /// </summary>
            BatchAlreadyGrouped,

            /// <summary>
            /// The batch that is being processed has no picking list associated with the batch.
            /// </summary>
            BatchPickingListNotFound,

            /// <summary>
            /// The attempt to delete the existing reservation failed.
            /// </summary>
            DeleteExistingReservationFailed,

            /// <summary>
            /// Parts are missing from a picking list to make a resevation.
            /// </summary>
            MissingParts,

            /// <summary>
            /// The reservation was unable to be completed.
            /// </summary>
            MaterialReservationFailed,

            /// <summary>
            /// The kit group is already scheduled to be created at a work center.
            /// </summary>
            KitGroupIsScheduled,

            /// <summary>
            /// An error occurred when attempting to schedule the order for the reservation.
            /// </summary>
            TransportOrderFailed,

            /// <summary>
            /// The destination resource does not exist.
            /// </summary>
            DestinationResourceDoesNotExist,

            /// <summary>
            /// The reservation name is already in use.
            /// </summary>
            ReservationNameInUse,

            /// <summary>
            /// The name of kit grouping does not exist.
            /// </summary>
            KitGroupDoesNotExist,

            /// <summary>
            /// The part number does not exist.
            /// </summary>
            PartDoesNotExist
        }
    }

    /// <summary>
    /// Exception class for a receiving problem
    /// </summary>
    [Serializable()]
    public class ReceivingException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the receiving exception.
        /// </summary>
        public ReceivingException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public ReceivingException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public ReceivingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ErrorType = (ReceivingErrorType)info.GetValue("ErrorType", typeof(ReceivingErrorType));
        }

        /// <summary>
        /// Writes the error type along with the exception.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ErrorType", ErrorType, typeof(ReceivingErrorType));
        }

        /// <summary>
        /// Enumeration to define the errors that can occur when receiving.
        /// </summary>
        public enum ReceivingErrorType
        {
            /// <summary>
            /// The internal part is not found on the material purchase order.
            /// </summary>
            InternalPartNotFound,

            /// <summary>
            /// The material purchase order being referenced does not exist.
            /// </summary>
            MaterialPurchaseOrderNotFound,

            /// <summary>
            /// The vendor being referenced does not exist.
            /// </summary>
            VendorNotFound,

            /// <summary>
            /// A Goods Receipt Note is already in process.
            /// </summary>
            GRNInProcess,

            /// <summary>
            /// An existing batch is missing the vendor.
            /// </summary>
            MissingVendorOnExistingBatch,

            /// <summary>
            /// An existing batch is missing for a purchase order.
            /// </summary>
            BatchMissingForPurchaseOrder,

            /// <summary>
            /// The work order item is not found.
            /// </summary>
            WorkOrderItemNotFound,

            /// <summary>
            /// The quantity of parts exceeds the quantity specified in the work order.
            /// </summary>
            QuantityExceeded,
        }

        /// <summary>
        /// The type of actions that may occur to cause a receiving exception.
        /// </summary>
        public ReceivingErrorType ErrorType { get; internal set; }
    }

    /// <summary>
    /// Indicates the process name provided to create an internal process object to track when no
    /// process entries were found that match the provided name.
    /// </summary>
    [Serializable()]
    public class ProcessDoesNotExistException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the object instance.
        /// </summary>
        public ProcessDoesNotExistException()
            : base()
        { }

        /// <summary>
        /// Constructor for the object instance allowing for a message to be savec.
        /// </summary>
        /// <param name="message"></param>
        public ProcessDoesNotExistException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public ProcessDoesNotExistException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for a quantity problem
    /// </summary>
    [Serializable()]
    public class QuantityException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the quantity exception.
        /// </summary>
        public QuantityException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public QuantityException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public QuantityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// Exception class for when an operation is not found.
    /// </summary>
    [Serializable()]   
    public class OperationNotFoundException : xTendExceptionBase
    {

        /// <summary>
        /// Default constructor for the operation not found.
        /// </summary>
        public OperationNotFoundException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public OperationNotFoundException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public OperationNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

     /// <summary>
    /// Exception class for when a status code is not found.
    /// </summary>
   [Serializable()]   
   public class StatusCodeException : xTendExceptionBase
   {    
        /// <summary>
        /// Default constructor for the finding invalid status code
        /// </summary>
       public StatusCodeException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
       public StatusCodeException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
       public StatusCodeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }


    /// <summary>
    /// Exception class for a pathway/workorder operations not found
    /// </summary>
    [Serializable()]
    public class PathwayException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the C# object.
        /// </summary>
        public PathwayException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public PathwayException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public PathwayException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }



    /// <summary>
    /// Exception class for the case of a tracked data item not found.
    /// </summary>
    [Serializable()]
    public class TrackedDataItemNotFoundException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the object.
        /// </summary>
        public TrackedDataItemNotFoundException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public TrackedDataItemNotFoundException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public TrackedDataItemNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }

    /// <summary>
    /// General position exception
    /// </summary>
    [Serializable()]
    public class PositionException : xTendExceptionBase
    {
        /// <summary>
        /// Default constructor for the class
        /// </summary>
        public PositionException()
            : base()
        { }

        /// <summary>
        /// Exception with a customizeable exception message.
        /// </summary>
        /// <param name="message"></param>
        public PositionException(String message)
            : base(message)
        { }

        /// <summary>
        /// Serialization constructor for the exception class
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public PositionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
	
	
}
