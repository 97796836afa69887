/*
 * Pairs a barcode string with the shortcut it triggers; the barcode starts empty rather than null
 * and the shortcut defaults to LaunchApprove.
 */
namespace Zaldazo.Utilities.Barcode
{
    public class BarcodeShortcut
    {
        public string Barcode
        {
            get { return barcode; }
            set { barcode = value; }
        }

        public BarcodeShortcutType Shortcut
        {
            get { return shortcut; }
            set { shortcut = value; }
        }

        private string barcode = "";
        private BarcodeShortcutType shortcut = BarcodeShortcutType.LaunchApprove;
    }
}
