/*
 * Holds the display and sound settings for one factory-floor notification, and turns
 * NotificationType and WildCard values into translated text from the string resources. A
 * Notifications object is a plain settings bag: callers set the type, icon, delay, sound and
 * button flags, then read them back when the message is shown. Only the two button flags raise
 * PropertyChanged, so bound views are told about changes to those flags and to nothing else. Clone
 * gives a copy whose Sound is cloned as well, so changing the copy's sound leaves the original's
 * untouched.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using Zaldazo.Utilities.Properties;
using Zaldazo.Utilities.Sounds;


namespace Zaldazo.Utilities
{
    #region Public Delegates and Enumerations

    /// <summary>
    /// Types of notification message box icons.
    /// </summary>
    public enum NotificationIcons
    {
        None,
        Error,
        Warning,
        Information,
        Question,
        Security,
        AIS,
        Happy,
        Sad,
        Confused
    }

    /// <summary>
    /// Notification types
    /// </summary>
    public enum NotificationType
    {
        Success,
        Alert,
        AssemblyFailure,
        Error,
        Information,
        Message,
        Warning,
        Packout,
        AGIStatus,
        Expired,
        RoHS,
        MPN,
        SuccessfullyLoaded,
        SetupComplete,
        IncorrectSlot,
        GeneralError,
        SlotInstructions,
        Step1Complete,
        CartLoaded,
        CartSlotLoaded,
        SlotLoaded,
        FeederLoaded,
        AutoLogoutWarning,
        AdminOverride
    }
    #endregion Public Delegates and Enumerations

    /// <summary>
    /// The class is used to hold the information of a notification.
    /// </summary>
    [Serializable()]
    public class Notifications : ICloneable, INotifyPropertyChanged
    {
        #region Public Methods

        /// <summary>
        /// Maps a NotificationType or WildCard member to its localized resource string by testing
        /// the runtime enum type. A member missing from the switch gets fixed English placeholder
        /// text rather than null. Any other enum type, or a null argument (both is tests fail),
        /// returns null. Adding a NotificationType member therefore needs a resource entry and a
        /// case here, or screens will show the placeholder.
        /// </summary>
        public static string GetEnumString(Enum enumValue)
        {
            if (enumValue is NotificationType)
            {
                switch ((NotificationType)enumValue)
                {
                    case Zaldazo.Utilities.NotificationType.Success:
                        {
                            return Resources.NotificationType_Success;
                        }
                    case Zaldazo.Utilities.NotificationType.Alert:
                        {
                            return Resources.NotificationType_Alert;
                        }
                    case Zaldazo.Utilities.NotificationType.AssemblyFailure:
                        {
                            return Resources.NotificationType_AssemblyFailure;
                        }
                    case Zaldazo.Utilities.NotificationType.Error:
                        {
                            return Resources.NotificationType_Error;
                        }
                    case Zaldazo.Utilities.NotificationType.Information:
                        {
                            return Resources.NotificationType_Information;
                        }
                    case Zaldazo.Utilities.NotificationType.Message:
                        {
                            return Resources.NotificationType_Message;
                        }
                    case Zaldazo.Utilities.NotificationType.Warning:
                        {
                            return Resources.NotificationType_Warning;
                        }
                    case Zaldazo.Utilities.NotificationType.Packout:
                        {
                            return Resources.NotificationType_Packout;
                        }
                    case Zaldazo.Utilities.NotificationType.AGIStatus:
                        {
                            return Resources.NotificationType_AGIStatus;
                        }
                    case Zaldazo.Utilities.NotificationType.Expired:
                        {
                            return Resources.NotificationType_Expired;
                        }
                    case Zaldazo.Utilities.NotificationType.RoHS:
                        {
                            return Resources.NotificationType_RoHS;
                        }
                    case Zaldazo.Utilities.NotificationType.MPN:
                        {
                            return Resources.NotificationType_MPN;
                        }
                    case Zaldazo.Utilities.NotificationType.SuccessfullyLoaded:
                        {
                            return Resources.NotificationType_SuccessfullyLoaded;
                        }
                    case Zaldazo.Utilities.NotificationType.SetupComplete:
                        {
                            return Resources.NotificationType_SetupComplete;
                        }
                    case Zaldazo.Utilities.NotificationType.IncorrectSlot:
                        {
                            return Resources.NotificationType_IncorrectSlot;
                        }
                    case Zaldazo.Utilities.NotificationType.GeneralError:
                        {
                            return Resources.NotificationType_GeneralError;
                        }
                    case Zaldazo.Utilities.NotificationType.SlotInstructions:
                        {
                            return Resources.NotificationType_SlotInstructions;
                        }
                    case Zaldazo.Utilities.NotificationType.Step1Complete:
                        {
                            return Resources.NotificationType_Step1Complete;
                        }
                    case Zaldazo.Utilities.NotificationType.CartLoaded:
                        {
                            return Resources.NotificationType_CartLoaded;
                        }
                    case Zaldazo.Utilities.NotificationType.CartSlotLoaded:
                        {
                            return Resources.NotificationType_CartSlotLoaded;
                        }
                    case Zaldazo.Utilities.NotificationType.SlotLoaded:
                        {
                            return Resources.NotificationType_SlotLoaded;
                        }
                    case Zaldazo.Utilities.NotificationType.FeederLoaded:
                        {
                            return Resources.NotificationType_FeederLoaded;
                        }
                    case Zaldazo.Utilities.NotificationType.AdminOverride:
                        {
                            return Resources.NotificationType_AdminOverride;
                        }
                    default:
                        {
                            return "NotificationType lacks to be translated";
                        }
                }
            }
            else if (enumValue is WildCard)
            {
                // WildCard is matched the same way: each of its five listed members has a resource
                // string, and any other value, such as an undefined cast, gets placeholder text.
                switch ((WildCard)enumValue)
                {
                    case WildCard.Slot:
                        return Resources.WildCard_Slot;
                    case WildCard.Feeder:
                        return Resources.WildCard_Feeder;
                    case WildCard.Track:
                        return Resources.WildCard_Track;
                    case WildCard.Cart:
                        return Resources.WildCard_Cart;
                    case WildCard.CartSlot:
                        return Resources.WildCard_CartSlot;
                    default:
                        return "WildCard lacks to be translated";
                }
            }
            // Reached only when the value is neither a NotificationType nor a WildCard, including
            // when it is null.
            return null;
        }

        #endregion Public Methods


        #region Private Fields

        private NotificationType notificationType;
        private bool showButton;
        private bool showAdminOverrideButton;
        /// <summary>
        /// Created eagerly, so Sound is non-null on a new instance and Clone can call Sound.Clone
        /// without a check; it becomes null only if a caller assigns null.
        /// </summary>
        private Sound sound = new Sound();
        private NotificationIcons notificationIcons;
        /// <summary>
        /// Stored as given with no range check; a new instance starts at 0.
        /// </summary>
        private int delaySeconds;

        /// <summary>
        /// Defaults to true, so a new notification shows its visual message unless a caller turns
        /// this off.
        /// </summary>
        private bool displayVisualMessage = true;

        #endregion Private Fields


        #region Public Properties

        /// <summary>
        /// The notification type
        /// </summary>
        public NotificationType NotificationType
        {
            get { return notificationType; }
            // Unlike the button flags, this setter raises no PropertyChanged event.
            set { notificationType = value; }
        }

        /// <summary>
        /// This boolean determines if the button will be displayed.
        /// </summary>
        public bool ShowButton
        {
            get { return showButton; }
            set
            {
                showButton = value;
                // Raised after the field is stored, and raised even when the new value equals the
                // old one.
                NotifyPropertyChanged("ShowButton");
            }
        }

        public bool ShowAdminOverrideButton
        {
            get { return showAdminOverrideButton; }
            set
            {
                showAdminOverrideButton = value;
                NotifyPropertyChanged("ShowAdminOverrideButton");
            }
        }

        /// <summary>
        /// A notification's icon
        /// </summary>
        public NotificationIcons NotificationIcons
        {
            get { return notificationIcons; }
            set { notificationIcons = value; }
        }

        /// <summary>
        /// A notification's delay seconds
        /// </summary>
        public int DelaySeconds
        {
            get { return delaySeconds; }
            set { delaySeconds = value; }
        }

        /// <summary>
        /// The setter stores the caller's instance without copying it, so that Sound object stays
        /// shared with the caller.
        /// </summary>
        public Sound Sound
        {
            get { return sound; }
            set { sound = value; }
        }

        public bool DisplayVisualMessage
        {
            get { return displayVisualMessage; }
            set { displayVisualMessage = value; }
        }

        #endregion Public Properties


        #region ICloneable Members

        /// <summary>
        /// Clones the current instance of this object.
        /// </summary>
        /// <returns>A new instance that is a copy of the current instance of this object.</returns>
        public Object Clone()
        {
            // MemberwiseClone copies every field shallowly, including the PropertyChanged
            // delegate, so handlers subscribed to the original are also called when the clone's
            // button flags change.
            Notifications _NotificationClone =
                this.MemberwiseClone() as Notifications;

            // Replaces the shared Sound reference with a clone so the two objects no longer share
            // one Sound; the as cast gives null if Sound.Clone returns some other type.
            _NotificationClone.Sound = Sound.Clone() as Sound;
            return _NotificationClone;
        }

        #endregion ICloneable Members


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so outside code can raise the event for any property name; it does nothing when
        /// no handler is attached.
        /// </summary>
        public void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
