namespace FontDoctor
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.customScanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanFontsNowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanRecentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exportFontDataMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.pageSetupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.serialMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uninstallmenu = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.autoscanMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.indexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.scanActivityTab = new System.Windows.Forms.TabPage();
            this.quarantineTab = new System.Windows.Forms.TabPage();
            this.reportsTab = new System.Windows.Forms.TabPage();
            this.settingsTab = new System.Windows.Forms.TabPage();
            this.iconImageView = new System.Windows.Forms.PictureBox();
            this.statisticsTextView = new System.Windows.Forms.TextBox();
            this.autoScanLinkButton = new System.Windows.Forms.LinkLabel();
            this.customScanButton = new System.Windows.Forms.Button();
            this.scanAndOrganizeButton = new System.Windows.Forms.Button();
            this.progressLabel = new System.Windows.Forms.Label();
            this.overallProgressBar = new System.Windows.Forms.ProgressBar();
            this.scanActivityPanel = new System.Windows.Forms.Panel();
            this.fileStructureProgressLabel = new System.Windows.Forms.Label();
            this.fileStructureProgressBar = new System.Windows.Forms.ProgressBar();
            this.missingBitmapsProgressLabel = new System.Windows.Forms.Label();
            this.missingBitmapsProgressBar = new System.Windows.Forms.ProgressBar();
            this.missingPostscriptsProgressLabel = new System.Windows.Forms.Label();
            this.missingPostscriptsProgressBar = new System.Windows.Forms.ProgressBar();
            this.duplicatesProgressLabel = new System.Windows.Forms.Label();
            this.duplicatesProgressBar = new System.Windows.Forms.ProgressBar();
            this.reportButton = new System.Windows.Forms.Button();
            this.scanCancelButton = new System.Windows.Forms.Button();
            this.quarantineAboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.quarantineCheckAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quarantineUncheckAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quarantineContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.searchQuarantineTextBox = new System.Windows.Forms.TextBox();
            this.quarantineInfoColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.actionCheckboxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.quarantineFontColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quarantineTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quarantineReasonColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quarantineDataGridView = new System.Windows.Forms.DataGridView();
            this.restoreButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.reportsAboutFontDoctorMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.reportsSelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsCheckAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsUnceckAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.searchReportField = new System.Windows.Forms.TextBox();
            this.reportsCheckboxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.reportsDateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reportsNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reportsExaminedColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reportsProblemsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.reportsDataGridView = new System.Windows.Forms.DataGridView();
            this.reportShowButton = new System.Windows.Forms.Button();
            this.reportremoveButton = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.corruptFontsStatusIcon = new System.Windows.Forms.PictureBox();
            this.corruptOptionLabel = new System.Windows.Forms.Label();
            this.corruptSwitchPanel = new System.Windows.Forms.Panel();
            this.diagnoseCorruptedFontsSwitch_YES = new System.Windows.Forms.RadioButton();
            this.diagnoseCorruptedFontsSwitch_NO = new System.Windows.Forms.RadioButton();
            this.checkFontActivationMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.corruptFontHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedCorruptOptionsPopup = new System.Windows.Forms.ToolStripDropDownButton();
            this.corruptOptionsToolStrip = new System.Windows.Forms.ToolStrip();
            this.duplicatesStatusIcon = new System.Windows.Forms.PictureBox();
            this.duplicatesOptionLabel = new System.Windows.Forms.Label();
            this.duplicatesSwitchPanel = new System.Windows.Forms.Panel();
            this.findDuplicateFonts_YES = new System.Windows.Forms.RadioButton();
            this.findDuplicateFonts_NO = new System.Windows.Forms.RadioButton();
            this.matchVersionNumbersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.duplicatesHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedDuplicateOptionsPopup = new System.Windows.Forms.ToolStripDropDownButton();
            this.duplicatesOptionsToolStrip = new System.Windows.Forms.ToolStrip();
            this.orphansStatusIcon = new System.Windows.Forms.PictureBox();
            this.orphansOptionLabel = new System.Windows.Forms.Label();
            this.orphansSwitchPanel = new System.Windows.Forms.Panel();
            this.findOrpanedFonts_YES = new System.Windows.Forms.RadioButton();
            this.findOrpanedFonts_NO = new System.Windows.Forms.RadioButton();
            this.postscriptsRequireStylesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.postscriptsHelpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedOrphanedOptionsPopup = new System.Windows.Forms.ToolStripDropDownButton();
            this.orphansOptionsToolStrip = new System.Windows.Forms.ToolStrip();
            this.label18 = new System.Windows.Forms.Label();
            this.automaticallySaveReportsCheckbox = new System.Windows.Forms.CheckBox();
            this.showReportCheckbox = new System.Windows.Forms.CheckBox();
            this.checkForUpdatesButton = new System.Windows.Forms.CheckBox();
            this.showHelperAppCheckbox = new System.Windows.Forms.CheckBox();
            this.resetDialogsButton = new System.Windows.Forms.Button();
            this.restoreDefaultsButton = new System.Windows.Forms.Button();
            this.settingsRichTextBox = new System.Windows.Forms.RichTextBox();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.SuspendLayout();
            // 
            // customScanMenuItem
            // 
            this.customScanMenuItem.Name = "customScanMenuItem";
            this.customScanMenuItem.Text = "Custom Scan...";
            this.customScanMenuItem.Click += new System.EventHandler(this.customScanMenuItem_Click);
            // 
            // scanFontsNowMenuItem
            // 
            this.scanFontsNowMenuItem.Name = "scanFontsNowMenuItem";
            this.scanFontsNowMenuItem.Text = "Scan AutoScan Folders Now";
            this.scanFontsNowMenuItem.Click += new System.EventHandler(this.scanFontsNowMenuItem_Click);
            // 
            // scanRecentMenuItem
            // 
            this.scanRecentMenuItem.Name = "scanRecentMenuItem";
            this.scanRecentMenuItem.Text = "Scan Recent";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // exportFontDataMenu
            // 
            this.exportFontDataMenu.Name = "exportFontDataMenu";
            this.exportFontDataMenu.Text = "Export Font Data...";
            this.exportFontDataMenu.Click += new System.EventHandler(this.exportFontDataMenu_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // pageSetupMenuItem
            // 
            this.pageSetupMenuItem.Name = "pageSetupMenuItem";
            this.pageSetupMenuItem.Text = "Page Setup...";
            this.pageSetupMenuItem.Click += new System.EventHandler(this.pageSetupMenuItem_Click);
            // 
            // printToolStripMenuItem1
            // 
            this.printToolStripMenuItem1.Name = "printToolStripMenuItem1";
            this.printToolStripMenuItem1.Text = "Print...";
            this.printToolStripMenuItem1.Click += new System.EventHandler(this.printToolStripMenuItem1_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // serialMenuItem
            // 
            this.serialMenuItem.Name = "serialMenuItem";
            this.serialMenuItem.Text = "Register FontDoctor...";
            this.serialMenuItem.Click += new System.EventHandler(this.serialMenuItem_Click);
            // 
            // uninstallmenu
            // 
            this.uninstallmenu.Name = "uninstallmenu";
            this.uninstallmenu.Text = "Uninstall FontDoctor...";
            this.uninstallmenu.Click += new System.EventHandler(this.uninstallmenu_Click);
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.Text = "File";
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.customScanMenuItem, this.scanFontsNowMenuItem, this.scanRecentMenuItem, this.toolStripSeparator1, this.exportFontDataMenu, this.toolStripSeparator2, this.pageSetupMenuItem, this.printToolStripMenuItem1, this.toolStripSeparator3, this.serialMenuItem, this.uninstallmenu });
            this.fileToolStripMenuItem1.Click += new System.EventHandler(this.fileToolStripMenuItem1_Click);
            // 
            // autoscanMenu
            // 
            this.autoscanMenu.Name = "autoscanMenu";
            this.autoscanMenu.Text = "AutoScan Settings...";
            this.autoscanMenu.Click += new System.EventHandler(this.autoscanMenu_Click);
            // 
            // checkForUpdatesMenu
            // 
            this.checkForUpdatesMenu.Name = "checkForUpdatesMenu";
            this.checkForUpdatesMenu.Text = "Check for Updates...";
            this.checkForUpdatesMenu.Click += new System.EventHandler(this.checkForUpdatesMenu_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Text = "Tools";
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.autoscanMenu, this.checkForUpdatesMenu });
            // 
            // indexToolStripMenuItem
            // 
            this.indexToolStripMenuItem.Name = "indexToolStripMenuItem";
            this.indexToolStripMenuItem.Text = "FontDoctor Help";
            this.indexToolStripMenuItem.Click += new System.EventHandler(this.indexToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.indexToolStripMenuItem });
            // 
            // menuStrip1
            // 
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.fileToolStripMenuItem1, this.toolsToolStripMenuItem, this.helpToolStripMenuItem });
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Size = new System.Drawing.Size(640, 24);
            // 
            // tabControl1
            // 
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.AllowDrop = true;
            this.tabControl1.Location = new System.Drawing.Point(0, 24);
            this.tabControl1.Size = new System.Drawing.Size(640, 436);
            this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tabControl1.DragDrop += new System.Windows.Forms.DragEventHandler(this.tabControl1_DragDrop);
            this.tabControl1.DragEnter += new System.Windows.Forms.DragEventHandler(this.tabControl1_DragEnter);
            // 
            // scanActivityTab
            // 
            this.scanActivityTab.Name = "scanActivityTab";
            this.scanActivityTab.Text = "Scan";
            this.scanActivityTab.UseVisualStyleBackColor = true;
            this.scanActivityTab.Click += new System.EventHandler(this.scanActivityTab_Click);
            this.tabControl1.Controls.Add(this.scanActivityTab);
            // 
            // quarantineTab
            // 
            this.quarantineTab.Name = "quarantineTab";
            this.quarantineTab.Text = "Quarantine";
            this.quarantineTab.UseVisualStyleBackColor = true;
            this.tabControl1.Controls.Add(this.quarantineTab);
            // 
            // reportsTab
            // 
            this.reportsTab.Name = "reportsTab";
            this.reportsTab.Text = "Reports";
            this.reportsTab.UseVisualStyleBackColor = true;
            this.tabControl1.Controls.Add(this.reportsTab);
            // 
            // settingsTab
            // 
            this.settingsTab.Name = "settingsTab";
            this.settingsTab.Text = "Settings";
            this.settingsTab.UseVisualStyleBackColor = true;
            this.tabControl1.Controls.Add(this.settingsTab);
            // 
            // iconImageView
            // 
            this.iconImageView.Name = "iconImageView";
            this.iconImageView.Location = new System.Drawing.Point(12, 12);
            this.iconImageView.Size = new System.Drawing.Size(74, 68);
            this.iconImageView.Image = global::FontDoctor.Properties.Resources.mac_icon_ok;
            this.iconImageView.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.iconImageView.TabStop = false;
            this.scanActivityTab.Controls.Add(this.iconImageView);
            // 
            // statisticsTextView
            // 
            this.statisticsTextView.Name = "statisticsTextView";
            this.statisticsTextView.Location = new System.Drawing.Point(100, 12);
            this.statisticsTextView.Size = new System.Drawing.Size(515, 68);
            this.statisticsTextView.Multiline = true;
            this.statisticsTextView.ReadOnly = true;
            this.statisticsTextView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.statisticsTextView.TabStop = false;
            this.scanActivityTab.Controls.Add(this.statisticsTextView);
            // 
            // autoScanLinkButton
            // 
            this.autoScanLinkButton.Name = "autoScanLinkButton";
            this.autoScanLinkButton.Location = new System.Drawing.Point(100, 86);
            this.autoScanLinkButton.Size = new System.Drawing.Size(300, 18);
            this.autoScanLinkButton.Text = "AutoScan: Off";
            this.autoScanLinkButton.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.autoScanLinkButton_LinkClicked);
            this.scanActivityTab.Controls.Add(this.autoScanLinkButton);
            // 
            // customScanButton
            // 
            this.customScanButton.Name = "customScanButton";
            this.customScanButton.Location = new System.Drawing.Point(100, 110);
            this.customScanButton.Size = new System.Drawing.Size(150, 25);
            this.customScanButton.Text = "Custom Scan...";
            this.customScanButton.UseVisualStyleBackColor = true;
            this.customScanButton.Click += new System.EventHandler(this.customScanButton_Click);
            this.scanActivityTab.Controls.Add(this.customScanButton);
            // 
            // scanAndOrganizeButton
            // 
            this.scanAndOrganizeButton.Name = "scanAndOrganizeButton";
            this.scanAndOrganizeButton.Location = new System.Drawing.Point(260, 110);
            this.scanAndOrganizeButton.Size = new System.Drawing.Size(150, 25);
            this.scanAndOrganizeButton.Text = "Scan && Organize...";
            this.scanAndOrganizeButton.UseVisualStyleBackColor = true;
            this.scanAndOrganizeButton.Click += new System.EventHandler(this.scanAndOrganizeButton_Click);
            this.scanActivityTab.Controls.Add(this.scanAndOrganizeButton);
            // 
            // progressLabel
            // 
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Location = new System.Drawing.Point(12, 150);
            this.progressLabel.Size = new System.Drawing.Size(600, 18);
            this.progressLabel.Text = "";
            this.scanActivityTab.Controls.Add(this.progressLabel);
            // 
            // overallProgressBar
            // 
            this.overallProgressBar.Name = "overallProgressBar";
            this.overallProgressBar.Location = new System.Drawing.Point(12, 170);
            this.overallProgressBar.Size = new System.Drawing.Size(603, 20);
            this.scanActivityTab.Controls.Add(this.overallProgressBar);
            // 
            // scanActivityPanel
            // 
            this.scanActivityPanel.Name = "scanActivityPanel";
            this.scanActivityPanel.Location = new System.Drawing.Point(12, 196);
            this.scanActivityPanel.Size = new System.Drawing.Size(603, 170);
            this.scanActivityPanel.Visible = false;
            this.scanActivityTab.Controls.Add(this.scanActivityPanel);
            // 
            // fileStructureProgressLabel
            // 
            this.fileStructureProgressLabel.Name = "fileStructureProgressLabel";
            this.fileStructureProgressLabel.Location = new System.Drawing.Point(0, 0);
            this.fileStructureProgressLabel.Size = new System.Drawing.Size(600, 18);
            this.fileStructureProgressLabel.Text = "Corrupted Fonts";
            this.scanActivityPanel.Controls.Add(this.fileStructureProgressLabel);
            // 
            // fileStructureProgressBar
            // 
            this.fileStructureProgressBar.Name = "fileStructureProgressBar";
            this.fileStructureProgressBar.Location = new System.Drawing.Point(0, 18);
            this.fileStructureProgressBar.Size = new System.Drawing.Size(600, 16);
            this.scanActivityPanel.Controls.Add(this.fileStructureProgressBar);
            // 
            // missingBitmapsProgressLabel
            // 
            this.missingBitmapsProgressLabel.Name = "missingBitmapsProgressLabel";
            this.missingBitmapsProgressLabel.Location = new System.Drawing.Point(0, 42);
            this.missingBitmapsProgressLabel.Size = new System.Drawing.Size(600, 18);
            this.missingBitmapsProgressLabel.Text = "Missing Bitmap Fonts";
            this.scanActivityPanel.Controls.Add(this.missingBitmapsProgressLabel);
            // 
            // missingBitmapsProgressBar
            // 
            this.missingBitmapsProgressBar.Name = "missingBitmapsProgressBar";
            this.missingBitmapsProgressBar.Location = new System.Drawing.Point(0, 60);
            this.missingBitmapsProgressBar.Size = new System.Drawing.Size(600, 16);
            this.scanActivityPanel.Controls.Add(this.missingBitmapsProgressBar);
            // 
            // missingPostscriptsProgressLabel
            // 
            this.missingPostscriptsProgressLabel.Name = "missingPostscriptsProgressLabel";
            this.missingPostscriptsProgressLabel.Location = new System.Drawing.Point(0, 84);
            this.missingPostscriptsProgressLabel.Size = new System.Drawing.Size(600, 18);
            this.missingPostscriptsProgressLabel.Text = "Missing PostScript Fonts";
            this.scanActivityPanel.Controls.Add(this.missingPostscriptsProgressLabel);
            // 
            // missingPostscriptsProgressBar
            // 
            this.missingPostscriptsProgressBar.Name = "missingPostscriptsProgressBar";
            this.missingPostscriptsProgressBar.Location = new System.Drawing.Point(0, 102);
            this.missingPostscriptsProgressBar.Size = new System.Drawing.Size(600, 16);
            this.scanActivityPanel.Controls.Add(this.missingPostscriptsProgressBar);
            // 
            // duplicatesProgressLabel
            // 
            this.duplicatesProgressLabel.Name = "duplicatesProgressLabel";
            this.duplicatesProgressLabel.Location = new System.Drawing.Point(0, 126);
            this.duplicatesProgressLabel.Size = new System.Drawing.Size(600, 18);
            this.duplicatesProgressLabel.Text = "Duplicate Fonts";
            this.scanActivityPanel.Controls.Add(this.duplicatesProgressLabel);
            // 
            // duplicatesProgressBar
            // 
            this.duplicatesProgressBar.Name = "duplicatesProgressBar";
            this.duplicatesProgressBar.Location = new System.Drawing.Point(0, 144);
            this.duplicatesProgressBar.Size = new System.Drawing.Size(600, 16);
            this.scanActivityPanel.Controls.Add(this.duplicatesProgressBar);
            // 
            // reportButton
            // 
            this.reportButton.Name = "reportButton";
            this.reportButton.Location = new System.Drawing.Point(446, 376);
            this.reportButton.Size = new System.Drawing.Size(80, 25);
            this.reportButton.Text = "Report";
            this.reportButton.Enabled = false;
            this.reportButton.UseVisualStyleBackColor = true;
            this.reportButton.Click += new System.EventHandler(this.reportButton_Click);
            this.scanActivityTab.Controls.Add(this.reportButton);
            // 
            // scanCancelButton
            // 
            this.scanCancelButton.Name = "scanCancelButton";
            this.scanCancelButton.Location = new System.Drawing.Point(535, 376);
            this.scanCancelButton.Size = new System.Drawing.Size(80, 25);
            this.scanCancelButton.Text = "Done";
            this.scanCancelButton.Enabled = false;
            this.scanCancelButton.UseVisualStyleBackColor = true;
            this.scanCancelButton.Click += new System.EventHandler(this.scanCancelButton_Click);
            this.scanActivityTab.Controls.Add(this.scanCancelButton);
            // 
            // quarantineAboutMenuItem
            // 
            this.quarantineAboutMenuItem.Name = "quarantineAboutMenuItem";
            this.quarantineAboutMenuItem.Text = "About FontDoctor...";
            this.quarantineAboutMenuItem.Click += new System.EventHandler(this.quarantineAboutMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // quarantineCheckAllMenuItem
            // 
            this.quarantineCheckAllMenuItem.Name = "quarantineCheckAllMenuItem";
            this.quarantineCheckAllMenuItem.Text = "Check All";
            this.quarantineCheckAllMenuItem.Click += new System.EventHandler(this.quarantineCheckAllMenuItem_Click);
            // 
            // quarantineUncheckAllMenuItem
            // 
            this.quarantineUncheckAllMenuItem.Name = "quarantineUncheckAllMenuItem";
            this.quarantineUncheckAllMenuItem.Text = "Uncheck All";
            this.quarantineUncheckAllMenuItem.Click += new System.EventHandler(this.quarantineUncheckAllMenuItem_Click);
            // 
            // quarantineContextMenuStrip
            // 
            this.quarantineContextMenuStrip.Name = "quarantineContextMenuStrip";
            this.quarantineContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.quarantineAboutMenuItem, this.toolStripSeparator4, this.quarantineCheckAllMenuItem, this.quarantineUncheckAllMenuItem });
            this.quarantineContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.quarantineContextMenuStrip_Opening);
            // 
            // searchQuarantineTextBox
            // 
            this.searchQuarantineTextBox.Name = "searchQuarantineTextBox";
            this.searchQuarantineTextBox.Location = new System.Drawing.Point(12, 12);
            this.searchQuarantineTextBox.Size = new System.Drawing.Size(200, 20);
            this.searchQuarantineTextBox.TextChanged += new System.EventHandler(this.searchQuarantineTextBox_TextChanged);
            this.quarantineTab.Controls.Add(this.searchQuarantineTextBox);
            // 
            // quarantineInfoColumn
            // 
            this.quarantineInfoColumn.Name = "quarantineInfoColumn";
            this.quarantineInfoColumn.HeaderText = "";
            this.quarantineInfoColumn.Image = global::FontDoctor.Properties.Resources.info_blue_small;
            this.quarantineInfoColumn.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.quarantineInfoColumn.Width = 26;
            // 
            // actionCheckboxColumn
            // 
            this.actionCheckboxColumn.Name = "actionCheckboxColumn";
            this.actionCheckboxColumn.HeaderText = "";
            this.actionCheckboxColumn.ReadOnly = true;
            this.actionCheckboxColumn.Width = 26;
            // 
            // quarantineFontColumn
            // 
            this.quarantineFontColumn.Name = "quarantineFontColumn";
            this.quarantineFontColumn.HeaderText = "Font";
            this.quarantineFontColumn.ReadOnly = true;
            this.quarantineFontColumn.Width = 200;
            // 
            // quarantineTypeColumn
            // 
            this.quarantineTypeColumn.Name = "quarantineTypeColumn";
            this.quarantineTypeColumn.HeaderText = "Type";
            this.quarantineTypeColumn.ReadOnly = true;
            this.quarantineTypeColumn.Width = 130;
            // 
            // quarantineReasonColumn
            // 
            this.quarantineReasonColumn.Name = "quarantineReasonColumn";
            this.quarantineReasonColumn.HeaderText = "Reason";
            this.quarantineReasonColumn.ReadOnly = true;
            this.quarantineReasonColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            // 
            // quarantineDataGridView
            // 
            this.quarantineDataGridView.Name = "quarantineDataGridView";
            this.quarantineDataGridView.Location = new System.Drawing.Point(12, 40);
            this.quarantineDataGridView.Size = new System.Drawing.Size(603, 325);
            this.quarantineDataGridView.AllowUserToAddRows = false;
            this.quarantineDataGridView.AllowUserToDeleteRows = false;
            this.quarantineDataGridView.ReadOnly = true;
            this.quarantineDataGridView.RowHeadersVisible = false;
            this.quarantineDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.quarantineDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.quarantineInfoColumn, this.actionCheckboxColumn, this.quarantineFontColumn, this.quarantineTypeColumn, this.quarantineReasonColumn });
            this.quarantineDataGridView.ContextMenuStrip = this.quarantineContextMenuStrip;
            this.quarantineDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.quarantineDataGridView_CellContentClick);
            this.quarantineTab.Controls.Add(this.quarantineDataGridView);
            // 
            // restoreButton
            // 
            this.restoreButton.Name = "restoreButton";
            this.restoreButton.Location = new System.Drawing.Point(446, 376);
            this.restoreButton.Size = new System.Drawing.Size(80, 25);
            this.restoreButton.Text = "Restore";
            this.restoreButton.Enabled = false;
            this.restoreButton.UseVisualStyleBackColor = true;
            this.restoreButton.Click += new System.EventHandler(this.restoreButton_Click);
            this.quarantineTab.Controls.Add(this.restoreButton);
            // 
            // removeButton
            // 
            this.removeButton.Name = "removeButton";
            this.removeButton.Location = new System.Drawing.Point(535, 376);
            this.removeButton.Size = new System.Drawing.Size(80, 25);
            this.removeButton.Text = "Remove";
            this.removeButton.Enabled = false;
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            this.quarantineTab.Controls.Add(this.removeButton);
            // 
            // reportsAboutFontDoctorMenuItem
            // 
            this.reportsAboutFontDoctorMenuItem.Name = "reportsAboutFontDoctorMenuItem";
            this.reportsAboutFontDoctorMenuItem.Text = "About FontDoctor...";
            this.reportsAboutFontDoctorMenuItem.Click += new System.EventHandler(this.reportsAboutFontDoctorMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // reportsSelectAllMenuItem
            // 
            this.reportsSelectAllMenuItem.Name = "reportsSelectAllMenuItem";
            this.reportsSelectAllMenuItem.Text = "Select All";
            this.reportsSelectAllMenuItem.Click += new System.EventHandler(this.reportsSelectAllMenuItem_Click);
            // 
            // reportsCheckAllMenuItem
            // 
            this.reportsCheckAllMenuItem.Name = "reportsCheckAllMenuItem";
            this.reportsCheckAllMenuItem.Text = "Check All";
            this.reportsCheckAllMenuItem.Click += new System.EventHandler(this.reportsCheckAllMenuItem_Click);
            // 
            // reportsUnceckAllMenuItem
            // 
            this.reportsUnceckAllMenuItem.Name = "reportsUnceckAllMenuItem";
            this.reportsUnceckAllMenuItem.Text = "Uncheck All";
            this.reportsUnceckAllMenuItem.Click += new System.EventHandler(this.reportsUnceckAllMenuItem_Click);
            // 
            // reportsContextMenu
            // 
            this.reportsContextMenu.Name = "reportsContextMenu";
            this.reportsContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.reportsAboutFontDoctorMenuItem, this.toolStripSeparator5, this.reportsSelectAllMenuItem, this.reportsCheckAllMenuItem, this.reportsUnceckAllMenuItem });
            this.reportsContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.reportsContextMenu_Opening);
            // 
            // searchReportField
            // 
            this.searchReportField.Name = "searchReportField";
            this.searchReportField.Location = new System.Drawing.Point(12, 12);
            this.searchReportField.Size = new System.Drawing.Size(200, 20);
            this.searchReportField.TextChanged += new System.EventHandler(this.searchReportField_TextChanged);
            this.reportsTab.Controls.Add(this.searchReportField);
            // 
            // reportsCheckboxColumn
            // 
            this.reportsCheckboxColumn.Name = "reportsCheckboxColumn";
            this.reportsCheckboxColumn.HeaderText = "";
            this.reportsCheckboxColumn.ReadOnly = true;
            this.reportsCheckboxColumn.Width = 26;
            // 
            // reportsDateColumn
            // 
            this.reportsDateColumn.Name = "reportsDateColumn";
            this.reportsDateColumn.HeaderText = "Date";
            this.reportsDateColumn.ReadOnly = true;
            this.reportsDateColumn.Width = 140;
            // 
            // reportsNameColumn
            // 
            this.reportsNameColumn.Name = "reportsNameColumn";
            this.reportsNameColumn.HeaderText = "Report Name";
            this.reportsNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            // 
            // reportsExaminedColumn
            // 
            this.reportsExaminedColumn.Name = "reportsExaminedColumn";
            this.reportsExaminedColumn.HeaderText = "Examined";
            this.reportsExaminedColumn.ReadOnly = true;
            this.reportsExaminedColumn.Width = 80;
            // 
            // reportsProblemsColumn
            // 
            this.reportsProblemsColumn.Name = "reportsProblemsColumn";
            this.reportsProblemsColumn.HeaderText = "Problems";
            this.reportsProblemsColumn.ReadOnly = true;
            this.reportsProblemsColumn.Width = 80;
            // 
            // reportsDataGridView
            // 
            this.reportsDataGridView.Name = "reportsDataGridView";
            this.reportsDataGridView.Location = new System.Drawing.Point(12, 40);
            this.reportsDataGridView.Size = new System.Drawing.Size(603, 325);
            this.reportsDataGridView.AllowUserToAddRows = false;
            this.reportsDataGridView.AllowUserToDeleteRows = false;
            this.reportsDataGridView.RowHeadersVisible = false;
            this.reportsDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.reportsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.reportsCheckboxColumn, this.reportsDateColumn, this.reportsNameColumn, this.reportsExaminedColumn, this.reportsProblemsColumn });
            this.reportsDataGridView.ContextMenuStrip = this.reportsContextMenu;
            this.reportsDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.reportsDataGridView_CellContentClick);
            this.reportsDataGridView.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.reportsDataGridView_CellContentDoubleClick);
            this.reportsDataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.reportsDataGridView_CellEndEdit);
            this.reportsTab.Controls.Add(this.reportsDataGridView);
            // 
            // reportShowButton
            // 
            this.reportShowButton.Name = "reportShowButton";
            this.reportShowButton.Location = new System.Drawing.Point(446, 376);
            this.reportShowButton.Size = new System.Drawing.Size(80, 25);
            this.reportShowButton.Text = "Show";
            this.reportShowButton.Enabled = false;
            this.reportShowButton.UseVisualStyleBackColor = true;
            this.reportShowButton.Click += new System.EventHandler(this.reportShowButton_Click);
            this.reportsTab.Controls.Add(this.reportShowButton);
            // 
            // reportremoveButton
            // 
            this.reportremoveButton.Name = "reportremoveButton";
            this.reportremoveButton.Location = new System.Drawing.Point(535, 376);
            this.reportremoveButton.Size = new System.Drawing.Size(80, 25);
            this.reportremoveButton.Text = "Remove";
            this.reportremoveButton.Enabled = false;
            this.reportremoveButton.UseVisualStyleBackColor = true;
            this.reportremoveButton.Click += new System.EventHandler(this.reportremoveButton_Click);
            this.reportsTab.Controls.Add(this.reportremoveButton);
            // 
            // label17
            // 
            this.label17.Name = "label17";
            this.label17.Location = new System.Drawing.Point(12, 12);
            this.label17.Size = new System.Drawing.Size(300, 18);
            this.label17.Text = "Diagnosis Settings";
            this.label17.Click += new System.EventHandler(this.label17_Click);
            this.settingsTab.Controls.Add(this.label17);
            // 
            // corruptFontsStatusIcon
            // 
            this.corruptFontsStatusIcon.Name = "corruptFontsStatusIcon";
            this.corruptFontsStatusIcon.Location = new System.Drawing.Point(12, 36);
            this.corruptFontsStatusIcon.Size = new System.Drawing.Size(16, 16);
            this.corruptFontsStatusIcon.Image = global::FontDoctor.Properties.Resources.on;
            this.corruptFontsStatusIcon.TabStop = false;
            this.settingsTab.Controls.Add(this.corruptFontsStatusIcon);
            // 
            // corruptOptionLabel
            // 
            this.corruptOptionLabel.Name = "corruptOptionLabel";
            this.corruptOptionLabel.Location = new System.Drawing.Point(34, 36);
            this.corruptOptionLabel.Size = new System.Drawing.Size(400, 18);
            this.corruptOptionLabel.Text = "Find Corrupted Fonts";
            this.settingsTab.Controls.Add(this.corruptOptionLabel);
            // 
            // corruptSwitchPanel
            // 
            this.corruptSwitchPanel.Name = "corruptSwitchPanel";
            this.corruptSwitchPanel.Location = new System.Drawing.Point(34, 54);
            this.corruptSwitchPanel.Size = new System.Drawing.Size(110, 24);
            this.settingsTab.Controls.Add(this.corruptSwitchPanel);
            // 
            // diagnoseCorruptedFontsSwitch_YES
            // 
            this.diagnoseCorruptedFontsSwitch_YES.Name = "diagnoseCorruptedFontsSwitch_YES";
            this.diagnoseCorruptedFontsSwitch_YES.Location = new System.Drawing.Point(0, 2);
            this.diagnoseCorruptedFontsSwitch_YES.Size = new System.Drawing.Size(50, 20);
            this.diagnoseCorruptedFontsSwitch_YES.Text = "On";
            this.diagnoseCorruptedFontsSwitch_YES.Click += new System.EventHandler(this.diagnoseCorruptedFontsSwitch_YES_Click);
            this.corruptSwitchPanel.Controls.Add(this.diagnoseCorruptedFontsSwitch_YES);
            // 
            // diagnoseCorruptedFontsSwitch_NO
            // 
            this.diagnoseCorruptedFontsSwitch_NO.Name = "diagnoseCorruptedFontsSwitch_NO";
            this.diagnoseCorruptedFontsSwitch_NO.Location = new System.Drawing.Point(54, 2);
            this.diagnoseCorruptedFontsSwitch_NO.Size = new System.Drawing.Size(50, 20);
            this.diagnoseCorruptedFontsSwitch_NO.Text = "Off";
            this.diagnoseCorruptedFontsSwitch_NO.Click += new System.EventHandler(this.diagnoseCorruptedFontsSwitch_NO_Click);
            this.corruptSwitchPanel.Controls.Add(this.diagnoseCorruptedFontsSwitch_NO);
            // 
            // checkFontActivationMenuItem
            // 
            this.checkFontActivationMenuItem.Name = "checkFontActivationMenuItem";
            this.checkFontActivationMenuItem.Text = "Check Font Activation";
            this.checkFontActivationMenuItem.CheckOnClick = true;
            this.checkFontActivationMenuItem.Click += new System.EventHandler(this.checkFontActivationMenuItem_Click);
            // 
            // corruptFontHelpMenuItem
            // 
            this.corruptFontHelpMenuItem.Name = "corruptFontHelpMenuItem";
            this.corruptFontHelpMenuItem.Text = "Help...";
            this.corruptFontHelpMenuItem.Click += new System.EventHandler(this.corruptFontHelpMenuItem_Click);
            // 
            // advancedCorruptOptionsPopup
            // 
            this.advancedCorruptOptionsPopup.Name = "advancedCorruptOptionsPopup";
            this.advancedCorruptOptionsPopup.Text = "Options";
            this.advancedCorruptOptionsPopup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.checkFontActivationMenuItem, this.corruptFontHelpMenuItem });
            // 
            // corruptOptionsToolStrip
            // 
            this.corruptOptionsToolStrip.Name = "corruptOptionsToolStrip";
            this.corruptOptionsToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.corruptOptionsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.corruptOptionsToolStrip.Location = new System.Drawing.Point(150, 54);
            this.corruptOptionsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.advancedCorruptOptionsPopup });
            this.settingsTab.Controls.Add(this.corruptOptionsToolStrip);
            // 
            // duplicatesStatusIcon
            // 
            this.duplicatesStatusIcon.Name = "duplicatesStatusIcon";
            this.duplicatesStatusIcon.Location = new System.Drawing.Point(12, 86);
            this.duplicatesStatusIcon.Size = new System.Drawing.Size(16, 16);
            this.duplicatesStatusIcon.Image = global::FontDoctor.Properties.Resources.on;
            this.duplicatesStatusIcon.TabStop = false;
            this.settingsTab.Controls.Add(this.duplicatesStatusIcon);
            // 
            // duplicatesOptionLabel
            // 
            this.duplicatesOptionLabel.Name = "duplicatesOptionLabel";
            this.duplicatesOptionLabel.Location = new System.Drawing.Point(34, 86);
            this.duplicatesOptionLabel.Size = new System.Drawing.Size(400, 18);
            this.duplicatesOptionLabel.Text = "Find Duplicate Fonts";
            this.settingsTab.Controls.Add(this.duplicatesOptionLabel);
            // 
            // duplicatesSwitchPanel
            // 
            this.duplicatesSwitchPanel.Name = "duplicatesSwitchPanel";
            this.duplicatesSwitchPanel.Location = new System.Drawing.Point(34, 104);
            this.duplicatesSwitchPanel.Size = new System.Drawing.Size(110, 24);
            this.settingsTab.Controls.Add(this.duplicatesSwitchPanel);
            // 
            // findDuplicateFonts_YES
            // 
            this.findDuplicateFonts_YES.Name = "findDuplicateFonts_YES";
            this.findDuplicateFonts_YES.Location = new System.Drawing.Point(0, 2);
            this.findDuplicateFonts_YES.Size = new System.Drawing.Size(50, 20);
            this.findDuplicateFonts_YES.Text = "On";
            this.findDuplicateFonts_YES.Click += new System.EventHandler(this.findDuplicateFonts_YES_Click);
            this.duplicatesSwitchPanel.Controls.Add(this.findDuplicateFonts_YES);
            // 
            // findDuplicateFonts_NO
            // 
            this.findDuplicateFonts_NO.Name = "findDuplicateFonts_NO";
            this.findDuplicateFonts_NO.Location = new System.Drawing.Point(54, 2);
            this.findDuplicateFonts_NO.Size = new System.Drawing.Size(50, 20);
            this.findDuplicateFonts_NO.Text = "Off";
            this.findDuplicateFonts_NO.Click += new System.EventHandler(this.findDuplicateFonts_NO_Click);
            this.duplicatesSwitchPanel.Controls.Add(this.findDuplicateFonts_NO);
            // 
            // matchVersionNumbersMenuItem
            // 
            this.matchVersionNumbersMenuItem.Name = "matchVersionNumbersMenuItem";
            this.matchVersionNumbersMenuItem.Text = "Match Version Numbers";
            this.matchVersionNumbersMenuItem.CheckOnClick = true;
            this.matchVersionNumbersMenuItem.Click += new System.EventHandler(this.matchVersionNumbersMenuItem_Click);
            // 
            // duplicatesHelpMenuItem
            // 
            this.duplicatesHelpMenuItem.Name = "duplicatesHelpMenuItem";
            this.duplicatesHelpMenuItem.Text = "Help...";
            this.duplicatesHelpMenuItem.Click += new System.EventHandler(this.duplicatesHelpMenuItem_Click);
            // 
            // advancedDuplicateOptionsPopup
            // 
            this.advancedDuplicateOptionsPopup.Name = "advancedDuplicateOptionsPopup";
            this.advancedDuplicateOptionsPopup.Text = "Options";
            this.advancedDuplicateOptionsPopup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.matchVersionNumbersMenuItem, this.duplicatesHelpMenuItem });
            // 
            // duplicatesOptionsToolStrip
            // 
            this.duplicatesOptionsToolStrip.Name = "duplicatesOptionsToolStrip";
            this.duplicatesOptionsToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.duplicatesOptionsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.duplicatesOptionsToolStrip.Location = new System.Drawing.Point(150, 104);
            this.duplicatesOptionsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.advancedDuplicateOptionsPopup });
            this.settingsTab.Controls.Add(this.duplicatesOptionsToolStrip);
            // 
            // orphansStatusIcon
            // 
            this.orphansStatusIcon.Name = "orphansStatusIcon";
            this.orphansStatusIcon.Location = new System.Drawing.Point(12, 136);
            this.orphansStatusIcon.Size = new System.Drawing.Size(16, 16);
            this.orphansStatusIcon.Image = global::FontDoctor.Properties.Resources.on;
            this.orphansStatusIcon.TabStop = false;
            this.settingsTab.Controls.Add(this.orphansStatusIcon);
            // 
            // orphansOptionLabel
            // 
            this.orphansOptionLabel.Name = "orphansOptionLabel";
            this.orphansOptionLabel.Location = new System.Drawing.Point(34, 136);
            this.orphansOptionLabel.Size = new System.Drawing.Size(400, 18);
            this.orphansOptionLabel.Text = "Find PostScript Fonts Without Their Bitmap Fonts (and the Reverse)";
            this.settingsTab.Controls.Add(this.orphansOptionLabel);
            // 
            // orphansSwitchPanel
            // 
            this.orphansSwitchPanel.Name = "orphansSwitchPanel";
            this.orphansSwitchPanel.Location = new System.Drawing.Point(34, 154);
            this.orphansSwitchPanel.Size = new System.Drawing.Size(110, 24);
            this.settingsTab.Controls.Add(this.orphansSwitchPanel);
            // 
            // findOrpanedFonts_YES
            // 
            this.findOrpanedFonts_YES.Name = "findOrpanedFonts_YES";
            this.findOrpanedFonts_YES.Location = new System.Drawing.Point(0, 2);
            this.findOrpanedFonts_YES.Size = new System.Drawing.Size(50, 20);
            this.findOrpanedFonts_YES.Text = "On";
            this.findOrpanedFonts_YES.Click += new System.EventHandler(this.findOrpanedFonts_YES_Click);
            this.orphansSwitchPanel.Controls.Add(this.findOrpanedFonts_YES);
            // 
            // findOrpanedFonts_NO
            // 
            this.findOrpanedFonts_NO.Name = "findOrpanedFonts_NO";
            this.findOrpanedFonts_NO.Location = new System.Drawing.Point(54, 2);
            this.findOrpanedFonts_NO.Size = new System.Drawing.Size(50, 20);
            this.findOrpanedFonts_NO.Text = "Off";
            this.findOrpanedFonts_NO.Click += new System.EventHandler(this.findOrpanedFonts_NO_Click);
            this.orphansSwitchPanel.Controls.Add(this.findOrpanedFonts_NO);
            // 
            // postscriptsRequireStylesMenuItem
            // 
            this.postscriptsRequireStylesMenuItem.Name = "postscriptsRequireStylesMenuItem";
            this.postscriptsRequireStylesMenuItem.Text = "All Styles Require PostScript Fonts";
            this.postscriptsRequireStylesMenuItem.CheckOnClick = true;
            this.postscriptsRequireStylesMenuItem.Click += new System.EventHandler(this.postscriptsRequireStylesMenuItem_Click);
            // 
            // postscriptsHelpMenuItem
            // 
            this.postscriptsHelpMenuItem.Name = "postscriptsHelpMenuItem";
            this.postscriptsHelpMenuItem.Text = "Help...";
            this.postscriptsHelpMenuItem.Click += new System.EventHandler(this.postscriptsHelpMenuItem_Click);
            // 
            // advancedOrphanedOptionsPopup
            // 
            this.advancedOrphanedOptionsPopup.Name = "advancedOrphanedOptionsPopup";
            this.advancedOrphanedOptionsPopup.Text = "Options";
            this.advancedOrphanedOptionsPopup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.postscriptsRequireStylesMenuItem, this.postscriptsHelpMenuItem });
            // 
            // orphansOptionsToolStrip
            // 
            this.orphansOptionsToolStrip.Name = "orphansOptionsToolStrip";
            this.orphansOptionsToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.orphansOptionsToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.orphansOptionsToolStrip.Location = new System.Drawing.Point(150, 154);
            this.orphansOptionsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.advancedOrphanedOptionsPopup });
            this.settingsTab.Controls.Add(this.orphansOptionsToolStrip);
            // 
            // label18
            // 
            this.label18.Name = "label18";
            this.label18.Location = new System.Drawing.Point(12, 192);
            this.label18.Size = new System.Drawing.Size(300, 18);
            this.label18.Text = "Other Settings";
            this.settingsTab.Controls.Add(this.label18);
            // 
            // automaticallySaveReportsCheckbox
            // 
            this.automaticallySaveReportsCheckbox.Name = "automaticallySaveReportsCheckbox";
            this.automaticallySaveReportsCheckbox.Location = new System.Drawing.Point(34, 214);
            this.automaticallySaveReportsCheckbox.Size = new System.Drawing.Size(300, 20);
            this.automaticallySaveReportsCheckbox.Text = "Automatically save reports";
            this.automaticallySaveReportsCheckbox.CheckedChanged += new System.EventHandler(this.automaticallySaveReportsCheckbox_CheckedChanged);
            this.settingsTab.Controls.Add(this.automaticallySaveReportsCheckbox);
            // 
            // showReportCheckbox
            // 
            this.showReportCheckbox.Name = "showReportCheckbox";
            this.showReportCheckbox.Location = new System.Drawing.Point(34, 236);
            this.showReportCheckbox.Size = new System.Drawing.Size(300, 20);
            this.showReportCheckbox.Text = "Show reports when saved";
            this.showReportCheckbox.CheckedChanged += new System.EventHandler(this.showReportCheckbox_CheckedChanged);
            this.settingsTab.Controls.Add(this.showReportCheckbox);
            // 
            // checkForUpdatesButton
            // 
            this.checkForUpdatesButton.Name = "checkForUpdatesButton";
            this.checkForUpdatesButton.Location = new System.Drawing.Point(34, 258);
            this.checkForUpdatesButton.Size = new System.Drawing.Size(300, 20);
            this.checkForUpdatesButton.Text = "Check for updates at startup";
            this.checkForUpdatesButton.CheckedChanged += new System.EventHandler(this.checkForUpdatesButton_CheckedChanged);
            this.settingsTab.Controls.Add(this.checkForUpdatesButton);
            // 
            // showHelperAppCheckbox
            // 
            this.showHelperAppCheckbox.Name = "showHelperAppCheckbox";
            this.showHelperAppCheckbox.Location = new System.Drawing.Point(34, 280);
            this.showHelperAppCheckbox.Size = new System.Drawing.Size(300, 20);
            this.showHelperAppCheckbox.Text = "Show the helper menu";
            this.showHelperAppCheckbox.Checked = true;
            this.showHelperAppCheckbox.CheckedChanged += new System.EventHandler(this.showHelperAppCheckbox_CheckedChanged);
            this.settingsTab.Controls.Add(this.showHelperAppCheckbox);
            // 
            // resetDialogsButton
            // 
            this.resetDialogsButton.Name = "resetDialogsButton";
            this.resetDialogsButton.Location = new System.Drawing.Point(34, 308);
            this.resetDialogsButton.Size = new System.Drawing.Size(120, 25);
            this.resetDialogsButton.Text = "Reset Dialogs";
            this.resetDialogsButton.UseVisualStyleBackColor = true;
            this.resetDialogsButton.Click += new System.EventHandler(this.resetDialogsButton_Click);
            this.settingsTab.Controls.Add(this.resetDialogsButton);
            // 
            // restoreDefaultsButton
            // 
            this.restoreDefaultsButton.Name = "restoreDefaultsButton";
            this.restoreDefaultsButton.Location = new System.Drawing.Point(164, 308);
            this.restoreDefaultsButton.Size = new System.Drawing.Size(120, 25);
            this.restoreDefaultsButton.Text = "Restore Defaults";
            this.restoreDefaultsButton.UseVisualStyleBackColor = true;
            this.restoreDefaultsButton.Click += new System.EventHandler(this.restoreDefaultsButton_Click);
            this.settingsTab.Controls.Add(this.restoreDefaultsButton);
            // 
            // settingsRichTextBox
            // 
            this.settingsRichTextBox.Name = "settingsRichTextBox";
            this.settingsRichTextBox.Location = new System.Drawing.Point(400, 250);
            this.settingsRichTextBox.Size = new System.Drawing.Size(215, 150);
            this.settingsRichTextBox.ReadOnly = true;
            this.settingsRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.settingsRichTextBox.Text = "Choose which problems a scan diagnoses. At least one diagnosis must stay on.";
            this.settingsRichTextBox.TextChanged += new System.EventHandler(this.settingsRichTextBox_TextChanged);
            this.settingsTab.Controls.Add(this.settingsRichTextBox);
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 460);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(656, 498);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FontDoctor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Move += new System.EventHandler(this.MainForm_Move);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.Click += new System.EventHandler(this.MainForm_Click);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStripMenuItem customScanMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scanFontsNowMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scanRecentMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exportFontDataMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem pageSetupMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem serialMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uninstallmenu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem autoscanMenu;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesMenu;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem indexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage scanActivityTab;
        private System.Windows.Forms.TabPage quarantineTab;
        private System.Windows.Forms.TabPage reportsTab;
        private System.Windows.Forms.TabPage settingsTab;
        private System.Windows.Forms.PictureBox iconImageView;
        private System.Windows.Forms.TextBox statisticsTextView;
        private System.Windows.Forms.LinkLabel autoScanLinkButton;
        private System.Windows.Forms.Button customScanButton;
        private System.Windows.Forms.Button scanAndOrganizeButton;
        private System.Windows.Forms.Label progressLabel;
        private System.Windows.Forms.ProgressBar overallProgressBar;
        private System.Windows.Forms.Panel scanActivityPanel;
        private System.Windows.Forms.Label fileStructureProgressLabel;
        private System.Windows.Forms.ProgressBar fileStructureProgressBar;
        private System.Windows.Forms.Label missingBitmapsProgressLabel;
        private System.Windows.Forms.ProgressBar missingBitmapsProgressBar;
        private System.Windows.Forms.Label missingPostscriptsProgressLabel;
        private System.Windows.Forms.ProgressBar missingPostscriptsProgressBar;
        private System.Windows.Forms.Label duplicatesProgressLabel;
        private System.Windows.Forms.ProgressBar duplicatesProgressBar;
        private System.Windows.Forms.Button reportButton;
        private System.Windows.Forms.Button scanCancelButton;
        private System.Windows.Forms.ToolStripMenuItem quarantineAboutMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem quarantineCheckAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem quarantineUncheckAllMenuItem;
        private System.Windows.Forms.ContextMenuStrip quarantineContextMenuStrip;
        private System.Windows.Forms.TextBox searchQuarantineTextBox;
        private System.Windows.Forms.DataGridViewImageColumn quarantineInfoColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn actionCheckboxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn quarantineFontColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn quarantineTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn quarantineReasonColumn;
        private System.Windows.Forms.DataGridView quarantineDataGridView;
        private System.Windows.Forms.Button restoreButton;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.ToolStripMenuItem reportsAboutFontDoctorMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem reportsSelectAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportsCheckAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportsUnceckAllMenuItem;
        private System.Windows.Forms.ContextMenuStrip reportsContextMenu;
        private System.Windows.Forms.TextBox searchReportField;
        private System.Windows.Forms.DataGridViewCheckBoxColumn reportsCheckboxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn reportsDateColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn reportsNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn reportsExaminedColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn reportsProblemsColumn;
        private System.Windows.Forms.DataGridView reportsDataGridView;
        private System.Windows.Forms.Button reportShowButton;
        private System.Windows.Forms.Button reportremoveButton;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.PictureBox corruptFontsStatusIcon;
        private System.Windows.Forms.Label corruptOptionLabel;
        private System.Windows.Forms.Panel corruptSwitchPanel;
        private System.Windows.Forms.RadioButton diagnoseCorruptedFontsSwitch_YES;
        private System.Windows.Forms.RadioButton diagnoseCorruptedFontsSwitch_NO;
        private System.Windows.Forms.ToolStripMenuItem checkFontActivationMenuItem;
        private System.Windows.Forms.ToolStripMenuItem corruptFontHelpMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton advancedCorruptOptionsPopup;
        private System.Windows.Forms.ToolStrip corruptOptionsToolStrip;
        private System.Windows.Forms.PictureBox duplicatesStatusIcon;
        private System.Windows.Forms.Label duplicatesOptionLabel;
        private System.Windows.Forms.Panel duplicatesSwitchPanel;
        private System.Windows.Forms.RadioButton findDuplicateFonts_YES;
        private System.Windows.Forms.RadioButton findDuplicateFonts_NO;
        private System.Windows.Forms.ToolStripMenuItem matchVersionNumbersMenuItem;
        private System.Windows.Forms.ToolStripMenuItem duplicatesHelpMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton advancedDuplicateOptionsPopup;
        private System.Windows.Forms.ToolStrip duplicatesOptionsToolStrip;
        private System.Windows.Forms.PictureBox orphansStatusIcon;
        private System.Windows.Forms.Label orphansOptionLabel;
        private System.Windows.Forms.Panel orphansSwitchPanel;
        private System.Windows.Forms.RadioButton findOrpanedFonts_YES;
        private System.Windows.Forms.RadioButton findOrpanedFonts_NO;
        private System.Windows.Forms.ToolStripMenuItem postscriptsRequireStylesMenuItem;
        private System.Windows.Forms.ToolStripMenuItem postscriptsHelpMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton advancedOrphanedOptionsPopup;
        private System.Windows.Forms.ToolStrip orphansOptionsToolStrip;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.CheckBox automaticallySaveReportsCheckbox;
        private System.Windows.Forms.CheckBox showReportCheckbox;
        private System.Windows.Forms.CheckBox checkForUpdatesButton;
        private System.Windows.Forms.CheckBox showHelperAppCheckbox;
        private System.Windows.Forms.Button resetDialogsButton;
        private System.Windows.Forms.Button restoreDefaultsButton;
        private System.Windows.Forms.RichTextBox settingsRichTextBox;
        private System.Drawing.Printing.PrintDocument printDocument1;
    }
}
