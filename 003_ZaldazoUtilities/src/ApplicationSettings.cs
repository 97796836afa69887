/*
 * Process-wide static settings that the rest of the application reads and writes. Setting
 * IsStandAloneMode also sets IsBatchlessMode to the same value, but IsBatchlessMode can still be
 * changed on its own afterwards.
 */
using System.Windows.Media.Imaging;

namespace Zaldazo.Utilities
{
    public static class ApplicationSettings
    {
        public static ApplicationType ApplicationType { get; set; }

        private static bool isStandAlone;

        public static bool UseRemoteServices { get; set; }
        public static BitmapImage SplashImage { get; set; }
        public static bool IsStandAloneMode
        {
            get { return isStandAlone; }
            set
            {
                IsBatchlessMode = value;
                isStandAlone = value;
            }
        }
        public static bool IsBatchlessMode { get; set; }

        public static string ClientLicenseID { get; set; }
    }
}
