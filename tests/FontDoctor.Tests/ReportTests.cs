/*
 * Runs the report features of the main form from end to end. One test scans a folder of problem
 * fonts and checks the HTML report that the report button writes. Another checks the Reports tab's
 * rename, search and remove actions. The last two check a double click on the grid header and the
 * help menu. Each test builds its own MainForm and closes it at the end. Reports are read back
 * through the form's FileManager, whose reportFilesDataList entries hold each report's "filePath"
 * and "reportName".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace FontDoctor.Tests
{
    public class ReportTests
    {
        [Fact]
        public void ReportButtonWritesTheReportListsItAndOpensItsWindow()
        {
            // The counts asserted below cover the fixture's fonts together with the Tags.ttf
            // written next.
            using (TempFolder folder = TempFolder.WithProblemFonts(true))
            {
                // Names are shown as text, whatever characters they hold.
                Fonts.TrueType(folder.File("Tags.ttf"), "Tags<i>", damaged: true);
                MainForm form = Ui.NewMainForm();
                DiagnosisActionWindow window = Ui.ScanWithProblems(form, folder.Path);
                Ui.Get<Button>(form, "reportButton").PerformClick();
                FileManager fileManager = Ui.Get<FileManager>(form, "fileManager");
                DataGridView grid = Ui.Get<DataGridView>(form, "reportsDataGridView");
                // The report is read only once there is exactly one grid row and an FDReportWindow
                // is open.
                Ui.PumpUntil(() => grid.Rows.Count == 1 && Application.OpenForms.OfType<FDReportWindow>().Any());

                string html = File.ReadAllText((string)fileManager.reportFilesDataList[0]["filePath"]);
                // Each count must be followed by "<", so "<td>5<" matches 5 but would not match
                // 50.
                Assert.Matches("Fonts examined:</td><td>5<", html);
                Assert.Matches("Problems found:</td><td>4<", html);
                Assert.Matches("Healthy fonts:</td><td>1<", html);
                // Each problem row carries an inline background colour, so four such rows match
                // the four problems and the healthy font adds none.
                Assert.Equal(4, Regex.Matches(html, "<tr style=\"background-color: #").Count);
                // The name "Tags<i>" must appear escaped, both in bold with " Full" after it and
                // inside a span. No raw "<i>" may be left anywhere in the page.
                Assert.Contains("<b>Tags&lt;i&gt; Full</b>", html);
                Assert.Contains(">Tags&lt;i&gt;</span>", html);
                Assert.DoesNotContain("<i>", html);
                Assert.Contains("Damaged-Regular Full", html);
                Assert.Contains("LonePS-Regular", html);
                Assert.Contains("LoneBitmap-Regular", html);
                // The negative lookahead fails on any "<fd_" other than "<fd_diagnosis_table>" or
                // "<fd_diagnosis_row>", so no other such tag may be left in the output.
                Assert.DoesNotMatch("<fd_(?!diagnosis_table>|diagnosis_row>)", html);
                Assert.True(File.Exists(Path.Combine(fileManager.getReportFolder(), "FDIcon.png")));
                // Column 3 of the new row holds the count of fonts examined, as the string "5".
                Assert.Equal("5", grid.Rows[0].Cells[3].Value);
                Ui.Close(form);
            }
        }

        [Fact]
        public void ReportsTabRenamesSearchesAndRemovesReports()
        {
            using (TempFolder folder = TempFolder.WithProblemFonts(true))
            {
                MainForm form = Ui.NewMainForm();
                DiagnosisActionWindow window = Ui.ScanWithProblems(form, folder.Path);
                window.Close();
                FileManager fileManager = Ui.Get<FileManager>(form, "fileManager");
                DataGridView grid = Ui.Get<DataGridView>(form, "reportsDataGridView");
                // Closing the diagnosis window saved one report; make a second one.
                Ui.PumpUntil(() => grid.Rows.Count == 1);
                // This second report gives the grid two rows, so the rename and search steps can
                // tell records apart.
                form.generateReport(false);
                Ui.PumpUntil(() => grid.Rows.Count == 2);
                Ui.ShowTab(form, MainButtonType.Reports);

                // The edit sets the cell, then calls the CellEndEdit handler for column 2, row 1.
                // The check uses a freshly built FileManager, so the new name must have been
                // stored, not only held in memory.
                grid.Rows[1].Cells[2].Value = "Renamed Report";
                Ui.Click(grid, "reportsDataGridView_CellEndEdit", form, 2, 1);
                Assert.Equal("Renamed Report", new FileManager(new DataManager(), new FDHelperCommunications()).reportFilesDataList[1]["reportName"]);

                TextBox search = Ui.Get<TextBox>(form, "searchReportField");
                // A filter that matches nothing empties the grid. "renamed" then finds "Renamed
                // Report" despite the case difference.
                search.Text = "no such report";
                Assert.Empty(grid.Rows.Cast<DataGridViewRow>());
                search.Text = "renamed";
                Assert.Single(grid.Rows.Cast<DataGridViewRow>());

                // While searching, the row and the record it shows are at different places.
                string firstName = (string)fileManager.reportFilesDataList[0]["reportName"];
                // With the filter on, grid row 0 shows record 1. Editing row 0 must therefore
                // rename the second record, and the list order firstName, "Zeta" confirms it.
                grid.Rows[0].Cells[2].Value = "Zeta";
                Ui.Click(grid, "reportsDataGridView_CellEndEdit", form, 2, 0);
                Assert.Equal(new[] { firstName, "Zeta" }, fileManager.reportFilesDataList.Select(r => (string)r["reportName"]));

                // Row 0 still shows that second record, so its file is the one expected to be
                // deleted.
                string removedPath = (string)fileManager.reportFilesDataList[1]["filePath"];
                Ui.Click(grid, "reportsDataGridView_CellContentClick", form, 0, 0);
                Ui.AnswerMessageBox(DialogResult.Yes, () => Ui.Get<Button>(form, "reportremoveButton").PerformClick());
                Assert.False(File.Exists(removedPath));
                // Only the first record is left, and the filter still hides it. Clearing the
                // search text brings it back as the only row.
                Assert.Equal(firstName, (string)fileManager.reportFilesDataList.Single()["reportName"]);
                Assert.Empty(grid.Rows.Cast<DataGridViewRow>());
                search.Text = "";
                Assert.Equal(firstName, grid.Rows.Cast<DataGridViewRow>().Single().Cells[2].Value);
                Ui.Close(form);
            }
        }

        [Fact]
        public void DoubleClickingTheReportsGridHeaderOpensNothing()
        {
            MainForm form = Ui.NewMainForm();
            Ui.ShowTab(form, MainButtonType.Reports);
            // Row index -1 is the column header. The test has no assertions, so it passes as long
            // as the double-click handler throws nothing there.
            Ui.Click(Ui.Get<DataGridView>(form, "reportsDataGridView"), "reportsDataGridView_CellContentDoubleClick", form, 2, -1);
            Ui.Close(form);
        }

        [Fact]
        public void HelpOpensTheHelpPagesWithTheHelpViewer()
        {
            using (TempFolder folder = new TempFolder())
            {
                string argumentsFile = folder.File("arguments.txt");
                string viewer = folder.File("viewer.sh");
                // Each run of the script appends its arguments as one line to arguments.txt, so
                // two lines mean two viewer launches.
                File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" >> " + argumentsFile + "\n");
                System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);

                MainForm form = Ui.NewMainForm();
                Ui.Get<ToolStripMenuItem>(form, "indexToolStripMenuItem").PerformClick();
                Ui.Get<ToolStripMenuItem>(form, "duplicatesHelpMenuItem").PerformClick();
                // One line for each of the two menu items clicked.
                Ui.PumpUntil(() => File.Exists(argumentsFile) && File.ReadAllLines(argumentsFile).Length == 2);

                // The viewer runs once for each item, in either order.
                string[] calls = File.ReadAllLines(argumentsFile).OrderBy(call => call.Contains("#")).ToArray();
                string index = calls[0].Trim();
                Assert.EndsWith("FontDoctorHelp.html", index);
                Assert.Contains("settings.html", File.ReadAllText(index));
                // The topic argument is a URI. Its Fragment includes the "#", and LocalPath gives
                // the page that must contain the matching id.
                Uri topic = new Uri(calls[1].Trim());
                Assert.Equal("#find_duplicate_fonts", topic.Fragment);
                Assert.Contains("id=\"find_duplicate_fonts\"", File.ReadAllText(topic.LocalPath));
                Ui.Close(form);
            }
        }
    }
}
