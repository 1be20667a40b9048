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
                Dictionary<string, DiagnosisType> found = diagnoseMgr.problemFontsList.ToDictionary(
                    p => Path.GetFileName(((FDFontFile)p["fontFile"]).filePath), p => (DiagnosisType)p["diagnosisType"]);
                Assert.Equal(4, found.Count);
                Assert.Equal(DiagnosisType.kFileStructure, found["Damaged.ttf"]);
                Assert.Equal(DiagnosisType.kMissingBitmaps, found["LonePS.pfb"]);
                Assert.Equal(DiagnosisType.kMissingPostscripts, found["LoneBitmap.pfm"]);
                Assert.Equal(DiagnosisType.kDuplicateFonts, found["Dup.ttf"]);
                Assert.Equal(8, Settings.Default.lastScanTotalCount);
                Assert.Equal(4, Settings.Default.lastScanProblemCount);

                DiagnosisActionWindow window = Ui.Get<DiagnosisActionWindow>(form, "diagnosisActionWindow");
                Ui.PumpUntil(() => window.Visible);
                Assert.Equal(4, Ui.Get<DataGridView>(window, "dataGridView1").Rows.Count);
                Assert.Equal("Font Problems Were Found", Ui.Get<Label>(form, "progressLabel").Text);
                window.Close();
                form.Close();
            }
        }
    }
}
