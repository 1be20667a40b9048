/*
 * Finds font files and manages the quarantine, report and library folders. scanFolders starts a
 * thread pool work item that walks each start folder through the lazy, recursive EnumerateFiles,
 * keeps names ending in a font extension, and hands each path to DataManager.addFontFileItem. The
 * walk ends in finishFindFonts, or in searchDirectories if a cancel is seen; both report to
 * parentForm. UI controls are only touched through BeginInvoke, and the cts field set by
 * scanFolders is read by cancelScan, searchDirectories, EnumerateFiles and finishFindFonts.
 * Quarantined files and written reports are each kept in an in-memory list of dictionaries that is
 * loaded at construction and written to a dataSource file by commitQuarantine or commitReport.
 */
using FontDoctor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;

namespace FontDoctor
{
    public class FileManager
    {
        /// <summary>
        /// Replaced by each scanFolders call. cancelScan only touches it while isFindingFonts is
        /// true, and that is set after the source exists.
        /// </summary>
        private CancellationTokenSource cts;
        /// <summary>
        /// Set true on the worker thread. It is set back to false by a cancelled searchDirectories
        /// or by finishFindFonts, and scanFolders reads it after each folder to know whether to go
        /// on.
        /// </summary>
        public bool isFindingFonts = false;
        /// <summary>
        /// Root of the folder being searched now. EnumerateFiles compares each folder's parent with
        /// it to advance the bar once per top-level subfolder, so the comparison needs the same
        /// form that DirectoryInfo.FullName gives.
        /// </summary>
        private string startSearchPath;
        private DataManager dataManager;
        public MainForm parentForm;

        /// <summary>
        /// Both controls are used with no null check, so they must be assigned before scanFolders.
        /// Every update goes through BeginInvoke because the scan runs off the UI thread.
        /// </summary>
        public ProgressBar progressBar;
        public Label progressLabel;

        /// <summary>
        /// True when the root has no subfolders. The bar then counts files instead of folders.
        /// </summary>
        private bool usingFileCount;

        /// <summary>
        /// Holds one dictionary per quarantined file, with the keys set in
        /// addFileToQuarantineDataSource. Changes stay in memory until commitQuarantine writes
        /// them.
        /// </summary>
        public List<Dictionary<string, object>> quarantinedFilesDataList = new List<Dictionary<string, object>>();
        public List<Dictionary<string, object>> reportFilesDataList = new List<Dictionary<string, object>>();
        public int fd_total_quarantined;

        public FDHelperCommunications helperCommunicator;

        public delegate void ControlStringConsumer(Control control, string text);

        /// <summary>
        /// Reading both data sources calls getQuarantineFolder and getReportFolder, which creates
        /// those folders and copies the report icon. Any IO or deserialization exception leaves the
        /// constructor.
        /// </summary>
        public FileManager(DataManager manager, FDHelperCommunications helper)
        {
            dataManager = manager;
            helperCommunicator = helper;
            loadQuarantineDataSourceFromDisk();
            loadReportDataSourceFromDisk();
        }

        /// <summary>
        /// Cancelling only sets the token. The walk stops at its next check, and searchDirectories
        /// then resets the bar and calls handleSearchResults(false).
        /// </summary>
        public void cancelScan()
        {
            if (isFindingFonts)
            {
               
                cts.Cancel();
                progressLabel.BeginInvoke(new Action(() =>
                {
                    progressLabel.Text = "Canceling...";
                }));

                progressBar.BeginInvoke(new Action(() =>
                {
                    // Shows indefinite activity while the walk winds down. searchDirectories sets
                    // the style back to Continuous.
                    progressBar.Style = ProgressBarStyle.Marquee;
                    progressBar.Value = 0;
                }));
               
            }
        }

        // Called from Scan Fonts UI button, kicks off background thread that searches in
        // traditional places where Fonts can reside.
        public void scanFolders(params string[] startPaths)
        {
            DateTime ScanFonts_Start = DateTime.Now;
            // The start time uses the "G" general format of the current culture, between the fixed
            // prefix and ":#".
            helperCommunicator.sendMessage("kResponse_ScanFonts_Start:" + ScanFonts_Start.ToString("G") + ":#");

            // Clear cancelation token source
            cts = new CancellationTokenSource();

            // The token is passed as the work item's state, but the worker reads cts itself.
            ThreadPool.QueueUserWorkItem(s =>
            {
                progressLabel.BeginInvoke(new Action(() => { progressLabel.Text = "Scanning..."; }));

                isFindingFonts = true;
                // Results are cleared once per scan, so the fonts found in all start folders add
                // up into one list.
                dataManager.removeAllFontFileItems();

                // The folders make one scan. A cancelled search has already reported its end.
                foreach (string startPath in startPaths)
                {
                    // Exceptions from the root folder itself are not caught here. Only access
                    // denial below the root is absorbed, in EnumerateFiles.
                    searchDirectories(startPath);
                    if (!isFindingFonts)
                    {
                        return;
                    }
                }
                // Reached only when no folder's walk saw a cancel. finishFindFonts still checks
                // the token itself.
                finishFindFonts();
            }, cts.Token);
        }

        /// <summary>
        /// Returns the whole text, or "" on any read failure. A missing file and an empty file give
        /// the same result.
        /// </summary>
        public string getReportFileData(string filePath)
        {
            string result = "";

            try
            {
                result = System.IO.File.ReadAllText(filePath);
            }
            catch (Exception)
            {
                
            }

            return result;
        }


        /// <summary>
        /// Sets up the bar for one root, then pulls the lazy file sequence. Folder walking, bar
        /// updates and the cancel check therefore interleave with each addFontFileItem call.
        /// </summary>
        public void searchDirectories(string startPath)
        {

            startSearchPath = startPath;
            usingFileCount = false;

            // Example: a root with 3 subfolders gives Maximum 4, and each of the 3 adds one to
            // Value when the walk reaches it.
            var dirCount = Directory.GetDirectories(startPath).Length;
            if (dirCount == 0)
            {
                // A flat folder uses its file count, which EnumerateFiles then writes into Value
                // when usingFileCount is set.
                dirCount = Directory.GetFiles(startPath).Length;
                 usingFileCount = true;
            }

            progressBar.BeginInvoke(new Action(() => {
                progressBar.Maximum = dirCount + 1;
            }));

            // "*.*" lets every file through, and the case-insensitive Where keeps the font
            // extensions. Both "A.TTF" and "a.ttf" match.
            foreach (var file in EnumerateFiles(startPath, "*.*", System.IO.SearchOption.AllDirectories)
                .Where(s => s.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase)
                || s.EndsWith(".ttc", StringComparison.OrdinalIgnoreCase)
                || s.EndsWith(".pfa", StringComparison.OrdinalIgnoreCase)
                || s.EndsWith(".pfb", StringComparison.OrdinalIgnoreCase)
                || s.EndsWith(".pfm", StringComparison.OrdinalIgnoreCase)
                || s.EndsWith(".otf", StringComparison.OrdinalIgnoreCase)))
            {

                Console.WriteLine(Path.GetFileName(file));
                // Checked once per matched file, before it is added, so the file in hand at cancel
                // is dropped.
                if (cts.IsCancellationRequested)
                {
                    progressLabel.BeginInvoke(new Action(() => { progressLabel.Text = "Scan was canceled"; }));

                    progressBar.BeginInvoke(new Action(() =>
                    {
                        progressBar.Style = ProgressBarStyle.Continuous;
                        progressBar.Value = 0;
                    }));
                    // Clearing this makes the scanFolders loop return without calling
                    // finishFindFonts, so the end of the scan is reported only once, as cancelled.
                    isFindingFonts = false;
                    parentForm.BeginInvoke(new Action(() => {
                        parentForm.handleSearchResults(false);
                    }));
                    Console.WriteLine("SCAN CANCELLED");

                    return;
                }
                dataManager.addFontFileItem(file);
            }
        }


        public void pauseScan()
        {
            if (isFindingFonts)
            {
            }
        }

        public void resumeScan()
        {

        }


        /// <summary>
        /// A missing file keeps the empty list from the field initializer. A type the binder
        /// rejects throws SerializationException out of this method.
        /// </summary>
        public void loadQuarantineDataSourceFromDisk()
        {
            string dataSourceFileName = "/dataSource";
            string user_quarantine_path = getQuarantineFolder() + dataSourceFileName;

            if (System.IO.File.Exists(user_quarantine_path))
            {
                using (Stream stream = File.Open(user_quarantine_path, FileMode.Open))
                {
                    var bformatter = new BinaryFormatter();
                    bformatter.Binder = new DataSourceBinder();
                    // The cast throws InvalidCastException if the stored root object is some other
                    // allowed type.
                    quarantinedFilesDataList = (List<Dictionary<string, object>>)bformatter.Deserialize(stream);
                }
            }
        }

        public void loadReportDataSourceFromDisk()
        {
            string dataSourceFileName = "/dataSource";
            string dataSourcePath = getReportFolder() + dataSourceFileName;

            if (System.IO.File.Exists(dataSourcePath))
            {
                using (Stream stream = File.Open(dataSourcePath, FileMode.Open))
                {
                    var bformatter = new BinaryFormatter();
                    bformatter.Binder = new DataSourceBinder();
                    reportFilesDataList = (List<Dictionary<string, object>>)bformatter.Deserialize(stream);
                }
            }
            else
            {
                // A missing file also discards any entries already held in memory.
                reportFilesDataList = new List<Dictionary<string, object>>();
            }
        }

        // Restricts data source deserialization to the plain collection types it is saved with
        private sealed class DataSourceBinder : SerializationBinder
        {
            /// <summary>
            /// Builds an assembly-qualified name. With throwOnError false, a name that can't be
            /// resolved gives null, which isAllowedType rejects.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (!isAllowedType(type))
                {
                    throw new SerializationException("Unexpected type in data source: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Arrays are judged by their element type. FontType is allowed by itself because
            /// quarantine entries hold a List&lt;FontType&gt;. Generic types must come from
            /// System.Collections.Generic in the core library, with each type argument allowed in
            /// turn. Other types must be a primitive, string or object. Example:
            /// Dictionary&lt;string, object&gt; passes because string and object both pass.
            /// </summary>
            private static bool isAllowedType(Type type)
            {
                if (type == null)
                {
                    return false;
                }
                if (type.IsArray)
                {
                    return isAllowedType(type.GetElementType());
                }
                if (type == typeof(FontType))
                {
                    return true;
                }
                // The assembly of object is the core library. Any type from another assembly,
                // other than FontType, is refused here.
                if (type.Assembly != typeof(object).Assembly)
                {
                    return false;
                }
                if (type.IsGenericType)
                {
                    if (type.Namespace != "System.Collections.Generic")
                    {
                        return false;
                    }
                    foreach (Type argument in type.GetGenericArguments())
                    {
                        if (!isAllowedType(argument))
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return type.IsPrimitive || type == typeof(string) || type == typeof(object);
            }
        }

        /// <summary>
        /// With AllDirectories, the matches inside each child come before the parent's own matching
        /// children, so deeper folders come first. Access denial gives an empty sequence for that
        /// folder.
        /// </summary>
        public IEnumerable<string> EnumerateDirectories(string parentDirectory, string searchPattern,
            SearchOption searchOpt)
        {
            try
            {
                var dirs = Enumerable.Empty<string>();
                if (searchOpt == SearchOption.AllDirectories)
                {
                    dirs = Directory.EnumerateDirectories(parentDirectory)
                        .SelectMany(x => EnumerateDirectories(x, searchPattern, searchOpt));
                }
                return dirs.Concat(Directory.EnumerateDirectories(parentDirectory, searchPattern));
            }
            catch (UnauthorizedAccessException e)
            {
                Console.WriteLine(e.Message);
                return Enumerable.Empty<string>();
            }
        }

        /// <summary>
        /// Called recursively and lazily through SelectMany, so its bar updates run as the caller's
        /// foreach reaches each folder. Example: with startSearchPath "C:\Fonts", the call for
        /// "C:\Fonts\Sub" has parent "C:\Fonts" and adds one to Value.
        /// </summary>
        public IEnumerable<string> EnumerateFiles(string path, string searchPattern, SearchOption searchOpt)
        {
            if (path != startSearchPath)
            {
                if (Directory.GetParent(path).FullName == startSearchPath)
                {
                    progressBar.BeginInvoke(new Action(() => {
                        // Capped at Maximum because setting Value above it throws
                        // ArgumentOutOfRangeException.
                        if (progressBar.Value < progressBar.Maximum)
                        {
                            progressBar.Value++;
                        }
                    }));
                }
            }

            try
            {
                var files = Enumerable.Empty<string>();
                // Once the scan is cancelled no further folder is walked.
                if (Directory.Exists(path) && !cts.IsCancellationRequested)
                {
                    if (searchOpt == SearchOption.AllDirectories)
                    {
                        files = Directory.EnumerateDirectories(path)
                           .SelectMany(x => EnumerateFiles(x, searchPattern, searchOpt));
                        if (usingFileCount)
                        {
                            progressBar.BeginInvoke(new Action(() =>
                            {
                                if (progressBar.Value < progressBar.Maximum)
                                {
                                    // Here Value is set rather than incremented. Example: a flat
                                    // root with 5 files has Maximum 6, and this sets Value to 5.
                                    progressBar.Value = Directory.GetFiles(path).Length;
                                }
                            }));
                        }
                    }
                    // A folder's own files come after those of its subfolders.
                    return files.Concat(Directory.EnumerateFiles(path, searchPattern));
                }
                else
                {
                    return Enumerable.Empty<string>();
                }
            }
            catch (UnauthorizedAccessException e)
            {
                Console.WriteLine(e.Message);
                return Enumerable.Empty<string>();
            }
        }


        //
        // Methods for Main Form window cache w/in Finder_cache.dat
        //

	private void finishFindFonts()
	{
	    // Maximum returns to 100 for the bar's next use. Passing true marks a completed scan; a
	    // cancel that came after the last font file was found still ends it as cancelled.
	    bool completed = !cts.IsCancellationRequested;
	    // Cleared before the UI posts. The completed flag above was read first, so a late cancel
	    // still ends as cancelled.
	    isFindingFonts = false;
	    progressLabel.BeginInvoke(new Action(() => { progressLabel.Text = ""; }));
	    progressBar.BeginInvoke(new Action(() =>
	    {
		progressBar.Style = ProgressBarStyle.Continuous;
		// Maximum returns to 100 so the next use of the bar does not keep this scan's count.
		progressBar.Maximum = 100;
		progressBar.Value = 0;
	    }));
	    parentForm.BeginInvoke(new Action(() =>
	    {
		parentForm.handleSearchResults(completed);
	    }));
	}
        /// <summary>
        /// Overwrites any existing cache and returns true. IO exceptions propagate to the caller.
        /// </summary>
        public bool saveWindowCache(string cacheData)
        {
            string filename = AllUsersDataFolder + "finder_cache.dat";
            File.WriteAllText(filename, cacheData);
            return true;
        }

        /// <summary>
        /// Returns "" when no cache has been saved.
        /// </summary>
        public string getWindowCache()
        {
            string result = "";

            string filename = AllUsersDataFolder + "finder_cache.dat";
            if (File.Exists(filename))
            {
                result = System.IO.File.ReadAllText(filename);
            }

            return result;
        }

        public void clearWindowCache()
        {
            string filename = AllUsersDataFolder + "finder_cache.dat";

            if (File.Exists(filename))
            {
                File.Delete(filename);
            }
        }

        //
        // Methods for quarantine folder
        //
        public void clearQuarantine()
        {
            // Deletes only top-level files, including the dataSource file.
            // quarantinedFilesDataList is left as it is, so a later commitQuarantine writes its
            // entries back.
            System.IO.DirectoryInfo di = new DirectoryInfo(getQuarantineFolder());

            foreach (FileInfo file in di.GetFiles())
            {
                file.Delete();
            }
        }

        public void clearReports()
        {
            // Also deletes FDIcon.png, which the next getReportFolder call copies again.
            System.IO.DirectoryInfo di = new DirectoryInfo(getReportFolder());

            foreach (FileInfo file in di.GetFiles())
            {
                file.Delete();
            }
        }


        public static string AllUsersDataFolder
        {
            get
            {
                // The path ends with a separator so callers can append names directly. Each read
                // creates the folder if it is missing.
                return CheckDir(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\FontDoctor\\");
            }
        }

        public static string UserDataFolder
        {
            get
            {
                return CheckDir(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\FontDoctor\\");
            }
        }

        private static string CheckDir(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            return folderPath;
        }

        /// <summary>
        /// Returns "" both on success and when the file was already quarantined, and "Not
        /// Authorized" on any failure.
        /// </summary>
        public string moveToQuarantine(FDFontFile fontFile, FDStatus fontStatus, string reason)
        {
            Exception caught = null;

            // A TTC font with sub-fonts may cal this method for each sub-font.  Much safer to test first time
            // called for the entire file, and ignore subsequent calls.
            if (fontFile.fileMovedToQuarantine || fontStatus.movedToQuarantine)
            {
                return "";
            }

            string quarantineFolder = getQuarantineFolder();
            string quarantineFilePath = quarantineFolder + "/" + Path.GetFileName(fontFile.filePath);

            // Ensure that quarantined file name is unique
            if (File.Exists(quarantineFilePath))
            {
                int i = 1;
                while (File.Exists(quarantineFilePath))
                {
                    // Example: with "Arial.ttf" taken, the loop tries "Arial_1.ttf", then
                    // "Arial_2.ttf" and so on, starting from 1 on each call.
                    quarantineFilePath = quarantineFolder + "/" + Path.GetFileNameWithoutExtension(fontFile.filePath) + "_" + i.ToString() + Path.GetExtension(fontFile.filePath);
                    i++;
                }
            }

            // Move file to quarantine area
            if (File.Exists(fontFile.filePath))
            {
                try
                {
                    File.Move(fontFile.filePath, quarantineFilePath);
                }
                catch (Exception error)
                {
                    caught = error;
                }
            }
            else
            {
                caught = new FileNotFoundException(null, fontFile.filePath);
            }

            // Any exception from the move, not only access denial, and a file that is gone are
            // reported as "Not Authorized". No status or data source entry is changed.
            if (caught != null)
            {
                return "Not Authorized";
            }

            // Adjust move AND sister move status for ALL Fonts, if TTC file.
            if (fontFile.fontType == FontType.TrueTypeCollection)
	    {
		// Marking every sub-font makes later calls for the other sub-fonts of a TTC return early
		// at the first check.
		updateFontMovedStatusForAllFonts(fontFile);
	    }
	    else
	    {
		fontStatus.movedToQuarantine = true;
	    }

            // After a TTC move this always sets fileMovedToQuarantine. For other files it is set
            // only once each status is marked.
            updateFileMovedStatus(fontFile);

            // Add quarantined font info to data source 
            addFileToQuarantineDataSource(Path.GetFileName(quarantineFilePath), fontFile, fontStatus, reason);

            return "";
        }
	
        /// <summary>
        /// Copies or moves each font file of the scan that was not quarantined (a collection by its
        /// first font) into libraryFolder, under the organize settings' naming and sub-folders
        /// (foundry, then letter, then family). The outcome is recorded on each FDStatus of the file.
        /// </summary>
        public void organizeFonts(string libraryFolder)
        {
            FDSettings settings = new FDSettings();

            foreach (FDFontFile fontFile in dataManager.fontFileItems)
            {
                // Skips files with no status, which have no name to use, and files already
                // quarantined.
                if (fontFile.fontStatusList.Count == 0 || fontFile.fileMovedToQuarantine || fontFile.fontStatusList[0].movedToQuarantine)
                {
                    continue;
                }
                FDStatus fontStatus = fontFile.fontStatusList[0];

                string fileName = getValidFileName(settings.usePostscriptNameForFonts ? fontStatus.PSname : fontStatus.fontName, Path.GetFileNameWithoutExtension(fontFile.filePath));
                string folder = libraryFolder;
                if (settings.createFoundryFolders)
                {
                    folder = Path.Combine(folder, getValidFileName(fontStatus.fontFoundry, "Generic"));
                }
                if (settings.createAlphabetFolders)
                {
                    // Example: library "D:\Lib", foundry "Acme" and name "Serif" give
                    // "D:\Lib\Acme\S". A family folder would add "\Serif".
                    folder = Path.Combine(folder, fileName.Substring(0, 1).ToUpper());
                }
                if (settings.createFamilyFolders)
                {
                    folder = Path.Combine(folder, getValidFileName(fontStatus.familyName, fileName));
                }

                Exception caught = null;
                try
                {
                    Directory.CreateDirectory(folder);

                    // Ensure that the organized file name is unique, as in the quarantine
                    string libraryFilePath = Path.Combine(folder, fileName + Path.GetExtension(fontFile.filePath));
                    int i = 1;
                    while (File.Exists(libraryFilePath))
                    {
                        // Example: "Serif.ttf" taken gives "Serif_1.ttf", then "Serif_2.ttf".
                        libraryFilePath = Path.Combine(folder, fileName + "_" + i.ToString() + Path.GetExtension(fontFile.filePath));
                        i++;
                    }

                    if (settings.copyFontFiles)
                    {
                        File.Copy(fontFile.filePath, libraryFilePath);
                    }
                    else
                    {
                        File.Move(fontFile.filePath, libraryFilePath);
                    }
                }
                catch (Exception error)
                {
                    caught = error;
                }

                // Each status of the file, such as every TTC sub-font, gets the same outcome.
                // Success clears the error text to null. fontFile.filePath keeps the old location
                // after a move.
                foreach (FDStatus status in fontFile.fontStatusList)
                {
                    if (settings.copyFontFiles)
                    {
                        status.copiedToLibrary = caught == null;
                        status.copiedToLibraryErrorInfo = caught == null ? null : caught.Message;
                    }
                    else
                    {
                        status.movedToLibrary = caught == null;
                        status.movedToLibraryErrorInfo = caught == null ? null : caught.Message;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the characters a file name can't hold. An empty name, or "&lt;none&gt;", gives
        /// the fallback.
        /// </summary>
        private static string getValidFileName(string name, string fallback)
        {
            // Example: name null with fallback "Generic" returns "Generic".
            if (string.IsNullOrWhiteSpace(name) || name == "<none>")
            {
                return fallback;
            }
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            // Trimmed after the replacement, so surrounding spaces are not kept in folder or file
            // names.
            return name.Trim();
        }

	private void updateFontMovedStatusForAllFonts(FDFontFile fontFile)
	{
	    for (int i = 0; i < fontFile.fontStatusList.Count; i++)
	    {
		fontFile.fontStatusList[i].movedToQuarantine = true;
	    }
	}

        // Add quarantined file data to data source
        private void addFileToQuarantineDataSource(string quarantineFileName, FDFontFile fontFile, FDStatus fontStatus, string reason)
        {
            // Records only the given fontStatus's name, style, type and PostScript name, while
            // fontCount holds the file's total font count. Nothing is added unless
            // fontStatus.movedToQuarantine is set, and moveToQuarantine has set it before this
            // call in both branches.
            Dictionary<string, object> quarantinedFileData = new Dictionary<string, object>();

            quarantinedFileData.Add("quarantineFileName", quarantineFileName);
            quarantinedFileData.Add("originalFilePath", fontFile.filePath);
            quarantinedFileData.Add("fontCount", fontFile.fontStatusList.Count);
            quarantinedFileData.Add("reason", reason);

            List<string> fontNames = new List<string>();
            List<string> fontPSnames = new List<string>();
            List<string> fontStyles = new List<string>();
            List<FontType> fontTypes = new List<FontType>();

            string fontName = "";
            if (fontStatus.movedToQuarantine)
            {
                if (fontStatus.fontSize > 0)
                {
                    // Only fonts with a size get a style suffix. Example: "Geneva" at size 12 with
                    // style "Bold" gives "Geneva (Bold)", while with style "Plain" it stays
                    // "Geneva".
                    if (fontStatus.fontStyle == "Plain")
                    {
                        fontName = fontStatus.fontName;
                    }
                    else
                    {
                        fontName = fontStatus.fontName + " (" + fontStatus.fontStyle + ")";
                    }
                }
                else
                {
                    fontName = fontStatus.fontName;
                }

                if (fontNames.IndexOf(fontName) == -1)
                {
                    fontNames.Add(fontName);
                    fontPSnames.Add(fontStatus.PSname);
                    // An empty style is stored as "Plain".
                    fontStyles.Add(fontStatus.fontStyle == "" ? "Plain" : fontStatus.fontStyle);
                    fontTypes.Add(fontStatus.fontType);

                    quarantinedFileData.Add("fontNames", fontNames);
                    quarantinedFileData.Add("fontPSnames", fontPSnames);
                    quarantinedFileData.Add("fontStyles", fontStyles);
                    quarantinedFileData.Add("fontTypes", fontTypes);

                    quarantinedFilesDataList.Add(quarantinedFileData);
                }
            }
        }

        // Add report file to Reports data source
        private void addFileToReportsDataSource(string filePath, string reportName, Dictionary<string, object> infoDict)
        {
            Dictionary<string, object> reportFileData = new Dictionary<string, object>();

            // infoDict must hold a string "date" and int "fd_total_examined" and
            // "fd_total_problems". A missing key throws KeyNotFoundException, and a wrong type
            // fails the dynamic conversion at run time.
            string dateStr = (dynamic)infoDict["date"];

            reportFileData.Add("date", dateStr);
            reportFileData.Add("reportName", reportName);
            reportFileData.Add("filePath", filePath);

            int fd_total_examined = (dynamic)infoDict["fd_total_examined"];
            int fd_total_problems = (dynamic)infoDict["fd_total_problems"];

            // Example: 12345 becomes "12,345", with the current culture's group separator.
            reportFileData.Add("fd_total_examined", String.Format("{0:#,##0}", fd_total_examined));
            reportFileData.Add("fd_total_problems", String.Format("{0:#,##0}", fd_total_problems));

            reportFilesDataList.Add(reportFileData);

            parentForm.BeginInvoke(new Action(() =>
            {
                parentForm.updateReportsDataGridView();
            }));
        }

        public void commitReport()
        {
            if (reportFilesDataList != null)
            {
                string dataSourceFileName = "/dataSource";

                // FileMode.Create replaces the whole file with the full in-memory list each time.
                using (Stream stream = File.Open(getReportFolder() + dataSourceFileName, FileMode.Create))
                {
                    var bformatter = new BinaryFormatter();
                    bformatter.Serialize(stream, reportFilesDataList);
                }
            }
        }

        //
        // getQuarantineFolder()
        //
        // Returns path to folder where quarantined files are saved
        //
	public string getQuarantineFolder()
	{
	    // AllUsersDataFolder ends with a separator, so this gives "...\FontDoctor\Quarantine". The
	    // folder is created on first use.
	    string user_quarantine_folder = AllUsersDataFolder + "Quarantine";
	    if (!Directory.Exists(user_quarantine_folder))
	    {
		Directory.CreateDirectory(user_quarantine_folder);
	    }
	    return user_quarantine_folder;
	}

        // 
        // ReportFolder()
        //
	public string getReportFolder()
	{
	    string user_report_folder = AllUsersDataFolder + "Reports";
	    if (!Directory.Exists(user_report_folder))
	    {
		Directory.CreateDirectory(user_report_folder);
	    }

	    // Place icon used in HTML scan reports in Reports folder
	    string iconSrcPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\Resources\\FDIcon.png";

	    string reportIconPath = user_report_folder + "\\FDIcon.png";
	    // The icon is copied only when absent. A missing source icon makes File.Copy throw out of
	    // every getReportFolder call, including the one from the constructor.
	    if (!File.Exists(reportIconPath))
	    {
		File.Copy(iconSrcPath, reportIconPath);
	    }
	    return user_report_folder;
	}

        /// <summary>
        /// For a TrueType font, quarantines the PostScript Type 1 fonts in the same folder with the
        /// same PSname. They are left in place if another not-yet-quarantined TrueType font with
        /// that PSname and a different index is there. Other font types do nothing and return
        /// false. Returns true once any sister move was tried, whatever its result.
        /// </summary>
        public bool moveSisterPostScriptFontToQuarantine(FDFontFile fontFile, FDStatus fontStatus, string reason)
        {
            bool moved = false;

	    // Complete master list of all font files, and sub-fonta
	    List<FDFontFile> fontFileItems = dataManager.fontFileItems;

	    List<FDStatus> sisterStatusList = new List<FDStatus>();
	    List<FDFontFile> sisterFontFileList = new List<FDFontFile>();

	    int countMatchingTrueType = 0;

	    if (fontStatus.fontType == FontType.TrueType)
	    {
		string fontDir = Path.GetDirectoryName(fontFile.filePath);

		for (int fontFileIdx = 0; fontFileIdx < fontFileItems.Count; fontFileIdx++)
		{
		    FDFontFile ff = fontFileItems[fontFileIdx];
		    for (int fontIdx = 0; fontIdx < ff.fontStatusList.Count; fontIdx++)
		    {
			FDStatus fs = ff.fontStatusList[fontIdx];

			string sisterDir = Path.GetDirectoryName(ff.filePath);
			// Folder paths are compared as exact strings, so two spellings of the same folder
			// don't count as one.
			if (fs.PSname == fontStatus.PSname && fontDir == sisterDir)
			{
			    if (fs.fontType == FontType.PostScript1)
			    {
				sisterStatusList.Add(fs);
				sisterFontFileList.Add(ff);
			    }
			    else if (fs.fontType == FontType.TrueType)
			    {
				// Only quarantine PS Sister if NO other sisters of the same type that haven't been previously moved to quarantine
				if ((fontStatus.index != fs.index) && (!fs.movedToQuarantine && !ff.fileMovedToQuarantine))
				{
				    countMatchingTrueType++;
				}
			    }
			}
		    }
		}
	    }

	    if (countMatchingTrueType == 0)
	    {
		if (sisterFontFileList.Count > 0)
		{
		    for (int i = 0; i < sisterFontFileList.Count; i++)
		    {
			moveToQuarantine(sisterFontFileList[i], sisterStatusList[i], reason);
			moved = true;
		    }

		    fontStatus.movedSisterToQuarantine = true;
		}
	    }

            return moved;
        }

        /// <summary>
        /// Only ever sets the flag, never clears it. An empty status list counts as all moved.
        /// </summary>
        public void updateFileMovedStatus(FDFontFile fontFile)
        {
            bool allFontsMoved = true;

            for (int fsIdx = 0; fsIdx < fontFile.fontStatusList.Count; fsIdx++)
            {
                if (fontFile.fontStatusList[fsIdx].movedToQuarantine == false)
                {
                    allFontsMoved = false;
                    break;
                }
            }

            if (allFontsMoved)
            {
                fontFile.fileMovedToQuarantine = allFontsMoved;
            }
        }

        public void commitQuarantine()
        {
            if (quarantinedFilesDataList != null)
            {
                string dataSourceFileName = "/dataSource";

                // The same format and file name as the report data source, but in the Quarantine
                // folder, where loadQuarantineDataSourceFromDisk reads it back.
                using (Stream stream = File.Open(getQuarantineFolder() + dataSourceFileName, FileMode.Create))
                {
                    var bformatter = new BinaryFormatter();
                    bformatter.Serialize(stream, quarantinedFilesDataList);
                }
            }
        }

        public string addFileToReports(Dictionary<string, object> reportDataDict)
        {
            // Both keys must hold strings. The dynamic conversion fails at run time otherwise.
            string fileName = (dynamic)reportDataDict["reportName"];
            string data = (dynamic)reportDataDict["reportData"];

            string reportFolder = getReportFolder();
            // Slashes and spaces are removed. Example: "Full Scan/Home" gives "FullScanHome.html",
            // then "FullScanHome_1.html" if that is taken. The data source still records the
            // unchanged name.
            string safeFileName = fileName.Replace("/", "");
            safeFileName = safeFileName.Replace(" ", "");
            string reportFilePath = reportFolder + "\\" + safeFileName + ".html";

            // Ensure that report file name is unique
            if (File.Exists(reportFilePath))
            {
                int i = 1;
                while (File.Exists(reportFilePath))
                {
                    reportFilePath = reportFolder + "\\" + safeFileName + "_" + i.ToString() + ".html";
                    i++;
                }
            }

            // Returns the exception message on failure. A failure after the HTML file is written
            // leaves that file and any in-memory entry in place. On success the report data source
            // is saved at once, while quarantine changes wait for commitQuarantine.
            try
            {
                File.WriteAllText(reportFilePath, data);
                addFileToReportsDataSource(reportFilePath, fileName, reportDataDict);
                commitReport();
            }
            catch (Exception e)
            {
                return e.Message;
            }

            return "";
        }
    }
}
