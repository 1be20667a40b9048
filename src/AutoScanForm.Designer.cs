namespace FontDoctor
{
    partial class AutoScanForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.doneButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.autoScanFreqMonthlyButton = new System.Windows.Forms.RadioButton();
            this.autoScanFreqDailyButton = new System.Windows.Forms.RadioButton();
            this.autoScanFreqWeeklyButton = new System.Windows.Forms.RadioButton();
            this.autoScanFreqNeverButton = new System.Windows.Forms.RadioButton();
            this.autoScanWhenModifiedCheckbox = new System.Windows.Forms.CheckBox();
            this.autoScanQuitCheckbox = new System.Windows.Forms.CheckBox();
            this.actionButton = new System.Windows.Forms.Button();
            this.removeFolderButton = new System.Windows.Forms.Button();
            this.addFolderButton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.autoScanSwitchOn = new System.Windows.Forms.RadioButton();
            this.autoScanSwitchOff = new System.Windows.Forms.RadioButton();
            this.autoScanOptionsGroup = new System.Windows.Forms.Panel();
            this.autoScanListBox = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addSystemFontsFolderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.advancedSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.advancedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.autoScanOptionsGroup.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // doneButton
            // 
            this.doneButton.Location = new System.Drawing.Point(336, 244);
            this.doneButton.Name = "doneButton";
            this.doneButton.Size = new System.Drawing.Size(79, 23);
            this.doneButton.TabIndex = 0;
            this.doneButton.Text = "Done";
            this.doneButton.UseVisualStyleBackColor = true;
            this.doneButton.Click += new System.EventHandler(this.doneButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(36, 89);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "AutoScan";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(141, 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(158, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "Scan Fonts Automatically";
            // 
            // autoScanFreqMonthlyButton
            // 
            this.autoScanFreqMonthlyButton.AutoSize = true;
            this.autoScanFreqMonthlyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.autoScanFreqMonthlyButton.Location = new System.Drawing.Point(137, 11);
            this.autoScanFreqMonthlyButton.Name = "autoScanFreqMonthlyButton";
            this.autoScanFreqMonthlyButton.Size = new System.Drawing.Size(68, 19);
            this.autoScanFreqMonthlyButton.TabIndex = 4;
            this.autoScanFreqMonthlyButton.Text = "Monthly";
            this.autoScanFreqMonthlyButton.UseVisualStyleBackColor = true;
            this.autoScanFreqMonthlyButton.CheckedChanged += new System.EventHandler(this.autoScanFreqMonthlyButton_CheckedChanged);
            // 
            // autoScanFreqDailyButton
            // 
            this.autoScanFreqDailyButton.AutoSize = true;
            this.autoScanFreqDailyButton.Checked = true;
            this.autoScanFreqDailyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.autoScanFreqDailyButton.Location = new System.Drawing.Point(5, 11);
            this.autoScanFreqDailyButton.Name = "autoScanFreqDailyButton";
            this.autoScanFreqDailyButton.Size = new System.Drawing.Size(52, 19);
            this.autoScanFreqDailyButton.TabIndex = 4;
            this.autoScanFreqDailyButton.TabStop = true;
            this.autoScanFreqDailyButton.Text = "Daily";
            this.autoScanFreqDailyButton.UseVisualStyleBackColor = true;
            this.autoScanFreqDailyButton.CheckedChanged += new System.EventHandler(this.autoScanFreqDailyButton_CheckedChanged);
            // 
            // autoScanFreqWeeklyButton
            // 
            this.autoScanFreqWeeklyButton.AutoSize = true;
            this.autoScanFreqWeeklyButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.autoScanFreqWeeklyButton.Location = new System.Drawing.Point(63, 11);
            this.autoScanFreqWeeklyButton.Name = "autoScanFreqWeeklyButton";
            this.autoScanFreqWeeklyButton.Size = new System.Drawing.Size(64, 19);
            this.autoScanFreqWeeklyButton.TabIndex = 4;
            this.autoScanFreqWeeklyButton.Text = "Weekly";
            this.autoScanFreqWeeklyButton.UseVisualStyleBackColor = true;
            this.autoScanFreqWeeklyButton.CheckedChanged += new System.EventHandler(this.autoScanFreqWeeklyButton_CheckedChanged);
            // 
            // autoScanFreqNeverButton
            // 
            this.autoScanFreqNeverButton.AutoSize = true;
            this.autoScanFreqNeverButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.autoScanFreqNeverButton.Location = new System.Drawing.Point(212, 11);
            this.autoScanFreqNeverButton.Name = "autoScanFreqNeverButton";
            this.autoScanFreqNeverButton.Size = new System.Drawing.Size(57, 19);
            this.autoScanFreqNeverButton.TabIndex = 4;
            this.autoScanFreqNeverButton.Text = "Never";
            this.autoScanFreqNeverButton.UseVisualStyleBackColor = true;
            this.autoScanFreqNeverButton.CheckedChanged += new System.EventHandler(this.autoScanFreqNeverButton_CheckedChanged);
            // 
            // autoScanWhenModifiedCheckbox
            // 
            this.autoScanWhenModifiedCheckbox.AutoSize = true;
            this.autoScanWhenModifiedCheckbox.Checked = true;
            this.autoScanWhenModifiedCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoScanWhenModifiedCheckbox.Location = new System.Drawing.Point(144, 76);
            this.autoScanWhenModifiedCheckbox.Name = "autoScanWhenModifiedCheckbox";
            this.autoScanWhenModifiedCheckbox.Size = new System.Drawing.Size(205, 17);
            this.autoScanWhenModifiedCheckbox.TabIndex = 5;
            this.autoScanWhenModifiedCheckbox.Text = "Scan anytime font folders are modified";
            this.autoScanWhenModifiedCheckbox.UseVisualStyleBackColor = true;
            this.autoScanWhenModifiedCheckbox.CheckedChanged += new System.EventHandler(this.autoScanWhenModifiedCheckbox_CheckedChanged);
            // 
            // autoScanQuitCheckbox
            // 
            this.autoScanQuitCheckbox.AutoSize = true;
            this.autoScanQuitCheckbox.Checked = true;
            this.autoScanQuitCheckbox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoScanQuitCheckbox.Location = new System.Drawing.Point(144, 99);
            this.autoScanQuitCheckbox.Name = "autoScanQuitCheckbox";
            this.autoScanQuitCheckbox.Size = new System.Drawing.Size(244, 17);
            this.autoScanQuitCheckbox.TabIndex = 5;
            this.autoScanQuitCheckbox.Text = "Close FontDoctor after a successful AutoScan";
            this.autoScanQuitCheckbox.UseVisualStyleBackColor = true;
            this.autoScanQuitCheckbox.CheckedChanged += new System.EventHandler(this.autoScanQuitCheckbox_CheckedChanged);
            // 
            // actionButton
            // 
            this.actionButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.actionButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.actionButton.Image = global::FontDoctor.Properties.Resources.little_gear;
            this.actionButton.Location = new System.Drawing.Point(87, 230);
            this.actionButton.Name = "actionButton";
            this.actionButton.Size = new System.Drawing.Size(33, 25);
            this.actionButton.TabIndex = 7;
            this.actionButton.TabStop = false;
            this.actionButton.UseVisualStyleBackColor = true;
            this.actionButton.Click += new System.EventHandler(this.actionButton_Click);
            this.actionButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.actionButton_MouseDown);
            // 
            // removeFolderButton
            // 
            this.removeFolderButton.BackgroundImage = global::FontDoctor.Properties.Resources.minus_icon;
            this.removeFolderButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.removeFolderButton.Enabled = false;
            this.removeFolderButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.removeFolderButton.Location = new System.Drawing.Point(56, 230);
            this.removeFolderButton.Name = "removeFolderButton";
            this.removeFolderButton.Size = new System.Drawing.Size(31, 25);
            this.removeFolderButton.TabIndex = 7;
            this.removeFolderButton.UseVisualStyleBackColor = true;
            this.removeFolderButton.Click += new System.EventHandler(this.removeFolderButton_Click);
            // 
            // addFolderButton
            // 
            this.addFolderButton.BackgroundImage = global::FontDoctor.Properties.Resources.plus_icon;
            this.addFolderButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.addFolderButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addFolderButton.Location = new System.Drawing.Point(25, 230);
            this.addFolderButton.Name = "addFolderButton";
            this.addFolderButton.Size = new System.Drawing.Size(31, 25);
            this.addFolderButton.TabIndex = 7;
            this.addFolderButton.UseVisualStyleBackColor = true;
            this.addFolderButton.Click += new System.EventHandler(this.addFolderButton_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::FontDoctor.Properties.Resources.AutoScan;
            this.pictureBox1.Location = new System.Drawing.Point(33, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(74, 68);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // autoScanSwitchOn
            // 
            this.autoScanSwitchOn.Appearance = System.Windows.Forms.Appearance.Button;
            this.autoScanSwitchOn.Location = new System.Drawing.Point(24, 116);
            this.autoScanSwitchOn.Name = "autoScanSwitchOn";
            this.autoScanSwitchOn.Size = new System.Drawing.Size(48, 25);
            this.autoScanSwitchOn.TabIndex = 8;
            this.autoScanSwitchOn.Text = "ON";
            this.autoScanSwitchOn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.autoScanSwitchOn.UseVisualStyleBackColor = true;
            this.autoScanSwitchOn.CheckedChanged += new System.EventHandler(this.autoScanSwitchOn_CheckedChanged);
            // 
            // autoScanSwitchOff
            // 
            this.autoScanSwitchOff.Appearance = System.Windows.Forms.Appearance.Button;
            this.autoScanSwitchOff.Location = new System.Drawing.Point(72, 116);
            this.autoScanSwitchOff.Name = "autoScanSwitchOff";
            this.autoScanSwitchOff.Size = new System.Drawing.Size(48, 25);
            this.autoScanSwitchOff.TabIndex = 8;
            this.autoScanSwitchOff.Text = "OFF";
            this.autoScanSwitchOff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.autoScanSwitchOff.UseVisualStyleBackColor = true;
            this.autoScanSwitchOff.CheckedChanged += new System.EventHandler(this.autoScanSwitchOff_CheckedChanged);
            // 
            // autoScanOptionsGroup
            // 
            this.autoScanOptionsGroup.Controls.Add(this.autoScanFreqDailyButton);
            this.autoScanOptionsGroup.Controls.Add(this.autoScanFreqWeeklyButton);
            this.autoScanOptionsGroup.Controls.Add(this.autoScanFreqMonthlyButton);
            this.autoScanOptionsGroup.Controls.Add(this.autoScanFreqNeverButton);
            this.autoScanOptionsGroup.Location = new System.Drawing.Point(138, 35);
            this.autoScanOptionsGroup.Name = "autoScanOptionsGroup";
            this.autoScanOptionsGroup.Size = new System.Drawing.Size(277, 39);
            this.autoScanOptionsGroup.TabIndex = 9;
            // 
            // autoScanListBox
            // 
            this.autoScanListBox.FormattingEnabled = true;
            this.autoScanListBox.Location = new System.Drawing.Point(25, 172);
            this.autoScanListBox.Name = "autoScanListBox";
            this.autoScanListBox.Size = new System.Drawing.Size(390, 56);
            this.autoScanListBox.TabIndex = 10;
            this.autoScanListBox.SelectedIndexChanged += new System.EventHandler(this.autoScanListBox_SelectedIndexChanged);
            this.autoScanListBox.DoubleClick += new System.EventHandler(this.autoScanListBox_DoubleClick);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 154);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(94, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "AutoScan Folders:";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addSystemFontsFolderMenuItem,
            this.advancedSeparator,
            this.advancedMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(181, 54);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // addSystemFontsFolderMenuItem
            // 
            this.addSystemFontsFolderMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addSystemFontsFolderMenuItem.Name = "addSystemFontsFolderMenuItem";
            this.addSystemFontsFolderMenuItem.Size = new System.Drawing.Size(180, 22);
            this.addSystemFontsFolderMenuItem.Text = "Add System Fonts Folder";
            this.addSystemFontsFolderMenuItem.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // advancedSeparator
            // 
            this.advancedSeparator.Name = "advancedSeparator";
            this.advancedSeparator.Size = new System.Drawing.Size(177, 6);
            this.advancedSeparator.Visible = false;
            // 
            // advancedMenuItem
            // 
            this.advancedMenuItem.Name = "advancedMenuItem";
            this.advancedMenuItem.Size = new System.Drawing.Size(180, 22);
            this.advancedMenuItem.Text = "Advanced Settings...";
            this.advancedMenuItem.Visible = false;
            this.advancedMenuItem.Click += new System.EventHandler(this.advancedMenuItem_Click);
            // 
            // AutoScanForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(436, 280);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.autoScanListBox);
            this.Controls.Add(this.autoScanOptionsGroup);
            this.Controls.Add(this.autoScanSwitchOff);
            this.Controls.Add(this.autoScanSwitchOn);
            this.Controls.Add(this.actionButton);
            this.Controls.Add(this.removeFolderButton);
            this.Controls.Add(this.addFolderButton);
            this.Controls.Add(this.autoScanQuitCheckbox);
            this.Controls.Add(this.autoScanWhenModifiedCheckbox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.doneButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AutoScanForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "AutoScan Settings";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoScanForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.autoScanOptionsGroup.ResumeLayout(false);
            this.autoScanOptionsGroup.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button doneButton;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton autoScanFreqMonthlyButton;
        private System.Windows.Forms.RadioButton autoScanFreqDailyButton;
        private System.Windows.Forms.RadioButton autoScanFreqWeeklyButton;
        private System.Windows.Forms.RadioButton autoScanFreqNeverButton;
        private System.Windows.Forms.CheckBox autoScanWhenModifiedCheckbox;
        private System.Windows.Forms.CheckBox autoScanQuitCheckbox;
        private System.Windows.Forms.Button actionButton;
        private System.Windows.Forms.Button addFolderButton;
        private System.Windows.Forms.Button removeFolderButton;
        private System.Windows.Forms.RadioButton autoScanSwitchOn;
        private System.Windows.Forms.RadioButton autoScanSwitchOff;
        private System.Windows.Forms.Panel autoScanOptionsGroup;
        private System.Windows.Forms.ListBox autoScanListBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem addSystemFontsFolderMenuItem;
        private System.Windows.Forms.ToolStripSeparator advancedSeparator;
        private System.Windows.Forms.ToolStripMenuItem advancedMenuItem;
    }
}
