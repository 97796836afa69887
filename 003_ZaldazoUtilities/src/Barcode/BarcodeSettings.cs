/*
 * Plain holder for four integer barcode settings; nothing here checks their values.
 */
namespace Zaldazo.Utilities.Barcode
{
    public class BarcodeSettings
    {
        public int AllowEnterKey { get; set; }

        public int BarcodeMode { get; set; }

        public int Sensitivity { get; set; }

        public int TimerMode { get; set; }
    }
}
