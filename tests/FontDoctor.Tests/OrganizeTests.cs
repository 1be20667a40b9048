/*
 * Tests Scan & Organize, which copies or moves scanned fonts into a destination tree of foundry,
 * initial-letter and family folders, naming each file by its postscript name or its font name. The
 * organize helper fills in the options window as a user would and waits for the scan to end. Each
 * test then checks the files on disk, the settings the run leaves behind, and, for a font that
 * cannot be written, the status and the report.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FontDoctor.Properties;
using Xunit;

namespace FontDoctor.Tests
{
    public class OrganizeTests
    {
        /// <summary>
        /// Chooses the options and folders in the organize window and starts its scan, as Scan &amp;
        /// Organize does, then waits until the scan has ended.
        /// </summary>
        static void organize(MainForm form, string source, string destination, bool copy, bool postscriptNames, bool folders)
        {
            // Set before the window opens. The program clears it once the organize run ends, as
            // the first test asserts.
            Settings.Default.organizeFonts = true;
            OrganizeOptionsForm options = new OrganizeOptionsForm();
            options.mainForm = form;
            options.Show();
            // The three folder boxes are set together. Either fonts nest in foundry,
            // initial-letter and family folders, or they land flat in the destination.
            Ui.Get<RadioButton>(options, copy ? "copyFontsButton" : "moveFontsButton").Checked = true;
            Ui.Get<RadioButton>(options, postscriptNames ? "usePostscriptNameForFontsButton" : "useFontNameForFontsButton").Checked = true;
            Ui.Get<CheckBox>(options, "foundryCheckbox").Checked = folders;
            Ui.Get<CheckBox>(options, "createAlphaFoldersButton").Checked = folders;
            Ui.Get<CheckBox>(options, "familyNameCheckbox").Checked = folders;
            // The paths are written straight into the window's fields, bypassing the folder
            // pickers.
            Ui.Set(options, "inputFolderPath", source);
            Ui.Set(options, "outputFolderPath", destination);
            // Invoking the Continue handler starts the scan with the chosen options.
            Ui.Call(options, "continueButton_Click", null, EventArgs.Empty);
            // The scan is over when its cancel button reads "Done". The organize output path is
            // emptied once the organize state is cleared, so the wait needs both conditions.
            Ui.PumpUntil(() => Ui.Get<Button>(form, "scanCancelButton").Text == "Done" && form.organizeOutputFolderPath == "");
        }

        [Fact]
        public void ScanAndOrganizeCopiesFontsIntoTheChosenFoldersAndNamesAndAPlainScanAfterItOrganizesNothing()
        {
            using (TempFolder source = new TempFolder())
            using (TempFolder destination = new TempFolder())
            {
                // The foundry string is expected to become the short folder name in the first
                // assertion below, while a foundry that is not recognised goes to "Generic".
                Fonts.TrueType(source.File("a.ttf"), "Alpha-Bold", family: "Alpha", foundry: "Copyright Bitstream Inc.");
                // The slash in this postscript name must become an underscore in the file name,
                // and a font inside a subfolder must still be found.
                Fonts.TrueType(source.File("sub/b.ttf"), "Beta/Italic", family: "Beta", foundry: "Nobody");
                MainForm form = Ui.NewMainForm();
                organize(form, source.Path, destination.Path, copy: true, postscriptNames: true, folders: true);

                // Worked example: Alpha-Bold with family Alpha goes to destination, then the
                // foundry folder, then A, then Alpha, as Alpha-Bold.ttf.
                Assert.True(File.Exists(Path.Combine(destination.Path, "Bitstream", "A", "Alpha", "Alpha-Bold.ttf")));
                Assert.True(File.Exists(Path.Combine(destination.Path, "Generic", "B", "Beta", "Beta_Italic.ttf")));
                // Copy mode leaves the source files in place.
                Assert.True(File.Exists(source.File("a.ttf")));
                Assert.True(File.Exists(source.File("sub/b.ttf")));
                Assert.False(Settings.Default.organizeFonts);
                Assert.Equal(destination.Path, Settings.Default.organizeFontsFolder);

                // organizeFonts is now false, so a plain scan must add nothing: the destination
                // still holds exactly the two copies.
                Ui.Scan(form, source.Path);
                Assert.Equal(2, Directory.GetFiles(destination.Path, "*", SearchOption.AllDirectories).Length);
                Ui.Close(form);
            }
        }

        [Fact]
        public void ScanAndOrganizeMovesFontsNamedByTheirFontName()
        {
            using (TempFolder source = new TempFolder())
            using (TempFolder destination = new TempFolder())
            {
                Fonts.TrueType(source.File("a.ttf"), "Alpha-Bold");
                MainForm form = Ui.NewMainForm();
                organize(form, source.Path, destination.Path, copy: false, postscriptNames: false, folders: false);

                // Naming by font name gives "Alpha-Bold Full.ttf". With folders off, the file
                // lands at the top of the destination.
                Assert.Equal(new[] { Path.Combine(destination.Path, "Alpha-Bold Full.ttf") }, Directory.GetFiles(destination.Path, "*", SearchOption.AllDirectories));
                // Move mode removes the source file.
                Assert.False(File.Exists(source.File("a.ttf")));
                Ui.Close(form);
            }
        }

        [Fact]
        public void AFontThatCannotBeWrittenIsReportedAsAnOrganizeProblem()
        {
            using (TempFolder source = new TempFolder())
            using (TempFolder destination = new TempFolder())
            {
                Fonts.TrueType(source.File("a.ttf"), "Alpha-Bold");
                // A file already stands where the foundry folder would go.
                File.WriteAllText(Path.Combine(destination.Path, "Bitstream"), "");
                MainForm form = Ui.NewMainForm();
                FileManager fileManager = Ui.Get<FileManager>(form, "fileManager");
                // Organize still completes. The failure is recorded on the font's status and
                // written to a report instead of stopping the run.
                organize(form, source.Path, destination.Path, copy: true, postscriptNames: true, folders: true);
                // The report may appear after the scan shows Done, so the test waits for it
                // separately.
                Ui.PumpUntil(() => fileManager.reportFilesDataList.Count == 1);

                FDStatus status = Ui.Get<DataManager>(form, "dataManager").fontFileItems[0].fontStatusList[0];
                Assert.False(status.copiedToLibrary);
                Assert.NotNull(status.copiedToLibraryErrorInfo);
                // Each report record holds the path of its HTML file under "filePath".
                string html = File.ReadAllText((string)fileManager.reportFilesDataList[0]["filePath"]);
                Assert.Contains("1 font had a problem when being organized:", html);
                Assert.Contains("Couldn't copy font to folder \"" + destination.Path + "\"", html);
                Ui.Close(form);
            }
        }
    }
}
