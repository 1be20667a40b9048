/*
 * Checks DataManager and FileManager directly, without the form. It covers how font files get
 * their type, index and statuses, which damaged tables are flagged, and reading a PostScript
 * version the same way in any locale. It also checks numbered names in the quarantine and refusing
 * a quarantine list that holds unexpected types. Each test calls TestProgram.ClearData() first and
 * builds its own managers, so no state carries over between tests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Xunit;

namespace FontDoctor.Tests
{
    /// <summary>
    /// Rules the scan, the quarantine and its list rest on.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public void EachFontGetsItsOwnIndexItsTypeFromTheExtensionAndOnlyItsOwnStatuses()
        {
            TestProgram.ClearData();
            using (TempFolder folder = new TempFolder())
            {
                DataManager dataManager = new DataManager();
                // The upper-case extensions ONE.TTF and two.PFM still decide the type, as the
                // FontType asserts show.
                dataManager.addFontFileItem(Fonts.TrueType(folder.File("ONE.TTF"), "One-Regular"));
                dataManager.addFontFileItem(Fonts.Bitmap(folder.File("two.PFM"), "Two-Regular"));
                // A collection that names no fonts yields no status at all.
                File.WriteAllBytes(folder.File("empty.ttc"), new byte[] { (byte)'t', (byte)'t', (byte)'c', (byte)'f', 0, 1, 0, 0, 0, 0, 0, 0 });
                dataManager.addFontFileItem(folder.File("empty.ttc"));

                Assert.Equal(FontType.TrueType, dataManager.fontFileItems[0].fontType);
                Assert.Equal(FontType.Bitmap, dataManager.fontFileItems[1].fontType);
                Assert.Equal(FontType.TrueTypeCollection, dataManager.fontFileItems[2].fontType);
                // Status indexes run across all files: the first file's face gets 0 and the second
                // file's face gets 1. That second face's parentIndex is 1, its file's position in
                // fontFileItems.
                Assert.Equal(new[] { 0, 1 }, new[] { dataManager.fontFileItems[0].fontStatusList[0].index, dataManager.fontFileItems[1].fontStatusList[0].index });
                Assert.Equal(1, dataManager.fontFileItems[1].fontStatusList[0].parentIndex);
                Assert.Empty(dataManager.fontFileItems[2].fontStatusList);
                // totalFonts counts statuses, not files. Three files, one of them an empty
                // collection, give 2.
                Assert.Equal(2, dataManager.totalFonts);

                // Removing every item resets both the list and the total.
                dataManager.removeAllFontFileItems();
                Assert.Empty(dataManager.fontFileItems);
                Assert.Equal(0, dataManager.totalFonts);
            }
        }

        [Fact]
        public void EachDamagedTableIsFlaggedAndAFailedFaceFailsNoOtherFaceOfItsCollection()
        {
            TestProgram.ClearData();
            using (TempFolder folder = new TempFolder())
            {
                DataManager dataManager = new DataManager();
                // A cmap whose first encoding record has an encoding ID past 255, beside a sound hhea.
                byte[] cmap = { 0, 0, 0, 1, 0, 3, 1, 0, 0, 0, 0, 12 };
                dataManager.addFontFileItem(Fonts.TrueType(folder.File("cmap.ttf"), "Cmap-Regular", cmap: cmap));
                // An hhea whose directory offset points past the end of the file.
                byte[] font = File.ReadAllBytes(Fonts.TrueType(folder.File("hhea.ttf"), "Hhea-Regular"));
                font[20] = 0x7F;
                // The patched bytes replace the generated file before addFontFileItem reads it.
                File.WriteAllBytes(folder.File("hhea.ttf"), font);
                dataManager.addFontFileItem(folder.File("hhea.ttf"));
                // A collection whose first face has no tables.
                byte[] empty = File.ReadAllBytes(Fonts.TrueType(folder.File("a.ttf"), "A-Regular"));
                empty[5] = 0;
                byte[] sound = File.ReadAllBytes(Fonts.TrueType(folder.File("b.ttf"), "B-Regular"));
                dataManager.addFontFileItem(Fonts.Collection(folder.File("both.ttc"), empty, sound));

                // Each damaged file carries exactly one error, kFileStructure, compared as a uint.
                Assert.Equal(new uint[] { (uint)DiagnosisType.kFileStructure }, dataManager.fontFileItems[0].fontStatusList[0].fontErrors);
                Assert.Equal(new uint[] { (uint)DiagnosisType.kFileStructure }, dataManager.fontFileItems[1].fontStatusList[0].fontErrors);
                List<FDStatus> faces = dataManager.fontFileItems[2].fontStatusList;
                Assert.Equal(new uint[] { (uint)DiagnosisType.kFileStructure }, faces[0].fontErrors);
                // The collection's second face is still read and named and has no errors, so the
                // failed first face does not spread to it.
                Assert.Equal("B-Regular Full", faces[1].fontName);
                Assert.Empty(faces[1].fontErrors);
            }
        }

        [Fact]
        public void APostScriptVersionIsReadAlikeInEveryLocale()
        {
            TestProgram.ClearData();
            // The thread's culture is saved here and restored in finally, so a failed assertion
            // cannot leave de-DE on the thread for later tests.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            using (TempFolder folder = new TempFolder())
            {
                try
                {
                    // A German locale takes the period for a group separator.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                    DataManager dataManager = new DataManager();
                    dataManager.addFontFileItem(Fonts.PostScript(folder.File("v.pfb"), "V-Regular", "2.7"));
                    // "2.7" must come out as 3. Read with the period as a group separator it would
                    // be 27.
                    Assert.Equal(3, dataManager.fontFileItems[0].fontStatusList[0].fontVersion);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        [Fact]
        public void QuarantinedFilesOfTheSameNameGetNumberedNames()
        {
            TestProgram.ClearData();
            using (TempFolder folder = new TempFolder())
            {
                DataManager dataManager = new DataManager();
                // Two files with the same name, in different subfolders.
                dataManager.addFontFileItem(Fonts.TrueType(folder.File("one/Dup.ttf"), "Dup-Regular"));
                dataManager.addFontFileItem(Fonts.TrueType(folder.File("two/Dup.ttf"), "Dup-Regular"));
                FileManager fileManager = new FileManager(dataManager, new FDHelperCommunications());
                foreach (FDFontFile fontFile in dataManager.fontFileItems)
                {
                    // moveToQuarantine returns "" for each move, and each file is marked as moved.
                    Assert.Equal("", fileManager.moveToQuarantine(fontFile, fontFile.fontStatusList[0], "Duplicate Font"));
                    Assert.True(fontFile.fileMovedToQuarantine);
                }
                // A second call for a file already moved does nothing.
                Assert.Equal("", fileManager.moveToQuarantine(dataManager.fontFileItems[0], dataManager.fontFileItems[0].fontStatusList[0], "again"));

                // The second file of the same name gets "_1" before its extension: Dup.ttf, then
                // Dup_1.ttf. The repeated call added no third entry.
                Assert.Equal(new[] { "Dup.ttf", "Dup_1.ttf" }, fileManager.quarantinedFilesDataList.ConvertAll(q => (string)q["quarantineFileName"]));
                Assert.True(File.Exists(Path.Combine(fileManager.getQuarantineFolder(), "Dup_1.ttf")));
            }
        }

        [Fact]
        public void AQuarantineListNamingAnUnexpectedTypeIsNotLoaded()
        {
            TestProgram.ClearData();
            FileManager fileManager = new FileManager(new DataManager(), new FDHelperCommunications());
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            // A Version value is a type the quarantine list is not expected to hold.
            list.Add(new Dictionary<string, object> { { "quarantineFileName", new Version(1, 0) } });
            // The list is written as dataSource in the quarantine folder, which a new FileManager
            // reads when it is built.
            using (Stream stream = File.Open(fileManager.getQuarantineFolder() + "/dataSource", FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, list);
            }

            // Building a FileManager then fails with SerializationException instead of loading the
            // list.
            Assert.Throws<SerializationException>(() => new FileManager(new DataManager(), new FDHelperCommunications()));
            // The FileManager built before the file was written clears the quarantine afterwards.
            fileManager.clearQuarantine();
        }
    }
}
