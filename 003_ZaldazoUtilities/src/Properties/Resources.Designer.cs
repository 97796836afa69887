//------------------------------------------------------------------------------
// Strongly typed access to Resources.resx: the plain English strings of Zaldazo.Utilities.
//------------------------------------------------------------------------------

namespace Zaldazo.Utilities.Properties {
    using System;

    /// <summary>A strongly-typed resource class, for looking up localized strings, etc.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        /// <summary>Returns the cached ResourceManager instance used by this class.</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Zaldazo.Utilities.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>Overrides the current thread's CurrentUICulture property for all resource lookups.</summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>Looks up a localized string similar to ADDITIONAL INFORMATION:.</summary>
        public static string AdditionalInfo {
            get { return ResourceManager.GetString("AdditionalInfo", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to (Client side).</summary>
        public static string ClientCodeLocation {
            get { return ResourceManager.GetString("ClientCodeLocation", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Program Location{0}:.</summary>
        public static string CodeLocation {
            get { return ResourceManager.GetString("CodeLocation", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Could not connect to the database: the server could not be reached..</summary>
        public static string DataManager_ConnectionError_HardwareFailure {
            get { return ResourceManager.GetString("DataManager_ConnectionError_HardwareFailure", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Could not connect to the database for an unknown reason..</summary>
        public static string DataManager_ConnectionError_Unknown {
            get { return ResourceManager.GetString("DataManager_ConnectionError_Unknown", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Could not connect to the database: the user name or password was rejected..</summary>
        public static string DataManager_ConnectionError_UserCredentials {
            get { return ResourceManager.GetString("DataManager_ConnectionError_UserCredentials", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to BarTender could not reach its license server..</summary>
        public static string LabelingUtilities_BartenderLicenseServerError {
            get { return ResourceManager.GetString("LabelingUtilities_BartenderLicenseServerError", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to BarTender is not installed on this computer..</summary>
        public static string LabelingUtilities_BartenderNotInstalled {
            get { return ResourceManager.GetString("LabelingUtilities_BartenderNotInstalled", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to The label file was not found..</summary>
        public static string LabelingUtilities_FileNotFound {
            get { return ResourceManager.GetString("LabelingUtilities_FileNotFound", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to NiceLabel is not installed on this computer..</summary>
        public static string LabelingUtilities_NiceLabelNotInstalled {
            get { return ResourceManager.GetString("LabelingUtilities_NiceLabelNotInstalled", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to This label file type is not supported..</summary>
        public static string LabelingUtilities_NotSupported {
            get { return ResourceManager.GetString("LabelingUtilities_NotSupported", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Administrator Override.</summary>
        public static string NotificationType_AdminOverride {
            get { return ResourceManager.GetString("NotificationType_AdminOverride", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to AGI Status.</summary>
        public static string NotificationType_AGIStatus {
            get { return ResourceManager.GetString("NotificationType_AGIStatus", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Alert.</summary>
        public static string NotificationType_Alert {
            get { return ResourceManager.GetString("NotificationType_Alert", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Assembly Failure.</summary>
        public static string NotificationType_AssemblyFailure {
            get { return ResourceManager.GetString("NotificationType_AssemblyFailure", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Cart Loaded.</summary>
        public static string NotificationType_CartLoaded {
            get { return ResourceManager.GetString("NotificationType_CartLoaded", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Cart Slot Loaded.</summary>
        public static string NotificationType_CartSlotLoaded {
            get { return ResourceManager.GetString("NotificationType_CartSlotLoaded", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Error.</summary>
        public static string NotificationType_Error {
            get { return ResourceManager.GetString("NotificationType_Error", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Expired.</summary>
        public static string NotificationType_Expired {
            get { return ResourceManager.GetString("NotificationType_Expired", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Feeder Loaded.</summary>
        public static string NotificationType_FeederLoaded {
            get { return ResourceManager.GetString("NotificationType_FeederLoaded", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to General Error.</summary>
        public static string NotificationType_GeneralError {
            get { return ResourceManager.GetString("NotificationType_GeneralError", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Incorrect Slot.</summary>
        public static string NotificationType_IncorrectSlot {
            get { return ResourceManager.GetString("NotificationType_IncorrectSlot", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Information.</summary>
        public static string NotificationType_Information {
            get { return ResourceManager.GetString("NotificationType_Information", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Message.</summary>
        public static string NotificationType_Message {
            get { return ResourceManager.GetString("NotificationType_Message", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to MPN.</summary>
        public static string NotificationType_MPN {
            get { return ResourceManager.GetString("NotificationType_MPN", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Packout.</summary>
        public static string NotificationType_Packout {
            get { return ResourceManager.GetString("NotificationType_Packout", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to RoHS.</summary>
        public static string NotificationType_RoHS {
            get { return ResourceManager.GetString("NotificationType_RoHS", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Setup Complete.</summary>
        public static string NotificationType_SetupComplete {
            get { return ResourceManager.GetString("NotificationType_SetupComplete", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Slot Instructions.</summary>
        public static string NotificationType_SlotInstructions {
            get { return ResourceManager.GetString("NotificationType_SlotInstructions", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Slot Loaded.</summary>
        public static string NotificationType_SlotLoaded {
            get { return ResourceManager.GetString("NotificationType_SlotLoaded", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Step 1 Complete.</summary>
        public static string NotificationType_Step1Complete {
            get { return ResourceManager.GetString("NotificationType_Step1Complete", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Success.</summary>
        public static string NotificationType_Success {
            get { return ResourceManager.GetString("NotificationType_Success", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Successfully Loaded.</summary>
        public static string NotificationType_SuccessfullyLoaded {
            get { return ResourceManager.GetString("NotificationType_SuccessfullyLoaded", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Warning.</summary>
        public static string NotificationType_Warning {
            get { return ResourceManager.GetString("NotificationType_Warning", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to (Server side).</summary>
        public static string ServerCodeLocation {
            get { return ResourceManager.GetString("ServerCodeLocation", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Unknown.</summary>
        public static string Unknown {
            get { return ResourceManager.GetString("Unknown", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Cart.</summary>
        public static string WildCard_Cart {
            get { return ResourceManager.GetString("WildCard_Cart", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Cart Slot.</summary>
        public static string WildCard_CartSlot {
            get { return ResourceManager.GetString("WildCard_CartSlot", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Feeder.</summary>
        public static string WildCard_Feeder {
            get { return ResourceManager.GetString("WildCard_Feeder", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Slot.</summary>
        public static string WildCard_Slot {
            get { return ResourceManager.GetString("WildCard_Slot", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to Track.</summary>
        public static string WildCard_Track {
            get { return ResourceManager.GetString("WildCard_Track", resourceCulture); }
        }

        /// <summary>Looks up a localized string similar to The server reported an error..</summary>
        public static string ZaldazoServerConvertedException_Message {
            get { return ResourceManager.GetString("ZaldazoServerConvertedException_Message", resourceCulture); }
        }
    }
}
