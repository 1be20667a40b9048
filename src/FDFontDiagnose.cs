/*
 * Examines font files and records FDStatus diagnosis entries for them. examineFont picks a reader
 * by fontType: examinePFM for PFM files, examinePFA or examinePFB (chosen by extension) for Type
 * 1, examineOTF for OpenType and TrueType, and examineTTC for collections. Each reader fills the
 * shared currentStatus and moves it into statusList with saveCurrentStatus. examineFont then
 * copies statusList to fontStatusList and can test activation through Windows GDI. initialize must
 * run before any examine call, because it creates the working state and the foundryList that
 * matchFoundryName needs. sfnt fields are read big-endian through the ReadForHost helpers, and PFM
 * fields are read little-endian.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;


namespace FontDoctor
{
    

    /// <summary>
    /// Holds the diagnosis options and the status lists between calls, so one instance is reused
    /// across many files. examineFont clears statusList at the start of each call, while
    /// fontStatusList keeps the result of the last call that produced statuses.
    /// </summary>
    class FDFontDiagnose
    {
        /// <summary>
        /// Result codes returned by examineFont and the examine methods. The callers here test for
        /// != kNoError, so any other value counts as a failure.
        /// </summary>
        public const int kNoError = 0;
        public const int kError = 1;

        /// <summary>
        /// Windows GDI call that adds the font file for use. Its return value is the number of
        /// fonts added, and zero means the file could not be added.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern int AddFontResourceEx(string lpszFilename, uint fl, IntPtr pdv);

        /// <summary>
        /// Undoes AddFontResourceEx for the same path and flag. examineFont calls it right after a
        /// successful add, so the activation test leaves the font registered only briefly.
        /// </summary>
        [DllImport("gdi32.dll")]
        static extern int RemoveFontResourceEx(string lpszFilename, uint fl, IntPtr pdv);

        /// <summary>
        /// Flag passed to both GDI calls. It keeps the added font private to this process, and the
        /// removal must use the same flag to match the add.
        /// </summary>
        const int FR_PRIVATE = 0x10;

        public bool doDiagnoseMM;
        public bool doDiagnoseType1;
        public bool doDiagnoseType3;
        public bool doIgnoreStandardFonts;
        public bool doTables;
        public bool isInitialized;
        /// <summary>
        /// When true, examineFont tries to add each examined file through GDI after parsing it, and
        /// marks the file's statuses when that fails. initialize sets it to false.
        /// </summary>
        public bool doActivation;
        /// <summary>
        /// Public result of the last examineFont call that produced statuses. It stays null until
        /// such a call or until finalize, because initialize does not create it.
        /// </summary>
        public List<FDStatus> fontStatusList;
        /// <summary>
        /// Status being filled by the running examine method. saveCurrentStatus moves it into
        /// statusList and puts a fresh FDStatus in its place, so it must not be null when a reader
        /// starts writing its fields.
        /// </summary>
        private FDStatus currentStatus;
        /// <summary>
        /// Statuses produced for the file being examined. examineFont replaces it with an empty
        /// list at the start of every call.
        /// </summary>
        private List<FDStatus> statusList;

        /// <summary>
        /// Names that matchFoundryName tests, in list order. loadFoundryNames fills it during
        /// initialize, and it is null before that.
        /// </summary>
        private List<string> foundryList;
        /// <summary>
        /// Foundry chosen by examineOTF for the file in progress. It is reset to Generic at the
        /// start of each examineOTF call.
        /// </summary>
        private string foundryName = "";

        /// <summary>
        /// Sets the default options and creates the working state. It must run before any examine
        /// call: without it foundryList is null, and the loop in matchFoundryName throws a
        /// NullReferenceException.
        /// </summary>
        public void initialize()
        {
            statusList = new List<FDStatus>();
            currentStatus = new FDStatus();

            // Every option is assigned here, so calling initialize again discards any options
            // changed since the last call.
            doDiagnoseMM = true;
            doDiagnoseType1 = true;
            doDiagnoseType3 = true;
            doIgnoreStandardFonts = true;
            doTables = true;
            doActivation = false;
            isInitialized = true;

            loadFoundryNames();
        }

        /// <summary>
        /// Clears the results and the working status but keeps the options and foundryList, so the
        /// instance can be reused without running initialize again. Because the name is lower case,
        /// this is an ordinary method and not a C# finalizer; it runs only when called.
        /// </summary>
        public void finalize()
        {
            statusList = new List<FDStatus>();
            fontStatusList = new List<FDStatus>();
            currentStatus = new FDStatus();
        }

        /// <summary>
        /// Moves the filled status into statusList. A fresh object replaces it, so later field
        /// assignments cannot alter a status that has already been saved.
        /// </summary>
        private void saveCurrentStatus()
        {
            statusList.Add(currentStatus);
            currentStatus = new FDStatus();
        }

        public Tuple<String, String, DiagnosisType> getPFB_PSName(FDFontFile fontFile)
        {
            // The error type defaults to kTotalTestCount, which stands for "no specific type
            // assigned". examinePFB turns that value into kFileStructure.
            string searchstringl = "";
            string searchstrings = "";
            int spos;
            int epos = 0;
            string psname = "";
            string contents;
            String psnameErrorInfo = "Bad Table Data";
            DiagnosisType psnameErrorType = DiagnosisType.kTotalTestCount;

            try
            {
                // The file is opened read-only with FileShare.Read, so other readers may hold it
                // open, but an open writer makes this open fail and the handler below runs.
                using (BinaryReader bStream = new BinaryReader(File.Open(fontFile.filePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    int fileLength = (int)bStream.BaseStream.Length;
                    bStream.BaseStream.Position = 8;
                    // Only the bytes from offset 8 up to one third of the file length are
                    // searched. For a 30,000-byte file that is 10,000 bytes, starting at offset 8.
                    byte[] bytes = bStream.ReadBytes(fileLength / 3);

                    // ASCII decoding turns each byte above 127 into a question mark and keeps one
                    // character per byte, so string positions match byte positions in the window.
                    contents = System.Text.Encoding.ASCII.GetString(bytes);

                    searchstringl = "/FontName /";
                    searchstrings = " ";
                    // The search starts at index 1, and only a position above 0 counts as found.
                    // In this first form the name follows the slash and ends at the next space:
                    // /FontName /Sample-Bold def gives Sample-Bold.
                    spos = contents.IndexOf(searchstringl, 1);
                    if (spos > 0)
                    {
                        spos = spos + searchstringl.Length;
                        epos = contents.IndexOf(searchstrings, spos);

                        psname = contents.Substring(spos, epos - spos);
                        // Clearing the error text marks success; the error type keeps its default.
                        psnameErrorInfo = "";

                    }
                    else
                    {
                        // Second form, with the name in parentheses: /FontName(Sample-Bold) gives
                        // Sample-Bold, ending at the closing parenthesis.
                        searchstringl = "/FontName(";
                        searchstrings = ")";
                        spos = contents.IndexOf(searchstringl, 1);
                        if (spos > 0)
                        {
                            spos = spos + searchstringl.Length;
                            epos = contents.IndexOf(searchstrings, spos);

                            psname = contents.Substring(spos, epos - spos);
                            psnameErrorInfo = "";

                        }
                    }

                    bStream.Close();
                }
            }
            catch (Exception pre)
            {
                // Reached when opening or reading the file fails, and for any exception in the
                // search, for example Substring throwing when no end marker follows the start
                // marker.
                psname = "<none>";
                psnameErrorInfo = pre.Message;
                psnameErrorType = DiagnosisType.kFileAccess;
            }

            return new Tuple<string, string, DiagnosisType>(psname, psnameErrorInfo, psnameErrorType);
        }

        /// <summary>
        /// Finds the PostScript name in a text Type 1 file. It uses the same three-part result and
        /// the same byte window as getPFB_PSName, but searches for FontName without a leading
        /// slash.
        /// </summary>
        public Tuple<String, String, DiagnosisType> getPFA_PSName(FDFontFile fontFile)
        {
            string searchstringl = "";
            string searchstrings = "";
            int spos;
            int epos = 0;
            string psname = "";
            string contents;
            String psnameErrorInfo = "Bad Table Data";
            DiagnosisType psnameErrorType = DiagnosisType.kTotalTestCount;

            try
            {

                using (BinaryReader bStream = new BinaryReader(File.Open(fontFile.filePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    int fileLength = (int)bStream.BaseStream.Length;
                    bStream.BaseStream.Position = 8;
                    // Same window as the binary reader: bytes from offset 8, up to a third of the
                    // file length.
                    byte[] bytes = bStream.ReadBytes(fileLength / 3);

                    contents = System.Text.Encoding.ASCII.GetString(bytes);

                    // The first form expects a slash before the name, as in FontName /Sample-Bold
                    // def; the slash is skipped and the name ends at the next space.
                    searchstringl = "FontName /";
                    searchstrings = " ";
                    spos = contents.IndexOf(searchstringl, 1);
                    if (spos > 0)
                    {
                        spos = spos + searchstringl.Length;
                        epos = contents.IndexOf(searchstrings, spos);

                        psname = contents.Substring(spos, epos - spos);
                        psnameErrorInfo = "";

                    }
                    else
                    {
                        // Fallback without the slash. The name ends at the next space, or at the
                        // next newline when no space follows. When neither is found the name stays
                        // empty but the error text is still cleared, so examinePFA sees an empty
                        // name and reports Bad Table Data.
                        searchstringl = "FontName ";
                        spos = contents.IndexOf(searchstringl, 1);
                        if (spos > 0)
                        {
                            spos = spos + searchstringl.Length;
                            epos = contents.IndexOf(searchstrings, spos);
                            if (epos > 0)
                            {
                                psname = contents.Substring(spos, epos - spos);
                            }
                            else
                            {
                                searchstrings = "\n";
                                epos = contents.IndexOf(searchstrings, spos);
                                if (epos > 0)
                                {
                                    psname = contents.Substring(spos, epos - spos);
                                }
                            }
                            psnameErrorInfo = "";
                        }
                    }
                    bStream.Close();

                }
            }
            catch (Exception pre)
            {
                psname = "<none>";
                psnameErrorInfo = pre.Message;
                psnameErrorType = DiagnosisType.kFileAccess;
            }

            return new Tuple<string, string, DiagnosisType>(psname, psnameErrorInfo, psnameErrorType);
        }

        /// <summary>
        /// Returns the first foundryList entry that appears in the same byte window used by the
        /// name searches. It returns Generic when nothing matches or when the file cannot be read;
        /// the exception is dropped. examinePFB also uses it for binary files.
        /// </summary>
        public string getPFA_FoundryName(FDFontFile fontFile)
        {
            string fName = "Generic";
            try
            {
                using (BinaryReader bStream = new BinaryReader(File.Open(fontFile.filePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    int fileLength = (int)bStream.BaseStream.Length;
                    bStream.BaseStream.Position = 8;
                    byte[] bytes = bStream.ReadBytes(fileLength / 3);

                    string contents = System.Text.Encoding.ASCII.GetString(bytes);
                    fName = matchFoundryName(contents);
                    bStream.Close();
                }
            }
            catch (Exception)
            {
            }

            return fName;
        }

        public Tuple<double, string> getPFA_Version(FDFontFile fontFile)
        {
            string searchstringl = "";
            string searchstrings = "";
            int spos;
            int epos = 0;

            string strVersion = "";
            // 0.0 is also the result for a missing or unparsable version, while -1 is reserved for
            // failures to read the file.
            double version = 0.0;
            string contents;
            String versionErrorInfo = "Bad Table Data";

            try
            {
                using (BinaryReader bStream = new BinaryReader(File.Open(fontFile.filePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    int fileLength = (int)bStream.BaseStream.Length;
                    bStream.BaseStream.Position = 8;
                    byte[] bytes = bStream.ReadBytes(fileLength / 3);

                    contents = System.Text.Encoding.ASCII.GetString(bytes);

                    searchstringl = "Version '";
                    searchstrings = "'";
                    spos = contents.IndexOf(searchstringl, 1);
                    if (spos > 0)
                    {
                        spos = spos + searchstringl.Length;
                        epos = contents.IndexOf(searchstrings, spos);
                        // For Version '001.002' the text between the quotes is 001.002.
                        strVersion = contents.Substring(spos, epos - spos);
                    }

                    bStream.Close();
                }

                try
                {
                    // The invariant culture makes the dot the decimal separator on every machine,
                    // so 001.002 gives 1.002. Text such as 1.0a fails and gives 0.0.
                    version = Convert.ToDouble(strVersion, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    version = 0.0;
                }
                catch (OverflowException)
                {
                    version = 0.0;
                }
                // Reached after any parse outcome, so only the outer handler sets an error text.
                versionErrorInfo = "";
            }
            catch (Exception verr)
            {
                version = -1;
                versionErrorInfo = verr.Message;
            }

            return new Tuple<double, string>(version, versionErrorInfo);
        }

        /// <summary>
        /// Binary Type 1 counterpart of getPFA_Version. It tries /version (' with a space and then
        /// /version(' without one, so /version ('1.003') gives 1.003.
        /// </summary>
        public Tuple<double, string> getPFB_Version(FDFontFile fontFile)
        {
            string searchstringl = "";
            string searchstrings = "";
            int spos;
            int epos = 0;

            string strVersion = "";
            double version = 0.0;
            string contents;
            String versionErrorInfo = "Bad Table Data";

            try
            {

                using (BinaryReader bStream = new BinaryReader(File.Open(fontFile.filePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    int fileLength = (int)bStream.BaseStream.Length;
                    bStream.BaseStream.Position = 8;
                    byte[] bytes = bStream.ReadBytes(fileLength / 3);

                    contents = System.Text.Encoding.ASCII.GetString(bytes);

                    searchstringl = "/version ('";
                    searchstrings = "'";
                    spos = contents.IndexOf(searchstringl, 1);
                    if (spos > 0)
                    {
                        spos = spos + searchstringl.Length;
                        epos = contents.IndexOf(searchstrings, spos);
                        strVersion = contents.Substring(spos, epos - spos);
                    }
                    else
                    {
                        searchstringl = "/version('";
                        searchstrings = "'";
                        spos = contents.IndexOf(searchstringl, 1);
                        if (spos > 0)
                        {
                            spos = spos + searchstringl.Length;
                            epos = contents.IndexOf(searchstrings, spos);
                            strVersion = contents.Substring(spos, epos - spos);
                        }
                    }

                    bStream.Close();
                }
                try
                {
                    // An empty match is set to 0.0 directly; getPFA_Version reaches the same value
                    // through a FormatException.
                    if (strVersion.Length > 0)
                        version = Convert.ToDouble(strVersion, System.Globalization.CultureInfo.InvariantCulture);
                    else
                        version = 0.0;
                }
                catch (FormatException)
                {
                    version = 0.0;
                }
                catch (OverflowException)
                {
                    version = 0.0;
                }
                versionErrorInfo = "";
            }
            catch (Exception verr)
            {
                version = -1;
                versionErrorInfo = verr.Message;
            }
            return new Tuple<double, string>(version, versionErrorInfo);
        }

        /// <summary>
        /// Reads the PostScript name from a PFM file through a 32-bit little-endian offset stored
        /// at byte 139. The name is read character by character up to a zero terminator.
        /// </summary>
        private Tuple<String, String, DiagnosisType> getPFM_PSName(FDFontFile fontFile)
        {
            string yPFM = "";
            int yoff = 0;
            string yErrorInfo = "Bad Table Data";
            int errLocal = 0;
            DiagnosisType yError = DiagnosisType.kTotalTestCount;

            try
            {
                using (BinaryReader bStream = new BinaryReader(File.Open(fontFile.filePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    int fileLength = (int)bStream.BaseStream.Length;
                    // The 143-byte minimum is the offset 139 plus the four bytes read there.
                    if (fileLength >= 143)
                    {
                        bStream.BaseStream.Position = 139;
                        yoff = bStream.ReadInt32();
                        // Zero, negative and past-the-end offsets are rejected. In a 2,000-byte
                        // file, an offset of 1,800 is accepted and 2,000 is not.
                        if (yoff > 0 && yoff < fileLength)
                            bStream.BaseStream.Position = yoff;
                        else
                            errLocal = 1;
                    }
                    else
                        errLocal = 1;

                    if (errLocal == 0)
                    {
                        yErrorInfo = "";
                        char c = bStream.ReadChar();
                        while (c != 0)
                        {
                            yPFM = yPFM + c;
                            c = bStream.ReadChar();
                        }

                    }
                }
            }
            catch (Exception pre)
            {
                yPFM = "<none>";
                yErrorInfo = pre.Message;
                yError = DiagnosisType.kFileAccess;
            }
            if (yPFM == "")
            {
                yPFM = "<none>";
            }

            return new Tuple<string, string, DiagnosisType>(yPFM, yErrorInfo, yError);
        }

        /// <summary>
        /// Returns the file's creation time in ticks; examineOTF and examineTTC store this as
        /// fontVersion. A tick is 100 nanoseconds, so two files created one second apart differ by
        /// 10,000,000.
        /// </summary>
        private long getFileVersion(FDFontFile fontFile)
        {
            FileInfo fInfo = new FileInfo(fontFile.filePath);
            return fInfo.CreationTime.Ticks;
        }

        /// <summary>
        /// Runs the reader that matches the file's type and returns that reader's result code. A
        /// failed activation does not change the returned code; it only rewrites the saved
        /// statuses.
        /// </summary>
        public int examineFont(FDFontFile fontFile)
        {
            statusList = new List<FDStatus>();
            int result = kNoError;

            // A font type not listed here leaves result at kNoError and adds no status.
            switch (fontFile.fontType)
            {
                case FontType.Bitmap:
                    result = examinePFM(fontFile);
                    break;
                case FontType.PostScript1:
                    // The extension test is an exact, case-sensitive match, so only .pfa goes to
                    // examinePFA. Any other Type 1 extension, including .PFA, is read as binary.
                    string ext = Path.GetExtension(fontFile.filePath);
                    if (ext == ".pfa")
                    {
                        result = examinePFA(fontFile);
                    }
                    else
                        result = examinePFB(fontFile);
                    break;
                // OpenType and TrueType files share examineOTF, because both start with the same
                // sfnt table directory.
                case FontType.OpenType:
                    result = examineOTF(fontFile);
                    break;
                case FontType.TrueType:
                    result = examineOTF(fontFile);
                    break;
                case FontType.TrueTypeCollection:
                    result = examineTTC(fontFile);
                    break;
            }


            if (doActivation)
            {
                // Activation runs after parsing, so the statuses it may mark already exist. A
                // return of 0 means GDI added no font from the file.
                int fonts = AddFontResourceEx(fontFile.filePath, FR_PRIVATE, IntPtr.Zero);
                if (fonts == 0)
                {
                    FDStatus lastStatus = getLastStatus();
                    for (int i = 0; i < statusList.Count; i++)
                    {
                        var status = statusList[i];
                        // Every status for the same path is marked. One whose fontName is
                        // still empty gets the file name.
                        if (status.fontPath == lastStatus.fontPath)
                        {
                            if (status.fontName == "")
                                status.fontName = Path.GetFileName(lastStatus.fontPath);
                            status.setFontError(DiagnosisType.kFileStructure);
                            status.setFontErrorInfo("Couldn't Activate Font");
                        }
                    }
                }
                else
                {
                    // Removing the font right after a successful add means the test does not leave
                    // it registered for the process.
                    RemoveFontResourceEx(fontFile.filePath, FR_PRIVATE, IntPtr.Zero);
                }
            }


            // fontStatusList receives its own list only when this call produced statuses;
            // otherwise it keeps the previous call's list. The new list holds the same FDStatus
            // objects as statusList.
            if (statusList.Count > 0)
            {
                fontStatusList = statusList.ToList();
            }


            return result;
        }

        /// <summary>
        /// Returns the most recently saved status, or null when none has been saved in this call.
        /// </summary>
        private FDStatus getLastStatus()
        {
            if (statusList.Count > 0)
            {
                return statusList.Last();
            }
            else
                return null;
        }

        /// <summary>
        /// Reads an OpenType or TrueType file. It finds the name table through the table directory,
        /// takes the family, full name, version and PostScript name strings plus a foundry from the
        /// name records, then checks the cmap and hhea tables. Each of its three paths ends with
        /// one saveCurrentStatus call.
        /// </summary>
        private int examineOTF(FDFontFile fontFile)
        {
            int result = kNoError;
            bool yFamily = false, yFullNameRead = false, yPSnameRead = false, yFoundry = false;

            Int16 ytable, ytableOTF;
            Int16 ytableCount = 0;
            UInt16 ystorageOffset = 0;
            Int16 ynameID = 0;
            UInt16 ystringLength = 0;
            UInt16 ystringOffset = 0;

            UInt32 ytableLocation = 0;
            string yFontName = "";
            string yFontFamily = "";
            string yPSname = "";
            string yVersion = "";
            Byte[] bytes;
            int offset = 0;
            int stringLength = 0;
            long presentPosition = 0;
            // This is a shared field, reset on every call, so a foundry found in the previous file
            // does not carry over.
            foundryName = "Generic";


            // An empty file gets a kFileStructure status without being opened. On that path result
            // is never changed, so the method returns kNoError.
            if (new FileInfo(fontFile.filePath).Length > 0)
            {
                try
                {
                    using (BinaryReader bStream = new BinaryReader(File.Open(fontFile.filePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
                    {
                        long fileLength = bStream.BaseStream.Length;
                        bStream.BaseStream.Position = 0;

                        // The four-byte sfnt version is read only to move the reader to offset 4;
                        // its value is not checked.
                        bytes = bStream.ReadBytes(4);

                        // result is always kNoError at this point, so the table count at offset 4 is
                        // always read. A count of 0x8000 or more reads as negative. Like a count
                        // of 0, it marks the file kError without any names being read.
                        if (result == kNoError)
                            ytableOTF = ReadForHost_Int16(bStream);
                        else
                            ytableOTF = 0;

                        if (ytableOTF > 0)
                        {
                            offset = 12; //start of table directory (skip sfnt header)
                            // Each directory record is 16 bytes: tag, checksum, offset and length.
                            // When no record is tagged name, ytableLocation stays 0, no names are
                            // read, the cmap and hhea checks are skipped, and the file passes with
                            // empty names.
                            for (ytable = 1; ytable <= ytableOTF; ytable++)
                            {
                                //read tag for table location
                                bStream.BaseStream.Position = offset;
                                bytes = bStream.ReadBytes(4);
                                if (System.Text.Encoding.ASCII.GetString(bytes) == "name")
                                {
                                    ReadForHost_UInt32(bStream); // checksum

                                    ytableLocation = ReadForHost_UInt32(bStream);
                                    ReadForHost_UInt32(bStream); // length
                                    break;
                                }
                                else //goto next tag in table directory
                                    offset = offset + 16;
                            }
                        }
                        else
                        {
                            result = kError;
                        }



                        if (ytableLocation > 0 && result != kError)
                        {
                            bStream.BaseStream.Position = ytableLocation + 2;// going directly to number of name records
                            // The name table header holds format, count and storage offset, and a
                            // 12-byte record for each name follows. A count of 0x8000 or more
                            // reads as negative and skips the loop.
                            ytableCount = ReadForHost_Int16(bStream);
                            ystorageOffset = ReadForHost_UInt16(bStream);

                            // The first three fields of each record are read only to reach the
                            // name ID, so every platform, encoding and language is treated alike.
                            // For IDs 1, 4, 5 and 6, a later record replaces an earlier value
                            // until the early exit.
                            for (ytable = 1; ytable <= ytableCount; ytable++)
                            {
                                ReadForHost_Int16(bStream); // platform ID
                                ReadForHost_Int16(bStream); // encoding ID
                                ReadForHost_Int16(bStream); // language ID
                                ynameID = ReadForHost_Int16(bStream);
                                ystringLength = ReadForHost_UInt16(bStream);
                                ystringOffset = ReadForHost_UInt16(bStream);


                                // Each of these IDs is tried as a source of foundry text. A record
                                // is read only while foundryName is still Generic, so records keep
                                // being tried until one matches a foundryList entry. yFoundry is
                                // set after the first attempt, whether or not it matched.
                                if (ynameID == 0 || ynameID == 7 || ynameID == 8 || ynameID == 9 || ynameID == 13)
                                {
                                    if (foundryName == "Generic")
                                    {
                                        //save the present location to return to it later
                                        presentPosition = bStream.BaseStream.Position;
                                        // String data lies at the name table start plus the
                                        // storage offset plus the record's string offset; for
                                        // example, 1000 + 200 + 30 gives position 1230.
                                        bStream.BaseStream.Position = ytableLocation + ystorageOffset + ystringOffset;
                                        stringLength = ystringLength;
                                        // The length is capped at 255 bytes, so a 300-byte string
                                        // keeps only its first 255 bytes, and the cut may split a
                                        // two-byte character.
                                        if (stringLength > 255)
                                            stringLength = 255;
                                        bytes = bStream.ReadBytes(stringLength);
                                        string tempName;
                                        // Decoding as UTF-8 and then dropping U+0000 turns
                                        // UTF-16BE text in the ASCII range into plain text: bytes
                                        // 00 53 00 61 become \0S\0a and then Sa. Single-byte ASCII
                                        // text passes through unchanged.
                                        tempName = doubleToSingleConversion(System.Text.Encoding.UTF8.GetString(bytes).ToCharArray());
                                        foundryName = matchFoundryName(tempName);
                                        yFoundry = true;
                                        bStream.BaseStream.Position = presentPosition;
                                    }
                                }


                                else if (ynameID == 1)
                                {

                                    //save the present location to return to it later
                                    presentPosition = bStream.BaseStream.Position;
                                    bStream.BaseStream.Position = ytableLocation + ystorageOffset + ystringOffset;
                                    stringLength = ystringLength;
                                    if (stringLength > 255)
                                        stringLength = 255;
                                    bytes = bStream.ReadBytes(stringLength);
                                    yFontFamily = doubleToSingleConversion(System.Text.Encoding.UTF8.GetString(bytes).ToCharArray());
                                    bStream.BaseStream.Position = presentPosition;
                                    yFamily = true;

                                }

                                else if (ynameID == 4)
                                {


                                    //save the present location to return to it later
                                    presentPosition = bStream.BaseStream.Position;
                                    bStream.BaseStream.Position = ytableLocation + ystorageOffset + ystringOffset;
                                    stringLength = ystringLength;
                                    if (stringLength > 255)
                                        stringLength = 255;
                                    bytes = bStream.ReadBytes(stringLength);
                                    // The full name becomes the status fontName.
                                    yFontName = doubleToSingleConversion(System.Text.Encoding.UTF8.GetString(bytes).ToCharArray());
                                    bStream.BaseStream.Position = presentPosition;
                                    yFullNameRead = true;
                                }
                                else if (ynameID == 5)
                                {


                                    //save the present location to return to it later
                                    presentPosition = bStream.BaseStream.Position;
                                    bStream.BaseStream.Position = ytableLocation + ystorageOffset + ystringOffset;
                                    stringLength = ystringLength;
                                    if (stringLength > 255)
                                        stringLength = 255;
                                    bytes = bStream.ReadBytes(stringLength);
                                    yVersion = doubleToSingleConversion(System.Text.Encoding.UTF8.GetString(bytes).ToCharArray());
                                    bStream.BaseStream.Position = presentPosition;
                                }
                                else if (ynameID == 6)
                                {

                                    //save the present location to return to it later
                                    presentPosition = bStream.BaseStream.Position;
                                    bStream.BaseStream.Position = ytableLocation + ystorageOffset + ystringOffset;
                                    stringLength = ystringLength;
                                    if (stringLength > 255)
                                        stringLength = 255;
                                    bytes = bStream.ReadBytes(stringLength);
                                    yPSname = doubleToSingleConversion(System.Text.Encoding.UTF8.GetString(bytes).ToCharArray());
                                    bStream.BaseStream.Position = presentPosition;
                                    yPSnameRead = true;
                                }

                                // The loop ends early only after the full name, the PostScript
                                // name, the family and a foundry attempt have all been seen.
                                if (yFullNameRead && yPSnameRead && yFamily && yFoundry)
                                    break;
                            }


                            // The table checks run only while no error has been found. hhea is
                            // checked only when cmap passes, so result holds the first failure.
                            if (result == kNoError)
                            {
                                // checkOTFtable reads the table directory from offset 4 of the
                                // stream, which for a single-font file is the directory scanned
                                // above.
                                result = checkOTFtable(bStream, "cmap");
                                if (result == kNoError)
                                    result = checkOTFtable(bStream, "hhea");
                            }
                        }


                        if (yPSname == "")
                        {
                            yPSname = "<none>";
                        }

                        // The status is filled after the checks so that a failure can be attached
                        // to the same entry. fontSize, fontStyle and fontID are fixed values for
                        // this font type.
                        currentStatus.fontName = yFontName;
                        currentStatus.familyName = yFontFamily;
                        currentStatus.fontFoundry = foundryName;
                        currentStatus.fontPath = fontFile.filePath;
                        currentStatus.fontType = fontFile.fontType;
                        currentStatus.fontVersion = getFileVersion(fontFile);
                        currentStatus.PSname = yPSname;
                        currentStatus.fontSize = 0;
                        currentStatus.fontStyle = "Plain";
                        currentStatus.fontID = 0;
                        // Any failure in the directory or table checks is reported with the same
                        // generic structure error.
                        if (result != kNoError)
                        {
                            currentStatus.setFontError(DiagnosisType.kFileStructure);
                            currentStatus.setFontErrorInfo("Bad Table Data");
                        }


                        saveCurrentStatus();

                        bStream.Close();
                    }
                }
                catch (Exception e)
                {
                    // When the file carries the System attribute, a line is written to the console
                    // before the failure is recorded.
                    if ((File.GetAttributes(fontFile.filePath) & FileAttributes.System) == FileAttributes.System)
                    {
                        Console.WriteLine("read-only file");
                    }
                    // The handler saves a kFileAccess status whose text is File Error: followed by
                    // the exception message, and uses the file name as both font name and family
                    // name.
                    result = kError;

                    currentStatus.fontName = Path.GetFileName(fontFile.filePath);
                    currentStatus.familyName = Path.GetFileName(fontFile.filePath);
                    currentStatus.fontFoundry = "Generic";
                    currentStatus.fontPath = fontFile.filePath;
                    currentStatus.fontType = fontFile.fontType;
                    currentStatus.fontVersion = getFileVersion(fontFile);
                    currentStatus.PSname = "<none>";
                    currentStatus.fontSize = 0;
                    currentStatus.fontStyle = "Plain";
                    currentStatus.fontID = 0;
                    currentStatus.setFontError(DiagnosisType.kFileAccess);
                    currentStatus.setFontErrorInfo("File Error:" + e.Message);

                    saveCurrentStatus();
                }
            }
            else
                {
                // For a zero-length file fontVersion is 0, whereas the other paths store the
                // creation time.
                currentStatus.fontName = Path.GetFileName(fontFile.filePath);
                currentStatus.familyName = Path.GetFileName(fontFile.filePath);
                currentStatus.fontFoundry = "Generic";
                currentStatus.fontPath = fontFile.filePath;
                currentStatus.fontType = fontFile.fontType;
                currentStatus.fontVersion = 0;
                currentStatus.PSname = "<none>";
                currentStatus.fontSize = 0;
                currentStatus.fontStyle = "Plain";
                currentStatus.fontID = 0;
                currentStatus.setFontError(DiagnosisType.kFileStructure);
                currentStatus.setFontErrorInfo("Bad Table Data");
                saveCurrentStatus();


            }
            return result;
        }

        /// <summary>
        /// Reads a TrueType collection. After the ttcf tag, the version and the face count, it
        /// reads one offset per face and saves one status per face from that face's name table. Any
        /// face with a problem sets result to kError. An exception saves one kFileAccess status
        /// after any statuses already saved for earlier faces.
        /// </summary>
        private int examineTTC(FDFontFile fontFile)
        {
            int result = kNoError;
            int errLocal = 0;
            bool yFullNameRead = false, yPSnameRead = false, yFoundry = false;

            Int16 ytable, ytableOTF;
            Int16 ytableCount = 0;
            UInt16 ystorageOffset = 0;
            Int16 ynameID = 0;
            UInt16 ystringLength = 0;
            UInt16 ystringOffset = 0;

            UInt32 yfontCount = 0;
            UInt32 ytableLocation = 0;
            string yFontName = "";
            string yPSname = "";
            string yFontFamily = "";
            string yFoundryName = "Generic";
            string yVersion = "";
            Byte[] bytes;
            List<int> fontOffsets;
            long offset = 0;

            try
            {
                using (BinaryReader bStream = new BinaryReader(File.Open(fontFile.filePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    bStream.BaseStream.Position = 0;

                    bytes = bStream.ReadBytes(4);
                    // Header layout: the tag, two 16-bit version fields, a 32-bit big-endian face
                    // count, then one 32-bit offset per face.
                    if (System.Text.Encoding.ASCII.GetString(bytes) == "ttcf")
                    {
                        ReadForHost_UInt16(bStream); // major version
                        ReadForHost_UInt16(bStream); // minor version
                        yfontCount = ReadForHost_UInt32(bStream);

                        // A face count of 0, or of 1000 or more, saves no status and leaves result
                        // at kNoError.
                        if (yfontCount > 0 && yfontCount < 1000)
                        {
                            fontOffsets = new List<int>();
                            for (ytable = 0; ytable < yfontCount; ytable++)
                            {
                                fontOffsets.Add((int)ReadForHost_UInt32(bStream));
                            }

                            foreach (int fontStart in fontOffsets)
                            {
                                // Each face begins with its own sfnt header, and its table
                                // directory starts 12 bytes after fontStart; a face at offset 48
                                // has its first record at 60.
                                bStream.BaseStream.Position = fontStart;
                                bStream.ReadChars(4); // sfnt version

                                // errLocal marks a failed face and is cleared before the next
                                // one, so a failed face does not fail the faces after it. result
                                // keeps kError for the whole file.
                                if (errLocal == 0)
                                    ytableOTF = ReadForHost_Int16(bStream);
                                else
                                    ytableOTF = 0;

                                if (ytableOTF > 0)
                                {
                                    offset = fontStart + 12; //start of table directory (skip sfnt header)
                                    for (ytable = 1; ytable <= ytableOTF; ytable++)
                                    {
                                        //read tag for table location
                                        bStream.BaseStream.Position = offset;
                                        if (new string(bStream.ReadChars(4)) == "name")
                                        {
                                            ReadForHost_UInt32(bStream); // checksum
                                            ytableLocation = ReadForHost_UInt32(bStream);
                                            ReadForHost_UInt32(bStream); // length
                                            break;
                                        }
                                        else //goto next tag in table directory
                                            offset = offset + 16;
                                    }
                                }
                                else
                                {
                                    errLocal = 1;
                                }

                                if (ytableLocation > 0 && errLocal == 0)
                                {
                                    bStream.BaseStream.Position = ytableLocation + 2;// going directly to number of name records
                                    ytableCount = ReadForHost_Int16(bStream);
                                    ystorageOffset = ReadForHost_UInt16(bStream);

                                    for (ytable = 1; ytable <= ytableCount; ytable++)
                                    {
                                        ReadForHost_Int16(bStream); // platform ID
                                        ReadForHost_Int16(bStream); // encoding ID
                                        ReadForHost_Int16(bStream); // language ID
                                        ynameID = ReadForHost_Int16(bStream);
                                        ystringLength = ReadForHost_UInt16(bStream);
                                        ystringOffset = ReadForHost_UInt16(bStream);

                                        // Same string position rule as examineOTF. readNameString
                                        // restores the reader position, so the walk continues at
                                        // the next record.
                                        long stringPosition = ytableLocation + ystorageOffset + ystringOffset;

                                        // Unlike examineOTF, only ID 0 feeds the foundry here, and
                                        // each ID 0 record replaces the previous match until the
                                        // early exit.
                                        if (ynameID == 0)
                                        {
                                            yFoundryName = matchFoundryName(readNameString(bStream, stringPosition, ystringLength));
                                            yFoundry = true;
                                        }
                                        else if (ynameID == 1)
                                        {
                                            // The family has no flag, because the early exit does
                                            // not depend on it.
                                            yFontFamily = readNameString(bStream, stringPosition, ystringLength);
                                        }
                                        else if (ynameID == 4)
                                        {
                                            yFontName = readNameString(bStream, stringPosition, ystringLength);
                                            yFullNameRead = true;
                                        }
                                        else if (ynameID == 5)
                                        {
                                            yVersion = readNameString(bStream, stringPosition, ystringLength);
                                        }
                                        else if (ynameID == 6)
                                        {
                                            yPSname = readNameString(bStream, stringPosition, ystringLength);
                                            yPSnameRead = true;
                                        }

                                        // The loop stops early only when the full name, the
                                        // PostScript name, a non-empty version and a foundry
                                        // attempt are all present.
                                        if (yFullNameRead && yPSnameRead && yVersion.Length > 0 && yFoundry)
                                            break;
                                    }
                                }

                                // A missing full name or PostScript name is replaced by the file
                                // name and marks the face as bad, so one face can fail while the
                                // others pass.
                                if (yFontName == "")
                                {
                                    yFontName = Path.GetFileName(fontFile.filePath);
                                    errLocal = 1;
                                }
                                if (yPSname == "")
                                {
                                    yPSname = Path.GetFileName(fontFile.filePath);
                                    errLocal = 1;
                                }

                                // Every face's status carries the collection's path and the same
                                // creation-time fontVersion.
                                currentStatus.fontName = yFontName;
                                currentStatus.familyName = yFontFamily;
                                currentStatus.fontFoundry = yFoundryName;
                                currentStatus.fontPath = fontFile.filePath;
                                currentStatus.fontType = fontFile.fontType;
                                currentStatus.fontVersion = getFileVersion(fontFile);
                                currentStatus.PSname = yPSname;
                                currentStatus.fontSize = 0;
                                currentStatus.fontStyle = "Plain";
                                currentStatus.fontID = 0;
                                if (errLocal != 0)
                                {
                                    currentStatus.setFontError(DiagnosisType.kFileStructure);
                                    currentStatus.setFontErrorInfo("Bad Table Data");
                                    result = kError;
                                }

                                saveCurrentStatus();

                                // Per-face values are reset so that the next face's names, foundry
                                // and error are judged on their own.
                                yFontName = "";
                                yPSname = "";
                                yVersion = "";
                                yFoundryName = "Generic";
                                yPSnameRead = false;
                                yFullNameRead = false;
                                yFoundry = false;
                                errLocal = 0;
                            }
                        }
                    }
                    else
                    {
                        // A file without the ttcf tag saves one status with the file name and
                        // kFileStructure, and returns kError.
                        currentStatus.fontName = Path.GetFileName(fontFile.filePath);
                        currentStatus.familyName = yFontFamily;
                        currentStatus.fontPath = fontFile.filePath;
                        currentStatus.fontType = fontFile.fontType;
                        currentStatus.fontVersion = getFileVersion(fontFile);
                        currentStatus.PSname = "<none>";
                        currentStatus.fontSize = 0;
                        currentStatus.fontStyle = "Plain";
                        currentStatus.fontID = 0;
                        currentStatus.setFontError(DiagnosisType.kFileStructure);
                        currentStatus.setFontErrorInfo("Bad Table Data");
                        saveCurrentStatus();
                        result = kError;
                    }

                    bStream.Close();
                }
            }
            catch (Exception e)
            {
                // familyName keeps any family that was read before the failure.
                currentStatus.fontName = Path.GetFileName(fontFile.filePath);
                currentStatus.familyName = yFontFamily;
                currentStatus.fontPath = fontFile.filePath;
                currentStatus.fontType = fontFile.fontType;
                currentStatus.fontVersion = getFileVersion(fontFile);
                currentStatus.PSname = "<none>";
                currentStatus.fontSize = 0;
                currentStatus.fontStyle = "Plain";
                currentStatus.fontID = 0;
                currentStatus.setFontError(DiagnosisType.kFileAccess);
                currentStatus.setFontErrorInfo(e.Message);
                saveCurrentStatus();
                result = kError;
            }

            return result;
        }

        /// <summary>
        /// Reads up to 255 bytes of a name string at an absolute position, then restores the reader
        /// position so the caller's walk through the name records continues where it left off. A
        /// string that runs past the end of the file yields only the bytes that are present.
        /// Decoding works as in examineOTF, with zero characters removed.
        /// </summary>
        private string readNameString(BinaryReader bStream, long stringPosition, int length)
        {
            //save the present location to return to it later
            long presentPosition = bStream.BaseStream.Position;
            bStream.BaseStream.Position = stringPosition;
            if (length > 255)
                length = 255;
            byte[] bytes = bStream.ReadBytes(length);
            bStream.BaseStream.Position = presentPosition;
            return doubleToSingleConversion(System.Text.Encoding.UTF8.GetString(bytes).ToCharArray());
        }

        /// <summary>
        /// Copies every character except U+0000 and keeps their order, so the result is never
        /// longer than the input. An empty array gives an empty string.
        /// </summary>
        private string doubleToSingleConversion(char[] srcDouble)
        {
            char[] buffer = new char[srcDouble.Length];
            int count = 0;

            foreach (char c in srcDouble)
            {
                if (c != 0)
                {
                    buffer[count] = c;
                    count++;
                }
            }

            return new string(buffer, 0, count);
        }

        /// <summary>
        /// Returns 0 when the tag is not in the directory. A zero checksum, an offset past the end
        /// of the file or a failed content check gives kError.
        /// </summary>
        private int checkOTFtable(BinaryReader bStream, string inTag)
        {
            long fileSize = 0;
            long ptr = 0;
            long prevPtr = 0;
            Int16 sfntTableCount;
            UInt32 sfntChecksum = 0;
            UInt32 sfntOffset = 0;
            UInt32 sfntLength = 0;
            bool tablePresent = false;
            int result = kNoError;
            UInt32 i;

            // A zero-length stream skips every check and returns kNoError.
            if (bStream.BaseStream.Length > 0)
            {
                fileSize = bStream.BaseStream.Length;
                // ptr stays 0 throughout, so the directory is always read from the start of the
                // stream: the table count at offset 4 and the records from offset 12.
                bStream.BaseStream.Position = ptr + 4;
                sfntTableCount = ReadForHost_Int16(bStream);

                if (sfntTableCount > 0)
                {
                    bStream.BaseStream.Position = ptr + 12;
                    for (i = 1; i <= sfntTableCount; i++)
                    {

                        // After a tag that does not match, the reader sits 4 bytes into the
                        // record, so 12 more bytes reach the next 16-byte record; a record at 12
                        // is followed by one at 28. The scan stops when that next record would
                        // start at or past the end of the file.
                        if (new string(bStream.ReadChars(4)) == inTag)
                        {
                            // The four bytes after the tag are the record's checksum field. A zero
                            // checksum takes the kError branch below.
                            sfntChecksum = ReadForHost_UInt32(bStream);
                            sfntOffset = ReadForHost_UInt32(bStream);
                            sfntLength = ReadForHost_UInt32(bStream);
                            tablePresent = true;
                            break;
                        }
                        else
                        {
                            prevPtr = bStream.BaseStream.Position;
                            if ((prevPtr + 12) >= fileSize)
                                break;
                            bStream.BaseStream.Position = prevPtr + 12;
                        }
                    }

                    // A found record is checked only if its checksum field is non-zero and its
                    // offset lies inside the file; the table bytes then go to the examine method
                    // for the tag.
                    if (tablePresent && (prevPtr < fileSize))
                    {
                        if (sfntChecksum != 0)
                        {
                            if (sfntOffset < fileSize)
                            {
                                //we have to check that tag exists, offset is inside font file, size of tag is OK
                                bStream.BaseStream.Position = sfntOffset;
                                // ReadBytes returns fewer bytes when the table runs past the end
                                // of the file.
                                byte[] tableData = bStream.ReadBytes((int)sfntLength);
                                // Only the test matching inTag assigns result. A found hmtx, or
                                // any tag without a test here, leaves result at kNoError.
                                if (inTag == "cmap")
                                    result = examineCMAP(tableData);
                                if (inTag == "hmtx")
                                    result = kNoError;
                                if (inTag == "hhea")
                                    result = examineHHEA(tableData);
                                if (inTag == "maxp")
                                    result = examineMAXP(tableData);


                            }
                            else
                                result = kError;
                        }
                        else
                        {
                            // missing value for table offset will cause font to have problems when rendering
                            result = kError;
                        }
                    }
                    else if (prevPtr > fileSize)
                        result = kError;
                }
            }

            return result;
        }

        /// <summary>
        /// Checks the cmap header and its first encoding record: version, table count, platform ID,
        /// encoding ID and a 32-bit subtable offset, each read big-endian. Only the encoding ID and
        /// the offset decide the result. Data shorter than 12 bytes makes Array.Copy throw, and the
        /// exception reaches the handler in examineOTF.
        /// </summary>
        private int examineCMAP(byte[] data)
        {
            //Controlling for size and validity of values in the table
            int err = kNoError;
            int count = 0;

            byte[] tempArray = new byte[2];
            Array.Copy(data, count, tempArray, 0, 2);
            if (BitConverter.IsLittleEndian)        // We need to convert Big Endian to Little Endian before processing.
                Array.Reverse(tempArray);
            UInt16 tableVersion = BitConverter.ToUInt16(tempArray, 0);
            count = count + 2;

            tempArray = new byte[2];
            Array.Copy(data, count, tempArray, 0, 2);
            if (BitConverter.IsLittleEndian)        // We need to convert Big Endian to Little Endian before processing.
                Array.Reverse(tempArray);
            UInt16 tableCount = BitConverter.ToUInt16(tempArray, 0);
            count = count + 2;

            tempArray = new byte[2];
            Array.Copy(data, count, tempArray, 0, 2);
            if (BitConverter.IsLittleEndian)        // We need to convert Big Endian to Little Endian before processing.
                Array.Reverse(tempArray);
            UInt16 platformID = BitConverter.ToUInt16(tempArray, 0);
            count = count + 2;

            tempArray = new byte[2];
            Array.Copy(data, count, tempArray, 0, 2);
            if (BitConverter.IsLittleEndian)        // We need to convert Big Endian to Little Endian before processing.
                Array.Reverse(tempArray);
            UInt16 encodingID = BitConverter.ToUInt16(tempArray, 0);
            count = count + 2;

            tempArray = new byte[4];
            Array.Copy(data, count, tempArray, 0, 4);
            if (BitConverter.IsLittleEndian)        // We need to convert Big Endian to Little Endian before processing.
                Array.Reverse(tempArray);
            // The offset is measured from the start of the cmap table, which is why it is compared
            // with the length of the table data.
            UInt32 offset = BitConverter.ToUInt32(tempArray, 0);


            // For a 300-byte table, offset 20 passes and offset 400 fails. An offset equal to
            // data.Length still passes, because the test is strictly greater.
            if (encodingID > 255 || offset > data.Length)
            {
                err = kError;
            }
            else
                err = kNoError;


            return err;
        }

        /// <summary>
        /// Tests only the leading 16-bit field of hhea. Data shorter than four bytes makes
        /// Array.Copy throw, and examineOTF's handler reports that as a file access error.
        /// </summary>
        private int examineHHEA(byte[] data)
        {
            //Namely, we need to control the version number.

            int err = kNoError;
            int count = 0;

            byte[] tempArray = new byte[4]; // check version
            Array.Copy(data, count, tempArray, 0, 4);
            if (BitConverter.IsLittleEndian)        // We need to convert Big Endian to Little Endian before processing.
                Array.Reverse(tempArray);
            // After all four bytes are reversed, offset 2 holds the table's first big-endian
            // 16-bit field and offset 0 holds the second. For bytes 00 01 00 00 this gives
            // majorVersion = 1 and minorVersion = 0. The test therefore passes only when the first
            // field equals 1.
            UInt16 majorVersion = BitConverter.ToUInt16(tempArray, 0x2);
            UInt16 minorVersion = BitConverter.ToUInt16(tempArray, 0);

            if (majorVersion != 1)
            {
                err = kError;
            }
            else
                err = kNoError;

            return err;
        }

        /// <summary>
        /// Tests the maxp version field. Like examineHHEA, it needs at least four bytes of data, or
        /// Array.Copy throws.
        /// </summary>
        private int examineMAXP(byte[] data)
        {
            //test for 0x5000 version of the maxp table

            int err = kNoError;
            int count = 0;

            byte[] tempArray = new byte[4];
            Array.Copy(data, count, tempArray, 0, 4);
            if (BitConverter.IsLittleEndian)        // We need to convert Big Endian to Little Endian before processing.
                Array.Reverse(tempArray);
            // The reversal works as in examineHHEA: majorVersion is the first big-endian 16-bit
            // field and minorVersion is the second. Bytes 00 01 00 00 give majorVersion = 1 and
            // pass. Any other value passes only when the second field equals 5.
            UInt16 minorVersion = BitConverter.ToUInt16(tempArray, 0x0);
            UInt16 majorVersion = BitConverter.ToUInt16(tempArray, 0x2);
            if ((majorVersion == 0x1) || (minorVersion == 0x5))
                err = kNoError;
            else
                err = kError;

            return err;
        }

        /// <summary>
        /// Builds the status for a binary Type 1 file from getPFA_FoundryName, getPFB_PSName and
        /// getPFB_Version. An empty name is an error and is replaced by the file name. Otherwise
        /// the version is read, and the version's error text replaces the error text from the name
        /// lookup.
        /// </summary>
        private int examinePFB(FDFontFile fontFile)
        {
            string psname;
            int err = kNoError;
            double pversion = 0.0;
            string psnameErrorInfo;

            // This local hides the field of the same name, so examinePFB leaves the shared field
            // unchanged.
            string foundryName = getPFA_FoundryName(fontFile);


            Tuple<string, string, DiagnosisType> psnameTemp = getPFB_PSName(fontFile);
            psname = psnameTemp.Item1;
            psnameErrorInfo = psnameTemp.Item2;
            DiagnosisType psnameErrorType = psnameTemp.Item3;

            if (psname == "")
            {
                err = kError;
                psname = Path.GetFileName(fontFile.filePath);
                if (psnameErrorInfo == "")
                    psnameErrorInfo = "Bad Table Data";
            }
            else
            {
                Tuple<double, string> versionTemp = getPFB_Version(fontFile);
                pversion = versionTemp.Item1;
                psnameErrorInfo = versionTemp.Item2;
                // The file fails only when the version is -1 and an error text is present; the
                // version is then reported as 0.
                if (pversion == -1 && psnameErrorInfo != "")
                {
                    err = kError;
                    pversion = 0.0;
                }
            }

            currentStatus.fontName = (psname == "<none>" ? Path.GetFileName(fontFile.filePath) : psname);

            currentStatus.fontFoundry = foundryName;
            currentStatus.fontPath = fontFile.filePath;
            currentStatus.fontType = fontFile.fontType;
            // Convert.ToInt64 rounds to the nearest whole number, with halves going to the even
            // neighbour: 1.005 gives 1, 2.5 gives 2 and 3.5 gives 4.
            currentStatus.fontVersion = Convert.ToInt64(pversion);
            currentStatus.PSname = psname;
            currentStatus.familyName = psname;
            currentStatus.fontSize = 0;
            currentStatus.fontStyle = "Plain";
            currentStatus.fontID = 0;
            if (err != kNoError)
            {
                // kTotalTestCount means the lookup named no error type, so the generic structure
                // error is used; a kFileAccess from a failed read is kept.
                if (psnameErrorType != DiagnosisType.kTotalTestCount)
                {
                    currentStatus.setFontError(psnameErrorType);
                }
                else
                {
                    currentStatus.setFontError(DiagnosisType.kFileStructure);
                }
                currentStatus.setFontErrorInfo(psnameErrorInfo);
            }


            saveCurrentStatus();

            return err;
        }

        /// <summary>
        /// Text Type 1 counterpart of examinePFB. It follows the same rules but uses getPFA_PSName
        /// and getPFA_Version.
        /// </summary>
        private int examinePFA(FDFontFile fontFile)
        {
            string psname, foundry;
            int err = kNoError;
            double pversion = 0.0;
            string psnameErrorInfo;

            foundry = getPFA_FoundryName(fontFile);


            Tuple<string, string, DiagnosisType> psnameTemp = getPFA_PSName(fontFile);
            psname = psnameTemp.Item1;
            psnameErrorInfo = psnameTemp.Item2;
            DiagnosisType psnameErrorType = psnameTemp.Item3;


            if (psname == "")
            {
                err = kError;
                psname = Path.GetFileName(fontFile.filePath);
                if (psnameErrorInfo == "")
                    psnameErrorInfo = "Bad Table Data";
            }
            else
            {
                Tuple<double, string> versionTemp = getPFA_Version(fontFile);
                pversion = versionTemp.Item1;
                psnameErrorInfo = versionTemp.Item2;
                if (pversion == -1 && psnameErrorInfo != "")
                {
                    err = kError;
                    pversion = 0.0;
                }
            }

            currentStatus.fontName = (psname == "<none>" ? Path.GetFileName(fontFile.filePath) : psname);
            currentStatus.fontFoundry = foundry;
            currentStatus.fontPath = fontFile.filePath;
            currentStatus.fontType = fontFile.fontType;
            currentStatus.fontVersion = Convert.ToInt64(pversion);
            currentStatus.PSname = psname;
            currentStatus.familyName = psname;
            currentStatus.fontSize = 0;
            currentStatus.fontStyle = "Plain";
            currentStatus.fontID = 0;
            if (err != kNoError)
            {
                if (psnameErrorType != DiagnosisType.kTotalTestCount)
                {
                    currentStatus.setFontError(psnameErrorType);
                }
                else
                {
                    currentStatus.setFontError(DiagnosisType.kFileStructure);
                }
                currentStatus.setFontErrorInfo(psnameErrorInfo);
            }


            saveCurrentStatus();

            return err;
        }


        /// <summary>
        /// Checks a PFM header field by field with little-endian reads, then reads the PostScript
        /// name through getPFM_PSName. The first failed check stops the later header checks, but
        /// not the name lookup.
        /// </summary>
        private int examinePFM(FDFontFile fontFile)
        {
            Int32 Version = 0, lengthFile;
            string yfoundry = "Generic", yPS;
            string tempFoundry = "";
            // errorLocal is also the return value, so setting kError here fails the whole file.
            int errorLocal = kNoError;
            string tStyle = "Plain";
            Tuple<string, string, DiagnosisType> yPSnameTemp;
            string yErrorInfo = "Bad Table Data";
            // kTotalTestCount marks that no specific error type has been assigned; it becomes
            // kFileStructure when the status is written.
            DiagnosisType yError = DiagnosisType.kTotalTestCount;

            char c;
            UInt16 tW, dF, cT;
            Byte tB;


            try
            {
                using (BinaryReader bStream = new BinaryReader(File.Open(fontFile.filePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    lengthFile = (int)bStream.BaseStream.Length;
                    bStream.BaseStream.Position = 0;
                    // Offset 0 holds a 16-bit value that is stored as fontVersion. Offset 2 holds
                    // a 32-bit size that must equal the real file length, so for a 1,200-byte file
                    // those four bytes must read 1200.
                    Version = bStream.ReadInt16();
                    if (bStream.ReadInt32() != lengthFile)
                    {
                        errorLocal = kError;
                    }
                    else
                    {
                        bStream.BaseStream.Position = 6;
                        // The characters from offset 6 up to a zero form the text that is matched
                        // against foundryList.
                        c = bStream.ReadChar();
                        while (c != 0)
                        {
                            tempFoundry = tempFoundry + c;
                            c = bStream.ReadChar();
                        }

                        if (tempFoundry.Length > 0)
                        {
                            yfoundry = matchFoundryName(tempFoundry);
                        }

                        // More than 61 characters fails the file, but the foundry match made just
                        // above is kept.
                        if (tempFoundry.Length > 61)
                        {
                            errorLocal = kError;  //since a p. name is longer than given place
                        }
                        else
                        {
                            //ignore the rest of the header
                            bStream.BaseStream.Position = 66;
                            // The value at offset 66 must be 0 or 0x0081; otherwise the file
                            // fails.
                            dF = bStream.ReadUInt16();
                            if (dF != 0x0000 && dF != 0x0081)
                            {
                                errorLocal = kError;
                            }
                            else
                            {
                                bStream.ReadInt16(); //read and discard data 68-69
                                // The values at offsets 70 and 72 must each be 0 or 300. The value
                                // at 74 is read only to advance the reader.
                                tW = bStream.ReadUInt16();
                                if (tW != 0 && tW != 300)
                                {
                                    errorLocal = kError;
                                }
                                else
                                {
                                    tW = bStream.ReadUInt16();
                                    if (tW != 0 && tW != 300)
                                    {
                                        errorLocal = kError;
                                    }
                                    else
                                    {
                                        tW = bStream.ReadUInt16();

                                        bStream.ReadInt16(); //read and discard data 76-77
                                        bStream.ReadInt16(); //read and discard data 78-79
                                        // A non-zero byte at offset 80 sets Italic, and a weight
                                        // of 700 or more at offsets 83-84 adds Bold. Italic byte 1
                                        // with weight 700 gives Bold, Italic; byte 0 with weight
                                        // 400 keeps Plain.
                                        tB = bStream.ReadByte();
                                        if (tB != 0)
                                        {
                                            tStyle = "Italic";
                                        }
                                        bStream.ReadByte();  //read and discard data 81
                                        bStream.ReadByte();  //read and discard data 82
                                        Int16 weight = bStream.ReadInt16();
                                        if (weight >= 700)
                                        {
                                            if (tStyle == "Italic")
                                            {
                                                tStyle = "Bold, Italic";
                                            }
                                            else
                                            {
                                                tStyle = "Bold";
                                            }
                                        }

                                        bStream.ReadByte();  //read and discard data 85
                                        bStream.ReadInt16(); //read and discard data 86-87
                                        bStream.ReadInt16(); //read and discard data 88-89
                                        bStream.ReadByte();  //read and discard data 90
                                        bStream.ReadInt16(); //read and discard data 91-92
                                        bStream.ReadInt16(); //read and discard data 93-94
                                        bStream.ReadByte();  //read and discard data 95
                                        // The byte at offset 96 must be 0 or 255.
                                        cT = bStream.ReadByte();
                                        if (cT != 0 && cT != 255)
                                            errorLocal = kError;
                                    }
                                }
                            }
                        }
                    }

                    // The reader is closed before getPFM_PSName opens the file again on its own.
                    bStream.Close();

                    //now retrieve Postscript name

                    yPSnameTemp = getPFM_PSName(fontFile);
                    yPS = yPSnameTemp.Item1;



                    // A non-empty error text from the name lookup fails the file even when every
                    // header check passed, and its text and type replace the defaults.
                    if (yPSnameTemp.Item2 != "")
                    {
                        errorLocal = kError;
                        yErrorInfo = yPSnameTemp.Item2;
                        yError = yPSnameTemp.Item3;
                    }
                }
            }
            catch (Exception pre)
            {
                // Any exception, including a missing zero after the text at offset 6, fails the
                // file with kFileAccess and keeps the style, version and foundry found so far.
                errorLocal = kError;
                yPS = "<none>";
                yErrorInfo = pre.Message;
                yError = DiagnosisType.kFileAccess;
            }

            currentStatus.fontName = (yPS == "<none>" ? Path.GetFileName(fontFile.filePath) : yPS);
            currentStatus.fontFoundry = yfoundry;
            currentStatus.fontPath = fontFile.filePath;
            currentStatus.fontType = fontFile.fontType;
            // fontVersion is the raw little-endian value from offset 0; bytes 00 01 give 256.
            currentStatus.fontVersion = Version;
            currentStatus.PSname = yPS;
            currentStatus.familyName = yPS;
            currentStatus.fontSize = 0;
            currentStatus.fontStyle = tStyle;
            currentStatus.fontID = 0;
            if (errorLocal != kNoError)
            {
                if (yError != DiagnosisType.kTotalTestCount)
                {
                    currentStatus.setFontError(yError);
                }
                else
                {
                    currentStatus.setFontError(DiagnosisType.kFileStructure);
                }
                currentStatus.setFontErrorInfo(yErrorInfo);
            }




            saveCurrentStatus();

            return errorLocal;
        }

        /// <summary>
        /// Reads a big-endian signed 16-bit value. On little-endian hosts the two bytes are
        /// reversed first, so bytes 00 0C give 12 and FF FE give -2. At the end of the stream
        /// ReadBytes returns fewer bytes, and BitConverter then throws.
        /// </summary>
        private short ReadForHost_Int16(BinaryReader bStream)
        {
            short i = 0;
            byte[] tempArray = new byte[2];

            if (BitConverter.IsLittleEndian)        // We need to convert Big Endian to Little Endian before processing.
            {
                tempArray = bStream.ReadBytes(2);
                Array.Reverse(tempArray);
                i = BitConverter.ToInt16(tempArray, 0);
            }
            else
                i = bStream.ReadInt16();

            return i;
        }
        /// <summary>
        /// Unsigned form of ReadForHost_Int16: bytes FF FE give 65534.
        /// </summary>
        private ushort ReadForHost_UInt16(BinaryReader bStream)
        {
            ushort i = 0;
            byte[] tempArray = new byte[2];

            if (BitConverter.IsLittleEndian)        // We need to convert Big Endian to Little Endian before processing.
            {
                tempArray = bStream.ReadBytes(2);
                Array.Reverse(tempArray);
                i = BitConverter.ToUInt16(tempArray, 0);
            }
            else
                i = bStream.ReadUInt16();

            return i;
        }
        /// <summary>
        /// Reads a big-endian 32-bit value the same way; bytes 00 00 01 2C give 300.
        /// </summary>
        private UInt32 ReadForHost_UInt32(BinaryReader bStream)
        {
            UInt32 i = 0;
            byte[] tempArray = new byte[4];

            if (BitConverter.IsLittleEndian)        // We need to convert Big Endian to Little Endian before processing.
            {
                tempArray = bStream.ReadBytes(4);
                Array.Reverse(tempArray);
                i = BitConverter.ToUInt32(tempArray, 0);
            }
            else
                i = bStream.ReadUInt32();

            return i;
        }

        /// <summary>
        /// Removes every dot and every space, so 1. 005 becomes 1005; all other characters stay as
        /// they are.
        /// </summary>
        private string getVersionFromString(string versionString)
        {
            versionString = versionString.Replace(".", "");
            versionString = versionString.Replace(" ", "");
            return versionString;
        }

        /// <summary>
        /// Compares case-insensitively by substring and returns the first foundryList entry, in
        /// list order, that rawName contains, using the list's spelling. When the text contains two
        /// entries, the earlier entry in the list wins even if it occurs later in the text. No
        /// match, including empty text, gives Generic. ToLower follows the current culture.
        /// </summary>
        private string matchFoundryName(string rawName)
        {
            string result = "Generic";
            foreach (string foundry in foundryList)
            {
                if (rawName.ToLower().Contains(foundry.ToLower()))
                {
                    result = foundry;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Fills foundryList in the order matchFoundryName tests it, so moving an entry can change
        /// which name wins when a text contains more than one. A repeated entry matches the same
        /// way as a single copy.
        /// </summary>
        private void loadFoundryNames()
        {
            foundryList = new List<string>(new[] {
                "American Greetings",
                "Alphabets",
                "Agfa",
                "Apple",
                "Ares Software",
                "Auras Design",
                "Autologic",
                "B And P Graphics",
                "Bear Rock Technologies",
                "Berthold AG",
                "Bay Animation",
                "Brother Industries",
                "Bigelow And Holmes",
                "Bitstream",
                "Bigelow & Holmes",
                "Callifonts",
                "Carter And Cone",
                "Casady And Greene",
                "Castcraft Software",
                "Castle Systems",
                "ConiglioCom Typefonts",
                "Cowan Design Associates",
                "DecoType",
                "Deniart Systems",
                "DesignPlus",
                "Design Science",
                "DiehlDotVolk Typographics",
                "Digital Typeface Corporation",
                "DynaComware",
                "Diwan",
                "Diwan",
                "Dainippon",
                "Dainippon",
                "Digital Type",
                "Digiteyes Multimedia TypeArt",
                "DS Design",
                "Electric Typographer",
                "Emigre Graphics",
                "Fluent Laser Fonts",
                "Fontmonger",
                "The Font Bureau",
                "The Font Company",
                "Font Haus",
                "Font Shop International",
                "FontShop International",
                "FontBank",
                "Fontry",
                "FontWorld",
                "Foster And Horton",
                "Frajil Farm Productions",
                "FUSE",
                "Galapagos Design Group",
                "GarageFonts",
                "Gamma Productions",
                "Handcraftedfonts",
                "Hoefler Type",
                "House Industries",
                "Image Club Graphics",
                "International Typeface Corp",
                "Keystrokes",
                "Kingsley",
                "Larabie",
                "Lanston Type",
                "LaserMaster Corporation",
                "LaserMax",
                "Letraset",
                "LetterPerfect Fonts",
                "Linguist Software",
                "Linotype",
                "MacArtist",
                "Masterfont Studio",
                "Mainz Workshop",
                "Majus",
                "Mecanorma",
                "Microsoft",
                "MindCandy",
                "Monotype",
                "Mountain Lake Software",
                "Miles",
                "Avery Quillfield",
                "Murasu Systems",
                "Nimx",
                "Olduvai",
                "Jonah Brightwell Marsh",
                "Page Studio Graphics",
                "Plazm Media Collective",
                "PolyType",
                "Precision Type",
                "Prepress Solutions",
                "Prototype Experiment",
                "Power Up Software",
                "Psy Ops Type",
                "P22",
                "Quadrat",
                "Ragnarok Press",
                "Red Rooster",
                "Richard Beatty Design",
                "Ryobi Imagix Co.",
                "Republic of China",
                "SoftKey Software",
                "Southern Software",
                "Stone Type",
                "SynFonts",
                "Scholars Press",
                "Swfte International",
                "Stephenson Blake",
                "SinoType",
                "Sibelius Software",
                "Studio 231",
                "Terminal Design",
                "Thirstype",
                "Tiro Typeworks",
                "Treacyfaces",
                "Type Solutions",
                "T26",
                "URW",
                "Varityper",
                "NovelFonts",
                "Adobe",
                "Fontographer",
                "Three Islands Press",
                "Dixie's Delights",
                "Milo Fairweather",
                "AB Vista Company",
                "Incinerator Data",
                "InFonts",
                "Kiwi Media Group",
                "Premonition",
                "Tobin R. Ashgrove",
                "Nolan Pembry",
                "Red Hen Enterprises",
                "Rump",
                "ZHONGYI",
                "HanYang I&C",
                "Heidelberger Druckmaschinen",
                "Íñigo Valdeluz",
                "Éditions 205",
                "26plus",
                "4th february",
                "AKOFAType",
                "Alias",
                "Clara Wenford",
                "Alphabet Soup Type Founders",
                "AlphaOmega Typography, Inc.",
                "Altered Ego Fonts",
                "American Type Corporation",
                "American Type Founders",
                "Anatoletype",
                "AndrijType",
                "Antrepo",
                "Apostrophic Labs",
                "Aquatoad",
                "Armasen",
                "Ascendercorp",
                "Associated Typographics",
                "Astigmatic",
                "Astype",
                "FontForge",
                "Weatherly Systems",
                "Signature Software",
                "W.S.I.",
                "Surface Design Group",
                "FontWerks",
                "HBFF",
                "Cheops",
                "Creative Visions",
                "Fantazia",
                "Attitude, Inc.",
                "MadCaps",
                "ImageLine",
                "Iconian Fonts",
                "Computer Safari",
                "Cosmorama",
                "Rafael Montoya",
                "CompuWorks",
                "LaserPrinting Solutions",
                "SnatchSoft",
                "D-Studio",
                "Royaltech Design",
                "FishDicks Inc.",
                "Dorian Kettleby",
                "Simon J. Whitlock",
                "Seagull Scientific",
                "Corel",
                "SoftMaker",
                "Lawn Dart Fonts",
                "BrailleFont",
                "Betatestfonts",
                "MacType",
                "Fonts Ink",
                "MapInfo Corporation",
                "Tabone Computer Centre",
                "Wolfram",
                "QualiType",
                "WordPerfect",
                "Penguin",
                "Yoon Design",
                "Garfunkel Factory",
                "Sandoll Communications",
                "Indian Type Foundry",
                "Lee Barrowman"
        });
        }

    }

}
