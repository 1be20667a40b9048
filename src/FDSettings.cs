/*
 * Maps each preference one-to-one onto a same-named settings entry. The entries group loosely into
 * diagnosis switches, report and startup options, AutoScan controls, font-organizing options, the
 * record of the last scan and report, and folder lists. The properties add no validation, defaults
 * or conversion, so each entry's type and value pass through unchanged, and a setter never
 * persists anything by itself.
 */
using System.Collections.Specialized;
using FontDoctor.Properties;

namespace FontDoctor
{
    /// <summary>
    /// The user's preferences. Every instance reads and writes Settings.Default, so all of them
    /// share one state; Settings.Default.Save() stores it.
    /// </summary>
    public class FDSettings
    {
        /// <summary>
        /// The three diagnosis switches (this one, findDuplicateFonts and findOrpanedFonts) are
        /// independent bools. Nothing here stops all three being false, so any rule that at least
        /// one stays on must be kept by the code that sets them.
        /// </summary>
        public bool diagnoseFileStructure { get { return Settings.Default.diagnoseFileStructure; } set { Settings.Default.diagnoseFileStructure = value; } }
        public bool findDuplicateFonts { get { return Settings.Default.findDuplicateFonts; } set { Settings.Default.findDuplicateFonts = value; } }
        public bool findOrpanedFonts { get { return Settings.Default.findOrpanedFonts; } set { Settings.Default.findOrpanedFonts = value; } }
        public bool automaticallySaveReports { get { return Settings.Default.automaticallySaveReports; } set { Settings.Default.automaticallySaveReports = value; } }
        public bool showReports { get { return Settings.Default.showReports; } set { Settings.Default.showReports = value; } }
        public bool checkForUpdates { get { return Settings.Default.checkForUpdates; } set { Settings.Default.checkForUpdates = value; } }
        public bool showHelperMenu { get { return Settings.Default.showHelperMenu; } set { Settings.Default.showHelperMenu = value; } }
        /// <summary>
        /// allStylesRequirePostScript, matchVersionNumbers and checkFontActivation are stored
        /// whether or not their parent diagnosis is on, because this class does not tie an option
        /// to its switch.
        /// </summary>
        public bool allStylesRequirePostScript { get { return Settings.Default.allStylesRequirePostScript; } set { Settings.Default.allStylesRequirePostScript = value; } }
        public bool diagnoseType3fonts { get { return Settings.Default.diagnoseType3fonts; } set { Settings.Default.diagnoseType3fonts = value; } }
        public bool matchVersionNumbers { get { return Settings.Default.matchVersionNumbers; } set { Settings.Default.matchVersionNumbers = value; } }
        public bool checkFontActivation { get { return Settings.Default.checkFontActivation; } set { Settings.Default.checkFontActivation = value; } }
        /// <summary>
        /// AutoScan state is split over three bools and the autoScanFrequency string. The frequency
        /// is kept as free text and is neither parsed nor checked against a list here.
        /// </summary>
        public bool autoScanEnabled { get { return Settings.Default.autoScanEnabled; } set { Settings.Default.autoScanEnabled = value; } }
        public bool autoScanModifiedFolders { get { return Settings.Default.autoScanModifiedFolders; } set { Settings.Default.autoScanModifiedFolders = value; } }
        public bool autoScanQuitWhenDone { get { return Settings.Default.autoScanQuitWhenDone; } set { Settings.Default.autoScanQuitWhenDone = value; } }
        public bool dontShowWelcomeScreenAtStartup { get { return Settings.Default.dontShowWelcomeScreenAtStartup; } set { Settings.Default.dontShowWelcomeScreenAtStartup = value; } }
        public bool organizeFonts { get { return Settings.Default.organizeFonts; } set { Settings.Default.organizeFonts = value; } }
        public bool copyFontFiles { get { return Settings.Default.copyFontFiles; } set { Settings.Default.copyFontFiles = value; } }
        /// <summary>
        /// The two naming choices are separate bools, so both, one or neither may be true. The same
        /// holds for the three folder-layout flags below.
        /// </summary>
        public bool usePostscriptNameForFonts { get { return Settings.Default.usePostscriptNameForFonts; } set { Settings.Default.usePostscriptNameForFonts = value; } }
        public bool useFamilyNameForFonts { get { return Settings.Default.useFamilyNameForFonts; } set { Settings.Default.useFamilyNameForFonts = value; } }
        public bool createAlphabetFolders { get { return Settings.Default.createAlphabetFolders; } set { Settings.Default.createAlphabetFolders = value; } }
        public bool createFoundryFolders { get { return Settings.Default.createFoundryFolders; } set { Settings.Default.createFoundryFolders = value; } }
        public bool createFamilyFolders { get { return Settings.Default.createFamilyFolders; } set { Settings.Default.createFamilyFolders = value; } }
        public bool showLibraryFolder { get { return Settings.Default.showLibraryFolder; } set { Settings.Default.showLibraryFolder = value; } }
        public string autoScanFrequency { get { return Settings.Default.autoScanFrequency; } set { Settings.Default.autoScanFrequency = value; } }
        public string lastReportFilePath { get { return Settings.Default.lastReportFilePath; } set { Settings.Default.lastReportFilePath = value; } }
        public string lastReportName { get { return Settings.Default.lastReportName; } set { Settings.Default.lastReportName = value; } }
        /// <summary>
        /// lastScanDate is a plain string, so any date format or parsing belongs to the code that
        /// writes and reads it.
        /// </summary>
        public string lastScanDate { get { return Settings.Default.lastScanDate; } set { Settings.Default.lastScanDate = value; } }
        public string lastScanType { get { return Settings.Default.lastScanType; } set { Settings.Default.lastScanType = value; } }
        public string organizeFontsFolder { get { return Settings.Default.organizeFontsFolder; } set { Settings.Default.organizeFontsFolder = value; } }
        public string userName { get { return Settings.Default.userName; } set { Settings.Default.userName = value; } }
        /// <summary>
        /// The problem and total counts are saved separately, and nothing here keeps problems at or
        /// below the total, so 5 of 120 and 130 of 120 are both accepted.
        /// </summary>
        public int lastScanProblemCount { get { return Settings.Default.lastScanProblemCount; } set { Settings.Default.lastScanProblemCount = value; } }
        public int lastScanTotalCount { get { return Settings.Default.lastScanTotalCount; } set { Settings.Default.lastScanTotalCount = value; } }
        /// <summary>
        /// Each folder-list getter returns whatever the matching Settings.Default entry returns.
        /// Assigning a new collection replaces that entry for every instance.
        /// </summary>
        public StringCollection fontFolderPaths { get { return Settings.Default.fontFolderPaths; } set { Settings.Default.fontFolderPaths = value; } }
        public StringCollection recentScanFolderPaths { get { return Settings.Default.recentScanFolderPaths; } set { Settings.Default.recentScanFolderPaths = value; } }
    }
}
