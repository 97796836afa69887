/*
 * Stand-in for the DevExpress WinForms bases DevExpress.XtraEditors.XtraUserControl and XtraForm,
 * with only the members Zaldazo.Utilities' Log Manager screen calls. Each is a thin layer over the
 * Windows Forms class; the control's Appearance back colour is handed on to Control.BackColor.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (sender, e) =>
                BackColor = Appearance.Options.UseBackColor ? Appearance.BackColor : Color.Empty;
        }

        public AppearanceObject Appearance { get; private set; }
    }

    public class XtraForm : Form
    {
    }
}
