/*
 * Runs full scans through MainForm on temporary font folders and checks what DiagnosisManager
 * reports. It also checks the counts a scan saves in Settings, the diagnosis window and progress
 * label, cancelling during the search for fonts, the optional font activation check, and exporting
 * font data as tab-separated text. Entries of problemFontsList are dictionaries whose "fontFile"
 * is an FDFontFile and whose "diagnosisType" is a DiagnosisType. The tests key them by file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FontDoctor.Properties;
using Xunit;

namespace FontDoctor.Tests
{
    public class ScanTests
    {
        [Fact]
        public void ManualScanDiagnosesEachKindOfProblem()
        {
            using (TempFolder folder = new TempFolder())
            {
                // Eight files: one damaged, one good, a PostScript font and a bitmap font each
                // alone, one matched pair, and two same-named duplicates in separate subfolders.
                Fonts.TrueType(folder.File("Damaged.ttf"), "Damaged-Regular", damaged: true);
                Fonts.TrueType(folder.File("Good.ttf"), "Good-Regular");
                Fonts.PostScript(folder.File("LonePS.pfb"), "LonePS-Regular");
                Fonts.Bitmap(folder.File("LoneBitmap.pfm"), "LoneBitmap-Regular");
                Fonts.PostScript(folder.File("Pair.pfb"), "Pair-Regular");
                Fonts.Bitmap(folder.File("Pair.pfm"), "Pair-Regular");
                Fonts.TrueType(folder.File("one/Dup.ttf"), "Dup-Regular");
                Fonts.TrueType(folder.File("two/Dup.ttf"), "Dup-Regular");

                MainForm form = Ui.NewMainForm();
                Settings.Default.matchVersionNumbers = false;
                Ui.Scan(form, folder.Path);

                DiagnosisManager diagnoseMgr = Ui.Get<DiagnosisManager>(form, "diagnoseMgr");
                // Both duplicates are named Dup.ttf, so a problem entry for each would throw on
                // the repeated key. Only one entry for them may exist. The four expected keys are
                // Damaged, LonePS, LoneBitmap and Dup; Good and the pair are not problems.
                Dictionary<string, DiagnosisType> found = diagnoseMgr.problemFontsList.ToDictionary(
                    p => Path.GetFileName(((FDFontFile)p["fontFile"]).filePath), p => (DiagnosisType)p["diagnosisType"]);
                Assert.Equal(4, found.Count);
                Assert.Equal(DiagnosisType.kFileStructure, found["Damaged.ttf"]);
                Assert.Equal(DiagnosisType.kMissingBitmaps, found["LonePS.pfb"]);
                Assert.Equal(DiagnosisType.kMissingPostscripts, found["LoneBitmap.pfm"]);
                Assert.Equal(DiagnosisType.kDuplicateFonts, found["Dup.ttf"]);
                // The total counts all eight files, while only the four problem files count as
                // problems.
                Assert.Equal(8, Settings.Default.lastScanTotalCount);
                Assert.Equal(4, Settings.Default.lastScanProblemCount);

                DiagnosisActionWindow window = Ui.Get<DiagnosisActionWindow>(form, "diagnosisActionWindow");
                // The window must be visible before its grid rows are counted.
                Ui.PumpUntil(() => window.Visible);
                Assert.Equal(4, Ui.Get<DataGridView>(window, "dataGridView1").Rows.Count);
                Assert.Equal("Font Problems Were Found", Ui.Get<Label>(form, "progressLabel").Text);
                Ui.Close(form);
            }
        }

        [Fact]
        public void CheckFontActivationLoadsEachFontAndFlagsEachOneThatCannotBeLoaded()
        {
            using (TempFolder folder = TempFolder.WithProblemFonts(false))
            {
                // The copied DejaVuSans is the one font here that a loader can use. The test needs
                // that file at this fixed Linux path.
                File.Copy("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", folder.File("Good.ttf"));
                // Sound in the tables the diagnosis reads, but no font that a loader can use.
                Fonts.TrueType(folder.File("Unloadable.ttf"), "Unloadable-Regular");
                // Runs a whole scan with the given activation setting. It returns one sorted
                // string per problem: file name, diagnosis type, and all error texts joined by
                // ";".
                Func<bool, string[]> diagnose = activation =>
                {
                    MainForm form = Ui.NewMainForm();
                    Settings.Default.checkFontActivation = activation;
                    Ui.Scan(form, folder.Path);
                    string[] found = Ui.Get<DiagnosisManager>(form, "diagnoseMgr").problemFontsList.Select(p =>
                        Path.GetFileName(((FDFontFile)p["fontFile"]).filePath) + " " + p["diagnosisType"] + " " +
                        string.Join(";", ((FDFontFile)p["fontFile"]).fontStatusList.SelectMany(status => status.fontErrorsInfo))).OrderBy(p => p).ToArray();
                    Ui.Close(form);
                    return found;
                };
                // Without activation there are three problems. With it Unloadable.ttf adds a
                // fourth, reported as kBadFileStructure.
                Assert.Equal(3, diagnose(false).Length);
                string[] with = diagnose(true);
                Assert.Equal(4, with.Length);
                Assert.Contains("Unloadable.ttf kBadFileStructure Couldn't Activate Font", with);
                // Every problem entry, the first three included, carries the activation error, so
                // only Good.ttf loads.
                Assert.All(with, p => Assert.Contains("Couldn't Activate Font", p));
            }
        }

        [Fact]
        public void ACleanFolderEndsWithNoProblemsAndNoDiagnosisWindow()
        {
            using (TempFolder folder = new TempFolder())
            {
                Fonts.TrueType(folder.File("Good.ttf"), "Good-Regular");
                Fonts.PostScript(folder.File("Pair.pfb"), "Pair-Regular");
                Fonts.Bitmap(folder.File("Pair.pfm"), "Pair-Regular");
                MainForm form = Ui.NewMainForm();
                Ui.Scan(form, folder.Path);

                // A clean scan never creates the diagnosis window, so the field stays null.
                Assert.Equal("No Problems Found!", Ui.Get<Label>(form, "progressLabel").Text);
                Assert.Null(Ui.Get<DiagnosisActionWindow>(form, "diagnosisActionWindow"));
                Assert.Equal(0, Settings.Default.lastScanProblemCount);
                // The pair counts as two fonts, giving three fonts examined.
                Assert.Contains("Fonts Examined: 3", Ui.Get<TextBox>(form, "statisticsTextView").Text);
                Ui.Close(form);
            }
        }

        [Fact]
        public void CancelStopsTheSearchForFonts()
        {
            using (TempFolder folder = new TempFolder())
            {
                string font = Fonts.TrueType(folder.File("Font.ttf"), "Font-Regular");
                // 2000 copies are spread over 20 subfolders by i % 20; for example, i = 45 goes to
                // f5/Font45.ttf.
                for (int i = 0; i < 2000; i++)
                {
                    File.Copy(font, folder.File("f" + (i % 20) + "/Font" + i + ".ttf"));
                }
                MainForm form = Ui.NewMainForm();
                FileManager fileManager = Ui.Get<FileManager>(form, "fileManager");
                // The scan starts directly. Cancel is pressed only once isFindingFonts is true, so
                // it lands during the search.
                form.startManualScan(folder.Path);
                Ui.PumpUntil(() => fileManager.isFindingFonts);
                Ui.Get<Button>(form, "scanCancelButton").PerformClick();
                // The button reads "Done" once the scan has stopped.
                Ui.PumpUntil(() => Ui.Get<Button>(form, "scanCancelButton").Text == "Done");

                Assert.Equal("Scan was canceled", Ui.Get<Label>(form, "progressLabel").Text);
                // The folder holds 2001 fonts, the original and its 2000 copies. Any count up to
                // 1999 shows the search stopped early.
                Assert.InRange(Ui.Get<DataManager>(form, "dataManager").fontFileItems.Count, 0, 1999);
                Assert.False(Ui.Get<DiagnosisManager>(form, "diagnoseMgr").isDiagnosingFonts);
                Ui.Close(form);
            }
        }

        [Fact]
        public void ExportFontDataWritesOneLinePerFontAndNothingWhenCancelled()
        {
            using (TempFolder folder = new TempFolder())
            {
                string one = Fonts.TrueType(folder.File("One.ttf"), "One-Regular");
                string two = Fonts.TrueType(folder.File("Two.ttf"), "Two-Regular");
                MainForm form = Ui.NewMainForm();
                Ui.Scan(form, folder.Path);
                ToolStripMenuItem exportMenu = Ui.Get<ToolStripMenuItem>(form, "exportFontDataMenu");
                Assert.True(exportMenu.Enabled);

                // Cancelling the save dialog writes nothing, so the folder still holds only the
                // two fonts.
                Ui.AnswerDialog("DialogForm", DialogResult.Cancel, () => exportMenu.PerformClick());
                Assert.Equal(2, Directory.GetFiles(folder.Path).Length);

                string exported = Path.Combine(folder.Path, "fonts.txt");
                // Calling exportFontData with a path skips the dialog.
                Ui.Call(form, "exportFontData", exported);
                string[] lines = File.ReadAllLines(exported);
                // A header line plus one line per font gives 3 lines.
                Assert.Equal(3, lines.Length);
                Assert.StartsWith("Font Name\tPostScript Name\tFamily\tStyle\tType", lines[0]);
                string[] fields = lines.Single(l => l.Contains("One-Regular")).Split('\t');
                // Fields 0 to 5 are checked by value, field 6 is skipped, and field 7 must be the
                // font's full path.
                Assert.Equal(new[] { "One-Regular Full", "One-Regular", "Test Family", "Plain", "TrueType", "Bitstream" }, fields.Take(6));
                Assert.Equal(one, fields[7]);
                Assert.Contains(lines, l => l.Contains(two));
                Ui.Close(form);
            }
        }
    }
}
