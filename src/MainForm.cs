/*
 * Main window of the program: it builds the managers that find font files, diagnose them and write
 * reports, hands them the progress bars and labels to update, and routes every scan through them.
 * A scan starts from startManualScan, startAutoScan or a helper command, goes through startScan
 * into the file manager, and comes back in handleSearchResults, which passes any fonts found to
 * the diagnosis manager. The diagnosis comes back in handleDiagnosisEnded; when problems were
 * found, the diagnosis action window runs and later calls handleDiagnosisActionEnded, which may
 * organize fonts and save a report. The settings object, organizeOutputFolderPath and
 * isAutoScanLaunch carry state across these callbacks, and every path that ends a scan clears the
 * organize state. The rest of the form mirrors settings into switches and menu items, and handles
 * printing, update checks, uninstall and a few small dialog windows.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using AutoUpdaterDotNET;
using Microsoft.Win32;
using System.Timers;
using FontDoctor.Properties;
using System.Runtime.InteropServices.ComTypes;

namespace FontDoctor
{
    /// <summary>
    /// The numeric values are the tab indices that setButtonSelection selects, so the order of the
    /// members must follow the order of the tabs: Scan is the first tab and Settings, with value 3,
    /// is the fourth.
    /// </summary>
    public enum MainButtonType
    {
        Scan = 0,
        Quarantine = 1,
        Reports = 2,
        Settings = 3
    }

    public partial class MainForm : Form
    {
        /// <summary>
        /// Holds the scan options, the figures from the last scan and the recent folder lists that
        /// the whole form reads and writes.
        /// </summary>
        FDSettings settings = new FDSettings();
        /// <summary>
        /// Sends messages to the helper app and launches it; the form passes it on to the diagnosis
        /// action window and the report manager.
        /// </summary>
        public FDHelperCommunications helperCommunicator;
        /// <summary>
        /// Shared by the file, diagnosis and report managers; its fontFileItems list decides
        /// whether a search goes on to diagnosis and whether font data can be exported.
        /// </summary>
        DataManager dataManager;
        FileManager fileManager;
        DiagnosisManager diagnoseMgr;
        /// <summary>
        /// Created on first use by generateReport and then reused for every later report.
        /// </summary>
        FDReportManager reportManager;
        /// <summary>
        /// Set while the action window for a finished diagnosis is open, and cleared in
        /// handleDiagnosisActionEnded.
        /// </summary>
        DiagnosisActionWindow diagnosisActionWindow;
        ProgressWindow progressWindow;
        public Form overlayWindow;
        /// <summary>
        /// Screenshot of the window that printDocument1_PrintPage draws; CaptureScreen replaces it
        /// and disposes the old one.
        /// </summary>
        Bitmap memoryImage;

        /// <summary>
        /// True only for a scan that the helper started as an AutoScan launch; it decides whether
        /// the app quits when a clean scan ends, and every end-of-scan path resets it.
        /// </summary>
        bool isAutoScanLaunch;
        bool scanActivityPanelIsShwing;
        bool quarantineApplyToAll;
        bool quarantineIsHandlingError;

        /// <summary>
        /// Set by the organize options form; an empty path means the scan organizes nothing.
        /// </summary>
        public string organizeOutputFolderPath = "";

        /// <summary>
        /// Rows are dictionaries keyed by field name, such as "fontName"; a dictionary of this
        /// shape is also kept in each quarantine grid row's Tag.
        /// </summary>
        List<Dictionary<string, dynamic>> quarantineRowList = new List<Dictionary<string, dynamic>>();
        List<Dictionary<string, dynamic>> quarantineSearchRowList = new List<Dictionary<string, dynamic>>();
        List<Dictionary<string, dynamic>> reportsSearchRowList = new List<Dictionary<string, dynamic>>();
        /// <summary>
        /// Open info windows for quarantine rows; a new info click, a new scan and closing the form
        /// close them all and empty the list.
        /// </summary>
        List<DiagnosisInfoWindow> quarantineInfoWindowList = new List<DiagnosisInfoWindow>();

        /// <summary>
        /// The managers are built before any of the update calls below, because
        /// setUserInterfaceEnabled reads dataManager.fontFileItems and would fail if dataManager
        /// were still null.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            helperCommunicator = new FDHelperCommunications();
            helperCommunicator.parentForm = this;

            // A single data manager is given to every manager so they all see the same font list.
            dataManager = new DataManager();

            fileManager = new FileManager(dataManager, helperCommunicator);
            fileManager.parentForm = this;
            fileManager.progressBar = overallProgressBar;
            fileManager.progressLabel = progressLabel;

            // The diagnosis manager gets one bar and one label for overall progress and one pair
            // for each diagnosis kind, and updates them itself while it runs.
            diagnoseMgr = new DiagnosisManager(dataManager);
            diagnoseMgr.parentForm = this;
            diagnoseMgr.overallProgressBar = overallProgressBar;
            diagnoseMgr.overallProgressLabel = progressLabel;
            diagnoseMgr.fileStructureProgressBar = fileStructureProgressBar;
            diagnoseMgr.fileStructureProgressLabel = fileStructureProgressLabel;
            diagnoseMgr.missingBitmapsProgressBar = missingBitmapsProgressBar;
            diagnoseMgr.missingBitmapsProgressLabel = missingBitmapsProgressLabel;
            diagnoseMgr.missingPostscriptsProgressBar = missingPostscriptsProgressBar;
            diagnoseMgr.missingPostscriptsProgressLabel = missingPostscriptsProgressLabel;
            diagnoseMgr.duplicatesProgressBar = duplicatesProgressBar;
            diagnoseMgr.duplicatesProgressLabel = duplicatesProgressLabel;

            // Brings the controls into line with the stored settings before the lists, texts and
            // menus are filled.
            setStateFromUserPrefs();
            updateQuarantineRowList();
            updateReportsDataGridView();
            updateScanViewText();
            updateAutoScanStatus();
            updateScanRecentMenu();
            setUserInterfaceEnabled(true);

            // The helper app is started only when its menu icon or AutoScan needs it.
            if (settings.showHelperMenu || settings.autoScanEnabled)
            {
                helperCommunicator.launchHelperApp();
            }

            // The startup update check runs only when the user allows it and a network is
            // available; without a CheckForUpdateEvent subscriber, AutoUpdater.NET handles the
            // result itself.
            if (settings.checkForUpdates && NetworkInterface.GetIsNetworkAvailable())
            {
                AutoUpdater.Start("https://updates.example/fontdoctor_win_appcast.xml");
            }
        }

        /// <summary>
        /// Called by the diagnosis manager when it finishes (success true) or is canceled (false).
        /// It picks the result icon from the scan type, turns the controls back on, and then
        /// branches on the problem count. For example, a manual scan that succeeds with 3 problems
        /// shows the caution icon and "Font Problems Were Found", enables the report button and
        /// opens the action window; with 0 problems it shows "No Problems Found!" and finishes at
        /// once through handleDiagnosisActionEnded.
        /// </summary>
        public void handleDiagnosisEnded(bool success)
        {
            // The bar goes back to Continuous so it shows a filled value again.
            overallProgressBar.Style = ProgressBarStyle.Continuous;
            reportButton.Enabled = false;
            scanCancelButton.Enabled = true;
            // From here on the cancel button only closes the scan panel, as in the last branch of
            // scanCancelButton_Click.
            scanCancelButton.Text = "Done";

            if (settings.lastScanType == "Manual Scan")
            {
                if (success)
                {
                    if (settings.lastScanProblemCount > 0)
                        this.iconImageView.Image = FontDoctor.Properties.Resources.mac_icon_caution;
                    else
                        this.iconImageView.Image = FontDoctor.Properties.Resources.mac_icon_ok;
                }
                else
                    this.iconImageView.Image = FontDoctor.Properties.Resources.mac_icon_cancel;
            }
            else
            {
                // For AutoScan, a scan with problems shows the same icon as a canceled one; only a
                // clean, completed scan shows the OK icon.
                if (success)
                {
                    if (settings.lastScanProblemCount > 0)
                        iconImageView.Image = FontDoctor.Properties.Resources.autoscan_cancel;
                    else
                        iconImageView.Image = FontDoctor.Properties.Resources.autoscan_ok;
                }
                else
                    iconImageView.Image = FontDoctor.Properties.Resources.autoscan_cancel;
            }
            // Runs before the report button is turned back on below, so the report button keeps
            // the state set in this method.
            setUserInterfaceEnabled(true);

            if (settings.lastScanProblemCount > 0)
            {
                if (success)
                {
                    progressLabel.Text = "Font Problems Were Found";
                    reportButton.Enabled = true;
                }
                else
                {
                    progressLabel.Text = "Diagnosis was canceled";
                    reportButton.Enabled = false;
                }
                // Cleared before the action window opens, so a scan that finds problems never
                // quits the app, even when quit-when-done is set.
                isAutoScanLaunch = false;
                if (success)
                    presentDiagnosisActionWindow();
            }
            else
            {
                if (!success)
                    progressLabel.Text = "Diagnosis was canceled";
                else
                {
                    progressLabel.Text = "No Problems Found!";
                    updateScanViewText();
                    // With nothing to act on, the action step is finished right away so the
                    // quarantine list is refreshed and any organizing still takes place.
                    this.handleDiagnosisActionEnded();
                }

                // Fields in helper messages are separated by colons, so any colon in the scan date
                // is turned into a dot to keep the date as one field: "a:b" is sent as "a.b". This
                // message is sent only when no problems were found, whether or not the scan was
                // canceled.
                helperCommunicator.sendMessage("kResponse_ScanFonts_Complete:" + settings.lastScanDate.Replace(":", ".") + ":#");


                // Quits only for a helper-launched AutoScan that ended with no problems and with
                // quit-when-done set.
                if (isAutoScanLaunch && settings.autoScanQuitWhenDone) 
                {
                    Application.Exit();
                }

                isAutoScanLaunch = false;
            }

            updateAutoScanStatus();
        }

        /// <summary>
        /// Opens the action window on a copy of the problem list, sorted by ascending
        /// diagnosisType, so entries of the same kind sit together and the diagnosis manager's own
        /// list keeps its order. Every entry must hold a DiagnosisType under "diagnosisType", or
        /// the cast in the comparer throws.
        /// </summary>
        private void presentDiagnosisActionWindow()
        {
            diagnosisActionWindow = new DiagnosisActionWindow();

            List<Dictionary<string, object>> problemFontsList = diagnoseMgr.problemFontsList.ToList();
            problemFontsList.Sort(delegate(Dictionary<string, object> x, Dictionary<string, object> y)
            {
                return ((DiagnosisType)x["diagnosisType"]).CompareTo((DiagnosisType)y["diagnosisType"]);
            });

            diagnosisActionWindow.parentForm = this;
            diagnosisActionWindow.problemFontsList = problemFontsList;
            diagnosisActionWindow.helperCommunicator = this.helperCommunicator;
            diagnosisActionWindow.fileManager = this.fileManager;
            diagnosisActionWindow.Show();
        }

        /// <summary>
        /// Turns the scan-related menus and settings controls on or off together; it is turned off
        /// while a scan runs so no second scan or settings change can begin.
        /// </summary>
        private void setUserInterfaceEnabled(bool enabled)
        {
            this.customScanMenuItem.Enabled = enabled;
            this.scanFontsNowMenuItem.Enabled = enabled;
            this.checkForUpdatesMenu.Enabled = enabled;
            this.autoscanMenu.Enabled = enabled;

            // When turning on, two items depend on data: Scan Recent needs at least one recent
            // folder, and Export needs at least one font found. If the recent list is null, the
            // Scan Recent item keeps whatever state it had.
            if (enabled == true)
            {
                StringCollection recentScanFolderPaths = this.settings.recentScanFolderPaths;
                if (recentScanFolderPaths != null)
                    this.scanRecentMenuItem.Enabled = recentScanFolderPaths.Count > 0;

                this.exportFontDataMenu.Enabled = this.dataManager.fontFileItems.Count > 0;
            }
            else
            {
                this.scanRecentMenuItem.Enabled = enabled;
                this.exportFontDataMenu.Enabled = enabled;
            }

            this.uninstallmenu.Enabled = enabled;
            this.settingsTab.Enabled = enabled;
            this.advancedCorruptOptionsPopup.Enabled = enabled;
            this.advancedDuplicateOptionsPopup.Enabled = enabled;
            this.advancedOrphanedOptionsPopup.Enabled = enabled;
            // The AutoScan link is hidden, not just greyed out, while a scan runs.
            this.autoScanLinkButton.Visible = enabled;
            this.serialMenuItem.Enabled = enabled;
            this.statisticsTextView.Enabled = enabled;
        }

        private void fileToolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Closes any open quarantine info windows, saves the stored settings and lets the helper
        /// communicator finish before the form goes away.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            closeQuarantineInfoWindows();
            Settings.Default.Save();
            helperCommunicator.finalize();
        }

        /// <summary>
        /// One button, three roles, chosen by what is running. While files are being searched, it
        /// is greyed out until handleSearchResults turns it back on; during diagnosis it cancels
        /// and becomes "Done"; otherwise it acts as Done, hiding the scan panel and clearing the
        /// progress views.
        /// </summary>
        private void scanCancelButton_Click(object sender, EventArgs e)
        {
            if (this.fileManager.isFindingFonts)
            {
                scanCancelButton.Enabled = false;
                this.fileManager.cancelScan();
            }
            else if (diagnoseMgr.isDiagnosingFonts)
            {
                diagnoseMgr.cancelDiagnosis();
                scanCancelButton.Text = "Done";
            }
            else
            {
                closeScanActivityPanel();
                progressLabel.Text = "";
                reportButton.Enabled = false;
                resetAllProgressViews();
            }
        }

        private void settingsRichTextBox_TextChanged(object sender, EventArgs e)
        {

        }

        private void scanActivityTab_Click(object sender, EventArgs e)
        {

        }

        private void label17_Click(object sender, EventArgs e)
        {

        }
    
        /// <summary>
        /// Nothing happens unless the user clicks OK; after that, the helper is stopped, the window
        /// cache, quarantined fonts and reports are cleared, the stored settings are reset and the
        /// app exits.
        /// </summary>
        private void uninstallmenu_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Uninstall will remove the FontDoctor application and will permanently delete all Quarantined fonts and Report files.\n\nClick OK to continue, or click Cancel", "Are you sure you want to permanently remove FontDoctor?", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
            {
                helperCommunicator.killHelperApp();

                fileManager.clearWindowCache();
                fileManager.clearQuarantine();
                fileManager.clearReports();
                Settings.Default.Reset();
                Application.Exit();
            }
        }

        private void customScanMenuItem_Click(object sender, EventArgs e)
        {
            customScanButton_Click(sender, e);
        }

        /// <summary>
        /// Goes to the Scan tab first so the progress views can be seen while the AutoScan folders
        /// are scanned.
        /// </summary>
        private void scanFontsNowMenuItem_Click(object sender, EventArgs e)
        {
            setButtonSelection(MainButtonType.Scan);
            startAutoScan();
        }

        private void checkForUpdatesMenu_Click(object sender, EventArgs e)
        {
            if (NetworkInterface.GetIsNetworkAvailable()) {
                // Removing the handler before adding it keeps exactly one subscription, however
                // many times the menu is clicked.
                AutoUpdater.CheckForUpdateEvent -= AutoUpdater_CheckForUpdateEvent;
                AutoUpdater.CheckForUpdateEvent += AutoUpdater_CheckForUpdateEvent;
                AutoUpdater.Start("https://updates.example/fontdoctor_win_appcast.xml");
            } else {
                MessageBox.Show("You have no internet connection.", "Check for Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Runs only for checks the user starts from the menu. When no update is available, it
        /// reports the current version; otherwise it unsubscribes and starts the check again, so
        /// that with no handler attached the library shows its own update prompt.
        /// </summary>
        protected void AutoUpdater_CheckForUpdateEvent(UpdateInfoEventArgs args)
        {
            if (args.IsUpdateAvailable == false)
            {
                MessageBox.Show("You are using the most current version of FontDoctor (" + args.CurrentVersion + ")", "Check for Update", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                AutoUpdater.CheckForUpdateEvent -= AutoUpdater_CheckForUpdateEvent;
                AutoUpdater.Start("https://updates.example/fontdoctor_win_appcast.xml");
            }
        }

        /// <summary>
        /// The window is captured only after the print dialog has closed with OK, and printing then
        /// draws that captured image.
        /// </summary>
        private void printToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            PrintDialog pd = new PrintDialog
            {
                AllowSomePages = true,
                ShowHelp = true,
                Document = this.printDocument1
            };
            
            if(pd.ShowDialog() == DialogResult.OK)
            {
                CaptureScreen();
                printDocument1.Print();
            }
        }

        /// <summary>
        /// Copies the part of the screen covered by the window, from its top-left corner and at its
        /// full outer size, into memoryImage. Any covering windows at that moment are copied as
        /// well.
        /// </summary>
        private void CaptureScreen()
        {
            Graphics myGraphics = this.CreateGraphics();
            Size s = this.Size;
            if (memoryImage != null)
            {
                memoryImage.Dispose();
            }
            // A bitmap created from the form's Graphics takes on that surface's resolution; the
            // temporary Graphics is disposed once the bitmap exists.
            memoryImage = new Bitmap(s.Width, s.Height, myGraphics);
            myGraphics.Dispose();
            Graphics memoryGraphics = Graphics.FromImage(memoryImage);
            memoryGraphics.CopyFromScreen(this.Location.X, this.Location.Y, 0, 0, s);
            memoryGraphics.Dispose();
        }

        /// <summary>
        /// Draws the last captured window at the top-left of the page; it relies on CaptureScreen
        /// having run first, as printToolStripMenuItem1_Click ensures.
        /// </summary>
        private void printDocument1_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            e.Graphics.DrawImage(memoryImage, 0, 0);
        }

        /// <summary>
        /// The chosen page settings become the defaults that printDocument1 uses for later prints.
        /// </summary>
        private void pageSetupMenuItem_Click(object sender, EventArgs e)
        {
            var pageSetup = new PageSetupDialog();
            pageSetup.PageSettings = new PageSettings();
            pageSetup.PrinterSettings = new PrinterSettings();
            pageSetup.ShowNetwork = false;
            
            if(pageSetup.ShowDialog() == DialogResult.OK)
            {
                printDocument1.DefaultPageSettings = pageSetup.PageSettings;
            }
        }

        /// <summary>
        /// Keeps at least one of the three diagnoses on: if all three are off, it turns
        /// corrupted-font checking back on and updates its switch, popup and icon to match. Only
        /// the NO handlers call it, since only turning a diagnosis off can break the rule.
        /// </summary>
        private void validateSettings()
        {
            if (settings.diagnoseFileStructure == false && settings.findDuplicateFonts == false && settings.findOrpanedFonts == false)
            {
                MessageBox.Show("You must choose at least one Diagnosis Setting to continue. The default diagnosis has been set to Find Corrupted Fonts.", 
                    "Settings", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                settings.diagnoseFileStructure = true;
                diagnoseCorruptedFontsSwitch_YES.Checked = true;
                diagnoseCorruptedFontsSwitch_NO.Checked = false;
                advancedCorruptOptionsPopup.Enabled = true;
                corruptFontsStatusIcon.Image = FontDoctor.Properties.Resources.on;
            }
        }

        /// <summary>
        /// Restores the diagnosis, report, update and helper options and then pushes them into the
        /// controls; the welcome-screen flag, AutoScan settings and recent folders are left as they
        /// are.
        /// </summary>
        private void resetDefaults()
        {
            settings.diagnoseFileStructure = true;
            settings.findDuplicateFonts = true;
            settings.findOrpanedFonts = true;
            settings.automaticallySaveReports = true;
            settings.showReports = true;
            settings.checkForUpdates = true;
            settings.showHelperMenu = true;
            settings.allStylesRequirePostScript = true;
            settings.diagnoseType3fonts = true;
            settings.matchVersionNumbers = true;
            settings.checkFontActivation = false;

            setStateFromUserPrefs();
        }

        /// <summary>
        /// Copies each stored option into its controls. For each of the three diagnoses, one flag
        /// sets the YES/NO pair, enables or disables its advanced popup, and picks the on or off
        /// icon. Some menu items are set twice, once here and once in the later if/else blocks, and
        /// both give the same value.
        /// </summary>
        private void setStateFromUserPrefs()
        {
            if (settings.diagnoseFileStructure == true)
            {
                diagnoseCorruptedFontsSwitch_YES.Checked = true;
                diagnoseCorruptedFontsSwitch_NO.Checked = false;
                advancedCorruptOptionsPopup.Enabled = true;
                corruptFontsStatusIcon.Image = FontDoctor.Properties.Resources.on;
            }
            else
            {
                diagnoseCorruptedFontsSwitch_YES.Checked = false;
                diagnoseCorruptedFontsSwitch_NO.Checked = true;
                advancedCorruptOptionsPopup.Enabled = false;
                corruptFontsStatusIcon.Image = FontDoctor.Properties.Resources.off;
            }
            checkFontActivationMenuItem.Checked = settings.checkFontActivation;

            if (settings.findDuplicateFonts == true)
            {
                findDuplicateFonts_YES.Checked = true;
                findDuplicateFonts_NO.Checked = false;
                advancedDuplicateOptionsPopup.Enabled = true;
                duplicatesStatusIcon.Image = FontDoctor.Properties.Resources.on;
            }
            else
            {
                findDuplicateFonts_YES.Checked = false;
                findDuplicateFonts_NO.Checked = true;
                advancedDuplicateOptionsPopup.Enabled = false;
                duplicatesStatusIcon.Image = FontDoctor.Properties.Resources.off;
            }

            matchVersionNumbersMenuItem.Checked = settings.matchVersionNumbers;

            if (settings.findOrpanedFonts == true)
            {
                findOrpanedFonts_YES.Checked = true;
                findOrpanedFonts_NO.Checked = false;
                advancedOrphanedOptionsPopup.Enabled = true;
                orphansStatusIcon.Image = FontDoctor.Properties.Resources.on;
            }
            else
            {
                findOrpanedFonts_YES.Checked = false;
                findOrpanedFonts_NO.Checked = true;
                advancedOrphanedOptionsPopup.Enabled = false;
                orphansStatusIcon.Image = FontDoctor.Properties.Resources.off;
            }

            postscriptsRequireStylesMenuItem.Checked = settings.allStylesRequirePostScript;

            // Show Report can only be changed while reports are saved automatically.
            if (settings.automaticallySaveReports == true)
            {
                automaticallySaveReportsCheckbox.Checked = true;
                showReportCheckbox.Enabled = true;
            }
            else
            {
                automaticallySaveReportsCheckbox.Checked = false;
                showReportCheckbox.Enabled = false;
            }

            if (settings.showReports == true)
                showReportCheckbox.Checked = true;
            else
                showReportCheckbox.Checked = false;

            if (settings.allStylesRequirePostScript == true)
                postscriptsRequireStylesMenuItem.Checked = true;
            else
                postscriptsRequireStylesMenuItem.Checked = false;

            if (settings.matchVersionNumbers == true)
                matchVersionNumbersMenuItem.Checked = true;
            else
                matchVersionNumbersMenuItem.Checked = false;

            if (settings.checkFontActivation == true)
                checkFontActivationMenuItem.Checked = true;
            else
                checkFontActivationMenuItem.Checked = false;

            if (settings.checkForUpdates == true)
                checkForUpdatesButton.Checked = true;
            else
                checkForUpdatesButton.Checked = false;

            if (settings.showHelperMenu == true)
                showHelperAppCheckbox.Checked = true;
            else
                showHelperAppCheckbox.Checked = false;

            // Reset Dialogs is offered only when something has been hidden, which here means the
            // welcome screen was set not to show.
            if (settings.dontShowWelcomeScreenAtStartup == true)
                resetDialogsButton.Enabled = true;
            else
                resetDialogsButton.Enabled = false; 
        }

        /// <summary>
        /// The YES and NO handlers change the setting and its popup and icon directly; turning a
        /// diagnosis on needs no check.
        /// </summary>
        private void diagnoseCorruptedFontsSwitch_YES_Click(object sender, EventArgs e)
        {
            settings.diagnoseFileStructure = true;
            advancedCorruptOptionsPopup.Enabled = true;
            corruptFontsStatusIcon.Image = FontDoctor.Properties.Resources.on;
        }

        private void diagnoseCorruptedFontsSwitch_NO_Click(object sender, EventArgs e)
        {
            settings.diagnoseFileStructure = false;
            advancedCorruptOptionsPopup.Enabled = false;
            corruptFontsStatusIcon.Image = FontDoctor.Properties.Resources.off;
            validateSettings();
        }

        private void findDuplicateFonts_YES_Click(object sender, EventArgs e)
        {
            settings.findDuplicateFonts = true;
            advancedDuplicateOptionsPopup.Enabled = true;
            duplicatesStatusIcon.Image = FontDoctor.Properties.Resources.on;
        }

        private void findDuplicateFonts_NO_Click(object sender, EventArgs e)
        {
            settings.findDuplicateFonts = false;
            advancedDuplicateOptionsPopup.Enabled = false;
            duplicatesStatusIcon.Image = FontDoctor.Properties.Resources.off;
            validateSettings();
        }

        private void findOrpanedFonts_YES_Click(object sender, EventArgs e)
        {
            settings.findOrpanedFonts = true;
            advancedOrphanedOptionsPopup.Enabled = true;
            orphansStatusIcon.Image = FontDoctor.Properties.Resources.on;
        }

        private void findOrpanedFonts_NO_Click(object sender, EventArgs e)
        {
            settings.findOrpanedFonts = false;
            advancedOrphanedOptionsPopup.Enabled = false;
            orphansStatusIcon.Image = FontDoctor.Properties.Resources.off;
            validateSettings();
        }

        /// <summary>
        /// Ties the Show Report checkbox's enabled state to this checkbox, as setStateFromUserPrefs
        /// does at startup.
        /// </summary>
        private void automaticallySaveReportsCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            settings.automaticallySaveReports = automaticallySaveReportsCheckbox.Checked;
            showReportCheckbox.Enabled = automaticallySaveReportsCheckbox.Checked;
        }

        private void showReportCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            settings.showReports = showReportCheckbox.Checked;
        }

        private void checkForUpdatesButton_CheckedChanged(object sender, EventArgs e)
        {
            settings.checkForUpdates = checkForUpdatesButton.Checked;
        }

        /// <summary>
        /// Clears the local welcome flag and also tells the helper to reset its own settings, then
        /// greys out the button until something is hidden again.
        /// </summary>
        private void resetDialogsButton_Click(object sender, EventArgs e)
        {
            settings.dontShowWelcomeScreenAtStartup = false;
            helperCommunicator.sendMessage("kCommand_Reset_Settings:#:#");
            System.Windows.Forms.MessageBox.Show("Any dialog windows that were previously set to \"Do Not Show Again\" have been reset to show again.", 
                "Dialog options have been reset", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            resetDialogsButton.Enabled = false;
        }

        private void checkFontActivationMenuItem_Click(object sender, EventArgs e)
        {
            settings.checkFontActivation = checkFontActivationMenuItem.Checked;
        }

        private void corruptFontHelpMenuItem_Click(object sender, EventArgs e)
        {
            showHelpForOptions("find_corrupted_fonts");
        }

        /// <summary>
        /// Opens the settings page of the help book that sits in the Resources folder next to the
        /// running executable, jumping to the given anchor; for example "find_duplicate_fonts"
        /// opens settings.html#find_duplicate_fonts as a file URL.
        /// </summary>
        private void showHelpForOptions(string findString)
        {
            string currentExecutable = Assembly.GetEntryAssembly().Location;
            string helpPath = Path.GetDirectoryName(currentExecutable) + "\\Resources\\FontDoctor10HelpBook\\settings.html";
            Help.ShowHelp(this, "file:///" + helpPath + "#" + findString);
        }

        private void matchVersionNumbersMenuItem_Click(object sender, EventArgs e)
        {
            settings.matchVersionNumbers = matchVersionNumbersMenuItem.Checked;
        }

        private void duplicatesHelpMenuItem_Click(object sender, EventArgs e)
        {
            showHelpForOptions("find_duplicate_fonts");
        }

        private void postscriptsRequireStylesMenuItem_Click(object sender, EventArgs e)
        {
            settings.allStylesRequirePostScript = postscriptsRequireStylesMenuItem.Checked;
        }

        private void postscriptsHelpMenuItem_Click(object sender, EventArgs e)
        {
            showHelpForOptions("find_orphaned_fonts");
        }

        /// <summary>
        /// The defaults turn the helper menu on, so the helper is launched to show it.
        /// </summary>
        private void restoreDefaultsButton_Click(object sender, EventArgs e)
        {
            resetDefaults();
            helperCommunicator.launchHelperApp();
        }

        /// <summary>
        /// The helper's menu icon is shown or hidden right away, not only on the next launch.
        /// </summary>
        private void showHelperAppCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            settings.showHelperMenu = showHelperAppCheckbox.Checked;
            if (showHelperAppCheckbox.Checked == true)
            {
                helperCommunicator.setMenuIconVisible(true);
            }
            else
            {
                helperCommunicator.setMenuIconVisible(false);
            }
        }

        /// <summary>
        /// Row index -1 is the header row, so header clicks are ignored. Clicking column 0 replaces
        /// any open info window with one for that row; clicking column 1 toggles the row's action
        /// checkbox and then enables Remove and Restore if any row is checked.
        /// </summary>
        private void quarantineDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex != -1)
            {
                bool hasSelections = false;
                if (e.ColumnIndex == 0)
                {
                    var row = quarantineDataGridView.Rows[e.RowIndex];
                    Dictionary<string, dynamic> rowData = (Dictionary<string, dynamic>)row.Tag;
                    // Closing the earlier windows first means at most one quarantine info window
                    // is open at a time.
                    closeQuarantineInfoWindows();
                    DiagnosisInfoWindow infoWindow = new DiagnosisInfoWindow();
                    // The duplicates controls have no use for a quarantined font, and the icon is
                    // resized and nudged up-left to fit the smaller info image.
                    infoWindow.duplicatesComboBox.Visible = false;
                    infoWindow.duplicatesLabel.Visible = false;
                    infoWindow.pictureBox1.Size = new Size(23, 23);
                    infoWindow.pictureBox1.Location  = new Point(infoWindow.pictureBox1.Location.X - 7, infoWindow.pictureBox1.Location.Y-4);
                        
                    infoWindow.pictureBox1.Image = FontDoctor.Properties.Resources.info_blue_small;
                    infoWindow.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
                    infoWindow.titleLabel.Text = rowData["fontName"];
                    infoWindow.infoLabel.Text = getQuarantineInfoText(rowData);
                    infoWindow.parentForm = this;
                    infoWindow.Show();
                    // The window is moved to the pointer after Show, which puts it where the click
                    // happened.
                    infoWindow.Location = Cursor.Position;
                    quarantineInfoWindowList.Add(infoWindow);
                }
                else if (e.ColumnIndex == 1)
                {
                    DataGridViewCheckBoxCell checkbox = 
                        (DataGridViewCheckBoxCell)quarantineDataGridView.Rows[e.RowIndex].Cells["actionCheckboxColumn"];
                    // The cell's value is read and flipped here in code, so every checkbox cell
                    // must hold a Boolean.
                    bool isChecked = (Boolean)checkbox.Value;
                    checkbox.Value = !isChecked;

                    //If selections exist, turn on remove and restore buttons
                    for (int i = 0; i < quarantineDataGridView.Rows.Count; i++)
                    {
                        DataGridViewCheckBoxCell item =
                            (DataGridViewCheckBoxCell)quarantineDataGridView.Rows[i].Cells["actionCheckboxColumn"];
                        isChecked = (Boolean)item.Value;
                        if (isChecked == true)
                        {
                            hasSelections = true;
                            break;
                        }
                    }
                    removeButton.Enabled = hasSelections;
                    restoreButton.Enabled = hasSelections;
                }
            }
        }

        /// <summary>
        /// A path that is not an existing folder brings up a warning and changes nothing. Otherwise
        /// the path is moved to the front of the recent list without a duplicate, so with recent
        /// folders [A, B, C], scanning C gives [C, A, B], and the menu is rebuilt before the scan
        /// starts. Any organize folder chosen earlier still applies to this scan.
        /// </summary>
        public void startManualScan(string path)
        {
            if (!Directory.Exists(path))
            {
                MessageBox.Show("\"" + path + "\" is not a folder. Choose a folder of fonts to scan.", "Scan", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            settings.lastScanType = "Manual Scan";

            StringCollection recentScanFolderPaths = settings.recentScanFolderPaths;
            recentScanFolderPaths.Remove(path);
            recentScanFolderPaths.Insert(0, path);
            updateScanRecentMenu();

            startScan(path);
        }

        /// <summary>
        /// Scans every AutoScan folder as one scan, or the system Fonts folder when there are none.
        /// </summary>
        public void startAutoScan()
        {
            settings.lastScanType = "AutoScan";
            // AutoScan never organizes fonts, so any organize folder chosen earlier is dropped.
            organizeOutputFolderPath = "";

            // When no AutoScan folders are set, the system Fonts folder is scanned. If every
            // listed folder is gone, the filtered array is empty and is still passed on.
            List<string> folders = settings.fontFolderPaths.Cast<string>().ToList();
            if (folders.Count == 0)
            {
                folders.Add(Environment.GetFolderPath(Environment.SpecialFolder.Fonts));
            }

            // A folder that is gone since it was chosen is left out.
            startScan(folders.Where(Directory.Exists).ToArray());
        }

        /// <summary>
        /// Every scan goes through here: organizing is turned on only when an output folder is set,
        /// the views are reset and shown, and the controls are locked before the file manager
        /// begins. The file manager reports back through handleSearchResults.
        /// </summary>
        private void startScan(params string[] folders)
        {
            settings.organizeFonts = organizeOutputFolderPath != "";

            closeQuarantineInfoWindows();
            setButtonSelection(MainButtonType.Scan);
            resetAllProgressViews();
            scanActivityPanel.Visible = true;
            scanActivityPanelIsShwing = true;
            // The OK icon of the scan type is shown while the scan runs; handleSearchResults or
            // handleDiagnosisEnded replaces it with the result.
            iconImageView.Image = (settings.lastScanType == "Manual Scan") ? FontDoctor.Properties.Resources.mac_icon_ok : FontDoctor.Properties.Resources.autoscan_ok;
            overallProgressBar.Style = ProgressBarStyle.Continuous;
            reportButton.Enabled = false;
            scanCancelButton.Text = "Cancel";
            scanCancelButton.Enabled = true;
            setUserInterfaceEnabled(false);

            fileManager.scanFolders(folders);
        }

        /// <summary>
        /// The helper asks for a scan of the AutoScan folders.
        /// </summary>
        public void handleScanFontsCommand(bool isAutoScanLaunch)
        {
            // A request that comes in while a search or diagnosis is running is dropped, and
            // isAutoScanLaunch keeps its current value.
            if (fileManager.isFindingFonts || diagnoseMgr.isDiagnosingFonts)
            {
                return;
            }
            // Stored before the scan starts so handleDiagnosisEnded can later decide whether to
            // quit.
            this.isAutoScanLaunch = isAutoScanLaunch;
            startAutoScan();
        }

        /// <summary>
        /// Called when the search for font files ends: found fonts go on to the diagnosis.
        /// </summary>
        public void handleSearchResults(bool success)
        {
            // Only a completed search that found at least one font goes on to diagnosis, which
            // reports back through handleDiagnosisEnded.
            if (success && dataManager.fontFileItems.Count > 0)
            {
                diagnoseMgr.diagnoseFonts();
                return;
            }

            // For example, a completed search of an empty folder shows "No Fonts Were Found", and
            // a canceled one shows "Scan was canceled". Both end the scan here, so the organize
            // state and the AutoScan flag are cleared.
            progressLabel.Text = success ? "No Fonts Were Found" : "Scan was canceled";
            iconImageView.Image = (settings.lastScanType == "Manual Scan") ? FontDoctor.Properties.Resources.mac_icon_cancel : FontDoctor.Properties.Resources.autoscan_cancel;
            scanCancelButton.Enabled = true;
            scanCancelButton.Text = "Done";
            settings.organizeFonts = false;
            organizeOutputFolderPath = "";
            isAutoScanLaunch = false;
            setUserInterfaceEnabled(true);
        }

        /// <summary>
        /// Runs when the user is done with the diagnosis, or at once when nothing was found.
        /// </summary>
        public void handleDiagnosisActionEnded()
        {
            // Called by the action window when the user is done, or by handleDiagnosisEnded when
            // nothing was found. It refreshes the quarantine rows, since the action step may have
            // moved fonts.
            diagnosisActionWindow = null;
            updateQuarantineRowList();

            // Organizing needs both the flag and a folder; the folder is remembered in the
            // settings, the report is saved without being shown, and the folder is opened when the
            // settings ask for it.
            if (settings.organizeFonts && organizeOutputFolderPath != "")
            {
                settings.organizeFontsFolder = organizeOutputFolderPath;
                fileManager.organizeFonts(organizeOutputFolderPath);
                if (settings.automaticallySaveReports)
                {
                    generateReport(false);
                }
                if (settings.showLibraryFolder)
                {
                    System.Diagnostics.Process.Start(organizeOutputFolderPath);
                }
            }
            // Cleared in every case so the next scan starts with no organizing unless a folder is
            // chosen again.
            settings.organizeFonts = false;
            organizeOutputFolderPath = "";
        }

        public void generateReport(bool show)
        {
            if (reportManager == null)
            {
                reportManager = new FDReportManager(diagnoseMgr, fileManager, dataManager, helperCommunicator);
                reportManager.parentForm = this;
            }
            // The report is keyed by the last scan date; show decides whether it is opened after
            // it is written.
            reportManager.createReport(settings.lastScanDate, show);
        }

        public void updateScanViewText()
        {
            // An empty last-scan date means no scan has run yet.
            if (settings.lastScanDate == "")
            {
                statisticsTextView.Text = "No scan yet. Scan a folder of fonts, or drop one here.";
                return;
            }
            // Gives lines such as "Last Scan: <date> (AutoScan)", "Fonts Examined: 120" and
            // "Problems Found: 2", with a report line added only when a report name is stored.
            string text = "Last Scan: " + settings.lastScanDate + " (" + settings.lastScanType + ")" + Environment.NewLine +
                "Fonts Examined: " + settings.lastScanTotalCount + Environment.NewLine +
                "Problems Found: " + settings.lastScanProblemCount;
            if (settings.lastReportName != "")
            {
                text += Environment.NewLine + "Report: " + settings.lastReportName;
            }
            statisticsTextView.Text = text;
        }

        /// <summary>
        /// Maps the stored frequency key to a label: for example, enabled with "kWeekly" shows
        /// "AutoScan: On (Weekly)". Any other key shows "When Folders Change" when watching
        /// folders, or "Never"; when AutoScan is disabled, only "AutoScan: Off" is shown.
        /// </summary>
        public void updateAutoScanStatus()
        {
            string frequency = "";
            switch (settings.autoScanFrequency)
            {
                case "kDaily":
                    frequency = "Daily";
                    break;
                case "kWeekly":
                    frequency = "Weekly";
                    break;
                case "kMonthly":
                    frequency = "Monthly";
                    break;
                default:
                    frequency = settings.autoScanModifiedFolders ? "When Folders Change" : "Never";
                    break;
            }
            autoScanLinkButton.Text = settings.autoScanEnabled ? "AutoScan: On (" + frequency + ")" : "AutoScan: Off";
        }

        /// <summary>
        /// Rebuilds the menu from the stored list in order, newest first. Each foreach iteration
        /// has its own path variable, so every item scans its own folder, and that scan moves the
        /// folder to the top and rebuilds this menu.
        /// </summary>
        private void updateScanRecentMenu()
        {
            scanRecentMenuItem.DropDownItems.Clear();
            foreach (string path in settings.recentScanFolderPaths)
            {
                scanRecentMenuItem.DropDownItems.Add(path, null, (sender, e) => startManualScan(path));
            }
        }

        /// <summary>
        /// Closes every window and then empties the list, so closed windows are never kept or
        /// closed twice.
        /// </summary>
        public void closeQuarantineInfoWindows()
        {
            foreach (DiagnosisInfoWindow window in quarantineInfoWindowList)
            {
                window.Close();
            }
            quarantineInfoWindowList.Clear();
        }

        public void closeScanActivityPanel()
        {
            scanActivityPanel.Visible = false;
            scanActivityPanelIsShwing = false;
        }

        /// <summary>
        /// Sets all five bars to zero and gives the four diagnosis labels back their default names.
        /// </summary>
        public void resetAllProgressViews()
        {
            overallProgressBar.Value = 0;
            fileStructureProgressBar.Value = 0;
            missingBitmapsProgressBar.Value = 0;
            missingPostscriptsProgressBar.Value = 0;
            duplicatesProgressBar.Value = 0;
            fileStructureProgressLabel.Text = "Corrupted Fonts";
            missingBitmapsProgressLabel.Text = "Missing Bitmap Fonts";
            missingPostscriptsProgressLabel.Text = "Missing PostScript Fonts";
            duplicatesProgressLabel.Text = "Duplicate Fonts";
        }

        public void setButtonSelection(MainButtonType buttonType)
        {
            tabControl1.SelectedIndex = (int)buttonType;
        }

        /// <summary>
        /// Modal, so the main window waits until AutoScan settings are closed.
        /// </summary>
        public void showAutoScanForm()
        {
            AutoScanForm autoScanForm = new AutoScanForm();
            autoScanForm.parentForm = this;
            autoScanForm.ShowDialog(this);
        }

        /// <summary>
        /// Turns organizing on before the modal options form opens; the form sets
        /// organizeOutputFolderPath, and if no folder was chosen the flag is turned off again once
        /// it closes.
        /// </summary>
        public void showOrganizeOptionsForm()
        {
            settings.organizeFonts = true;
            OrganizeOptionsForm organizeOptionsForm = new OrganizeOptionsForm();
            organizeOptionsForm.mainForm = this;
            organizeOptionsForm.ShowDialog(this);
            if (organizeOutputFolderPath == "")
            {
                settings.organizeFonts = false;
            }
        }

        public void showAboutBoxForm()
        {
            MessageBox.Show("FontDoctor " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + Environment.NewLine + Environment.NewLine +
                "Finds, diagnoses and repairs problem fonts.", "About FontDoctor", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void showAdvancedSettingsWindow()
        {
            setButtonSelection(MainButtonType.Settings);
        }

        /// <summary>
        /// Shows the welcome text as a modeless window with a checkbox; ticking it stops the
        /// welcome screen at startup and makes Reset Dialogs available at once.
        /// </summary>
        public void showWelcomeOverlayForm()
        {
            overlayWindow = createOverlayForm("Welcome to FontDoctor",
                "FontDoctor finds the font files in a folder and diagnoses them: damaged fonts, PostScript fonts without their bitmap fonts and the reverse, and duplicate fonts." + Environment.NewLine + Environment.NewLine +
                "Choose File > Custom Scan, or drop a folder of fonts on this window.");
            CheckBox dontShowCheckbox = new CheckBox();
            dontShowCheckbox.Text = "Don't show this window at startup";
            // The checkbox sits at y=128, between the overlay's text label (y 12 to 122) and its
            // Close button (y 155).
            dontShowCheckbox.Location = new Point(12, 128);
            dontShowCheckbox.Size = new Size(260, 20);
            dontShowCheckbox.CheckedChanged += (sender, e) =>
            {
                settings.dontShowWelcomeScreenAtStartup = dontShowCheckbox.Checked;
                resetDialogsButton.Enabled = dontShowCheckbox.Checked;
            };
            overlayWindow.Controls.Add(dontShowCheckbox);
            overlayWindow.Show(this);
        }

        /// <summary>
        /// The registration window: this copy is not registered, so issues can't be resolved.
        /// </summary>
        public void showSerializationForm()
        {
            overlayWindow = createOverlayForm("FontDoctor Registration",
                "This copy of FontDoctor is not registered." + Environment.NewLine + Environment.NewLine +
                "Scanning, diagnosis and reports work, but resolving issues (quarantine and repair) is not available in this copy.");
            overlayWindow.Show(this);
        }

        public void presentWinCacheDialog()
        {
            MessageBox.Show("This copy of FontDoctor is not registered, so resolving issues (quarantine and repair) is not available in it.",
                "FontDoctor Is Not Registered", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Builds a fixed 420x190 dialog with a text label and a Close button that is also the
        /// accept button, so Enter closes it. The caller decides how to show it, and overlayWindow
        /// keeps only the most recent one.
        /// </summary>
        private Form createOverlayForm(string title, string text)
        {
            Form form = new Form();
            form.Text = title;
            form.ClientSize = new Size(420, 190);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            Label label = new Label();
            label.Text = text;
            label.Location = new Point(12, 12);
            label.Size = new Size(396, 110);
            Button closeButton = new Button();
            closeButton.Text = "Close";
            closeButton.Location = new Point(328, 155);
            closeButton.Click += (sender, e) => form.Close();
            form.Controls.Add(label);
            form.Controls.Add(closeButton);
            form.AcceptButton = closeButton;
            return form;
        }

        /// <summary>
        /// The folder browser starts at the computer root, and a chosen folder goes through
        /// startManualScan, which checks it and records it as recent.
        /// </summary>
        private void customScanButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            folderBrowser.Description = "Select a fonts folder to scan:";
            folderBrowser.RootFolder = Environment.SpecialFolder.MyComputer;
            if (folderBrowser.ShowDialog() == DialogResult.OK)
            {
                startManualScan(folderBrowser.SelectedPath);
            }
        }

        private void autoscanMenu_Click(object sender, EventArgs e)
        {
            showAutoScanForm();
        }

        private void autoScanLinkButton_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            showAutoScanForm();
        }

        private void serialMenuItem_Click(object sender, EventArgs e)
        {
            showSerializationForm();
        }
    }
}
