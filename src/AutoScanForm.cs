/*
 * Edits the AutoScan settings held in an FDSettings instance: the on/off switch, the scan
 * frequency, the two option checkboxes and the list of folders to scan. The constructor copies the
 * stored values into the controls, and each event handler writes a change back to the settings
 * object. Actions that involve the main window or its helper communicator are queued on parentForm
 * with BeginInvoke, so they run on the parent's message loop once the current handler returns.
 * parentForm must be assigned after construction and before the form is shown, because the
 * handlers and the closing logic depend on it.
 */
using System;
using System.Windows.Forms;
using FontDoctor.Properties;
using System.Diagnostics;
using System.IO;

namespace FontDoctor
{
    public partial class AutoScanForm : Form
    {
        public AutoScanForm()
        {
            InitializeComponent();

            // settings already holds its new FDSettings here, because field initializers run
            // before the constructor body.
            this.autoScanOptionsGroup.Enabled = settings.autoScanEnabled;
            this.autoScanWhenModifiedCheckbox.Enabled = settings.autoScanEnabled;
            this.autoScanWhenModifiedCheckbox.Checked = settings.autoScanModifiedFolders;

            // Setting Checked here raises the CheckedChanged handlers. parentForm is still null
            // during construction, so the handlers neither write back to settings nor reset
            // lastScanDate while the form is being loaded.
            this.autoScanSwitchOn.Checked = settings.autoScanEnabled;
            this.autoScanSwitchOff.Checked = !(settings.autoScanEnabled);
            this.autoScanQuitCheckbox.Enabled = settings.autoScanEnabled;
            this.autoScanQuitCheckbox.Checked = settings.autoScanQuitWhenDone;

            // Any value other than the three listed strings, including "kNever", selects Never.
            // Checking a button clears the designer's default Daily choice, because all four
            // buttons share the panel.
            switch (settings.autoScanFrequency)
            {
                case "kDaily":
                    this.autoScanFreqDailyButton.Checked = true;
                    break;
                case "kWeekly":
                    this.autoScanFreqWeeklyButton.Checked = true;
                    break;
                case "kMonthly":
                    this.autoScanFreqMonthlyButton.Checked = true;
                    break;
                default:
                    this.autoScanFreqNeverButton.Checked = true;
                    break;
            }

            // populate list box with current AutoScan folders
            if (settings.fontFolderPaths != null)
            {
                foreach (string path in settings.fontFolderPaths)
                {
                    autoScanListBox.Items.Add(path);
                }
            }
        }

        /// <summary>
        /// The single settings object that every handler reads and writes.
        /// </summary>
        private FDSettings settings = new FDSettings();
        /// <summary>
        /// Must be set before the form is shown. The closing handler dereferences it without a null
        /// check.
        /// </summary>
        public MainForm parentForm;

        /// <summary>
        /// If AutoScan is on but nothing could trigger a scan (the frequency is Never and folder
        /// changes are ignored), it is switched off and the helper is told. A status refresh is
        /// queued on every close, including closes from Done and from the advanced menu item.
        /// </summary>
        private void AutoScanForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ((!settings.autoScanModifiedFolders) && (settings.autoScanFrequency == "kNever") && (settings.autoScanEnabled))
            {
                settings.autoScanEnabled = false;
                parentForm.BeginInvoke((Action)(() => 
                parentForm.helperCommunicator.enableHelperAppAutoScan(false)));
            }
            parentForm.BeginInvoke((Action)(() => parentForm.updateAutoScanStatus()));
        }

        /// <summary>
        /// Both radio buttons raise CheckedChanged when the selection moves, so only the newly
        /// checked one acts. The On/Off pair sits on the form and the frequency buttons sit in the
        /// panel, so they form separate exclusive groups.
        /// </summary>
        private void autoScanSwitchOn_CheckedChanged(object sender, EventArgs e)
        {
            if ((parentForm != null) && (((RadioButton)sender).Checked))
            {
                this.autoScanOptionsGroup.Enabled = true;
                this.autoScanWhenModifiedCheckbox.Enabled = true;
                this.autoScanQuitCheckbox.Enabled = true;
                settings.autoScanEnabled = true;
                parentForm.BeginInvoke((Action)(() => parentForm.helperCommunicator.handleAutoScanOnOffSwitch(true)));
            }
        }

        private void autoScanSwitchOff_CheckedChanged(object sender, EventArgs e)
        {
            if ((parentForm != null) && (((RadioButton)sender).Checked))
            {
                this.autoScanOptionsGroup.Enabled = false;
                this.autoScanWhenModifiedCheckbox.Enabled = false;
                this.autoScanQuitCheckbox.Enabled = false;
                settings.autoScanEnabled = false;
                parentForm.BeginInvoke((Action)(() => parentForm.helperCommunicator.handleAutoScanOnOffSwitch(false)));
            }
        }

        private void autoScanWhenModifiedCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (parentForm != null)
            {
                settings.autoScanModifiedFolders = this.autoScanWhenModifiedCheckbox.Checked;
            }
        }

        private void autoScanQuitCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            if (parentForm != null)
            {
                settings.autoScanQuitWhenDone = this.autoScanQuitCheckbox.Checked;
            }
        }

        /// <summary>
        /// Each frequency choice also resets lastScanDate to now in the culture's general "G"
        /// format, so the interval is counted from the moment of the change.
        /// </summary>
        private void autoScanFreqDailyButton_CheckedChanged(object sender, EventArgs e)
        {
            if ((parentForm != null) && (((RadioButton)sender).Checked))
            {
                settings.autoScanFrequency = "kDaily";
                settings.lastScanDate = DateTime.Now.ToString("G");
            }
        }

        private void autoScanFreqWeeklyButton_CheckedChanged(object sender, EventArgs e)
        {
            if ((parentForm != null) && (((RadioButton)sender).Checked))
            {
                settings.autoScanFrequency = "kWeekly";
                settings.lastScanDate = DateTime.Now.ToString("G");
            }
        }

        private void autoScanFreqMonthlyButton_CheckedChanged(object sender, EventArgs e)
        {
            if ((parentForm != null) && (((RadioButton)sender).Checked))
            {
                settings.autoScanFrequency = "kMonthly";
                settings.lastScanDate = DateTime.Now.ToString("G");
            }
        }

        private void autoScanFreqNeverButton_CheckedChanged(object sender, EventArgs e)
        {
            if ((parentForm != null) && (((RadioButton)sender).Checked))
            {
                settings.autoScanFrequency = "kNever";
                settings.lastScanDate = DateTime.Now.ToString("G");
            }
        }

        private void doneButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The folder list and the list box are kept parallel: same paths, same order. This lets an
        /// index found in fontFolderPaths select the matching list box row. Paths are compared
        /// ignoring case, so choosing C:\Fonts when c:\fonts is listed only selects the existing
        /// entry.
        /// </summary>
        private void addFolderButton_Click(object sender, EventArgs e)
        {
            var fbd = new FolderBrowserDialog();
            fbd.Description = "Select a fonts folder:";
            fbd.RootFolder = Environment.SpecialFolder.MyComputer;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                string[] currentPaths = new string[settings.fontFolderPaths.Count];
                settings.fontFolderPaths.CopyTo(currentPaths, 0);
                int index = Array.FindIndex(currentPaths, t => t.Equals(fbd.SelectedPath, StringComparison.InvariantCultureIgnoreCase));
                if (index == -1) {
                settings.fontFolderPaths.Add(fbd.SelectedPath);
                autoScanListBox.Items.Add(fbd.SelectedPath);
                } else
                {
                    autoScanListBox.SelectedIndex = index;
                }
            }
        }

        private void removeFolderButton_Click(object sender, EventArgs e)
        {
            // The selection is copied first because removing an item from Items changes
            // SelectedItems while it is being enumerated.
            string[] selectedFolders = new string[autoScanListBox.SelectedItems.Count];
            autoScanListBox.SelectedItems.CopyTo(selectedFolders, 0);
            foreach (string path in selectedFolders)
            {
                // The path is looked up by value rather than by list box index, so each removal
                // stays correct even though earlier removals shift the rows.
                settings.fontFolderPaths.RemoveAt(settings.fontFolderPaths.IndexOf(path));
                autoScanListBox.Items.Remove(path);
            }
        }

        private void actionButton_MouseDown(object sender, MouseEventArgs e)
        {
            // The menu is shown on MouseDown and anchored at the button's bottom-left corner, at
            // offset (0, Height).
            contextMenuStrip1.Show(actionButton, new System.Drawing.Point(0, actionButton.Height));
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Adds the Windows Fonts folder with the same case-insensitive duplicate check as
            // addFolderButton_Click.
            string fontsfolder = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            string[] currentPaths = new string[settings.fontFolderPaths.Count];
            settings.fontFolderPaths.CopyTo(currentPaths, 0);
            int index = Array.FindIndex(currentPaths, t => t.Equals(fontsfolder, StringComparison.InvariantCultureIgnoreCase));
            if (index == -1)
            {
                autoScanListBox.Items.Add(fontsfolder);
                settings.fontFolderPaths.Add(fontsfolder);
            }
            else
            {
                autoScanListBox.SelectedIndex = index;
            }
        }

        private void autoScanListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no row is selected, which disables Remove.
            removeFolderButton.Enabled = !(autoScanListBox.SelectedIndex == -1);
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The advanced entries appear only if Shift and Alt are both held as the menu opens.
            // The check runs on every opening, so the entries are hidden again on the next plain
            // click.
            if (((ModifierKeys & Keys.Shift) != 0) && ((ModifierKeys & Keys.Alt) != 0))
            {
                advancedMenuItem.Visible = true;
                advancedSeparator.Visible = true;
            }
            else
            {
                advancedMenuItem.Visible = false;
                advancedSeparator.Visible = false;
            }
        }

        private void advancedMenuItem_Click(object sender, EventArgs e)
        {
            // This is queued before Close. The status refresh posted by the closing handler
            // therefore runs after the advanced window is requested.
            parentForm.BeginInvoke((Action)(() => parentForm.showAdvancedSettingsWindow()));
            Close();
        }

        private void autoScanListBox_DoubleClick(object sender, EventArgs e)
        {
            // With no selection SelectedItem is null and Directory.Exists returns false, so the
            // double-click does nothing. A missing folder is not opened either.
            if (System.IO.Directory.Exists((string)autoScanListBox.SelectedItem))
            {
                System.Diagnostics.Process.Start((string)autoScanListBox.SelectedItem);
            }
        }

        /// <summary>
        /// Does nothing; the menu is opened by actionButton_MouseDown.
        /// </summary>
        private void actionButton_Click(object sender, EventArgs e)
        {

        }
    }
}
