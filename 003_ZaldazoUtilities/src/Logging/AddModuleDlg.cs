/*
 * Shows a modal dialog in which the user types an executable's file name or picks it with Browse,
 * which keeps only the file-name part of the chosen path. OK stores the text and closes with
 * DialogResult.OK only when the text is non-empty; Cancel closes with DialogResult.Cancel. The
 * caller reads ExecutableName after ShowDialog returns, and it is empty unless OK succeeded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Zaldazo.Utilities.Logging
{
	/// <summary>
	/// Dialog for entering the name of an executable to add to the logging modules.
	/// </summary>
	internal class AddModuleDlg : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Set only by the OK handler. A non-empty value always closes the dialog with OK, so a
		/// cancelled dialog reports an empty name.
		/// </summary>
		private String executableName = "";
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox execNameBox;
        private System.Windows.Forms.Button browseBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.Button okBtn;
				/// <summary>
				/// Required designer variable.
				/// </summary>
				private System.ComponentModel.IContainer components = null;

				/// <summary>
				/// Builds the controls; the text box starts empty and nothing is prefilled.
				/// </summary>
				public AddModuleDlg ()
				{
						//
						// Required for Windows Form Designer support
						//
						InitializeComponent ();
				}

				/// <summary>
				/// Clean up any resources being used.
				/// </summary>
				protected override void Dispose (bool disposing)
				{
						// Only the designer's component container is released here; the child
						// controls in Controls are disposed by the base Form.
						if (disposing)
						{
							if (components != null)
							{
								components.Dispose ();
							}
						}
						base.Dispose (disposing);
				}

				#region Windows Form Designer generated code
				/// <summary>
				/// Required method for Designer support - do not modify
				/// the contents of this method with the code editor.
				/// </summary>
				private void InitializeComponent ()
				{
            // Designer layout: a label, the name box and Browse on top, OK and Cancel along the
            // bottom of a 480 by 150 client area.
            this.label1 = new System.Windows.Forms.Label();
            this.execNameBox = new System.Windows.Forms.TextBox();
            this.browseBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "Executable Name";
            // 
            // execNameBox
            // 
            this.execNameBox.Location = new System.Drawing.Point(120, 26);
            this.execNameBox.Name = "execNameBox";
            this.execNameBox.Size = new System.Drawing.Size(344, 21);
            this.execNameBox.TabIndex = 0;
            // 
            // browseBtn
            // 
            this.browseBtn.Location = new System.Drawing.Point(392, 60);
            this.browseBtn.Name = "browseBtn";
            this.browseBtn.Size = new System.Drawing.Size(75, 25);
            this.browseBtn.TabIndex = 1;
            this.browseBtn.Text = "&Browse";
            // Browse has no DialogResult, so clicking it only runs the picker and leaves the
            // dialog open.
            this.browseBtn.Click += new System.EventHandler(this.browseBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(392, 121);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 24);
            this.cancelBtn.TabIndex = 3;
            this.cancelBtn.Text = "&Cancel";
            // Cancel already carries DialogResult.Cancel, so clicking it ends a modal dialog even
            // on its own; the handler sets the same result and closes.
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point(304, 121);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 24);
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "&OK";
            // OK has no DialogResult of its own, so the dialog stays open until okBtn_Click has
            // checked the text.
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // AddModuleDlg
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(480, 150);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.browseBtn);
            this.Controls.Add(this.execNameBox);
            this.Controls.Add(this.label1);
            this.Name = "AddModuleDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add New Executable";
            // The Load handler is empty, so opening the dialog changes no state.
            this.Load += new System.EventHandler(this.AddModuleDlg_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

				}
				#endregion

        /// <summary>
        /// Holds the text exactly as typed, without trimming.
        /// </summary>
        public String ExecutableName
        {
            get { return executableName; }
        }

        private void AddModuleDlg_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// An empty box shows a message and returns with the dialog still open. Any other text sets
        /// DialogResult.OK, which ends ShowDialog.
        /// </summary>
        private void okBtn_Click(object sender, EventArgs e)
        {
            executableName = execNameBox.Text;
            if (executableName.Length == 0)
            {
                MessageBox.Show(this, "Please enter the executable name to add");
                return;
            }

            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Browse keeps only the file name part of the chosen path. Example:
        /// "C:\Tools\app.exe" gives "app.exe".
        /// </summary>
        private void browseBtn_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                execNameBox.Text = System.IO.Path.GetFileName(dlg.FileName);
            }

            // The picker is disposed whichever button closed it; cancelling the picker leaves the
            // text box unchanged.
            dlg.Dispose();
        }
	}
}
