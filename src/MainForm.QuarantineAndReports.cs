/*
 * Runs the quarantine and reports tabs of the main window: restoring or deleting quarantined font
 * files, opening, renaming and deleting saved reports, filtering both grids by search text, and
 * the check-all context menus. Both tabs follow one cycle: act on the checked grid rows, change
 * the record lists held by fileManager, persist them with commitQuarantine or commitReport, then
 * rebuild the grid with updateQuarantineRowList or updateReportsDataGridView. Each grid shows its
 * search list when that list is non-empty and the full record list otherwise. Restoring runs on a
 * thread-pool thread and queues every UI change through BeginInvoke, so the queued steps run on
 * the UI thread in the order they were posted. The file also starts a scan from a file dropped on
 * the tab control, opens the help book and exports the last scan's font data as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Media;
using System.Resources;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.ServiceProcess;
using AutoUpdaterDotNET;
namespace FontDoctor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Turns a FontType into the label shown in the quarantine grid and in the export; a value
        /// not matched below gives an empty string.
        /// </summary>
        string getFontTypeName(FontType fontType)
        {
            string name =  "";
            switch (fontType)
            {
                case FontType.Bitmap:
                    name = "Bitmap";
                    break;
                case FontType.PostScript1:
                    name = "PostScript Type 1";
                    break;
                case FontType.TrueType:
                    name = "TrueType";
                    break;
                case FontType.TrueTypeCollection:
                    name = "TrueType Collection";
                    break;
                case FontType.OpenType:
                    name = "OpenType";
                    break;
            }
            return name;
        }


        /// <summary>
        /// Restores to the original locations by default, or to a chosen folder when Alt is held
        /// during the click; the UI stays disabled until the worker's final queued step re-enables
        /// it.
        /// </summary>
        private void restoreButton_Click(object sender, EventArgs e)
        {
            // Both flags are read inside the restore loop after each move, so they are cleared
            // here to start every run from false.
            quarantineApplyToAll = false;
            quarantineIsHandlingError = false;
            setUserInterfaceEnabled(false);
           

            if ((Control.ModifierKeys & Keys.Alt) != 0)
            {
                string toPath = selectFolderToRestoreTo();
                if (toPath != "")
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(Object threadContext)
                    {
                        this.restoreQuarantinedFiles(toPath);
                    }));
                }
                else
                {
                    // Cancelling the folder dialog queues no worker, so nothing else would turn
                    // the UI back on.
                    setUserInterfaceEnabled(true);
                }
            }
            else
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(delegate(Object threadContext)
                {
                   // An empty destination tells restoreQuarantinedFiles to move each file back to
                   // its recorded original path.
                   this.restoreQuarantinedFiles("");
                }));
            }
        }
        /// <summary>
        /// Returns the chosen folder, or an empty string when the dialog is cancelled, which the
        /// caller takes as "do nothing".
        /// </summary>
        string selectFolderToRestoreTo()
        {
            string toFolder = "";
            //UI
            FolderBrowserDialog ofd = new FolderBrowserDialog();
            ofd.Description = "Select a fonts folder:";
            ofd.RootFolder = Environment.SpecialFolder.MyComputer;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                toFolder = ofd.SelectedPath;
            }

        
            return toFolder;
        }
        /// <summary>
        /// For each checked row, moves the quarantined file back to its original path, or into
        /// toPath under its original file name, and skips it when the target already exists.
        /// Records of moved files are collected by index and removed only after the loop, so the
        /// list is not shifted while it is being searched. Runs on a pool thread, so every control
        /// change is posted with BeginInvoke.
        /// </summary>
        void restoreQuarantinedFiles(string toPath)
        {
            List<int> removeIndexList = new List<int>();

            this.BeginInvoke((Action)(() =>
            {
                quarantineDataGridView.Enabled = false;
                    }));

            // Kept as a local copy because it can be cleared partway through the loop, which sends
            // the remaining rows to their original paths and stops the folder from being opened at
            // the end.
            string localMoveToFolderPath = toPath;

          
            // The progress window is shown only when there are more than 10 rows. Its field is set
            // only once the queued creation has run, so the steps below go by showProgress and are
            // queued after it.
            bool showProgress = quarantineDataGridView.Rows.Count > 10;
            if(showProgress)
            {
                 this.BeginInvoke((Action)(() =>
                 {
                     progressWindow = new ProgressWindow();
                       progressWindow.progressLabel.Text = "Restoring font files...";
                       progressWindow.progressBar.Minimum = 0;
                       progressWindow.progressBar.Maximum = quarantineDataGridView.Rows.Count;
                       progressWindow.Show();
                 }));
            }
           
            string qFolderPath = fileManager.getQuarantineFolder();
            Exception ex = null;
            for (int i = 0; i < quarantineDataGridView.Rows.Count; i++)
            {
                if (showProgress)
                {
                    this.BeginInvoke((Action)(() =>
                           {
                               progressWindow.progressBar.Increment(1);
                           }));
                }
                DataGridViewCheckBoxCell cCheck = (DataGridViewCheckBoxCell)quarantineDataGridView.Rows[i].Cells["actionCheckboxColumn"];
                if ((bool)cCheck.Value)
                {
                    // The Tag is the row dictionary built by updateQuarantineRowList, which is
                    // where these keys come from.
                    Dictionary<string, dynamic> qDict = (Dictionary<string, dynamic>)quarantineDataGridView.Rows[i].Tag;
                    string oldPath = qDict["originalFilePath"];
                    string qFile = qDict["quarantineFileName"];
                    string qPath = qFolderPath + "\\" + qFile;
                    string fontName = qDict["fontName"];
                    FontType fontType = qDict["fontType"];

                    string fileName = Path.GetFileName(oldPath);

                    // Example: destination "D:\Fonts" with original path "C:\Windows\Fonts\a.ttf"
                    // gives "D:\Fonts\a.ttf"; with no destination the file goes back to
                    // "C:\Windows\Fonts\a.ttf".
                    string newPath = "";
                    if (localMoveToFolderPath != "")
                    {
                        newPath = localMoveToFolderPath + "\\" + fileName;
                    }
                    else
                    {
                        newPath = oldPath;
                    }

                    // The original parent folder may no longer exist, so it is recreated; this is
                    // done only for original-path restores, since a folder picked in the dialog
                    // already exists.
                    if (File.Exists(qPath) && localMoveToFolderPath == "")
                    {
                        string oldParentPath = Directory.GetParent(newPath).FullName;
                        if (!Directory.Exists(oldParentPath))
                        {
                            Directory.CreateDirectory(oldParentPath);
                        }
                    }

                    // An existing file at the target is never overwritten: the row is skipped and
                    // its quarantine record stays.
                    if (!File.Exists(newPath))
                    {
                        ex = null;
                        try
                        {
                            // A failed move is caught and only recorded in ex, which keeps the
                            // record and lets the loop carry on with the next row.
                            File.Move(qPath, newPath);
                        }
                        catch (Exception lex)
                        {
                            ex = lex;
                            
                        }


                        if (ex == null)
                        {
                            
                            // Every record whose quarantine file name matches is marked, so
                            // duplicate records for one file are all dropped.
                            for (int f = 0; f < fileManager.quarantinedFilesDataList.Count; f++)
                            {
                                Dictionary<string, dynamic> fDict = fileManager.quarantinedFilesDataList[f];
                                if (fDict != null)
                                {
                                    if (fDict["quarantineFileName"] == qFile)
                                    {
                                        removeIndexList.Add(f);
                                    }
                                }
                            }
                        }
                        // With error handling active and "apply to all" not set, the custom
                        // destination is dropped after this file, and later rows restore to their
                        // original paths.
                        if(quarantineIsHandlingError && localMoveToFolderPath != "" && !quarantineApplyToAll)
                        {
                            localMoveToFolderPath = "";
                        }
                    }
                }
            }

            // Posted after the creation step, so it runs after the window exists; the bar is set
            // to full before closing.
            if (showProgress)
            {
                this.BeginInvoke((Action)(() =>
                {
                    progressWindow.progressBar.Value = quarantineDataGridView.Rows.Count;
                    progressWindow.Close();
                    progressWindow = null;
                }));
            }
            if (removeIndexList.Count > 0)
            {
                // Sorted ascending and removed from the highest index down so each RemoveAt leaves
                // the lower indexes valid; for example [4, 1] sorts to [1, 4], then 4 is removed,
                // then 1.
                removeIndexList.Sort();
                for (int ri =  removeIndexList.Count; ri > 0; ri--)
                {
                    fileManager.quarantinedFilesDataList.RemoveAt(removeIndexList[ri - 1]);
                }
                // Persists the shortened record list; skipped when nothing was moved.
                fileManager.commitQuarantine();
            }
            // The UI and the grid come back whether or not any file was moved.
            this.BeginInvoke((Action)(() =>
                {
                    // Rows are rebuilt unchecked, so both action buttons start disabled; clearing
                    // the search box also drops any active search.
                    setUserInterfaceEnabled(true);
                   
                    restoreButton.Enabled = false;
                    removeButton.Enabled = false;
                    searchQuarantineTextBox.Clear();
                    quarantineDataGridView.Enabled = true;
                    updateQuarantineRowList();

                   

                }));

            // Posted after the refresh, so the grid is rebuilt before the destination folder opens
            // in the shell; nothing opens for original-path restores or once the destination was
            // dropped mid-run.
            this.BeginInvoke((Action)(() =>
                {
                    if (localMoveToFolderPath != "")
                    {
                        Process.Start(localMoveToFolderPath);
                    }
                }));
        }

        /// <summary>
        /// Deletes the quarantined files of the checked rows on the UI thread; a record is dropped
        /// when its file is deleted or is already missing.
        /// </summary>
        private void removeButton_Click(object sender, EventArgs e)
        {
            List<int> removeIndexList = new List<int>();
            quarantineDataGridView.Enabled = false;
            string qFolderPath = fileManager.getQuarantineFolder();
            for (int i = 0; i < quarantineDataGridView.Rows.Count; i++)
            {
                DataGridViewCheckBoxCell cCheck = (DataGridViewCheckBoxCell)quarantineDataGridView.Rows[i].Cells["actionCheckboxColumn"];
                if (!(bool)cCheck.Value)
                {
                    continue;
                }
                Dictionary<string, dynamic> qDict = (Dictionary<string, dynamic>)quarantineDataGridView.Rows[i].Tag;
                string qFile = qDict["quarantineFileName"];
                string qPath = qFolderPath + "\\" + qFile;
                // A failed delete keeps the record, so the file stays listed in the quarantine.
                if(File.Exists(qPath))
                {
                    try
                    {
                        File.Delete(qPath);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }
                //get rid of it from the quarantined files dict array
                
                for (int f = 0; f < fileManager.quarantinedFilesDataList.Count; f++)
                {
                    Dictionary<string, dynamic> fDict = fileManager.quarantinedFilesDataList[f];
                    if (fDict != null)
                    {
                        if (fDict["quarantineFileName"] == qFile)
                        {
                            removeIndexList.Add(f);
                        }
                    }
                }
            }

            // Same descending removal as in restoreQuarantinedFiles, so the gathered indexes stay
            // valid while items are removed.
            if (removeIndexList.Count > 0)
            {
                removeIndexList.Sort();
                for (int ri = removeIndexList.Count; ri > 0; ri--)
                {
                    fileManager.quarantinedFilesDataList.RemoveAt(removeIndexList[ri - 1]);
                }
                fileManager.commitQuarantine();
            }
            // The grid is rebuilt with every box unchecked, so nothing stays selected for the
            // buttons to act on.
            restoreButton.Enabled = false;
            removeButton.Enabled = false;
            searchQuarantineTextBox.Clear();
            quarantineDataGridView.Enabled = true;
            updateQuarantineRowList();
        }

        /// <summary>
        /// Creates the report manager on first use and reuses it afterwards, so its state
        /// (reportIsReady, used by reportButton_Click) carries over between calls.
        /// </summary>
        void showReport(Dictionary<string, Object> cellDict)
        {
            if (reportManager == null)
            {
                reportManager = new FDReportManager(diagnoseMgr, fileManager, dataManager, helperCommunicator);
                reportManager.parentForm = this;
            }
            reportManager.showReport(cellDict);
        }

        /// <summary>
        /// Opens one report for each checked row, in grid order.
        /// </summary>
        private void reportShowButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < reportsDataGridView.Rows.Count; i++)
            {
                DataGridViewCheckBoxCell cCheck = (DataGridViewCheckBoxCell)reportsDataGridView.Rows[i].Cells["reportsCheckboxColumn"];
                if ((bool)cCheck.Value)
                {
                    showReportForRow(i);
                }
            }
        }
        void showReportForRow(int row)
        {
            Dictionary<string, Object> cellDict = (Dictionary<string, Object>)reportsDataGridView.Rows[row].Tag;
            showReport(cellDict);
        }
        /// <summary>
        /// Column 0 flips the checkbox by hand, then the buttons are enabled if any row is still
        /// checked. Column 2 puts the name cell into edit mode, and the rename is saved in
        /// reportsDataGridView_CellEndEdit.
        /// </summary>
        private void reportsDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            bool selectionMade = false;
            if (e.RowIndex != -1)
            {
                if (e.ColumnIndex == 0)
                {//check

                    DataGridViewCheckBoxCell celCheckBox = (DataGridViewCheckBoxCell)reportsDataGridView.Rows[e.RowIndex].Cells["reportsCheckboxColumn"];
                    bool selected = (bool)celCheckBox.Value;
                    celCheckBox.Value = !selected;

                    // Stops at the first checked row, since one is enough to enable the buttons.
                    for (int i = 0; i < reportsDataGridView.Rows.Count; i++)
                    {

                        selected = (bool)((DataGridViewCheckBoxCell)reportsDataGridView.Rows[i].Cells["reportsCheckboxColumn"]).Value;
                        if (selected)
                        {
                            selectionMade = true;
                            break;
                        }
                    }
                    reportShowButton.Enabled = selectionMade;
                    reportremoveButton.Enabled = selectionMade;
                }
                else if (e.ColumnIndex == 2)
                {//name, edit
                    DataGridViewTextBoxCell nameCell = (DataGridViewTextBoxCell)reportsDataGridView.Rows[e.RowIndex].Cells["reportsNameColumn"];

                    // Clearing the selection before moving the current cell keeps only the name
                    // cell selected; BeginEdit(true) selects all of its text.
                    reportsDataGridView.ClearSelection();
                    reportsDataGridView.CurrentCell = nameCell;
                    reportsDataGridView.BeginEdit(true);
                }

            }

        }

        private void reportsDataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking opens the report only outside edit mode, so double-clicking to
            // rename doesn't open it, and only on a row: a RowIndex of -1 is the header row.
            if (e.RowIndex != -1 && !reportsDataGridView.IsCurrentCellInEditMode)
            {//not editing
                showReportForRow(e.RowIndex);
            }
        }

        private void reportremoveButton_Click(object sender, EventArgs e)
        {

            // Only an explicit Yes goes on to delete the files.
            DialogResult dr = MessageBox.Show("Are you sure you want to remove the selected reports?", "Demonstration Mode", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if(dr == DialogResult.Yes)
            {
                removeReportFiles();
            }

           
        }
        /// <summary>
        /// Deletes the file of each checked report that still exists and drops from
        /// reportFilesDataList only the records whose file was deleted; records for files already
        /// missing stay listed. The list is committed and the grid rebuilt in every case.
        /// </summary>
        void removeReportFiles()
        {
            List<string> rFilePaths = new List<string>();

            for (int i = 0; i < reportsDataGridView.Rows.Count; i++)
            {
                DataGridViewCheckBoxCell cCheck = (DataGridViewCheckBoxCell)reportsDataGridView.Rows[i].Cells["reportsCheckboxColumn"];
                if ((bool)cCheck.Value)
                {
                    Dictionary<string, dynamic> reportDict = (Dictionary<string, dynamic>)reportsDataGridView.Rows[i].Tag;

                    string filePath = reportDict["filePath"];
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                        rFilePaths.Add(filePath);
                    }
                }
            }
            //clean up report file array

            foreach (string rFilePath in rFilePaths)
            {
                
                // Walks backwards so Remove doesn't skip the entry after a removed one; every
                // record with that path is dropped.
                for (int i = fileManager.reportFilesDataList.Count; i > 0; i--)
                {
                    Dictionary<string, dynamic> fDict = fileManager.reportFilesDataList[i-1];
                    if (fDict["filePath"] == rFilePath)
                    {
                        fileManager.reportFilesDataList.Remove(fDict);
                    }
                }

            }
            fileManager.commitReport();
            updateReportsDataGridView();
        }



        private void indexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The help book is looked up in a Resources folder beside the running executable.
            string helpBookPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\Resources\\FontDoctor10HelpBook\\FontDoctorHelp.html";
            Help.ShowHelp(this, helpBookPath);
        }
        private void MainForm_Move(object sender, EventArgs e)
        {
            // Moving the window closes any open quarantine info windows, as do a mouse-down and a
            // click on the form below.
            closeQuarantineInfoWindows();
        }



        private void MainForm_MouseDown(object sender, MouseEventArgs e)
        {
            closeQuarantineInfoWindows();

        }

        private void MainForm_Click(object sender, EventArgs e)
        {
            closeQuarantineInfoWindows();
        }

        /// <summary>
        /// Case-insensitive substring match of the search text against each quarantine row's font
        /// name. When nothing matches, the grid is emptied directly, because an empty search list
        /// makes updateQuarantineRowList show every row; for example "ari" matches "Arial" but
        /// "zzz" empties the grid. With no quarantine rows nothing changes, and empty text clears
        /// the search and shows everything.
        /// </summary>
        private void searchQuarantineTextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            string searchText = tb.Text.ToLower();
            if (searchText != "")
            {
                if (quarantineRowList.Count > 0)
                {
                    quarantineSearchRowList.Clear();
                    foreach (Dictionary<string, dynamic> qFile in quarantineRowList)
                    {
                        if (qFile["fontName"].ToLower().IndexOf(searchText) != -1)
                        {
                            quarantineSearchRowList.Add(qFile);
                        }
                    }

                    if (quarantineSearchRowList.Count > 0)
                    {
                        updateQuarantineRowList();
                    }
                    else
                    {
                        for (int i = quarantineDataGridView.Rows.Count; i > 0; i--)
                        {
                            quarantineDataGridView.Rows.RemoveAt(i - 1);
                        }
                    }
                }
            }
            else
            {//empty
                quarantineSearchRowList.Clear();
                updateQuarantineRowList();
            }

        }

        /// <summary>
        /// Reopens the last report when the manager exists, reports that it is ready and both the
        /// last report path and name are set; in every other case a new report is generated.
        /// </summary>
        private void reportButton_Click(object sender, EventArgs e)
        {
            bool reportIsReady = false;
            if(reportManager != null)
            {
                reportIsReady = reportManager.reportIsReady;
            }
            if(reportIsReady)
            {
                if(settings.lastReportFilePath != "" && settings.lastReportName != "")
                {
                    Dictionary<string, object> cellDict = new Dictionary<string, object>();
                    cellDict.Add("filePath", settings.lastReportFilePath);
                    cellDict.Add("reportName", settings.lastReportName);
                    showReport(cellDict);
                }
                else
                {
                    generateReport(true);
                    
                }
            }
            else
            {
                    generateReport(true);
            }
         
        }

        /// <summary>
        /// Same search scheme as the quarantine search, matched against each report's name across
        /// all report records.
        /// </summary>
        private void searchReportField_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            string searchText = tb.Text.ToLower();
            if (searchText != "")
            {
                if (fileManager.reportFilesDataList.Count > 0)
                {
                    reportsSearchRowList.Clear();
                    foreach (Dictionary<string, dynamic> rFile in fileManager.reportFilesDataList)
                    {
                        if (rFile["reportName"].ToLower().IndexOf(searchText) != -1)
                        {
                            reportsSearchRowList.Add(rFile);
                        }
                    }

                    if (reportsSearchRowList.Count > 0)
                    {
                        updateReportsDataGridView();
                    }
                    else
                    {
                        for (int i = reportsDataGridView.Rows.Count; i > 0; i--)
                        {
                            reportsDataGridView.Rows.RemoveAt(i - 1);
                        }
                    }
                }
            }
            else
            {//empty
                reportsSearchRowList.Clear();
                updateReportsDataGridView();
            }
        }

        private void reportsContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Check and uncheck all are offered only when the grid has rows.
            reportsCheckAllMenuItem.Enabled = reportsDataGridView.RowCount > 0;
            reportsUnceckAllMenuItem.Enabled = reportsDataGridView.RowCount > 0;
        }

        private void reportsCheckAllMenuItem_Click(object sender, EventArgs e)
        {
            bool selectionMade = false;
            for (int i = 0; i < reportsDataGridView.RowCount; i++)
            {
                ((DataGridViewCheckBoxCell)reportsDataGridView.Rows[i].Cells["reportsCheckboxColumn"]).Value = true;
                // True only when the grid has at least one row, so an empty grid leaves both
                // buttons off.
                selectionMade = true;
            }
            reportShowButton.Enabled = selectionMade;
            reportremoveButton.Enabled = selectionMade;
        }

        private void reportsSelectAllMenuItem_Click(object sender, EventArgs e)
        {
            // Selects the grid's rows for highlighting only; the checkboxes the buttons act on are
            // unchanged.
            reportsDataGridView.SelectAll();
        }

        private void reportsAboutFontDoctorMenuItem_Click(object sender, EventArgs e)
        {
            showAboutBoxForm();
        }

        private void quarantineContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            quarantineCheckAllMenuItem.Enabled = quarantineDataGridView.RowCount > 0;
            quarantineUncheckAllMenuItem.Enabled = quarantineDataGridView.RowCount > 0;
        }

        private void quarantineAboutMenuItem_Click(object sender, EventArgs e)
        {
            showAboutBoxForm();
        }

        private void quarantineCheckAllMenuItem_Click(object sender, EventArgs e)
        {
            bool selectionMade = false;
            for (int i = 0; i < quarantineDataGridView.RowCount; i++)
            {
                ((DataGridViewCheckBoxCell)quarantineDataGridView.Rows[i].Cells["actionCheckboxColumn"]).Value = true;
                selectionMade = true;
            }
            restoreButton.Enabled = selectionMade;
            removeButton.Enabled = selectionMade;
        }

        private void quarantineUncheckAllMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < quarantineDataGridView.RowCount; i++)
            {
                ((DataGridViewCheckBoxCell)quarantineDataGridView.Rows[i].Cells["actionCheckboxColumn"]).Value = false;
            }
            restoreButton.Enabled = false;
            removeButton.Enabled = false;
        }

        /// <summary>
        /// Saves a changed report name into its record. The Tag is the same dictionary held in
        /// reportFilesDataList, so the in-place change is what commitReport writes. If the renamed
        /// report is the one reportButton reopens, its stored name is updated too, so the two stay
        /// in step.
        /// </summary>
        private void reportsDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string name = (string)reportsDataGridView.Rows[e.RowIndex].Cells["reportsNameColumn"].Value;
            Dictionary<string, dynamic> rDict = (Dictionary<string, dynamic>)reportsDataGridView.Rows[e.RowIndex].Tag;
            if (rDict["reportName"] != name)
            {
                rDict["reportName"] = name;
                fileManager.commitReport();
                reportsDataGridView.Rows[e.RowIndex].Tag = rDict;
                if (settings.lastReportName != "")
                {
                    string filePath = rDict["filePath"];
                    if(settings.lastReportFilePath == filePath)
                    {
                        settings.lastReportName = name;
                    }
                }

                updateScanViewText();
            }
        }

        private void reportsUnceckAllMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < reportsDataGridView.RowCount; i++)
            {
                ((DataGridViewCheckBoxCell)reportsDataGridView.Rows[i].Cells["reportsCheckboxColumn"]).Value = false;

            }
            reportShowButton.Enabled = false;
            reportremoveButton.Enabled = false;
        }

        /// <summary>
        /// Ignored while fonts are being found or diagnosed. Each dropped path is written to the
        /// console, but only the first one is scanned.
        /// </summary>
        private void tabControl1_DragDrop(object sender, DragEventArgs e)
        {
            if (!(fileManager.isFindingFonts || diagnoseMgr.isDiagnosingFonts))
            {
               
               
                if (scanActivityPanelIsShwing)
                {
                    closeScanActivityPanel();
                }
                setButtonSelection(MainButtonType.Scan);
                string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (string f in fileList)
                {
                    Console.WriteLine(f);
                }
                startManualScan(fileList[0]);
            }
        }

        private void tabControl1_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect; any other data keeps the default None, so
            // DragDrop does not fire for it.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        private void scanAndOrganizeButton_Click(object sender, EventArgs e)
        {
            showOrganizeOptionsForm();
        }

        /// <summary>
        /// One row per quarantine record, or the search results while a search is active.
        /// </summary>
        public void updateQuarantineRowList()
        {
            // Rebuilt from the records on every call. Each row takes the first entry of the
            // per-font lists, so a file holding several fonts is listed under its first font's
            // name, style and type.
            quarantineRowList = new List<Dictionary<string, dynamic>>();
            foreach (Dictionary<string, dynamic> qDict in fileManager.quarantinedFilesDataList)
            {
                Dictionary<string, dynamic> rowDict = new Dictionary<string, dynamic>();
                rowDict.Add("fontName", qDict["fontNames"][0]);
                rowDict.Add("fontType", qDict["fontTypes"][0]);
                rowDict.Add("psName", qDict["fontPSnames"][0]);
                rowDict.Add("fontStyle", qDict["fontStyles"][0]);
                rowDict.Add("originalFilePath", qDict["originalFilePath"]);
                rowDict.Add("quarantineFileName", qDict["quarantineFileName"]);
                rowDict.Add("reason", qDict["reason"]);
                quarantineRowList.Add(rowDict);
            }

            // The search list is used only while it has entries; an empty one means no active
            // search.
            List<Dictionary<string, dynamic>> rows = quarantineSearchRowList.Count > 0 ? quarantineSearchRowList : quarantineRowList;
            quarantineDataGridView.Rows.Clear();
            foreach (Dictionary<string, dynamic> rowDict in rows)
            {
                string fontName = rowDict["fontName"];
                string reason = rowDict["reason"];
                // Columns are the info icon, an unchecked box, the name, the type label and the
                // reason with its "· " markers removed; for example "· Damaged " becomes
                // "Damaged".
                int row = quarantineDataGridView.Rows.Add(FontDoctor.Properties.Resources.info_blue_small, false, fontName, getFontTypeName(rowDict["fontType"]), reason.Replace("· ", "").Trim());
                quarantineDataGridView.Rows[row].Tag = rowDict;
            }
        }

        /// <summary>
        /// One row per report record, or the search results while a search is active, each row
        /// tagged with its record. A search result that was removed since is left out.
        /// </summary>
        public void updateReportsDataGridView()
        {
            // The Contains filter is a reference check against the current records, so a search
            // result deleted since the search ran is not shown.
            List<Dictionary<string, object>> rows = reportsSearchRowList.Count > 0 ? reportsSearchRowList : fileManager.reportFilesDataList;
            reportsDataGridView.Rows.Clear();
            foreach (Dictionary<string, dynamic> rDict in rows.Where(fileManager.reportFilesDataList.Contains))
            {
                int row = reportsDataGridView.Rows.Add(false, rDict["date"], rDict["reportName"], rDict["fd_total_examined"], rDict["fd_total_problems"]);
                reportsDataGridView.Rows[row].Tag = rDict;
            }
            // All rows start unchecked, so the show and remove buttons are turned off.
            reportShowButton.Enabled = false;
            reportremoveButton.Enabled = false;
        }

        private void exportFontDataMenu_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Title = "Export Font Data";
            saveDialog.Filter = "Text files (*.txt)|*.txt";
            // Suggests a default file name; the text filter leaves only .txt files in the dialog
            // list.
            saveDialog.FileName = "Font Data.txt";
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                exportFontData(saveDialog.FileName);
            }
        }

        /// <summary>
        /// Writes the fonts of the last scan, one tab-separated line per font after a header line.
        /// </summary>
        void exportFontData(string filePath)
        {
            // Each font inside a file gets its own line carrying that file's path, so a file with
            // two fonts gives two lines with the same path. Its error descriptions are joined with
            // "; " into the last column.
            List<string> lines = new List<string>();
            lines.Add("Font Name\tPostScript Name\tFamily\tStyle\tType\tFoundry\tVersion\tFile Path\tDiagnosis");
            foreach (FDFontFile fontFile in dataManager.fontFileItems)
            {
                foreach (FDStatus fontStatus in fontFile.fontStatusList)
                {
                    lines.Add(string.Join("\t", fontStatus.fontName, fontStatus.PSname, fontStatus.familyName, fontStatus.fontStyle,
                        getFontTypeName(fontStatus.fontType), fontStatus.fontFoundry, fontStatus.fontVersion, fontFile.filePath,
                        string.Join("; ", fontStatus.fontErrorsInfo)));
                }
            }
            // Overwrites any existing file at the chosen path.
            File.WriteAllLines(filePath, lines);
        }

        protected override void Dispose(bool disposing)
        {
            // Designer-created components are disposed only during an explicit dispose, before the
            // base form releases its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
