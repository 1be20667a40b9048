/*
 * Tests resolving problem fonts from the diagnosis window and handling them afterwards in the
 * quarantine tab. Each test scans a temporary folder, opens the diagnosis window through
 * Ui.ScanWithProblems and presses Resolve Issues. It then keeps the UI pumping until the
 * background work shows up in the grids and on disk. Resolve moves files into FileManager's
 * quarantine folder and records each move. Restore, remove and search then act on the quarantine
 * grid, whose row tags hold those records with quarantineFileName and originalFilePath.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FontDoctor.Tests
{
    public class QuarantineTests
    {
        /// <summary>
        /// Uses PerformClick, so the button's enabled state and click handler are both exercised.
        /// </summary>
        static void resolve(DiagnosisActionWindow window)
        {
            Ui.Get<Button>(window, "resolveIssuesButton").PerformClick();
        }

        [Fact]
        public void ResolveIssuesIsHeldBackWhileNotRegistered()
        {
            using (TempFolder folder = TempFolder.WithProblemFonts(false))
            {
                MainForm form = Ui.NewMainForm();
                DiagnosisActionWindow window = Ui.ScanWithProblems(form, folder.Path);

                // When the program is not registered, Resolve shows a notice instead of acting.
                // AnswerMessageBox closes the notice with OK and returns its text.
                string notice = Ui.AnswerMessageBox(DialogResult.OK, () =>
                {
                    resolve(window);
                    // Pumping gives any quarantine work time to run, so the unchanged file and the
                    // empty list show that nothing moved.
                    Ui.Pump(1500);
                });

                Assert.Contains("Not Registered", notice);
                Assert.True(File.Exists(Path.Combine(folder.Path, "Damaged.ttf")));
                Assert.Empty(Ui.Get<FileManager>(form, "fileManager").quarantinedFilesDataList);
                Ui.Close(form);
            }
        }

        [Fact]
        public void ResolveIssuesQuarantinesProblemFontsAndTheQuarantineRestoresRemovesAndSearches()
        {
            using (TempFolder folder = TempFolder.WithProblemFonts(false))
            {
                MainForm form = Ui.NewMainForm();
                Program.isWindowCacheMode = false;
                DiagnosisActionWindow window = Ui.ScanWithProblems(form, folder.Path);
                resolve(window);
                // No second resolve can start while this one runs.
                Assert.False(Ui.Get<Button>(window, "resolveIssuesButton").Enabled);
                DataGridView grid = Ui.Get<DataGridView>(form, "quarantineDataGridView");
                // All three problem fonts reach the quarantine grid, and the diagnosis window
                // hides when the work is done.
                Ui.PumpUntil(() => !window.Visible && grid.Rows.Count == 3);

                FileManager fileManager = Ui.Get<FileManager>(form, "fileManager");
                // Every file, not only the damaged font, has left the scanned folder.
                Assert.Empty(Directory.GetFiles(folder.Path));
                foreach (Dictionary<string, object> record in fileManager.quarantinedFilesDataList)
                {
                    // Each record's quarantineFileName names the file inside the quarantine
                    // folder, while the original location is kept in originalFilePath.
                    Assert.True(File.Exists(Path.Combine(fileManager.getQuarantineFolder(), (string)record["quarantineFileName"])));
                }

                Ui.ShowTab(form, MainButtonType.Quarantine);

                // Search by font name, then clear the search.
                TextBox search = Ui.Get<TextBox>(form, "searchQuarantineTextBox");
                // "lone" matches two of the three rows, and clearing the text shows all three
                // again.
                search.Text = "lone";
                Assert.Equal(2, grid.Rows.Count);
                search.Text = "";
                Assert.Equal(3, grid.Rows.Count);

                // A restore that moves nothing, a file standing where the font was, gives the window back.
                File.WriteAllText(Path.Combine(folder.Path, "LoneBitmap.pfm"), "");
                // Checks the row by invoking the grid's cell-content click handler on column 1 of
                // that row.
                Ui.Click(grid, "quarantineDataGridView_CellContentClick", form, 1, rowOf(grid, "LoneBitmap.pfm"));
                Ui.Get<Button>(form, "restoreButton").PerformClick();
                // The restore ends when the scan menu item and the grid are enabled again. The row
                // count stays 3 because the occupied path stopped the move.
                Ui.PumpUntil(() => Ui.Get<ToolStripMenuItem>(form, "customScanMenuItem").Enabled && grid.Enabled);
                Assert.Equal(3, grid.Rows.Count);

                // Restore the damaged font to where it came from.
                int row = rowOf(grid, "Damaged.ttf");
                Ui.Click(grid, "quarantineDataGridView_CellContentClick", form, 1, row);
                Ui.Get<Button>(form, "restoreButton").PerformClick();
                // A successful restore removes the row and puts the file back at its original
                // path.
                Ui.PumpUntil(() => grid.Rows.Count == 2);
                Assert.True(File.Exists(Path.Combine(folder.Path, "Damaged.ttf")));

                // Remove the PostScript font for good.
                row = rowOf(grid, "LonePS.pfb");
                // The quarantine path is read before removing, because the row and its tag are
                // gone afterwards.
                string quarantined = Path.Combine(fileManager.getQuarantineFolder(), (string)((Dictionary<string, object>)grid.Rows[row].Tag)["quarantineFileName"]);
                Ui.Click(grid, "quarantineDataGridView_CellContentClick", form, 1, row);
                Ui.Get<Button>(form, "removeButton").PerformClick();
                // Remove takes effect without pumping: the row and the quarantined file are gone
                // at once, and the font does not return to its source folder.
                Assert.Equal(1, grid.Rows.Count);
                Assert.False(File.Exists(quarantined));
                Assert.False(File.Exists(Path.Combine(folder.Path, "LonePS.pfb")));

                // The quarantine list is kept on disk.
                Assert.Single(new FileManager(new DataManager(), new FDHelperCommunications()).quarantinedFilesDataList);
                Ui.Close(form);
            }
        }

        [Fact]
        public void ResolveActsOnTheRowsCheckedInASortedGridAndKeepsTheWindowForAFontThatCannotBeMoved()
        {
            using (TempFolder folder = TempFolder.WithProblemFonts(false))
            {
                MainForm form = Ui.NewMainForm();
                Program.isWindowCacheMode = false;
                DiagnosisActionWindow window = Ui.ScanWithProblems(form, folder.Path);
                FileManager fileManager = Ui.Get<FileManager>(form, "fileManager");
                // A folder where the PostScript font would go in the quarantine keeps it from moving.
                string blocker = Path.Combine(fileManager.getQuarantineFolder(), "LonePS.pfb");
                // A directory with the font's file name occupies the target path, so moving that
                // font into the quarantine fails.
                Directory.CreateDirectory(blocker);
                DataGridView grid = Ui.Get<DataGridView>(window, "dataGridView1");
                // Sorting makes grid indexes differ from the "row" index stored in each tag, as
                // the next assert confirms. Resolve must therefore find fonts through the tags and
                // not through positions.
                grid.Sort(grid.Columns["DiagnosisColumn"], ListSortDirection.Descending);
                DataGridViewRow bitmapRow = grid.Rows.Cast<DataGridViewRow>().First(r => ((FDFontFile)((Dictionary<string, object>)r.Tag)["fontFile"]).filePath.EndsWith("LoneBitmap.pfm"));
                Assert.NotEqual(bitmapRow.Index, (int)((Dictionary<string, object>)bitmapRow.Tag)["row"]);
                // Clicking column 3 of the bitmap row unchecks it, so only the other two fonts are
                // resolved.
                Ui.Click(grid, "dataGridView1_CellContentClick", window, 3, bitmapRow.Index);
                Button resolveButton = Ui.Get<Button>(window, "resolveIssuesButton");
                resolve(window);
                // Resolve either re-enables its button after a failure or hides the window when
                // all succeed, and either one ends the wait.
                Ui.PumpUntil(() => resolveButton.Enabled || !window.Visible);

                // Only the damaged font moved. The window stays open with the failed row and the
                // unchecked row, and one font is counted as quarantined.
                Assert.True(window.Visible);
                Assert.False(File.Exists(Path.Combine(folder.Path, "Damaged.ttf")));
                Assert.True(File.Exists(Path.Combine(folder.Path, "LonePS.pfb")));
                Assert.True(File.Exists(Path.Combine(folder.Path, "LoneBitmap.pfm")));
                Assert.Equal(1, fileManager.fd_total_quarantined);
                Assert.Equal(2, grid.Rows.Count);

                // Tried again once the way is clear, the font that failed moves and the unchecked one stays.
                Directory.Delete(blocker);
                // The same two rows are still checked and unchecked, so only the previously
                // blocked font moves this time.
                resolve(window);
                Ui.PumpUntil(() => !window.Visible);
                Assert.False(File.Exists(Path.Combine(folder.Path, "LonePS.pfb")));
                Assert.True(File.Exists(Path.Combine(folder.Path, "LoneBitmap.pfm")));
                Ui.Close(form);
            }
        }

        [Fact]
        public void RestoringMoreThanTenFontsClosesItsProgressWindow()
        {
            using (TempFolder folder = new TempFolder())
            {
                // Eleven fonts, one more than ten, so the restore below goes through the
                // many-files path with its progress window.
                for (int i = 0; i < 11; i++)
                {
                    Fonts.TrueType(folder.File("Damaged" + i + ".ttf"), "Damaged" + i, damaged: true);
                }
                MainForm form = Ui.NewMainForm();
                Program.isWindowCacheMode = false;
                DiagnosisActionWindow window = Ui.ScanWithProblems(form, folder.Path);
                resolve(window);
                DataGridView grid = Ui.Get<DataGridView>(form, "quarantineDataGridView");
                Ui.PumpUntil(() => !window.Visible && grid.Rows.Count == 11);

                Ui.ShowTab(form, MainButtonType.Quarantine);
                // Calling the check-all handler checks every row, so all eleven are restored in
                // one go.
                Ui.Call(form, "quarantineCheckAllMenuItem_Click", null, EventArgs.Empty);
                Ui.Get<Button>(form, "restoreButton").PerformClick();
                Ui.PumpUntil(() => grid.Rows.Count == 0);

                // All eleven files are back in the folder and no ProgressWindow is left open.
                Assert.Equal(11, Directory.GetFiles(folder.Path).Length);
                Assert.Empty(Application.OpenForms.OfType<ProgressWindow>());
                Ui.Close(form);
            }
        }

        /// <summary>
        /// Returns the grid index of the row whose tag's originalFilePath has the given file name.
        /// First throws if no row matches, which fails the test.
        /// </summary>
        static int rowOf(DataGridView grid, string fileName)
        {
            return grid.Rows.Cast<DataGridViewRow>().First(r => Path.GetFileName((string)((Dictionary<string, object>)r.Tag)["originalFilePath"]) == fileName).Index;
        }

        [Fact]
        public void RepairRenamesAFontWithABadFileNameInPlace()
        {
            using (TempFolder folder = new TempFolder())
            {
                // The file name "renamed.ttf" differs from the font's name "Proper-Name", giving
                // the rename something to do.
                Fonts.TrueType(folder.File("renamed.ttf"), "Proper-Name", damaged: true);
                MainForm form = Ui.NewMainForm();
                Program.isWindowCacheMode = false;
                DiagnosisActionWindow window = Ui.ScanWithProblems(form, folder.Path);
                // The status of the single problem font, held in the diagnosis manager's list
                // under "fontStatus".
                FDStatus status = (FDStatus)Ui.Get<DiagnosisManager>(form, "diagnoseMgr").problemFontsList[0]["fontStatus"];
                // No diagnosis in these files reports a bad file name; the repair acts on one that does.
                status.fontErrorsInfo.Clear();
                status.fixedErrors.Clear();
                status.fixedErrorMessages.Clear();
                // "Bad File Name" is now the only error, so resolve renames the file in place
                // instead of quarantining it.
                status.setFontErrorInfo("Bad File Name");

                resolve(window);
                Ui.PumpUntil(() => !window.Visible);

                // The file takes the font's name with no extension and stays in the same folder.
                Assert.True(File.Exists(Path.Combine(folder.Path, "Proper-Name")));
                Assert.False(File.Exists(Path.Combine(folder.Path, "renamed.ttf")));
                // The rename is recorded as the first entry of the status's fixedErrors.
                Assert.Equal(1u, status.fixedErrors[0]);
                Ui.Close(form);
            }
        }
    }
}
