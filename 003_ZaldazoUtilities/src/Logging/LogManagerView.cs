/*
 * Shows and edits the logging settings held by an OptionsManager: which log types are on, which
 * executables (modules) each type logs and at what levels, the output format for each type, the
 * disk and SQL thresholds, the log directory and the rollover rules. LoadOptions copies manager
 * values into the controls. Some edits go straight into the manager's module, format and enable
 * objects, while text boxes and rollover choices wait until SaveSettings copies them in and calls
 * manager.Update. The Apply button's Enabled state serves as the unsaved-changes flag: handlers
 * set it, LoadOptions and SaveSettings clear it, and OnNodeClose reads it. List positions 0 to 3
 * (Application, Soap, Sql, Windows Service) pick the matching manager arrays and formats
 * throughout.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Zaldazo.Utilities.Logging
{
    /// <summary>
    /// Fixed GUID that the Guid attribute assigns as this type's identity.
    /// </summary>
    [Guid("25AC92E3-674B-4662-BCE6-E2E866492E67")]
    public class LogManagerView : DevExpress.XtraEditors.XtraUserControl
    {

        /// <summary>
        /// Holds every setting this view edits. Module, format and log-type-enable changes are
        /// written into it at once, but nothing is persisted until SaveSettings calls Update.
        /// </summary>
        private OptionsManager manager = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button applyBtn;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox moduleNameBox;
        private System.Windows.Forms.CheckBox workingSetBox;
        private System.Windows.Forms.CheckBox threadIdBox;
        private System.Windows.Forms.CheckBox processIdBox;
        private System.Windows.Forms.CheckBox dateTimeBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox traceBtn;
        private System.Windows.Forms.CheckBox debugBtn;
        private System.Windows.Forms.CheckBox infoBtn;
        private System.Windows.Forms.CheckBox warnBtn;
        private System.Windows.Forms.CheckBox errorBtn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button removeBtn;
        private System.Windows.Forms.Button addBtn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox thresholdBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox logPathBox;
        private System.Windows.Forms.Button browseBtn;
        private System.Windows.Forms.CheckBox fileDumpBtn;
        private System.Windows.Forms.CheckBox envDumpBtn;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox outputTypeBox;
        private System.Windows.Forms.ListBox logTypeBox2;
        private System.ComponentModel.IContainer components;
        private ListView logTypeView;
        private ListView moduleView;
        private CheckBox messageLvlBox;
        private Button loadBtn;
        private Button saveBtn;
        /// <summary>
        /// Format object of the log type chosen in logTypeBox2, shared by reference with the
        /// manager, so the Auto Fields checkboxes write into the manager's own format. It stays
        /// null until logTypeBox2 first gets a selection, which LoadOptions forces by setting index
        /// 0.
        /// </summary>
        private LogFormat selectedFormat = null;
        private CheckBox unmanagedLoggingBox;
        private GroupBox groupBox5;
        private RadioButton rolloverByFilesize;
        private RadioButton rolloverByTime;
        private RadioButton rolloverNoRollover;
        private Label rolloverMBLabel;
        private TextBox rolloverMB;
        private ComboBox rolloverTimeSelection;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private Label label8;
        private Label label10;
        private TextBox sqlThresholdBox;
        private Label label9;
        /// <summary>
        /// False while LoadOptions is pushing manager values into controls, so ItemCheck handlers
        /// fired by those assignments do not mark the settings as changed.
        /// </summary>
        private bool loaded;

        /// <summary>
        /// Builds the controls, gives the rollover period combo a valid selection, then creates the
        /// manager. Reading values into the controls waits for the Load event.
        /// </summary>
        public LogManagerView()
        {
            InitializeComponent();

            // The designer leaves the combo with no selection. Setting it here fires
            // rolloverTimeSelection_SelectedIndexChanged, which enables Apply, and LoadOptions
            // later disables it again.
            this.rolloverTimeSelection.SelectedIndex = 0;

            manager = new OptionsManager();
        }

        /// <summary>
        /// Disposes the designer component container along with the control when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The list and combo item orders carry meaning elsewhere: logTypeView and
        /// logTypeBox2 run App, Soap, Sql, Service to match indexes 0 to 3; outputTypeBox runs CSV,
        /// Text, Sql Trace to match indexes 0 to 2; rolloverTimeSelection's order must match the
        /// RolloverTimes values cast to and from its index. The two placeholder moduleView rows are
        /// removed by LoadOptions.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem(" Testing Testing Testing Testing Testing");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("Testing Testing Testing Testing Testing");
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("Application");
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("Soap");
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("Sql");
            System.Windows.Forms.ListViewItem listViewItem6 = new System.Windows.Forms.ListViewItem("Windows Service");
            this.applyBtn = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.rolloverMBLabel = new System.Windows.Forms.Label();
            this.rolloverMB = new System.Windows.Forms.TextBox();
            this.rolloverTimeSelection = new System.Windows.Forms.ComboBox();
            this.rolloverByFilesize = new System.Windows.Forms.RadioButton();
            this.rolloverByTime = new System.Windows.Forms.RadioButton();
            this.rolloverNoRollover = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.browseBtn = new System.Windows.Forms.Button();
            this.logPathBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.thresholdBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.unmanagedLoggingBox = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.moduleView = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.logTypeView = new System.Windows.Forms.ListView();
            this.envDumpBtn = new System.Windows.Forms.CheckBox();
            this.fileDumpBtn = new System.Windows.Forms.CheckBox();
            this.traceBtn = new System.Windows.Forms.CheckBox();
            this.debugBtn = new System.Windows.Forms.CheckBox();
            this.infoBtn = new System.Windows.Forms.CheckBox();
            this.warnBtn = new System.Windows.Forms.CheckBox();
            this.errorBtn = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.removeBtn = new System.Windows.Forms.Button();
            this.addBtn = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.outputTypeBox = new System.Windows.Forms.ComboBox();
            this.logTypeBox2 = new System.Windows.Forms.ListBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.messageLvlBox = new System.Windows.Forms.CheckBox();
            this.moduleNameBox = new System.Windows.Forms.CheckBox();
            this.workingSetBox = new System.Windows.Forms.CheckBox();
            this.threadIdBox = new System.Windows.Forms.CheckBox();
            this.processIdBox = new System.Windows.Forms.CheckBox();
            this.dateTimeBox = new System.Windows.Forms.CheckBox();
            this.loadBtn = new System.Windows.Forms.Button();
            this.saveBtn = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.sqlThresholdBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // applyBtn
            // 
            this.applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyBtn.Enabled = false;
            this.applyBtn.Location = new System.Drawing.Point(766, 585);
            this.applyBtn.Name = "applyBtn";
            this.applyBtn.Size = new System.Drawing.Size(75, 23);
            this.applyBtn.TabIndex = 1;
            this.applyBtn.Text = "&Apply";
            this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(28, 40);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(814, 533);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox5);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(806, 507);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Settings";
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.rolloverMBLabel);
            this.groupBox5.Controls.Add(this.rolloverMB);
            this.groupBox5.Controls.Add(this.rolloverTimeSelection);
            this.groupBox5.Controls.Add(this.rolloverByFilesize);
            this.groupBox5.Controls.Add(this.rolloverByTime);
            this.groupBox5.Controls.Add(this.rolloverNoRollover);
            this.groupBox5.Location = new System.Drawing.Point(499, 360);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(291, 144);
            this.groupBox5.TabIndex = 15;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Rollover Settings";
            // 
            // rolloverMBLabel
            // 
            this.rolloverMBLabel.AutoSize = true;
            this.rolloverMBLabel.Enabled = false;
            this.rolloverMBLabel.Location = new System.Drawing.Point(138, 70);
            this.rolloverMBLabel.Name = "rolloverMBLabel";
            this.rolloverMBLabel.Size = new System.Drawing.Size(21, 13);
            this.rolloverMBLabel.TabIndex = 5;
            this.rolloverMBLabel.Text = "MB";
            // 
            // rolloverMB
            // 
            this.rolloverMB.Enabled = false;
            this.rolloverMB.Location = new System.Drawing.Point(88, 67);
            this.rolloverMB.Name = "rolloverMB";
            this.rolloverMB.Size = new System.Drawing.Size(44, 21);
            this.rolloverMB.TabIndex = 4;
            this.rolloverMB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.rolloverMB.TextChanged += new System.EventHandler(this.rolloverMB_TextChanged);
            // 
            // rolloverTimeSelection
            // 
            this.rolloverTimeSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.rolloverTimeSelection.FormattingEnabled = true;
            this.rolloverTimeSelection.Items.AddRange(new object[] {
            "Hourly",
            "Daily",
            "Weekly",
            "Monthly"});
            this.rolloverTimeSelection.Location = new System.Drawing.Point(88, 43);
            this.rolloverTimeSelection.Name = "rolloverTimeSelection";
            this.rolloverTimeSelection.Size = new System.Drawing.Size(70, 21);
            this.rolloverTimeSelection.TabIndex = 3;
            this.rolloverTimeSelection.SelectedIndexChanged += new System.EventHandler(this.rolloverTimeSelection_SelectedIndexChanged);
            // 
            // rolloverByFilesize
            // 
            this.rolloverByFilesize.AutoSize = true;
            this.rolloverByFilesize.Location = new System.Drawing.Point(6, 68);
            this.rolloverByFilesize.Name = "rolloverByFilesize";
            this.rolloverByFilesize.Size = new System.Drawing.Size(74, 17);
            this.rolloverByFilesize.TabIndex = 2;
            this.rolloverByFilesize.Text = "By Filesize";
            this.rolloverByFilesize.UseVisualStyleBackColor = true;
            this.rolloverByFilesize.CheckedChanged += new System.EventHandler(this.rolloverByFilesize_CheckedChanged);
            // 
            // rolloverByTime
            // 
            this.rolloverByTime.AutoSize = true;
            this.rolloverByTime.Checked = true;
            this.rolloverByTime.Location = new System.Drawing.Point(6, 44);
            this.rolloverByTime.Name = "rolloverByTime";
            this.rolloverByTime.Size = new System.Drawing.Size(62, 17);
            this.rolloverByTime.TabIndex = 1;
            this.rolloverByTime.TabStop = true;
            this.rolloverByTime.Text = "By Time";
            this.rolloverByTime.UseVisualStyleBackColor = true;
            this.rolloverByTime.CheckedChanged += new System.EventHandler(this.rolloverByTime_CheckedChanged);
            // 
            // rolloverNoRollover
            // 
            this.rolloverNoRollover.AutoSize = true;
            this.rolloverNoRollover.Location = new System.Drawing.Point(6, 21);
            this.rolloverNoRollover.Name = "rolloverNoRollover";
            this.rolloverNoRollover.Size = new System.Drawing.Size(80, 17);
            this.rolloverNoRollover.TabIndex = 0;
            this.rolloverNoRollover.Text = "No Rollover";
            this.rolloverNoRollover.UseVisualStyleBackColor = true;
            this.rolloverNoRollover.CheckedChanged += new System.EventHandler(this.rolloverNoRollover_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.sqlThresholdBox);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.browseBtn);
            this.groupBox3.Controls.Add(this.logPathBox);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.thresholdBox);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.unmanagedLoggingBox);
            this.groupBox3.Location = new System.Drawing.Point(16, 360);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(477, 144);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Misc Settings";
            // 
            // browseBtn
            // 
            this.browseBtn.Location = new System.Drawing.Point(413, 22);
            this.browseBtn.Name = "browseBtn";
            this.browseBtn.Size = new System.Drawing.Size(58, 23);
            this.browseBtn.TabIndex = 19;
            this.browseBtn.Text = "&Browse";
            this.browseBtn.Click += new System.EventHandler(this.browseBtn_Click);
            // 
            // logPathBox
            // 
            this.logPathBox.Location = new System.Drawing.Point(128, 24);
            this.logPathBox.Name = "logPathBox";
            this.logPathBox.Size = new System.Drawing.Size(279, 21);
            this.logPathBox.TabIndex = 18;
            this.logPathBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.logPathBox_KeyPress);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(6, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(104, 16);
            this.label6.TabIndex = 17;
            this.label6.Text = "Log File Directory";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.Location = new System.Drawing.Point(6, 62);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 16);
            this.label4.TabIndex = 14;
            this.label4.Text = "Diskspace Threshold";
            // 
            // thresholdBox
            // 
            this.thresholdBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.thresholdBox.Location = new System.Drawing.Point(128, 59);
            this.thresholdBox.Name = "thresholdBox";
            this.thresholdBox.Size = new System.Drawing.Size(100, 21);
            this.thresholdBox.TabIndex = 15;
            this.thresholdBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.thresholdBox_KeyPress);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.Location = new System.Drawing.Point(234, 62);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 16);
            this.label5.TabIndex = 16;
            this.label5.Text = "MB";
            // 
            // unmanagedLoggingBox
            // 
            this.unmanagedLoggingBox.Location = new System.Drawing.Point(9, 114);
            this.unmanagedLoggingBox.Name = "unmanagedLoggingBox";
            this.unmanagedLoggingBox.Size = new System.Drawing.Size(328, 24);
            this.unmanagedLoggingBox.TabIndex = 30;
            this.unmanagedLoggingBox.Text = "Enable Logging in Non .Net Applications";
            this.unmanagedLoggingBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.unmanagedLoggingBox_MouseUp);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.moduleView);
            this.groupBox2.Controls.Add(this.logTypeView);
            this.groupBox2.Controls.Add(this.envDumpBtn);
            this.groupBox2.Controls.Add(this.fileDumpBtn);
            this.groupBox2.Controls.Add(this.traceBtn);
            this.groupBox2.Controls.Add(this.debugBtn);
            this.groupBox2.Controls.Add(this.infoBtn);
            this.groupBox2.Controls.Add(this.warnBtn);
            this.groupBox2.Controls.Add(this.errorBtn);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.removeBtn);
            this.groupBox2.Controls.Add(this.addBtn);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(16, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(774, 336);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Level Settings";
            // 
            // moduleView
            // 
            this.moduleView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.moduleView.CheckBoxes = true;
            this.moduleView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.moduleView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.moduleView.HideSelection = false;
            listViewItem1.StateImageIndex = 0;
            listViewItem2.StateImageIndex = 0;
            this.moduleView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2});
            this.moduleView.Location = new System.Drawing.Point(167, 48);
            this.moduleView.Name = "moduleView";
            this.moduleView.Size = new System.Drawing.Size(285, 224);
            this.moduleView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.moduleView.TabIndex = 29;
            this.moduleView.UseCompatibleStateImageBehavior = false;
            this.moduleView.View = System.Windows.Forms.View.Details;
            this.moduleView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.moduleView_ItemCheck);
            this.moduleView.SelectedIndexChanged += new System.EventHandler(this.moduleView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 264;
            // 
            // logTypeView
            // 
            this.logTypeView.CheckBoxes = true;
            this.logTypeView.FullRowSelect = true;
            this.logTypeView.HideSelection = false;
            listViewItem3.StateImageIndex = 0;
            listViewItem4.StateImageIndex = 0;
            listViewItem5.StateImageIndex = 0;
            listViewItem6.StateImageIndex = 0;
            this.logTypeView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem3,
            listViewItem4,
            listViewItem5,
            listViewItem6});
            this.logTypeView.Location = new System.Drawing.Point(16, 48);
            this.logTypeView.Name = "logTypeView";
            this.logTypeView.Size = new System.Drawing.Size(145, 224);
            this.logTypeView.TabIndex = 28;
            this.logTypeView.UseCompatibleStateImageBehavior = false;
            this.logTypeView.View = System.Windows.Forms.View.List;
            this.logTypeView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.logTypeView_ItemCheck);
            this.logTypeView.SelectedIndexChanged += new System.EventHandler(this.logTypeView_SelectedIndexChanged);
            // 
            // envDumpBtn
            // 
            this.envDumpBtn.Location = new System.Drawing.Point(484, 248);
            this.envDumpBtn.Name = "envDumpBtn";
            this.envDumpBtn.Size = new System.Drawing.Size(128, 24);
            this.envDumpBtn.TabIndex = 26;
            this.envDumpBtn.Text = "Environment Dump";
            this.envDumpBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.envDumpBtn_MouseUp);
            // 
            // fileDumpBtn
            // 
            this.fileDumpBtn.Location = new System.Drawing.Point(484, 216);
            this.fileDumpBtn.Name = "fileDumpBtn";
            this.fileDumpBtn.Size = new System.Drawing.Size(104, 24);
            this.fileDumpBtn.TabIndex = 25;
            this.fileDumpBtn.Text = "File Dump";
            this.fileDumpBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fileDumpBtn_MouseUp);
            // 
            // traceBtn
            // 
            this.traceBtn.Enabled = false;
            this.traceBtn.Location = new System.Drawing.Point(484, 184);
            this.traceBtn.Name = "traceBtn";
            this.traceBtn.Size = new System.Drawing.Size(104, 24);
            this.traceBtn.TabIndex = 24;
            this.traceBtn.Text = "Trace";
            this.traceBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.traceBtn_MouseUp);
            // 
            // debugBtn
            // 
            this.debugBtn.Enabled = false;
            this.debugBtn.Location = new System.Drawing.Point(484, 152);
            this.debugBtn.Name = "debugBtn";
            this.debugBtn.Size = new System.Drawing.Size(104, 24);
            this.debugBtn.TabIndex = 23;
            this.debugBtn.Text = "Debug";
            this.debugBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.debugBtn_MouseUp);
            // 
            // infoBtn
            // 
            this.infoBtn.Enabled = false;
            this.infoBtn.Location = new System.Drawing.Point(484, 120);
            this.infoBtn.Name = "infoBtn";
            this.infoBtn.Size = new System.Drawing.Size(104, 24);
            this.infoBtn.TabIndex = 22;
            this.infoBtn.Text = "Info";
            this.infoBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.infoBtn_MouseUp);
            // 
            // warnBtn
            // 
            this.warnBtn.Enabled = false;
            this.warnBtn.Location = new System.Drawing.Point(484, 88);
            this.warnBtn.Name = "warnBtn";
            this.warnBtn.Size = new System.Drawing.Size(104, 24);
            this.warnBtn.TabIndex = 21;
            this.warnBtn.Text = "Warn";
            this.warnBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.warnBtn_MouseUp);
            // 
            // errorBtn
            // 
            this.errorBtn.Enabled = false;
            this.errorBtn.Location = new System.Drawing.Point(484, 56);
            this.errorBtn.Name = "errorBtn";
            this.errorBtn.Size = new System.Drawing.Size(104, 24);
            this.errorBtn.TabIndex = 20;
            this.errorBtn.Text = "Error";
            this.errorBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.errorBtn_MouseUp);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(484, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 23);
            this.label3.TabIndex = 19;
            this.label3.Text = "Output Level";
            // 
            // removeBtn
            // 
            this.removeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.removeBtn.Location = new System.Drawing.Point(248, 278);
            this.removeBtn.Name = "removeBtn";
            this.removeBtn.Size = new System.Drawing.Size(75, 23);
            this.removeBtn.TabIndex = 17;
            this.removeBtn.Text = "&Remove";
            this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
            // 
            // addBtn
            // 
            this.addBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addBtn.Location = new System.Drawing.Point(167, 278);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new System.Drawing.Size(75, 23);
            this.addBtn.TabIndex = 16;
            this.addBtn.Text = "&Add";
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(237, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 23);
            this.label2.TabIndex = 15;
            this.label2.Text = "Executable Name";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 13;
            this.label1.Text = "Log Type";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox4);
            this.tabPage2.Controls.Add(this.logTypeBox2);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(806, 483);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Formatting";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.outputTypeBox);
            this.groupBox4.Location = new System.Drawing.Point(192, 40);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(598, 80);
            this.groupBox4.TabIndex = 16;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Output Type";
            // 
            // outputTypeBox
            // 
            this.outputTypeBox.Items.AddRange(new object[] {
            "Comma Seperated",
            "Simple Text",
            "Sql Trace"});
            this.outputTypeBox.Location = new System.Drawing.Point(16, 32);
            this.outputTypeBox.Name = "outputTypeBox";
            this.outputTypeBox.Size = new System.Drawing.Size(232, 21);
            this.outputTypeBox.TabIndex = 17;
            this.outputTypeBox.SelectionChangeCommitted += new System.EventHandler(this.outputTypeBox_SelectionChangeCommitted);
            // 
            // logTypeBox2
            // 
            this.logTypeBox2.Items.AddRange(new object[] {
            "Application",
            "SOAP",
            "SQL",
            "Windows Service"});
            this.logTypeBox2.Location = new System.Drawing.Point(16, 40);
            this.logTypeBox2.Name = "logTypeBox2";
            this.logTypeBox2.Size = new System.Drawing.Size(160, 225);
            this.logTypeBox2.TabIndex = 15;
            this.logTypeBox2.SelectedIndexChanged += new System.EventHandler(this.logTypeBox2_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(16, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 23);
            this.label7.TabIndex = 2;
            this.label7.Text = "Log Type";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.messageLvlBox);
            this.groupBox1.Controls.Add(this.moduleNameBox);
            this.groupBox1.Controls.Add(this.workingSetBox);
            this.groupBox1.Controls.Add(this.threadIdBox);
            this.groupBox1.Controls.Add(this.processIdBox);
            this.groupBox1.Controls.Add(this.dateTimeBox);
            this.groupBox1.Location = new System.Drawing.Point(192, 128);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(598, 136);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Auto Fields";
            // 
            // messageLvlBox
            // 
            this.messageLvlBox.Location = new System.Drawing.Point(144, 96);
            this.messageLvlBox.Name = "messageLvlBox";
            this.messageLvlBox.Size = new System.Drawing.Size(104, 24);
            this.messageLvlBox.TabIndex = 5;
            this.messageLvlBox.Text = "Message Level";
            this.messageLvlBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.messageLvlBox_MouseUp);
            // 
            // moduleNameBox
            // 
            this.moduleNameBox.Location = new System.Drawing.Point(144, 64);
            this.moduleNameBox.Name = "moduleNameBox";
            this.moduleNameBox.Size = new System.Drawing.Size(104, 24);
            this.moduleNameBox.TabIndex = 4;
            this.moduleNameBox.Text = "Module Name";
            this.moduleNameBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.moduleNameBox_MouseUp);
            // 
            // workingSetBox
            // 
            this.workingSetBox.Location = new System.Drawing.Point(144, 32);
            this.workingSetBox.Name = "workingSetBox";
            this.workingSetBox.Size = new System.Drawing.Size(104, 24);
            this.workingSetBox.TabIndex = 3;
            this.workingSetBox.Text = "Working Set";
            this.workingSetBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.workingSetBox_MouseUp);
            // 
            // threadIdBox
            // 
            this.threadIdBox.Location = new System.Drawing.Point(24, 96);
            this.threadIdBox.Name = "threadIdBox";
            this.threadIdBox.Size = new System.Drawing.Size(104, 24);
            this.threadIdBox.TabIndex = 2;
            this.threadIdBox.Text = "Thread ID";
            this.threadIdBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.threadIdBox_MouseUp);
            // 
            // processIdBox
            // 
            this.processIdBox.Location = new System.Drawing.Point(24, 64);
            this.processIdBox.Name = "processIdBox";
            this.processIdBox.Size = new System.Drawing.Size(104, 24);
            this.processIdBox.TabIndex = 1;
            this.processIdBox.Text = "Process ID";
            this.processIdBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.processIdBox_MouseUp);
            // 
            // dateTimeBox
            // 
            this.dateTimeBox.Location = new System.Drawing.Point(24, 32);
            this.dateTimeBox.Name = "dateTimeBox";
            this.dateTimeBox.Size = new System.Drawing.Size(104, 24);
            this.dateTimeBox.TabIndex = 0;
            this.dateTimeBox.Text = "Date/Time";
            this.dateTimeBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dateTimeBox_MouseUp);
            // 
            // loadBtn
            // 
            this.loadBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.loadBtn.Location = new System.Drawing.Point(630, 585);
            this.loadBtn.Name = "loadBtn";
            this.loadBtn.Size = new System.Drawing.Size(128, 23);
            this.loadBtn.TabIndex = 3;
            this.loadBtn.Text = "Load Log Profile";
            this.loadBtn.Click += new System.EventHandler(this.loadBtn_Click);
            // 
            // saveBtn
            // 
            this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.saveBtn.Location = new System.Drawing.Point(494, 585);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(128, 23);
            this.saveBtn.TabIndex = 4;
            this.saveBtn.Text = "Save Log Profile";
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Tahoma", 20.25F);
            this.label8.Location = new System.Drawing.Point(3, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(203, 33);
            this.label8.TabIndex = 5;
            this.label8.Text = "System Logging";
            this.label8.Click += new System.EventHandler(this.label8_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(234, 92);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(20, 13);
            this.label10.TabIndex = 37;
            this.label10.Text = "ms";
            // 
            // sqlThresholdBox
            // 
            this.sqlThresholdBox.Location = new System.Drawing.Point(128, 89);
            this.sqlThresholdBox.Name = "sqlThresholdBox";
            this.sqlThresholdBox.Size = new System.Drawing.Size(100, 21);
            this.sqlThresholdBox.TabIndex = 36;
            this.sqlThresholdBox.TextChanged += new System.EventHandler(this.sqlThresholdBox_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 92);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(116, 13);
            this.label9.TabIndex = 35;
            this.label9.Text = "SQL Logging Threshold";
            // 
            // LogManagerView
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.Controls.Add(this.label8);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.loadBtn);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.applyBtn);
            this.Name = "LogManagerView";
            this.Size = new System.Drawing.Size(862, 625);
            this.Load += new System.EventHandler(this.LogManagerView_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Runs once when the control first loads. It attaches the tooltips and then fills every
        /// control from the manager.
        /// </summary>
        private void LogManagerView_Load(object sender, System.EventArgs e)
        {
            // A fresh ToolTip replaces the field here because the designer never creates one.
            toolTip = new ToolTip();
            toolTip.SetToolTip(thresholdBox, "Diskspace threshold is the minimum amount of hard disk " +
                "space available where the log will continue to be written to");
            toolTip.SetToolTip(applyBtn, "Commit the newly selected options");
            toolTip.SetToolTip(addBtn, "Add a new executable to the logging list");
            toolTip.SetToolTip(removeBtn, "Remove an executable from the logging list");

            toolTip.SetToolTip(errorBtn, "Error level puts out information indicating something has malfunctioned in the system");
            toolTip.SetToolTip(warnBtn, "Warn level puts out information indicating something has gone wrong, but is not an unrecoverable error");
            toolTip.SetToolTip(infoBtn, "Info level puts out descriptive information of events in the system");
            toolTip.SetToolTip(debugBtn, "Debug level puts out developer specific debugging information");
            toolTip.SetToolTip(traceBtn, "Trace level puts out program trace information (method enter/exit)");
            toolTip.SetToolTip(envDumpBtn, "Environmental dump level allows an application to log user enviroment " +
                "infromation (generally just on start-up)");
            // The temp directory is read at load time, so the tooltip shows the path for the
            // account running the view.
            toolTip.SetToolTip(fileDumpBtn, "File dump allows executables to dump potentially large debugging information to the users temp directory:\n" + Path.GetTempPath());

            toolTip.SetToolTip(browseBtn, "Browse for an executable to add the logging list");
            toolTip.SetToolTip(logPathBox, "Set the log directory for the Zaldazo system logs");

            toolTip.SetToolTip(dateTimeBox, "Output current date/time to the log");
            toolTip.SetToolTip(processIdBox, "Output the process id of the executable writing to the log");
            toolTip.SetToolTip(threadIdBox, "Output the id of the thread writing to the log");
            toolTip.SetToolTip(workingSetBox, "Output the current amount of memory available that has been mapped to the running process");
            toolTip.SetToolTip(moduleNameBox, "Output the name of the module (executable) writing to the log");
            toolTip.SetToolTip(messageLvlBox, "Output the level of the message (Error, Warn, Info, Debug, Trace, FileDump, EnvDump)");
            toolTip.SetToolTip(outputTypeBox, "Select the log format that will be output");

            toolTip.SetToolTip(logTypeBox2, "Select the log type in which you would like to set format options");
            toolTip.SetToolTip(logTypeView, "Select the log type in which you would like to set levels");
            toolTip.SetToolTip(moduleView, "Select the modules for which you would like to set the levels");

            // Setting a tooltip again on the same control replaces the earlier text, so the Apply
            // button shows this wording.
            toolTip.SetToolTip(applyBtn, "Commit log settings");
            toolTip.SetToolTip(saveBtn, "Save off a log profile that can be user to re-load settings");
            toolTip.SetToolTip(loadBtn, "Load a log profile to restore previously saved settings, note: these settings must be applied once loaded");

            toolTip.SetToolTip(sqlThresholdBox, "Set a threshold for the amount of time required for a SQL event to be logged.");
            // Runs after the tooltips so the controls hold manager values before the user can
            // interact.
            LoadOptions();
        }

        /// <summary>
        /// Copies manager state into the controls. Many assignments here raise change events that
        /// enable Apply, which is why Apply is disabled again at the end. Any exception is traced
        /// and the rest of the copy is skipped, but loaded is still set to true.
        /// </summary>
        private void LoadOptions()
        {
            try
            {
                // Suppresses the Apply side effects of the ItemCheck handlers while the log-type
                // checkboxes below are set.
                loaded = false;
                unmanagedLoggingBox.Checked = manager.UnmanagedCodeLoggingEnabled;

                // Clears both the placeholder rows and modules left from an earlier profile.
                // Clearing the log-type selection also leaves the module list empty until the user
                // picks a type again.
                moduleView.Items.Clear();
                logTypeView.SelectedItems.Clear();
                applyBtn.Enabled = false;

                // This default is set first so that the logTypeBox2 assignment below can replace
                // it. SelectionChangeCommitted fires only for user choices, so this line does not
                // change any format.
                outputTypeBox.SelectedIndex = 1;
                // This fires logTypeBox2_SelectedIndexChanged, which points selectedFormat at the
                // Application format and refreshes the Auto Fields boxes and output type from it.
                logTypeBox2.SelectedIndex = 0;

                // Convert.ToString gives the number as plain text, for example 500 becomes "500".
                // SaveSettings parses it back.
                thresholdBox.Text = Convert.ToString(manager.DiskspaceThresholdMB);
                sqlThresholdBox.Text = Convert.ToString(manager.SqlThresholdMS);
                logPathBox.Text = manager.LogPath;


                // The level boxes start disabled. They are enabled only once modules are selected
                // under at least one log type, in moduleView_SelectedIndexChanged.
                traceBtn.Enabled = false;
                infoBtn.Enabled = false;
                envDumpBtn.Enabled = false;
                fileDumpBtn.Enabled = false;
                warnBtn.Enabled = false;
                debugBtn.Enabled = false;
                errorBtn.Enabled = false;

                // Each assignment raises logTypeView_ItemCheck, which writes the same value back
                // into the manager. Because loaded is false, Apply is not enabled.
                logTypeView.Items[0].Checked = manager.AppLogEnabled;
                logTypeView.Items[1].Checked = manager.SoapLogEnabled;
                logTypeView.Items[2].Checked = manager.SqlLogEnabled;
                logTypeView.Items[3].Checked = manager.SvcLogEnabled;

                rolloverMB.Text = manager.RolloverMBSize.ToString();
                // The enum is used directly as a list index, so RolloverTimes values must follow
                // the Hourly, Daily, Weekly, Monthly order of the combo.
                rolloverTimeSelection.SelectedIndex = DataConvert.ToInt32(manager.RolloverTimes);

                // Checking one radio button unchecks the other two. Their CheckedChanged handlers
                // then enable or disable the period combo and the MB box to match.
                if (manager.RolloverType == RolloverType.NoRollover)
                {
                    rolloverNoRollover.Checked = true;
                }
                else if (manager.RolloverType == RolloverType.SizeBased)
                {
                    rolloverByFilesize.Checked = true;
                }
                else if (manager.RolloverType == RolloverType.TimeBased)
                {
                    rolloverByTime.Checked = true;
                }


                // The radio, combo and text assignments above all enable Apply through their
                // change handlers. Disabling it last marks the freshly loaded state as unchanged.
                applyBtn.Enabled = false;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("LogManagerView_Load exception: " + ex.Message);
            }
            finally
            {
                // Set in finally so the view reacts to user edits even when loading failed part
                // way.
                loaded = true;
            }
        }

        /// <summary>
        /// Copies the text, directory and rollover controls into the manager and persists
        /// everything with Update. Each check returns early with a message and leaves Apply
        /// enabled. Values assigned before a failed check remain on the manager but are not
        /// persisted. For example, a valid disk threshold followed by a nonexistent directory
        /// updates DiskspaceThresholdMB in memory only.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                try
                {
                    // Convert.ToInt32 throws for text that is empty, not a number or outside the
                    // int range, such as "abc" or "5000000000". The catch below turns that into a
                    // message.
                    manager.DiskspaceThresholdMB = Convert.ToInt32(thresholdBox.Text);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("LogViewManager.applyBtn_Click exception: " + ex.Message);
                    MessageBox.Show(this, "Invalid value for diskspace threshold", "Property Error");
                    return;
                }

                try
                {
                    // An empty SQL threshold is stored as 0 instead of failing, unlike the disk
                    // threshold, where empty text is rejected.
                    if (string.IsNullOrEmpty(sqlThresholdBox.Text))
                    {
                        manager.SqlThresholdMS = 0;
                    }
                    else
                    {
                        manager.SqlThresholdMS = Convert.ToInt32(sqlThresholdBox.Text);
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("LogViewManager.applyBtn_Click exception: " + ex.Message);
                    MessageBox.Show(this, "Invalid value for SQL threshold", "Property Error");
                    return;
                }

                // The directory must already exist on this machine. An empty box fails this check
                // too.
                if (!Directory.Exists(logPathBox.Text))
                {
                    MessageBox.Show(this, "Log file directory \"" + logPathBox.Text + "\" is invalid");
                    return;
                }
                else
                {
                    manager.LogPath = logPathBox.Text;
                }

                // At most one radio button is checked. If none is, RolloverType keeps its previous
                // value.
                if (rolloverNoRollover.Checked)
                {
                    manager.RolloverType = RolloverType.NoRollover;
                }
                else if (rolloverByTime.Checked)
                {
                    manager.RolloverType = RolloverType.TimeBased;
                }
                else if (rolloverByFilesize.Checked)
                {
                    manager.RolloverType = RolloverType.SizeBased;
                }

                manager.RolloverMBSize = DataConvert.ToInt(rolloverMB.Text);
                // The reverse of the mapping in LoadOptions: index 1 (Daily) becomes
                // (RolloverTimes)1.
                manager.RolloverTimes = (RolloverTimes)rolloverTimeSelection.SelectedIndex;
                manager.UnmanagedCodeLoggingEnabled = unmanagedLoggingBox.Checked;

                // Persists all manager state, including the module, format and enable edits that
                // handlers wrote into it earlier.
                manager.Update();

                // Cleared only after Update returns, so a failed save keeps the unsaved-changes
                // flag set.
                applyBtn.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "An error occured updating log options");
                System.Diagnostics.Trace.WriteLine("LogManagerView.applyBtn_Click exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Applies through the same path OnNodeClose uses.
        /// </summary>
        private void applyBtn_Click(object sender, System.EventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// Determine the log level from the checkboxes in the given state and return a bit map
        /// to reflect the level combination
        /// <returns>Log Level Bit Map</returns>
        /// </summary>
        private int GetLogLevel(CheckState state)
        {
            // Worked example: with Error and Warn checked, Debug indeterminate and the rest
            // unchecked, passing Checked returns Error|Warn and passing Indeterminate returns
            // Debug alone.
            int logLevel = 0;

            if (errorBtn.CheckState == state) logLevel |= Convert.ToInt32(LogLevel.Error);
            if (warnBtn.CheckState == state) logLevel |= Convert.ToInt32(LogLevel.Warn);
            if (infoBtn.CheckState == state) logLevel |= Convert.ToInt32(LogLevel.Info);
            if (debugBtn.CheckState == state) logLevel |= Convert.ToInt32(LogLevel.Debug);
            if (traceBtn.CheckState == state) logLevel |= Convert.ToInt32(LogLevel.Trace);
            if (fileDumpBtn.CheckState == state) logLevel |= Convert.ToInt32(LogLevel.FileDump);
            if (envDumpBtn.CheckState == state) logLevel |= Convert.ToInt32(LogLevel.EnvDump);

            return logLevel;
        }

        /// <summary>
        /// MouseUp follows Click, by which time the checkbox has already toggled, so
        /// UpdateModuleLevels reads the new state. A keyboard toggle does not raise MouseUp. The
        /// six handlers below follow the same pattern.
        /// </summary>
        private void errorBtn_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UpdateModuleLevels();
            applyBtn.Enabled = true;
        }

        private void warnBtn_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UpdateModuleLevels();
            applyBtn.Enabled = true;
        }

        private void infoBtn_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UpdateModuleLevels();
            applyBtn.Enabled = true;
        }

        private void debugBtn_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UpdateModuleLevels();
            applyBtn.Enabled = true;
        }

        private void traceBtn_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UpdateModuleLevels();
            applyBtn.Enabled = true;
        }

        private void fileDumpBtn_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UpdateModuleLevels();
            applyBtn.Enabled = true;
        }

        private void envDumpBtn_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UpdateModuleLevels();
            applyBtn.Enabled = true;
        }

        /// <summary>
        /// Update individual module log levels using the UI values
        /// associated with the respective checkboxes
        /// </summary>
        private void UpdateModuleLevels()
        {
            // The same module name may match entries under several selected log types, and each
            // matching entry is collected and updated.
            ModuleArray selectModules = new ModuleArray();

            //gather the selected modules
            for (int x = 0; x < this.moduleView.SelectedItems.Count; x++)
            {
                string moduleName = this.moduleView.SelectedItems[x].Text;
                for (int y = 0; y < this.logTypeView.SelectedItems.Count; y++)
                {
                    ModuleArray modules = null;

                    // Indexes 0 to 3 follow the item order of logTypeView built in
                    // InitializeComponent.
                    if (this.logTypeView.SelectedItems[y].Index == 0)
                    {
                        modules = manager.AppModuleArray;
                    }
                    else if (this.logTypeView.SelectedItems[y].Index == 1)
                    {
                        modules = manager.SoapModuleArray;
                    }
                    else if (this.logTypeView.SelectedItems[y].Index == 2)
                    {
                        modules = manager.SqlModuleArray;
                    }
                    else if (this.logTypeView.SelectedItems[y].Index == 3)
                    {
                        modules = manager.SvcModuleArray;
                    }

                    LogModule module = modules.Find(moduleName);
                    if (module != null)
                    {
                        selectModules.Add(module);
                    }
                }
            }

            // Checked boxes set their level bit on every selected module. Unchecked boxes clear
            // it.
            int logLvl = GetLogLevel(CheckState.Checked);
            //levels the modules disagree on (indeterminate boxes) keep each module's own value
            int keptLvl = GetLogLevel(CheckState.Indeterminate);
            //update respective module levels
            for (int x = 0; x < selectModules.Count; x++)
            {
                LogModule logMod = (LogModule)selectModules[x];
                // Example: a module at Error|Debug, with Error and Warn checked and Debug
                // indeterminate, becomes Error|Warn|Debug. Without the kept mask, a level the
                // modules disagreed on would be wiped from all of them.
                logMod.LogLevel = logLvl | (logMod.LogLevel & keptLvl);
            }
        }

        /// <summary>
        /// Adds an executable under every selected log type. The name must not already appear in
        /// the module list, compared without regard to case, so "App.exe" counts as a duplicate of
        /// "app.exe".
        /// </summary>
        private void addBtn_Click(object sender, System.EventArgs e)
        {
            if (logTypeView.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, "Please select one or more log types in which to add the module");
                return;
            }
            // The dialog is disposed at the end whether or not the user confirmed.
            AddModuleDlg dlg = new AddModuleDlg();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                bool found = false;

                // Only the names now listed are checked, that is, the modules of the currently
                // selected log types.
                foreach (ListViewItem item in moduleView.Items)
                {
                    if (string.Compare(item.Text, dlg.ExecutableName, true) == 0)
                    {
                        found = true;
                        break;
                    }
                }

                //Update UI and collection arrays
                if (!found)
                {
                    // The module starts with level 0, so no level bits are set until the user
                    // picks some.
                    LogModule ntModule = new LogModule(dlg.ExecutableName, 0, false);
                    moduleView.Items.Add(ntModule.Name);

                    // The same LogModule instance is added to each selected type's array. A later
                    // level or enable change made through one log type therefore shows under the
                    // others as well.
                    for (int x = 0; x < this.logTypeView.SelectedItems.Count; x++)
                    {
                        if (this.logTypeView.SelectedItems[x].Index == 0)
                        {
                            manager.AppModuleArray.Add(ntModule);
                        }
                        else if (this.logTypeView.SelectedItems[x].Index == 1)
                        {
                            manager.SoapModuleArray.Add(ntModule);
                        }
                        else if (this.logTypeView.SelectedItems[x].Index == 2)
                        {
                            manager.SqlModuleArray.Add(ntModule);
                        }
                        else if (this.logTypeView.SelectedItems[x].Index == 3)
                        {
                            manager.SvcModuleArray.Add(ntModule);
                        }
                    }


                    applyBtn.Enabled = true;
                }
                else
                {
                    MessageBox.Show(this, "Executable '" + dlg.ExecutableName + "' already exists", "Duplicate Name");
                }
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Removes the selected modules from the list and from the arrays of the selected log types
        /// only. The same name under an unselected type is left in place.
        /// </summary>
        private void removeBtn_Click(object sender, System.EventArgs e)
        {
            if (moduleView.SelectedItems.Count > 0)
            {
                if (MessageBox.Show(this, "Are you sure you wish to remove the selected modules from the log settings?",
                    "Remove Executable",
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Walks backwards because each RemoveAt also drops the item from
                    // SelectedItems. Going forward would skip the item that moves into the removed
                    // slot.
                    for (int x = moduleView.SelectedItems.Count - 1; x >= 0; x--)
                    {
                        // The name is read before removal, since the item is gone from
                        // SelectedItems afterwards.
                        string name = moduleView.SelectedItems[x].Text;
                        moduleView.Items.RemoveAt(moduleView.SelectedItems[x].Index);

                        for (int y = 0; y < this.logTypeView.SelectedItems.Count; y++)
                        {
                            if (this.logTypeView.SelectedItems[y].Index == 0)
                            {
                                LogModule module = manager.AppModuleArray.Find(name);
                                if (module != null)
                                {
                                    manager.AppModuleArray.Remove(module);
                                }
                            }
                            else if (this.logTypeView.SelectedItems[y].Index == 1)
                            {
                                LogModule module = manager.SoapModuleArray.Find(name);
                                if (module != null)
                                {
                                    manager.SoapModuleArray.Remove(module);
                                }
                            }
                            else if (this.logTypeView.SelectedItems[y].Index == 2)
                            {
                                LogModule module = manager.SqlModuleArray.Find(name);
                                if (module != null)
                                {
                                    manager.SqlModuleArray.Remove(module);
                                }
                            }
                            else if (this.logTypeView.SelectedItems[y].Index == 3)
                            {
                                LogModule module = manager.SvcModuleArray.Find(name);
                                if (module != null)
                                {
                                    manager.SvcModuleArray.Remove(module);
                                }
                            }
                        }
                    }

                    // With no module left selected, the level boxes are reset and disabled until a
                    // new selection enables them.
                    errorBtn.Checked = false;
                    warnBtn.Checked = false;
                    infoBtn.Checked = false;
                    debugBtn.Checked = false;
                    traceBtn.Checked = false;
                    errorBtn.Enabled = false;
                    warnBtn.Enabled = false;
                    infoBtn.Enabled = false;
                    debugBtn.Enabled = false;
                    traceBtn.Enabled = false;
                    fileDumpBtn.Enabled = false;
                    envDumpBtn.Enabled = false;

                    applyBtn.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Writes straight into the shared format object, so the change is persisted at the next
        /// Apply. The five handlers below do the same for their fields.
        /// </summary>
        private void dateTimeBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            selectedFormat.ShowDateTime = dateTimeBox.Checked;
            applyBtn.Enabled = true;
        }

        private void messageLvlBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            selectedFormat.ShowMessageLevel = messageLvlBox.Checked;
            applyBtn.Enabled = true;
        }

        private void processIdBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            selectedFormat.ShowProcessId = processIdBox.Checked;
            applyBtn.Enabled = true;
        }

        private void threadIdBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            selectedFormat.ShowThreadId = threadIdBox.Checked;
            applyBtn.Enabled = true;
        }

        private void workingSetBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            selectedFormat.ShowWorkingSet = workingSetBox.Checked;
            applyBtn.Enabled = true;
        }

        private void moduleNameBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            selectedFormat.ShowModuleName = moduleNameBox.Checked;
            applyBtn.Enabled = true;
        }

        /// <summary>
        /// Opens the folder picker at the current path, trimmed of surrounding spaces. Only a
        /// confirmed choice replaces the text and marks settings changed.
        /// </summary>
        private void browseBtn_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();

            dlg.SelectedPath = logPathBox.Text.Trim();

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                logPathBox.Text = dlg.SelectedPath;
                applyBtn.Enabled = true;
            }
        }

        /// <summary>
        /// Points selectedFormat at the format for the chosen log type, then shows its fields. An
        /// index of -1, as set by loadBtn_Click, matches no branch, so selectedFormat keeps its
        /// previous object.
        /// </summary>
        private void logTypeBox2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (logTypeBox2.SelectedIndex == 0)
            {
                this.selectedFormat = manager.AppLogFormat;
            }
            else if (logTypeBox2.SelectedIndex == 1)
            {
                this.selectedFormat = manager.SoapLogFormat;
            }
            else if (logTypeBox2.SelectedIndex == 2)
            {
                this.selectedFormat = manager.SqlLogFormat;
            }
            else if (logTypeBox2.SelectedIndex == 3)
            {
                this.selectedFormat = manager.SvcLogFormat;
            }

            RefreshFormatSettings();
        }

        /// <summary>
        /// Shows selectedFormat in the Auto Fields boxes and the output type combo. For the SQL
        /// trace format the boxes are shown unchecked and disabled, but the format's own Show flags
        /// are not changed.
        /// </summary>
        private void RefreshFormatSettings()
        {
            if (selectedFormat == null)
            {
                return;
            }

            // All six boxes are re-enabled first, so switching from a SQL trace type to another
            // type makes them editable again.
            dateTimeBox.Enabled = true;
            threadIdBox.Enabled = true;
            processIdBox.Enabled = true;
            moduleNameBox.Enabled = true;
            workingSetBox.Enabled = true;
            messageLvlBox.Enabled = true;

            dateTimeBox.Checked = selectedFormat.ShowDateTime;
            threadIdBox.Checked = selectedFormat.ShowThreadId;
            processIdBox.Checked = selectedFormat.ShowProcessId;
            moduleNameBox.Checked = selectedFormat.ShowModuleName;
            workingSetBox.Checked = selectedFormat.ShowWorkingSet;
            messageLvlBox.Checked = selectedFormat.ShowMessageLevel;

            // These branches are the reverse of the index mapping in
            // outputTypeBox_SelectionChangeCommitted. Setting SelectedIndex from code does not
            // raise SelectionChangeCommitted, so the format is not written back.
            if (selectedFormat.Format == LogFormatType.CSVLog)
            {
                this.outputTypeBox.SelectedIndex = 0;
            }
            else if (selectedFormat.Format == LogFormatType.TextLog)
            {
                this.outputTypeBox.SelectedIndex = 1;
            }
            else if (selectedFormat.Format == LogFormatType.SqlTraceLog)
            {
                this.outputTypeBox.SelectedIndex = 2;

                dateTimeBox.Checked = false;
                threadIdBox.Checked = false;
                processIdBox.Checked = false;
                messageLvlBox.Checked = false;
                moduleNameBox.Checked = false;
                workingSetBox.Checked = false;

                dateTimeBox.Enabled = false;
                threadIdBox.Enabled = false;
                processIdBox.Enabled = false;
                moduleNameBox.Enabled = false;
                workingSetBox.Enabled = false;
                messageLvlBox.Enabled = false;
            }
        }

        /// <summary>
        /// Runs only when the user commits a choice. It stores the new format type and enables or
        /// disables the field boxes to match.
        /// </summary>
        private void outputTypeBox_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            if (selectedFormat == null)
            {
                return;
            }

            if (outputTypeBox.SelectedIndex == 0)
            {
                selectedFormat.Format = LogFormatType.CSVLog;
            }
            else if (outputTypeBox.SelectedIndex == 1)
            {
                selectedFormat.Format = LogFormatType.TextLog;
            }
            else if (outputTypeBox.SelectedIndex == 2)
            {
                selectedFormat.Format = LogFormatType.SqlTraceLog;
            }

            if (selectedFormat.Format == LogFormatType.CSVLog ||
                selectedFormat.Format == LogFormatType.TextLog)
            {
                dateTimeBox.Enabled = true;
                processIdBox.Enabled = true;
                threadIdBox.Enabled = true;
                workingSetBox.Enabled = true;
                moduleNameBox.Enabled = true;
                messageLvlBox.Enabled = true;
            }
            else if (selectedFormat.Format == LogFormatType.SqlTraceLog)
            {
                dateTimeBox.Enabled = false;
                processIdBox.Enabled = false;
                threadIdBox.Enabled = false;
                workingSetBox.Enabled = false;
                moduleNameBox.Enabled = false;
                messageLvlBox.Enabled = false;

                // Only the checkboxes are cleared here. selectedFormat's Show flags keep their
                // values because the MouseUp handlers are not raised.
                dateTimeBox.Checked = false;
                processIdBox.Checked = false;
                threadIdBox.Checked = false;
                workingSetBox.Checked = false;
                moduleNameBox.Checked = false;
                messageLvlBox.Checked = false;
            }

            applyBtn.Enabled = true;
        }

        /// <summary>
        /// Rebuilds the module list as the union of modules under all selected log types, with each
        /// name shown once, and resets the level boxes until a module is picked.
        /// </summary>
        private void logTypeView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate, the latter in finally, stop the list from redrawing for
            // every item while it is rebuilt.
            this.moduleView.BeginUpdate();

            try
            {
                //reset the module view
                moduleView.Items.Clear();

                //(re)set the button states
                traceBtn.Checked = false;
                infoBtn.Checked = false;
                envDumpBtn.Checked = false;
                fileDumpBtn.Checked = false;
                warnBtn.Checked = false;
                debugBtn.Checked = false;
                errorBtn.Checked = false;
                traceBtn.Enabled = false;
                infoBtn.Enabled = false;
                envDumpBtn.Enabled = false;
                fileDumpBtn.Enabled = false;
                warnBtn.Enabled = false;
                debugBtn.Enabled = false;
                errorBtn.Enabled = false;

                ModuleArray modules = null;
                //update the module listing with those applicable to the selected log types
                for (int x = 0; x < this.logTypeView.SelectedItems.Count; x++)
                {
                    ListViewItem listViewItem = this.logTypeView.SelectedItems[x];

                    // Indexes 0 to 3 follow the item order of logTypeView.
                    if (listViewItem.Index == 0)
                    {
                        modules = manager.AppModuleArray;
                    }
                    else if (listViewItem.Index == 1)
                    {
                        modules = manager.SoapModuleArray;
                    }
                    else if (listViewItem.Index == 2)
                    {
                        modules = manager.SqlModuleArray;
                    }
                    else if (listViewItem.Index == 3)
                    {
                        modules = manager.SvcModuleArray;
                    }

                    foreach (LogModule mod in modules)
                    {
                        bool found = false;
                        // Names are compared exactly here. A name already listed keeps the
                        // checkbox state from the first selected log type that has it. For
                        // example, with App and Sql selected, an enabled App "x.exe" and a
                        // disabled Sql "x.exe" show one checked row.
                        for (int y = 0; y < this.moduleView.Items.Count; y++)
                        {
                            if (this.moduleView.Items[y].Text == mod.Name)
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            ListViewItem newModule = this.moduleView.Items.Add(mod.Name);
                            if (mod.Enabled)
                            {
                                // Checking the item raises moduleView_ItemCheck. The module's
                                // Enabled already equals the new value, so changed stays false and
                                // Apply is not enabled.
                                newModule.Checked = true;
                            }
                        }
                    }
                }

                // Nothing is selected after the rebuild, so the level boxes stay disabled until
                // the user picks modules.
                moduleView.SelectedItems.Clear();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("LogManagerView.logTypeView_SelectedIndexChanged exception " + ex.Message);
                MessageBox.Show(this, "An error occured getting log modules for selected log types");
            }
            finally
            {
                this.moduleView.EndUpdate();
            }
        }

        /// <summary>
        /// ItemCheck fires before the checkbox changes, so e.NewValue, not the item, holds the new
        /// state. The manager's enable flag for that log type is updated at once.
        /// </summary>
        private void logTypeView_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            bool enabled = false;
            // Only Checked counts as enabled. Indeterminate counts as disabled.
            if (e.NewValue == CheckState.Checked)
            {
                enabled = true;
            }

            if (e.Index == 0)
            {
                manager.AppLogEnabled = enabled;
            }
            else if (e.Index == 1)
            {
                manager.SoapLogEnabled = enabled;
            }
            else if (e.Index == 2)
            {
                manager.SqlLogEnabled = enabled;
            }
            else if (e.Index == 3)
            {
                manager.SvcLogEnabled = enabled;
            }

            // During LoadOptions the manager is only being read back, so the settings are not
            // marked as changed.
            if (this.loaded)
            {
                applyBtn.Enabled = true;
            }
        }

        /// <summary>
        /// Sets Enabled on the module of this name under every selected log type, because the list
        /// row may stand for several entries.
        /// </summary>
        private void moduleView_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            bool changed = false;
            bool enabled = false;
            if (e.NewValue == CheckState.Checked)
            {
                enabled = true;
            }

            // e.Index is the row whose checkbox is changing. It may differ from the selected rows.
            string moduleName = moduleView.Items[e.Index].Text;

            for (int x = 0; x < this.logTypeView.SelectedItems.Count; x++)
            {
                ModuleArray modules = null;

                if (this.logTypeView.SelectedItems[x].Index == 0)
                {
                    modules = manager.AppModuleArray;
                }
                else if (this.logTypeView.SelectedItems[x].Index == 1)
                {
                    modules = manager.SoapModuleArray;
                }
                else if (this.logTypeView.SelectedItems[x].Index == 2)
                {
                    modules = manager.SqlModuleArray;
                }
                else if (this.logTypeView.SelectedItems[x].Index == 3)
                {
                    modules = manager.SvcModuleArray;
                }

                LogModule module = modules.Find(moduleName);

                if (module != null)
                {
                    // Apply is enabled only for a real change, so rows checked during the module
                    // list rebuild do not mark the settings as changed.
                    if (module.Enabled != enabled)
                    {
                        changed = true;
                    }

                    module.Enabled = enabled;
                }
            }

            if (this.loaded)
            {
                if (changed)
                {
                    applyBtn.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Enables the level boxes that apply to the current log-type selection, then shows the
        /// selected modules' levels in them.
        /// </summary>
        private void moduleView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //enable/disable levels if val it's a sql item or not
            if (logTypeView.Items[2].Selected && logTypeView.SelectedItems.Count == 1)
            {
                traceBtn.Enabled = false;
                infoBtn.Enabled = false;
                envDumpBtn.Enabled = false;
                fileDumpBtn.Enabled = false;
                warnBtn.Enabled = false;
                debugBtn.Enabled = true;
                errorBtn.Enabled = true;
            }
            else if (logTypeView.SelectedItems.Count > 0)
            {
                traceBtn.Enabled = true;
                infoBtn.Enabled = true;
                envDumpBtn.Enabled = true;
                fileDumpBtn.Enabled = true;
                warnBtn.Enabled = true;
                debugBtn.Enabled = true;
                errorBtn.Enabled = true;

            }
            else
            {
                traceBtn.Enabled = false;
                infoBtn.Enabled = false;
                envDumpBtn.Enabled = false;
                fileDumpBtn.Enabled = false;
                warnBtn.Enabled = false;
                debugBtn.Enabled = false;
                errorBtn.Enabled = false;
            }

            // This must run before the SQL reset below, or it would check the unsupported boxes
            // again from the modules' stored levels.
            UpdateLevelBoxes();

            //reset the sql levels on the UI
            if (logTypeView.Items[2].Selected && logTypeView.SelectedItems.Count == 1)
            {
                traceBtn.Checked = false;
                infoBtn.Checked = false;
                envDumpBtn.Checked = false;
                fileDumpBtn.Checked = false;
                warnBtn.Checked = false;
            }


        }

        /// <summary>
        /// Set the level checkboxes from the log levels of the selected modules,
        /// showing an indeterminate state where the modules disagree
        /// </summary>
        private void UpdateLevelBoxes()
        {
            // Collects every LogModule behind the selected rows under the selected log types, as
            // UpdateModuleLevels does.
            ModuleArray selectModules = new ModuleArray();

            for (int x = 0; x < this.moduleView.SelectedItems.Count; x++)
            {
                string moduleName = this.moduleView.SelectedItems[x].Text;

                for (int y = 0; y < this.logTypeView.SelectedItems.Count; y++)
                {
                    ModuleArray modules = null;

                    if (this.logTypeView.SelectedItems[y].Index == 0)
                    {
                        modules = manager.AppModuleArray;
                    }
                    else if (this.logTypeView.SelectedItems[y].Index == 1)
                    {
                        modules = manager.SoapModuleArray;
                    }
                    else if (this.logTypeView.SelectedItems[y].Index == 2)
                    {
                        modules = manager.SqlModuleArray;
                    }
                    else if (this.logTypeView.SelectedItems[y].Index == 3)
                    {
                        modules = manager.SvcModuleArray;
                    }

                    LogModule module = modules.Find(moduleName);
                    if (module != null)
                    {
                        selectModules.Add(module);
                    }
                }
            }

            // Visits each of the seven level checkboxes once. The order of the branches does not
            // matter, because each iteration sets only its own box.
            for (int level = 0; level < 7; level++)
            {
                CheckBox btnPtr = null;
                LogLevel lvl = LogLevel.Debug;

                if (level == 0)
                {
                    lvl = LogLevel.Debug;
                    btnPtr = debugBtn;
                }
                else if (level == 1)
                {
                    lvl = LogLevel.EnvDump;
                    btnPtr = envDumpBtn;
                }
                else if (level == 2)
                {
                    lvl = LogLevel.Error;
                    btnPtr = errorBtn;
                }
                else if (level == 3)
                {
                    lvl = LogLevel.FileDump;
                    btnPtr = fileDumpBtn;
                }
                else if (level == 4)
                {
                    lvl = LogLevel.Info;
                    btnPtr = infoBtn;
                }
                else if (level == 5)
                {
                    lvl = LogLevel.Trace;
                    btnPtr = traceBtn;
                }
                else if (level == 6)
                {
                    lvl = LogLevel.Warn;
                    btnPtr = warnBtn;
                }

                // With no modules collected, consensus stays true and enabled stays false, so
                // every box ends unchecked.
                bool consensus = true;
                bool enabled = false;
                for (int x = 0; x < selectModules.Count; x++)
                {
                    LogModule mod = (LogModule)selectModules[x];
                    // The first module sets the reference value. Any later module whose bit
                    // differs breaks the consensus.
                    if (x == 0)
                    {
                        if ((mod.LogLevel & Convert.ToInt32(lvl)) == 0)
                        {
                            enabled = false;
                        }
                        else
                        {
                            enabled = true;
                        }
                    }
                    else
                    {
                        if ((mod.LogLevel & Convert.ToInt32(lvl)) == 0)
                        {
                            if (enabled == true)
                            {
                                consensus = false;
                            }
                        }
                        else if (enabled == false)
                        {
                            consensus = false;
                        }
                    }
                }

                if (consensus)
                {
                    if (enabled)
                    {
                        btnPtr.CheckState = CheckState.Checked;
                    }
                    else
                    {
                        btnPtr.CheckState = CheckState.Unchecked;
                    }
                }
                else
                {
                    // Example: two modules, one with Warn and one without, leave the Warn box
                    // indeterminate. UpdateModuleLevels then keeps each module's own Warn bit.
                    btnPtr.CheckState = CheckState.Indeterminate;
                }
            }
        }



        /// <summary>
        /// Writes the manager's current state to the chosen XML file. Text-box and rollover edits
        /// are copied into the manager only by SaveSettings, so unapplied edits to those fields are
        /// not included.
        /// </summary>
        private void saveBtn_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.DefaultExt = ".xml";
            saveDialog.Title = "Save Logging Profile";
            saveDialog.Filter = "Log Profile (*.xml)|*.xml";

            if (saveDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // Failures are reported in a message box and the trace, and the dialog is
                    // still disposed afterwards.
                    manager.SaveProfile(saveDialog.FileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "An error occured saving the logging profile");
                    Trace.WriteLine("saveBtn_Click exception " + ex.Message);
                }
            }

            saveDialog.Dispose();
        }

        /// <summary>
        /// Loads a profile into the manager, reloads every control from it and leaves Apply
        /// enabled, so the loaded settings are persisted only after the user applies them.
        /// </summary>
        private void loadBtn_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.DefaultExt = ".xml";
            openDialog.Title = "Load Logging Profile";
            openDialog.Filter = "Profile files (*.xml)|*.xml";

            if (openDialog.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    // Without this step, LoadOptions would set index 0 when it is already 0, the
                    // change event would not fire, and the Formatting tab would not pick up the
                    // loaded formats.
                    logTypeBox2.SelectedIndex = -1; //a hack to get the format display to reset
                    manager.LoadProfile(openDialog.FileName);
                    // LoadOptions disables Apply, so Apply is enabled again after it.
                    LoadOptions();
                    applyBtn.Enabled = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, "An error occured loading the logging profile");
                    Trace.WriteLine("loadBtn_Click exception " + ex.Message);
                }

            }

            openDialog.Dispose();
        }

        /// <summary>
        /// Called from outside the view when it is about to close. It offers to save only when
        /// Apply shows unsaved changes. A save that fails validation shows its message and returns,
        /// and the close is not stopped.
        /// </summary>
        public void OnNodeClose()
        {
            if (applyBtn.Enabled)
            {
                if (MessageBox.Show(this, "Would you like to save updated log settings?", "Save Changes", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    SaveSettings();
                }
            }
        }

        /// <summary>
        /// Any key press, including one that makes no change, marks the settings as changed. The
        /// threshold box below does the same.
        /// </summary>
        private void logPathBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            applyBtn.Enabled = true;
        }

        private void thresholdBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            applyBtn.Enabled = true;
        }

        private void unmanagedLoggingBox_MouseUp(object sender, MouseEventArgs e)
        {
            applyBtn.Enabled = true;
        }

        /// <summary>
        /// All rollover inputs are disabled first, then this button's period combo is enabled again
        /// only if it is the one now checked. Unchecking also raises this event.
        /// </summary>
        private void rolloverByTime_CheckedChanged(object sender, EventArgs e)
        {
            ResetOptions();

            if (rolloverByTime.Checked)
            {
                rolloverTimeSelection.Enabled = true;
            }

            applyBtn.Enabled = true;
        }

        /// <summary>
        /// Disables every rollover input. Each radio handler then enables only the inputs that
        /// belong to its own choice.
        /// </summary>
        private void ResetOptions()
        {
            rolloverTimeSelection.Enabled = false;
            rolloverMB.Enabled = false;
            rolloverMBLabel.Enabled = false;
        }

        private void rolloverNoRollover_CheckedChanged(object sender, EventArgs e)
        {
            ResetOptions();
            applyBtn.Enabled = true;
        }

        /// <summary>
        /// Enables the MB size box and its label only when size-based rollover is the checked
        /// option.
        /// </summary>
        private void rolloverByFilesize_CheckedChanged(object sender, EventArgs e)
        {
            ResetOptions();

            if (rolloverByFilesize.Checked)
            {
                rolloverByFilesize.Enabled = true;
                rolloverMB.Enabled = true;
                rolloverMBLabel.Enabled = true;
            }

            applyBtn.Enabled = true;
        }

        /// <summary>
        /// Also raised when code sets the index, as the constructor and LoadOptions do. LoadOptions
        /// clears Apply again afterwards.
        /// </summary>
        private void rolloverTimeSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            applyBtn.Enabled = true;
        }

        private void rolloverMB_TextChanged(object sender, EventArgs e)
        {
            applyBtn.Enabled = true;
        }

        private void label8_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Raised for every text change, including the assignment in LoadOptions, which disables
        /// Apply again when it finishes.
        /// </summary>
        private void sqlThresholdBox_TextChanged(object sender, EventArgs e)
        {
            applyBtn.Enabled = true;
        }
    }
}
