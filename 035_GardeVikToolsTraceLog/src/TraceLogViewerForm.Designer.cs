namespace GardeVik.Tools.TraceLog {

    partial class TraceLogViewerForm {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TraceLogViewerForm));
            this.btnCloseActiveFileTab = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.tabs = new System.Windows.Forms.TabControlEx();
            this.tabSettings = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gbFilterSources = new System.Windows.Forms.GroupBox();
            this.cbFilterSourceBlacklist = new System.Windows.Forms.CheckBox();
            this.cbFilterSourceWhitelist = new System.Windows.Forms.CheckBox();
            this.gbFilterSourceMessageMatch = new System.Windows.Forms.GroupBox();
            this.tbNewBlacklistText = new System.Windows.Forms.TextBox();
            this.tbNewWhitelistText = new System.Windows.Forms.TextBox();
            this.btnAddBlacklistText = new System.Windows.Forms.Button();
            this.btnAddWhitelistText = new System.Windows.Forms.Button();
            this.clbBlacklist = new System.Windows.Forms.CheckedListBox();
            this.clbWhitelist = new System.Windows.Forms.CheckedListBox();
            this.gbFilterSourceEventType = new System.Windows.Forms.GroupBox();
            this.btnSelectProblems = new System.Windows.Forms.Button();
            this.btnSelectNone = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.panel11 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panelUnknown = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panelVerbose = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.panelWarning = new System.Windows.Forms.Panel();
            this.panelError = new System.Windows.Forms.Panel();
            this.panelCritical = new System.Windows.Forms.Panel();
            this.cbTransfer = new System.Windows.Forms.CheckBox();
            this.cbResume = new System.Windows.Forms.CheckBox();
            this.cbSuspend = new System.Windows.Forms.CheckBox();
            this.cbStop = new System.Windows.Forms.CheckBox();
            this.cbStart = new System.Windows.Forms.CheckBox();
            this.cbVerbose = new System.Windows.Forms.CheckBox();
            this.cbInfo = new System.Windows.Forms.CheckBox();
            this.cbWarning = new System.Windows.Forms.CheckBox();
            this.cbError = new System.Windows.Forms.CheckBox();
            this.cbCritical = new System.Windows.Forms.CheckBox();
            this.clbSources = new System.Windows.Forms.CheckedListBox();
            this.gbProcessFiltering = new System.Windows.Forms.GroupBox();
            this.clbProcesses = new System.Windows.Forms.CheckedListBox();
            this.gbEventStorage = new System.Windows.Forms.GroupBox();
            this.btnSettingsEventStorageUndo = new System.Windows.Forms.Button();
            this.btnSettingsEventStorageApply = new System.Windows.Forms.Button();
            this.gbRelativeAbsolute = new System.Windows.Forms.GroupBox();
            this.rbEventStorageAbsolute = new System.Windows.Forms.RadioButton();
            this.rbEventStorageRelative = new System.Windows.Forms.RadioButton();
            this.gbEventStorageFile = new System.Windows.Forms.GroupBox();
            this.btnEventStorageSelectFile = new System.Windows.Forms.Button();
            this.tbEventStorageFile = new System.Windows.Forms.TextBox();
            this.gbEventStorageFolder = new System.Windows.Forms.GroupBox();
            this.btnEventStorageSelectFolder = new System.Windows.Forms.Button();
            this.tbEventStorageFolder = new System.Windows.Forms.TextBox();
            this.cbEventStorageAutoSave = new System.Windows.Forms.CheckBox();
            this.gbEventAcquisition = new System.Windows.Forms.GroupBox();
            this.btnClearSources = new System.Windows.Forms.Button();
            this.cbEventAcquisitionPauseLiveEvents = new System.Windows.Forms.CheckBox();
            this.tabMessages = new System.Windows.Forms.TabPage();
            this.telvLiveEvents = new TraceEventListGui();
            this.tabLoadLog = new System.Windows.Forms.TabPage();
            this.tabs.SuspendLayout();
            this.tabSettings.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gbFilterSources.SuspendLayout();
            this.gbFilterSourceMessageMatch.SuspendLayout();
            this.gbFilterSourceEventType.SuspendLayout();
            this.gbProcessFiltering.SuspendLayout();
            this.gbEventStorage.SuspendLayout();
            this.gbRelativeAbsolute.SuspendLayout();
            this.gbEventStorageFile.SuspendLayout();
            this.gbEventStorageFolder.SuspendLayout();
            this.gbEventAcquisition.SuspendLayout();
            this.tabMessages.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCloseActiveFileTab
            // 
            this.btnCloseActiveFileTab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCloseActiveFileTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCloseActiveFileTab.Location = new System.Drawing.Point(956, 3);
            this.btnCloseActiveFileTab.Margin = new System.Windows.Forms.Padding(0);
            this.btnCloseActiveFileTab.Name = "btnCloseActiveFileTab";
            this.btnCloseActiveFileTab.Size = new System.Drawing.Size(16, 16);
            this.btnCloseActiveFileTab.TabIndex = 1;
            this.btnCloseActiveFileTab.UseVisualStyleBackColor = true;
            this.btnCloseActiveFileTab.Paint += new System.Windows.Forms.PaintEventHandler(this.btnCloseActiveFileTab_Paint);
            this.btnCloseActiveFileTab.Click += new System.EventHandler(this.btnClearActiveTab_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Log files (*.log)|*.log|All files (*.*)|*.*";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "Log files (*.log)|*.log|All files (*.*)|*.*";
            // 
            // tabs
            // 
            this.tabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabs.Controls.Add(this.tabSettings);
            this.tabs.Controls.Add(this.tabMessages);
            this.tabs.Controls.Add(this.tabLoadLog);
            this.tabs.ItemSize = new System.Drawing.Size(60, 18);
            this.tabs.Location = new System.Drawing.Point(-2, 0);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 1;
            this.tabs.ShowToolTips = true;
            this.tabs.Size = new System.Drawing.Size(981, 579);
            this.tabs.TabIndex = 0;
            this.tabs.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabs_Selecting);
            // 
            // tabSettings
            // 
            this.tabSettings.Controls.Add(this.splitContainer1);
            this.tabSettings.Location = new System.Drawing.Point(1, 21);
            this.tabSettings.Name = "tabSettings";
            this.tabSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabSettings.Size = new System.Drawing.Size(977, 555);
            this.tabSettings.TabIndex = 1;
            this.tabSettings.Text = "Settings";
            this.tabSettings.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.gbFilterSources);
            this.splitContainer1.Panel1MinSize = 226;
            this.splitContainer1.Panel2.Controls.Add(this.gbProcessFiltering);
            this.splitContainer1.Panel2.Controls.Add(this.gbEventStorage);
            this.splitContainer1.Panel2.Controls.Add(this.gbEventAcquisition);
            this.splitContainer1.Size = new System.Drawing.Size(971, 549);
            this.splitContainer1.SplitterDistance = 226;
            this.splitContainer1.TabIndex = 4;
            // 
            // gbFilterSources
            // 
            this.gbFilterSources.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.gbFilterSources.Controls.Add(this.cbFilterSourceBlacklist);
            this.gbFilterSources.Controls.Add(this.cbFilterSourceWhitelist);
            this.gbFilterSources.Controls.Add(this.gbFilterSourceMessageMatch);
            this.gbFilterSources.Controls.Add(this.gbFilterSourceEventType);
            this.gbFilterSources.Controls.Add(this.clbSources);
            this.gbFilterSources.Location = new System.Drawing.Point(13, 11);
            this.gbFilterSources.Name = "gbFilterSources";
            this.gbFilterSources.Size = new System.Drawing.Size(868, 213);
            this.gbFilterSources.TabIndex = 0;
            this.gbFilterSources.TabStop = false;
            this.gbFilterSources.Text = "Source Filtering";
            // 
            // cbFilterSourceBlacklist
            // 
            this.cbFilterSourceBlacklist.AutoSize = true;
            this.cbFilterSourceBlacklist.Location = new System.Drawing.Point(687, 14);
            this.cbFilterSourceBlacklist.Name = "cbFilterSourceBlacklist";
            this.cbFilterSourceBlacklist.Size = new System.Drawing.Size(141, 17);
            this.cbFilterSourceBlacklist.TabIndex = 7;
            this.cbFilterSourceBlacklist.Text = "Message NOT matching";
            this.cbFilterSourceBlacklist.UseVisualStyleBackColor = true;
            this.cbFilterSourceBlacklist.CheckedChanged += new System.EventHandler(this.cbFilterSourceBlacklist_CheckedChanged);
            // 
            // cbFilterSourceWhitelist
            // 
            this.cbFilterSourceWhitelist.AutoSize = true;
            this.cbFilterSourceWhitelist.Location = new System.Drawing.Point(519, 14);
            this.cbFilterSourceWhitelist.Name = "cbFilterSourceWhitelist";
            this.cbFilterSourceWhitelist.Size = new System.Drawing.Size(115, 17);
            this.cbFilterSourceWhitelist.TabIndex = 6;
            this.cbFilterSourceWhitelist.Text = "Message matching";
            this.cbFilterSourceWhitelist.UseVisualStyleBackColor = true;
            this.cbFilterSourceWhitelist.CheckedChanged += new System.EventHandler(this.cbFilterSourceWhitelist_CheckedChanged);
            // 
            // gbFilterSourceMessageMatch
            // 
            this.gbFilterSourceMessageMatch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.gbFilterSourceMessageMatch.Controls.Add(this.tbNewBlacklistText);
            this.gbFilterSourceMessageMatch.Controls.Add(this.tbNewWhitelistText);
            this.gbFilterSourceMessageMatch.Controls.Add(this.btnAddBlacklistText);
            this.gbFilterSourceMessageMatch.Controls.Add(this.btnAddWhitelistText);
            this.gbFilterSourceMessageMatch.Controls.Add(this.clbBlacklist);
            this.gbFilterSourceMessageMatch.Controls.Add(this.clbWhitelist);
            this.gbFilterSourceMessageMatch.Location = new System.Drawing.Point(510, 14);
            this.gbFilterSourceMessageMatch.Name = "gbFilterSourceMessageMatch";
            this.gbFilterSourceMessageMatch.Size = new System.Drawing.Size(348, 189);
            this.gbFilterSourceMessageMatch.TabIndex = 5;
            this.gbFilterSourceMessageMatch.TabStop = false;
            // 
            // tbNewBlacklistText
            // 
            this.tbNewBlacklistText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.tbNewBlacklistText.Location = new System.Drawing.Point(177, 162);
            this.tbNewBlacklistText.Name = "tbNewBlacklistText";
            this.tbNewBlacklistText.Size = new System.Drawing.Size(122, 20);
            this.tbNewBlacklistText.TabIndex = 28;
            this.tbNewBlacklistText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbNewBlacklistText_KeyDown);
            // 
            // tbNewWhitelistText
            // 
            this.tbNewWhitelistText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tbNewWhitelistText.Location = new System.Drawing.Point(9, 162);
            this.tbNewWhitelistText.Name = "tbNewWhitelistText";
            this.tbNewWhitelistText.Size = new System.Drawing.Size(122, 20);
            this.tbNewWhitelistText.TabIndex = 27;
            this.tbNewWhitelistText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbNewWhitelistText_KeyDown);
            // 
            // btnAddBlacklistText
            // 
            this.btnAddBlacklistText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddBlacklistText.Location = new System.Drawing.Point(305, 160);
            this.btnAddBlacklistText.Name = "btnAddBlacklistText";
            this.btnAddBlacklistText.Size = new System.Drawing.Size(34, 23);
            this.btnAddBlacklistText.TabIndex = 26;
            this.btnAddBlacklistText.Text = "Add";
            this.btnAddBlacklistText.UseVisualStyleBackColor = true;
            this.btnAddBlacklistText.Click += new System.EventHandler(this.btnAddBlacklistText_Click);
            // 
            // btnAddWhitelistText
            // 
            this.btnAddWhitelistText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddWhitelistText.Location = new System.Drawing.Point(137, 160);
            this.btnAddWhitelistText.Name = "btnAddWhitelistText";
            this.btnAddWhitelistText.Size = new System.Drawing.Size(34, 23);
            this.btnAddWhitelistText.TabIndex = 25;
            this.btnAddWhitelistText.Text = "Add";
            this.btnAddWhitelistText.UseVisualStyleBackColor = true;
            this.btnAddWhitelistText.Click += new System.EventHandler(this.btnAddWhitelistText_Click);
            // 
            // clbBlacklist
            // 
            this.clbBlacklist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.clbBlacklist.FormattingEnabled = true;
            this.clbBlacklist.Location = new System.Drawing.Point(177, 19);
            this.clbBlacklist.Name = "clbBlacklist";
            this.clbBlacklist.Size = new System.Drawing.Size(162, 139);
            this.clbBlacklist.TabIndex = 1;
            this.clbBlacklist.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbBlacklist_ItemCheck);
            this.clbBlacklist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.clbBlacklist_KeyDown);
            // 
            // clbWhitelist
            // 
            this.clbWhitelist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.clbWhitelist.FormattingEnabled = true;
            this.clbWhitelist.Location = new System.Drawing.Point(9, 19);
            this.clbWhitelist.Name = "clbWhitelist";
            this.clbWhitelist.Size = new System.Drawing.Size(162, 139);
            this.clbWhitelist.TabIndex = 0;
            this.clbWhitelist.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbWhitelist_ItemCheck);
            this.clbWhitelist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.clbWhitelist_KeyDown);
            // 
            // gbFilterSourceEventType
            // 
            this.gbFilterSourceEventType.Controls.Add(this.btnSelectProblems);
            this.gbFilterSourceEventType.Controls.Add(this.btnSelectNone);
            this.gbFilterSourceEventType.Controls.Add(this.btnSelectAll);
            this.gbFilterSourceEventType.Controls.Add(this.panel11);
            this.gbFilterSourceEventType.Controls.Add(this.panel7);
            this.gbFilterSourceEventType.Controls.Add(this.panelUnknown);
            this.gbFilterSourceEventType.Controls.Add(this.panel8);
            this.gbFilterSourceEventType.Controls.Add(this.panelVerbose);
            this.gbFilterSourceEventType.Controls.Add(this.panel9);
            this.gbFilterSourceEventType.Controls.Add(this.panelInfo);
            this.gbFilterSourceEventType.Controls.Add(this.panel10);
            this.gbFilterSourceEventType.Controls.Add(this.panelWarning);
            this.gbFilterSourceEventType.Controls.Add(this.panelError);
            this.gbFilterSourceEventType.Controls.Add(this.panelCritical);
            this.gbFilterSourceEventType.Controls.Add(this.cbTransfer);
            this.gbFilterSourceEventType.Controls.Add(this.cbResume);
            this.gbFilterSourceEventType.Controls.Add(this.cbSuspend);
            this.gbFilterSourceEventType.Controls.Add(this.cbStop);
            this.gbFilterSourceEventType.Controls.Add(this.cbStart);
            this.gbFilterSourceEventType.Controls.Add(this.cbVerbose);
            this.gbFilterSourceEventType.Controls.Add(this.cbInfo);
            this.gbFilterSourceEventType.Controls.Add(this.cbWarning);
            this.gbFilterSourceEventType.Controls.Add(this.cbError);
            this.gbFilterSourceEventType.Controls.Add(this.cbCritical);
            this.gbFilterSourceEventType.Location = new System.Drawing.Point(273, 14);
            this.gbFilterSourceEventType.Name = "gbFilterSourceEventType";
            this.gbFilterSourceEventType.Size = new System.Drawing.Size(225, 189);
            this.gbFilterSourceEventType.TabIndex = 1;
            this.gbFilterSourceEventType.TabStop = false;
            this.gbFilterSourceEventType.Text = "Type";
            // 
            // btnSelectProblems
            // 
            this.btnSelectProblems.Location = new System.Drawing.Point(66, 160);
            this.btnSelectProblems.Name = "btnSelectProblems";
            this.btnSelectProblems.Size = new System.Drawing.Size(74, 23);
            this.btnSelectProblems.TabIndex = 26;
            this.btnSelectProblems.Text = "Problems";
            this.btnSelectProblems.UseVisualStyleBackColor = true;
            this.btnSelectProblems.Click += new System.EventHandler(this.btnSelectProblems_Click);
            // 
            // btnSelectNone
            // 
            this.btnSelectNone.Location = new System.Drawing.Point(146, 160);
            this.btnSelectNone.Name = "btnSelectNone";
            this.btnSelectNone.Size = new System.Drawing.Size(55, 23);
            this.btnSelectNone.TabIndex = 25;
            this.btnSelectNone.Text = "None";
            this.btnSelectNone.UseVisualStyleBackColor = true;
            this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Location = new System.Drawing.Point(8, 160);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(52, 23);
            this.btnSelectAll.TabIndex = 24;
            this.btnSelectAll.Text = "All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.SystemColors.ControlText;
            this.panel11.Location = new System.Drawing.Point(130, 124);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(14, 14);
            this.panel11.TabIndex = 23;
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.SystemColors.ControlText;
            this.panel7.Location = new System.Drawing.Point(130, 100);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(14, 14);
            this.panel7.TabIndex = 22;
            // 
            // panelUnknown
            // 
            this.panelUnknown.Location = new System.Drawing.Point(17, 124);
            this.panelUnknown.Name = "panelUnknown";
            this.panelUnknown.Size = new System.Drawing.Size(7, 14);
            this.panelUnknown.TabIndex = 20;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.SystemColors.ControlText;
            this.panel8.Location = new System.Drawing.Point(130, 74);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(14, 14);
            this.panel8.TabIndex = 21;
            // 
            // panelVerbose
            // 
            this.panelVerbose.Location = new System.Drawing.Point(10, 124);
            this.panelVerbose.Name = "panelVerbose";
            this.panelVerbose.Size = new System.Drawing.Size(7, 14);
            this.panelVerbose.TabIndex = 19;
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.SystemColors.ControlText;
            this.panel9.Location = new System.Drawing.Point(130, 50);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(14, 14);
            this.panel9.TabIndex = 20;
            // 
            // panelInfo
            // 
            this.panelInfo.Location = new System.Drawing.Point(10, 100);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(14, 14);
            this.panelInfo.TabIndex = 18;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.SystemColors.ControlText;
            this.panel10.Location = new System.Drawing.Point(130, 25);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(14, 14);
            this.panel10.TabIndex = 19;
            // 
            // panelWarning
            // 
            this.panelWarning.Location = new System.Drawing.Point(10, 74);
            this.panelWarning.Name = "panelWarning";
            this.panelWarning.Size = new System.Drawing.Size(14, 14);
            this.panelWarning.TabIndex = 17;
            // 
            // panelError
            // 
            this.panelError.Location = new System.Drawing.Point(10, 50);
            this.panelError.Name = "panelError";
            this.panelError.Size = new System.Drawing.Size(14, 14);
            this.panelError.TabIndex = 16;
            // 
            // panelCritical
            // 
            this.panelCritical.Location = new System.Drawing.Point(10, 25);
            this.panelCritical.Name = "panelCritical";
            this.panelCritical.Size = new System.Drawing.Size(14, 14);
            this.panelCritical.TabIndex = 15;
            // 
            // cbTransfer
            // 
            this.cbTransfer.AutoSize = true;
            this.cbTransfer.Location = new System.Drawing.Point(150, 124);
            this.cbTransfer.Name = "cbTransfer";
            this.cbTransfer.Size = new System.Drawing.Size(65, 17);
            this.cbTransfer.TabIndex = 14;
            this.cbTransfer.Text = "Transfer";
            this.cbTransfer.CheckedChanged += new System.EventHandler(this.cbTransfer_CheckedChanged);
            // 
            // cbResume
            // 
            this.cbResume.AutoSize = true;
            this.cbResume.Location = new System.Drawing.Point(150, 99);
            this.cbResume.Name = "cbResume";
            this.cbResume.Size = new System.Drawing.Size(65, 17);
            this.cbResume.TabIndex = 13;
            this.cbResume.Text = "Resume";
            this.cbResume.CheckedChanged += new System.EventHandler(this.cbResume_CheckedChanged);
            // 
            // cbSuspend
            // 
            this.cbSuspend.AutoSize = true;
            this.cbSuspend.Location = new System.Drawing.Point(150, 74);
            this.cbSuspend.Name = "cbSuspend";
            this.cbSuspend.Size = new System.Drawing.Size(68, 17);
            this.cbSuspend.TabIndex = 12;
            this.cbSuspend.Text = "Suspend";
            this.cbSuspend.CheckedChanged += new System.EventHandler(this.cbSuspend_CheckedChanged);
            // 
            // cbStop
            // 
            this.cbStop.AutoSize = true;
            this.cbStop.Location = new System.Drawing.Point(150, 49);
            this.cbStop.Name = "cbStop";
            this.cbStop.Size = new System.Drawing.Size(48, 17);
            this.cbStop.TabIndex = 11;
            this.cbStop.Text = "Stop";
            this.cbStop.CheckedChanged += new System.EventHandler(this.cbStop_CheckedChanged);
            // 
            // cbStart
            // 
            this.cbStart.AutoSize = true;
            this.cbStart.Location = new System.Drawing.Point(150, 24);
            this.cbStart.Name = "cbStart";
            this.cbStart.Size = new System.Drawing.Size(48, 17);
            this.cbStart.TabIndex = 10;
            this.cbStart.Text = "Start";
            this.cbStart.CheckedChanged += new System.EventHandler(this.cbStart_CheckedChanged);
            // 
            // cbVerbose
            // 
            this.cbVerbose.AutoSize = true;
            this.cbVerbose.Location = new System.Drawing.Point(30, 124);
            this.cbVerbose.Name = "cbVerbose";
            this.cbVerbose.Size = new System.Drawing.Size(65, 17);
            this.cbVerbose.TabIndex = 9;
            this.cbVerbose.Text = "Verbose";
            this.cbVerbose.CheckedChanged += new System.EventHandler(this.cbVerbose_CheckedChanged);
            // 
            // cbInfo
            // 
            this.cbInfo.AutoSize = true;
            this.cbInfo.Location = new System.Drawing.Point(30, 99);
            this.cbInfo.Name = "cbInfo";
            this.cbInfo.Size = new System.Drawing.Size(44, 17);
            this.cbInfo.TabIndex = 8;
            this.cbInfo.Text = "Info";
            this.cbInfo.CheckedChanged += new System.EventHandler(this.cbInfo_CheckedChanged);
            // 
            // cbWarning
            // 
            this.cbWarning.AutoSize = true;
            this.cbWarning.Location = new System.Drawing.Point(30, 74);
            this.cbWarning.Name = "cbWarning";
            this.cbWarning.Size = new System.Drawing.Size(66, 17);
            this.cbWarning.TabIndex = 7;
            this.cbWarning.Text = "Warning";
            this.cbWarning.CheckedChanged += new System.EventHandler(this.cbWarning_CheckedChanged);
            // 
            // cbError
            // 
            this.cbError.AutoSize = true;
            this.cbError.Location = new System.Drawing.Point(30, 49);
            this.cbError.Name = "cbError";
            this.cbError.Size = new System.Drawing.Size(48, 17);
            this.cbError.TabIndex = 6;
            this.cbError.Text = "Error";
            this.cbError.CheckedChanged += new System.EventHandler(this.cbError_CheckedChanged);
            // 
            // cbCritical
            // 
            this.cbCritical.AutoSize = true;
            this.cbCritical.Location = new System.Drawing.Point(30, 24);
            this.cbCritical.Name = "cbCritical";
            this.cbCritical.Size = new System.Drawing.Size(57, 17);
            this.cbCritical.TabIndex = 5;
            this.cbCritical.Text = "Critical";
            this.cbCritical.CheckedChanged += new System.EventHandler(this.cbCritical_CheckedChanged);
            // 
            // clbSources
            // 
            this.clbSources.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.clbSources.FormattingEnabled = true;
            this.clbSources.Location = new System.Drawing.Point(9, 19);
            this.clbSources.Name = "clbSources";
            this.clbSources.Size = new System.Drawing.Size(255, 184);
            this.clbSources.TabIndex = 0;
            this.clbSources.SelectedIndexChanged += new System.EventHandler(this.clbSources_SelectedIndexChanged);
            this.clbSources.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbSources_ItemCheck);
            // 
            // gbProcessFiltering
            // 
            this.gbProcessFiltering.Controls.Add(this.clbProcesses);
            this.gbProcessFiltering.Location = new System.Drawing.Point(523, 3);
            this.gbProcessFiltering.Name = "gbProcessFiltering";
            this.gbProcessFiltering.Size = new System.Drawing.Size(358, 229);
            this.gbProcessFiltering.TabIndex = 4;
            this.gbProcessFiltering.TabStop = false;
            this.gbProcessFiltering.Text = "Process Filtering";
            // 
            // clbProcesses
            // 
            this.clbProcesses.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.clbProcesses.FormattingEnabled = true;
            this.clbProcesses.Location = new System.Drawing.Point(9, 19);
            this.clbProcesses.Name = "clbProcesses";
            this.clbProcesses.Size = new System.Drawing.Size(339, 199);
            this.clbProcesses.TabIndex = 0;
            this.clbProcesses.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbProcesses_ItemCheck);
            // 
            // gbEventStorage
            // 
            this.gbEventStorage.Controls.Add(this.btnSettingsEventStorageUndo);
            this.gbEventStorage.Controls.Add(this.btnSettingsEventStorageApply);
            this.gbEventStorage.Controls.Add(this.gbRelativeAbsolute);
            this.gbEventStorage.Controls.Add(this.gbEventStorageFile);
            this.gbEventStorage.Controls.Add(this.gbEventStorageFolder);
            this.gbEventStorage.Controls.Add(this.cbEventStorageAutoSave);
            this.gbEventStorage.Location = new System.Drawing.Point(13, 3);
            this.gbEventStorage.Name = "gbEventStorage";
            this.gbEventStorage.Size = new System.Drawing.Size(498, 174);
            this.gbEventStorage.TabIndex = 1;
            this.gbEventStorage.TabStop = false;
            this.gbEventStorage.Text = "Event Storage";
            // 
            // btnSettingsEventStorageUndo
            // 
            this.btnSettingsEventStorageUndo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettingsEventStorageUndo.Location = new System.Drawing.Point(426, 139);
            this.btnSettingsEventStorageUndo.Name = "btnSettingsEventStorageUndo";
            this.btnSettingsEventStorageUndo.Size = new System.Drawing.Size(61, 22);
            this.btnSettingsEventStorageUndo.TabIndex = 7;
            this.btnSettingsEventStorageUndo.Text = "Undo";
            this.btnSettingsEventStorageUndo.UseVisualStyleBackColor = true;
            this.btnSettingsEventStorageUndo.Click += new System.EventHandler(this.btnSettingsEventStorageUndo_Click);
            // 
            // btnSettingsEventStorageApply
            // 
            this.btnSettingsEventStorageApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSettingsEventStorageApply.Location = new System.Drawing.Point(336, 139);
            this.btnSettingsEventStorageApply.Name = "btnSettingsEventStorageApply";
            this.btnSettingsEventStorageApply.Size = new System.Drawing.Size(66, 22);
            this.btnSettingsEventStorageApply.TabIndex = 6;
            this.btnSettingsEventStorageApply.Text = "Apply";
            this.btnSettingsEventStorageApply.UseVisualStyleBackColor = true;
            this.btnSettingsEventStorageApply.Click += new System.EventHandler(this.btnSettingsEventStorageApply_Click);
            // 
            // gbRelativeAbsolute
            // 
            this.gbRelativeAbsolute.Controls.Add(this.rbEventStorageAbsolute);
            this.gbRelativeAbsolute.Controls.Add(this.rbEventStorageRelative);
            this.gbRelativeAbsolute.Location = new System.Drawing.Point(98, 129);
            this.gbRelativeAbsolute.Name = "gbRelativeAbsolute";
            this.gbRelativeAbsolute.Size = new System.Drawing.Size(216, 35);
            this.gbRelativeAbsolute.TabIndex = 5;
            this.gbRelativeAbsolute.TabStop = false;
            // 
            // rbEventStorageAbsolute
            // 
            this.rbEventStorageAbsolute.AutoSize = true;
            this.rbEventStorageAbsolute.Location = new System.Drawing.Point(117, 12);
            this.rbEventStorageAbsolute.Name = "rbEventStorageAbsolute";
            this.rbEventStorageAbsolute.Size = new System.Drawing.Size(91, 17);
            this.rbEventStorageAbsolute.TabIndex = 1;
            this.rbEventStorageAbsolute.Text = "Absolute Path";
            this.rbEventStorageAbsolute.UseVisualStyleBackColor = true;
            // 
            // rbEventStorageRelative
            // 
            this.rbEventStorageRelative.AutoSize = true;
            this.rbEventStorageRelative.Checked = true;
            this.rbEventStorageRelative.Location = new System.Drawing.Point(11, 12);
            this.rbEventStorageRelative.Name = "rbEventStorageRelative";
            this.rbEventStorageRelative.Size = new System.Drawing.Size(89, 17);
            this.rbEventStorageRelative.TabIndex = 0;
            this.rbEventStorageRelative.TabStop = true;
            this.rbEventStorageRelative.Text = "Relative Path";
            this.rbEventStorageRelative.UseVisualStyleBackColor = true;
            this.rbEventStorageRelative.CheckedChanged += new System.EventHandler(this.rbEventStorageRelative_CheckedChanged);
            // 
            // gbEventStorageFile
            // 
            this.gbEventStorageFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbEventStorageFile.Controls.Add(this.btnEventStorageSelectFile);
            this.gbEventStorageFile.Controls.Add(this.tbEventStorageFile);
            this.gbEventStorageFile.Location = new System.Drawing.Point(9, 77);
            this.gbEventStorageFile.Name = "gbEventStorageFile";
            this.gbEventStorageFile.Size = new System.Drawing.Size(478, 47);
            this.gbEventStorageFile.TabIndex = 3;
            this.gbEventStorageFile.TabStop = false;
            this.gbEventStorageFile.Text = "File";
            // 
            // btnEventStorageSelectFile
            // 
            this.btnEventStorageSelectFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEventStorageSelectFile.Location = new System.Drawing.Point(441, 19);
            this.btnEventStorageSelectFile.Name = "btnEventStorageSelectFile";
            this.btnEventStorageSelectFile.Size = new System.Drawing.Size(27, 22);
            this.btnEventStorageSelectFile.TabIndex = 1;
            this.btnEventStorageSelectFile.Text = "...";
            this.btnEventStorageSelectFile.UseVisualStyleBackColor = true;
            this.btnEventStorageSelectFile.Click += new System.EventHandler(this.btnEventStorageSelectFile_Click);
            // 
            // tbEventStorageFile
            // 
            this.tbEventStorageFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbEventStorageFile.Location = new System.Drawing.Point(9, 20);
            this.tbEventStorageFile.Name = "tbEventStorageFile";
            this.tbEventStorageFile.Size = new System.Drawing.Size(422, 20);
            this.tbEventStorageFile.TabIndex = 0;
            // 
            // gbEventStorageFolder
            // 
            this.gbEventStorageFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gbEventStorageFolder.Controls.Add(this.btnEventStorageSelectFolder);
            this.gbEventStorageFolder.Controls.Add(this.tbEventStorageFolder);
            this.gbEventStorageFolder.Location = new System.Drawing.Point(9, 20);
            this.gbEventStorageFolder.Name = "gbEventStorageFolder";
            this.gbEventStorageFolder.Size = new System.Drawing.Size(478, 47);
            this.gbEventStorageFolder.TabIndex = 2;
            this.gbEventStorageFolder.TabStop = false;
            this.gbEventStorageFolder.Text = "Folder";
            // 
            // btnEventStorageSelectFolder
            // 
            this.btnEventStorageSelectFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEventStorageSelectFolder.Location = new System.Drawing.Point(441, 19);
            this.btnEventStorageSelectFolder.Name = "btnEventStorageSelectFolder";
            this.btnEventStorageSelectFolder.Size = new System.Drawing.Size(27, 22);
            this.btnEventStorageSelectFolder.TabIndex = 1;
            this.btnEventStorageSelectFolder.Text = "...";
            this.btnEventStorageSelectFolder.UseVisualStyleBackColor = true;
            this.btnEventStorageSelectFolder.Click += new System.EventHandler(this.btnEventStorageSelectFolder_Click);
            // 
            // tbEventStorageFolder
            // 
            this.tbEventStorageFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbEventStorageFolder.Location = new System.Drawing.Point(9, 20);
            this.tbEventStorageFolder.Name = "tbEventStorageFolder";
            this.tbEventStorageFolder.Size = new System.Drawing.Size(422, 20);
            this.tbEventStorageFolder.TabIndex = 0;
            // 
            // cbEventStorageAutoSave
            // 
            this.cbEventStorageAutoSave.AutoSize = true;
            this.cbEventStorageAutoSave.Location = new System.Drawing.Point(16, 142);
            this.cbEventStorageAutoSave.Name = "cbEventStorageAutoSave";
            this.cbEventStorageAutoSave.Size = new System.Drawing.Size(65, 17);
            this.cbEventStorageAutoSave.TabIndex = 0;
            this.cbEventStorageAutoSave.Text = "Enabled";
            this.cbEventStorageAutoSave.UseVisualStyleBackColor = true;
            this.cbEventStorageAutoSave.CheckedChanged += new System.EventHandler(this.cbEventStorageAutoSave_CheckedChanged);
            // 
            // gbEventAcquisition
            // 
            this.gbEventAcquisition.Controls.Add(this.btnClearSources);
            this.gbEventAcquisition.Controls.Add(this.cbEventAcquisitionPauseLiveEvents);
            this.gbEventAcquisition.Location = new System.Drawing.Point(13, 183);
            this.gbEventAcquisition.Name = "gbEventAcquisition";
            this.gbEventAcquisition.Size = new System.Drawing.Size(498, 49);
            this.gbEventAcquisition.TabIndex = 3;
            this.gbEventAcquisition.TabStop = false;
            this.gbEventAcquisition.Text = "Event Acquisition (not persistent)";
            // 
            // btnClearSources
            // 
            this.btnClearSources.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearSources.Location = new System.Drawing.Point(336, 18);
            this.btnClearSources.Name = "btnClearSources";
            this.btnClearSources.Size = new System.Drawing.Size(151, 23);
            this.btnClearSources.TabIndex = 3;
            this.btnClearSources.Text = "Reset Filters";
            this.btnClearSources.UseVisualStyleBackColor = true;
            this.btnClearSources.Click += new System.EventHandler(this.btnClearSources_Click);
            // 
            // cbEventAcquisitionPauseLiveEvents
            // 
            this.cbEventAcquisitionPauseLiveEvents.AutoSize = true;
            this.cbEventAcquisitionPauseLiveEvents.Location = new System.Drawing.Point(17, 22);
            this.cbEventAcquisitionPauseLiveEvents.Name = "cbEventAcquisitionPauseLiveEvents";
            this.cbEventAcquisitionPauseLiveEvents.Size = new System.Drawing.Size(115, 17);
            this.cbEventAcquisitionPauseLiveEvents.TabIndex = 2;
            this.cbEventAcquisitionPauseLiveEvents.Text = "Pause Live Events";
            this.cbEventAcquisitionPauseLiveEvents.UseVisualStyleBackColor = true;
            this.cbEventAcquisitionPauseLiveEvents.CheckedChanged += new System.EventHandler(this.cbEventAcquisitionPauseLiveEvents_CheckedChanged);
            // 
            // tabMessages
            // 
            this.tabMessages.Controls.Add(this.telvLiveEvents);
            this.tabMessages.Location = new System.Drawing.Point(1, 21);
            this.tabMessages.Name = "tabMessages";
            this.tabMessages.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.tabMessages.Size = new System.Drawing.Size(977, 555);
            this.tabMessages.TabIndex = 0;
            this.tabMessages.Text = "Events (Live)";
            this.tabMessages.UseVisualStyleBackColor = true;
            // 
            // telvLiveEvents
            // 
            this.telvLiveEvents.Content = null;
            this.telvLiveEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.telvLiveEvents.Location = new System.Drawing.Point(1, 0);
            this.telvLiveEvents.Margin = new System.Windows.Forms.Padding(0);
            this.telvLiveEvents.Name = "telvLiveEvents";
            this.telvLiveEvents.Size = new System.Drawing.Size(975, 555);
            this.telvLiveEvents.TabIndex = 0;
            // 
            // tabLoadLog
            // 
            this.tabLoadLog.Location = new System.Drawing.Point(1, 21);
            this.tabLoadLog.Name = "tabLoadLog";
            this.tabLoadLog.Size = new System.Drawing.Size(977, 555);
            this.tabLoadLog.TabIndex = 2;
            this.tabLoadLog.Text = "Load...";
            this.tabLoadLog.ToolTipText = "Click here to load a log file!";
            this.tabLoadLog.UseVisualStyleBackColor = true;
            // 
            // TraceLogViewerForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(974, 575);
            this.Controls.Add(this.btnCloseActiveFileTab);
            this.Controls.Add(this.tabs);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(200, 110);
            this.Name = "TraceLogViewerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TraceLogViewer";
            this.Load += new System.EventHandler(this.TraceLogViewerForm_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.TraceLogViewerForm_DragDrop);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TraceLogViewerForm_FormClosed);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.TraceLogViewerForm_DragEnter);
            this.tabs.ResumeLayout(false);
            this.tabSettings.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.gbFilterSources.ResumeLayout(false);
            this.gbFilterSources.PerformLayout();
            this.gbFilterSourceMessageMatch.ResumeLayout(false);
            this.gbFilterSourceMessageMatch.PerformLayout();
            this.gbFilterSourceEventType.ResumeLayout(false);
            this.gbFilterSourceEventType.PerformLayout();
            this.gbProcessFiltering.ResumeLayout(false);
            this.gbEventStorage.ResumeLayout(false);
            this.gbEventStorage.PerformLayout();
            this.gbRelativeAbsolute.ResumeLayout(false);
            this.gbRelativeAbsolute.PerformLayout();
            this.gbEventStorageFile.ResumeLayout(false);
            this.gbEventStorageFile.PerformLayout();
            this.gbEventStorageFolder.ResumeLayout(false);
            this.gbEventStorageFolder.PerformLayout();
            this.gbEventAcquisition.ResumeLayout(false);
            this.gbEventAcquisition.PerformLayout();
            this.tabMessages.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabControlEx tabs;
        private System.Windows.Forms.TabPage tabMessages;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.GroupBox gbFilterSources;
        private System.Windows.Forms.CheckedListBox clbSources;
        private System.Windows.Forms.GroupBox gbFilterSourceEventType;
        private System.Windows.Forms.CheckBox cbInfo;
        private System.Windows.Forms.CheckBox cbWarning;
        private System.Windows.Forms.CheckBox cbCritical;
        private System.Windows.Forms.CheckBox cbVerbose;
        private System.Windows.Forms.CheckBox cbTransfer;
        private System.Windows.Forms.CheckBox cbResume;
        private System.Windows.Forms.CheckBox cbSuspend;
        private System.Windows.Forms.CheckBox cbStop;
        private System.Windows.Forms.CheckBox cbStart;
        private System.Windows.Forms.GroupBox gbEventStorage;
        private System.Windows.Forms.CheckBox cbEventStorageAutoSave;
        private System.Windows.Forms.GroupBox gbEventStorageFolder;
        private System.Windows.Forms.TextBox tbEventStorageFolder;
        private System.Windows.Forms.Button btnEventStorageSelectFolder;
        private System.Windows.Forms.GroupBox gbEventStorageFile;
        private System.Windows.Forms.Button btnEventStorageSelectFile;
        private System.Windows.Forms.TextBox tbEventStorageFile;
        private System.Windows.Forms.GroupBox gbRelativeAbsolute;
        private System.Windows.Forms.RadioButton rbEventStorageAbsolute;
        private System.Windows.Forms.RadioButton rbEventStorageRelative;
        private System.Windows.Forms.Button btnSettingsEventStorageUndo;
        private System.Windows.Forms.Button btnSettingsEventStorageApply;
        private System.Windows.Forms.TabPage tabLoadLog;
        private TraceEventListGui telvLiveEvents;
        private System.Windows.Forms.Button btnCloseActiveFileTab;
        private System.Windows.Forms.Panel panelCritical;
        private System.Windows.Forms.Panel panelUnknown;
        private System.Windows.Forms.Panel panelVerbose;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.Panel panelWarning;
        private System.Windows.Forms.Panel panelError;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Button btnSelectNone;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.CheckBox cbError;
        private System.Windows.Forms.Button btnSelectProblems;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.CheckBox cbEventAcquisitionPauseLiveEvents;
        private System.Windows.Forms.GroupBox gbEventAcquisition;
        private System.Windows.Forms.Button btnClearSources;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox gbProcessFiltering;
        private System.Windows.Forms.CheckedListBox clbProcesses;
        private System.Windows.Forms.GroupBox gbFilterSourceMessageMatch;
        private System.Windows.Forms.CheckedListBox clbWhitelist;
        private System.Windows.Forms.CheckBox cbFilterSourceWhitelist;
        private System.Windows.Forms.CheckBox cbFilterSourceBlacklist;
        private System.Windows.Forms.CheckedListBox clbBlacklist;
        private System.Windows.Forms.Button btnAddBlacklistText;
        private System.Windows.Forms.Button btnAddWhitelistText;
        private System.Windows.Forms.TextBox tbNewBlacklistText;
        private System.Windows.Forms.TextBox tbNewWhitelistText;
    }
}
