/*
 * Builds the HTML scan report from a finished scan and shows it. The diagnosis results and
 * library-organize failures are first collected into a list of row dictionaries, grouped by
 * category. An HTML template is then filled on a thread-pool thread, and the result is passed to
 * the file manager to be stored. The report can also be opened in a report window. Control runs
 * createReport → createReportDataDictionary on the caller's thread → getReportHTML on a pool
 * thread → createReportCompletion → showReport, and every UI step is marshalled through
 * parentForm.BeginInvoke. Within each category, only the first row carries "fd_diagnosis_header",
 * and that key is what tells the HTML step to start a new table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.IsolatedStorage;
using System.IO;
using System.Windows.Forms;
using System.Dynamic;

using System.Threading;

using System.Drawing;
using System.Reflection;
using System.Net;


namespace FontDoctor
{
    /// <summary>
    /// One instance serves all reports: it holds the collaborators, the progress flags and the list
    /// of open report windows. Report generation is not guarded against running twice at once,
    /// because the flags are plain fields.
    /// </summary>
    public class FDReportManager
    {
        /// <summary>
        /// The report code reads copyFontFiles, organizeFontsFolder, showReports and userName from
        /// here, and the completion writes the last report's name, path and counts back.
        /// createReport recreates it if it is null.
        /// </summary>
        FDSettings settings = new FDSettings();

        /// <summary>
        /// createReport sets this to false, and it becomes true only at the end of
        /// createReportCompletion on the worker thread.
        /// </summary>
        public bool reportIsReady;
        /// <summary>
        /// Set to true when getReportHTML starts on the pool thread and to false at the end of
        /// createReportCompletion.
        /// </summary>
        public bool reportIsProcessing;

        public DiagnosisManager diagnosisManager;
        public FileManager fileManager;
        public FDHelperCommunications helperCommunicator;
        /// <summary>
        /// The constructor does not set this field. getReportHTML and createReportCompletion both
        /// call BeginInvoke on it, so it must be assigned before createReport is called.
        /// </summary>
        public MainForm parentForm;
        public DataManager dataManager;

        /// <summary>
        /// This window is created, incremented and closed only inside BeginInvoke callbacks on the
        /// UI thread. The worker thread only tests it for null.
        /// </summary>
        ProgressWindow progressWindow;
        /// <summary>
        /// Stays null until showReport opens the first window. Entries are matched by their file
        /// URL so that a report already on screen is reused.
        /// </summary>
        List<FDReportWindow> windowList;

        /// <summary>
        /// Stores the four collaborators whose state the report reads. parentForm is left for the
        /// caller to set.
        /// </summary>
        public FDReportManager(DiagnosisManager diagnosisManager, FileManager fileManager, DataManager dataManager, FDHelperCommunications helperCommunicator)
        {
            this.diagnosisManager = diagnosisManager;
            this.fileManager = fileManager;
            this.helperCommunicator = helperCommunicator;
            this.dataManager = dataManager;
        }

        /// <summary>
        /// Turns the current scan state into the template's data: the title, the date, the totals,
        /// a "diagnosisList" of rows and an optional footer. scanDate must be parseable by
        /// DateTime.Parse, or a FormatException is thrown. The rows always come in this order:
        /// corrupt, duplicates, missing bitmaps, missing PostScript, organize failures. Each row
        /// has keys for font name, location, condition and action. These values are already HTML
        /// fragments, and getReportHTML pastes them in without further escaping.
        /// </summary>
        Dictionary<string, dynamic> createReportDataDictionary(string scanDate)
        {
            // Set when any row shows the asterisked "Moved to Quarantine*" action. It decides
            // whether the footer note is added at the end.
            bool pseudoFilesMoved = false;

            Dictionary<string, dynamic> reportData = new Dictionary<string, dynamic>();
            DateTime curDate = DateTime.Parse(scanDate);
            // The slashes are escaped in the format string, so they appear as literal '/' whatever
            // the current culture's date separator is.
            string reportTitle = "FontDoctor Report " + curDate.ToString("MM\\/dd\\/yyyy");
            reportData.Add("fd_report_title", reportTitle);
            reportData.Add("fd_date", scanDate);
            reportData.Add("fd_total_examined", dataManager.totalFonts);
            reportData.Add("fd_total_quarantined", fileManager.fd_total_quarantined);

            // These two lists stay index-aligned. Entry i of duplicatesDictList is one duplicate,
            // and entry i of duplicatesProblemDictList is the problem font it was found for. For
            // example, a problem font with two duplicates adds both duplicates to the first list
            // and the same problem dictionary twice to the second.
            List<Dictionary<string, dynamic>> duplicatesDictList = new List<Dictionary<string, dynamic>>();
            List<Dictionary<string, dynamic>> duplicatesProblemDictList = new List<Dictionary<string, dynamic>>();

            List<Dictionary<string, dynamic>> corruptDictList = new List<Dictionary<string, dynamic>>();
            List<Dictionary<string, dynamic>> missingBitmapDictList = new List<Dictionary<string, dynamic>>();
            List<Dictionary<string, dynamic>> missingPostscriptDictList = new List<Dictionary<string, dynamic>>();

			foreach (Dictionary<string, dynamic> problemDict in diagnosisManager.problemFontsList)
            {
                if (problemDict.ContainsKey("duplicatesArray")) {
                    List<Dictionary<string, dynamic>> problemDuplicatesDictList = problemDict["duplicatesArray"];
                    for (int i=0; i < problemDuplicatesDictList.Count; i++) {
                        duplicatesDictList.Add(problemDuplicatesDictList[i]);
                        duplicatesProblemDictList.Add(problemDict);
                    }
                }

                //Read the fonterrors to determine the type
                FDStatus fdStatus = problemDict["fontStatus"];

                // Each error code sends the whole problem dictionary into one category list. A
                // font with both kFileStructure and kMissingBitmaps therefore appears in both
                // sections, and a code listed twice adds the font twice. Other codes fall through
                // here; duplicates were already gathered from "duplicatesArray" above.
                for (int i = 0; i < fdStatus.fontErrors.Count; i++)
                {
                    switch ((DiagnosisType)fdStatus.fontErrors[i])
                    {
                        case DiagnosisType.kFileStructure:
                            corruptDictList.Add(problemDict);
                            break;

                        case DiagnosisType.kMissingBitmaps:
                            missingBitmapDictList.Add(problemDict);
                            break;

                        case DiagnosisType.kMissingPostscripts:
                            missingPostscriptDictList.Add(problemDict);
                            break;

                        default:
                            break;
                    }
                }
            }

            // Every font status across all font files is checked for a library move or copy error,
            // and at most one entry is made per status. A move error takes precedence, so a status
            // that has both errors is listed once, with the move text.
            var organizeProblemFilesList = new List<Dictionary<string, dynamic>>();
            foreach (var fontFile in dataManager.fontFileItems)
            {
                foreach (var fontStatus in fontFile.fontStatusList)
                {
                    if (fontStatus.movedToLibraryErrorInfo != null)
                    {
                        Dictionary<string, dynamic> problemDict = new Dictionary<string, dynamic>
                        {
                            ["fontFile"] = fontFile,
                            ["fontStatus"] = fontStatus,
                            ["description"] = fontStatus.movedToLibraryErrorInfo
                        };

                        organizeProblemFilesList.Add(problemDict);
                    }
                    else if (fontStatus.copiedToLibraryErrorInfo != null)
                    {
                        Dictionary<string, dynamic> problemDict = new Dictionary<string, dynamic>
                        {
                            ["fontFile"] = fontFile,
                            ["fontStatus"] = fontStatus,
                            ["description"] = fontStatus.copiedToLibraryErrorInfo
                        };
                        organizeProblemFilesList.Add(problemDict);

                    }
                }
            }


            // diagnosisDict collects one row at a time. After each row it is replaced by a new
            // dictionary, so the header key set before a section's loop appears only on that
            // section's first row.
            List<Dictionary<string, dynamic>> diagnosisList = new List<Dictionary<string, dynamic>>();
            Dictionary<string, dynamic> diagnosisDict = new Dictionary<string, dynamic>();

            if (corruptDictList.Count > 0)
            {
                // The header counts the fonts in the list; for example, 3 gives "3 fonts were
                // diagnosed as corrupt or damaged:". A count of 1 switches to the singular
                // wording.
                string header = corruptDictList.Count.ToString() + " fonts were diagnosed as corrupt or damaged:";

                if (corruptDictList.Count == 1)
                {
                    header = "1 font was diagnosed as corrupt or damaged:";
                }

                diagnosisDict.Add("fd_diagnosis_header", header);

                foreach (var dict in corruptDictList)
                {
                    FDFontFile fontFile = dict["fontFile"];
                    FDStatus fdStatus = dict["fontStatus"];

                    // The name cell holds the encoded font name in bold, followed by a list with
                    // the style and the type label. When the style is empty, the second form drops
                    // the style item so no blank bullet appears.
                    String fontName = "<b>" + WebUtility.HtmlEncode(fdStatus.fontName) + "</b><ul style =\"font-size:12px;color:#555\"><li>" + WebUtility.HtmlEncode(fdStatus.fontStyle) + "<li>" + getFontTypeName(fdStatus.fontType) + "</ul>";
                    if (fdStatus.fontStyle == "")
                    {
                        fontName = "<b>" + WebUtility.HtmlEncode(fdStatus.fontName) + "</b><ul style=\"font-size:12px;color:#555\"><li>" + getFontTypeName(fdStatus.fontType) + "</ul>";
                    }

                    diagnosisDict.Add("fd_diagnosis_fontName", fontName);

                    string fontLocation;
                    if (fdStatus.PSname != "<none>")
                    {
                        fontLocation = WebUtility.HtmlEncode(fdStatus.fontPath) + "<br><br><span style=\"color:#555;\">PostScript Name: </span><span style=\"color:#333;\">" + WebUtility.HtmlEncode(fdStatus.PSname) + "</span>";
                    }
                    else
                    {
                        fontLocation = WebUtility.HtmlEncode(fdStatus.fontPath);
                    }
                    diagnosisDict.Add("fd_diagnosis_location", fontLocation);
                    // fontErrors and fontErrorsInfo are parallel lists. The kFileStructure index
                    // is always found here, because the font was put in corruptDictList for
                    // exactly that code.
                    diagnosisDict.Add("fd_diagnosis_condition", fdStatus.fontErrorsInfo[fdStatus.fontErrors.IndexOf((uint)DiagnosisType.kFileStructure)]);

                    // The action is chosen by precedence. A fix message is shown first, in red.
                    // Failing that, a positive fixedErrors count shows "Repaired". Otherwise the
                    // quarantine outcome decides. fixedErrorMessages and fixedErrors are indexed
                    // in step with fontErrors.
                    for (int i = 0; i < fdStatus.fontErrors.Count; i++)
                    {
                        if (fdStatus.fontErrors[i] == (uint)DiagnosisType.kFileStructure)
                        {
                            if (fdStatus.fixedErrorMessages[i] != "")
                            {
                                string message = "<span style=\"color: red;\">" + fdStatus.fixedErrorMessages[i] + "</span>";
                                diagnosisDict.Add("fd_diagnosis_action", message);
                            }
                            else if (fdStatus.fixedErrors[i] > 0)
                            {
                                diagnosisDict.Add("fd_diagnosis_action", "<span style=\"color:green;\"><p style=\"text-align:center;\">Repaired</p></span>");
                            }
                            else
                            {
                                // A font counts as quarantined if either the whole file or this
                                // font was moved. Even then, a recorded quarantine error is shown
                                // in red instead of the moved label. The asterisk ties the row to
                                // the footer note about the Bitmap and PostScript files.
                                if (fontFile.fileMovedToQuarantine || fdStatus.movedToQuarantine)
                                {
                                    if (fdStatus.movedToQuarantineErrorInfo != null)
                                    {
                                        string message = "<span style=\"color: red;\">" + fdStatus.movedToQuarantineErrorInfo + "</span>";
                                        diagnosisDict.Add("fd_diagnosis_action", message);
                                    }
                                    else
                                    {
                                        if (fdStatus.movedSisterToQuarantine)
                                        {
                                            diagnosisDict.Add("fd_diagnosis_action", "<p style=\"text-align:center;\">Moved to<br>Quarantine*</p>");
                                            pseudoFilesMoved = true;
                                        }
                                        else
                                        {
                                            diagnosisDict.Add("fd_diagnosis_action", "<p style=\"text-align:center;\">Moved to<br>Quarantine</p>");
                                        }
                                    }
                                }
                                else
                                {
                                    // When nothing was moved, a failed quarantine attempt shows
                                    // its error text. Otherwise the font is reported as "Ignored".
                                    if (fdStatus.movedToQuarantineErrorInfo != null) {
                                        string message = "<span style=\"color: red;\">" + fdStatus.movedToQuarantineErrorInfo + "</span>";
                                        diagnosisDict.Add("fd_diagnosis_action", message);
                                    }
                                    else
                                    {
                                        diagnosisDict.Add("fd_diagnosis_action", "<span style=\"color:red;\"><p style=\"text-align:center;\">Ignored</p></span>");
                                    }
                                }
                            }
                            break; // kFileStructure has been found, no need to continue the loop
                        }
                    }

                    // A copy is stored and a fresh dictionary started, so the next corrupt font
                    // neither repeats the header nor collides with keys already added.
                    diagnosisList.Add(new Dictionary<string, dynamic>(diagnosisDict));
                    diagnosisDict = new Dictionary<string, dynamic>();
                }
            }
            // Makes sure the duplicates section starts from an empty dictionary, so that its
            // header is the first key of its first row.
            if (diagnosisDict.Count > 0)
            {
                diagnosisDict.Clear();
            }

            if (duplicatesDictList.Count > 0)
            {
                // Advances together with the foreach below, so that each duplicate finds its
                // problem font in the parallel list.
                int dictCounter = 0;
                string header = duplicatesDictList.Count.ToString() + " fonts were diagnosed as having duplicate fonts::";

                if (duplicatesDictList.Count == 1)
                {
                    header = "1 font was diagnosed as having duplicate fonts:";
                }

                diagnosisDict.Add("fd_diagnosis_header", header);

                foreach (var dict in duplicatesDictList)
                {
                    FDFontFile fontFile = dict["fontFile"];
                    FDStatus fdStatus = dict["fontStatus"];

                    String fontName = "<b>" + WebUtility.HtmlEncode(fdStatus.fontName) + "</b><ul style=\"font-size:12px;color:#555\"><li>" + WebUtility.HtmlEncode(fdStatus.fontStyle) + "<li>" + getFontTypeName(fdStatus.fontType) + "</ul>";

                    diagnosisDict.Add("fd_diagnosis_fontName", fontName);

                    string fontLocation;
                    if (fdStatus.PSname != "<none>")
                    {
                        fontLocation = WebUtility.HtmlEncode(fdStatus.fontPath) + "<br><br><span style=\"color:#555;\">PostScript Name: </span><span style=\"color:#333;\">" + WebUtility.HtmlEncode(fdStatus.PSname) + "</span>";
                    }
                    else
                    {
                        fontLocation = WebUtility.HtmlEncode(fdStatus.fontPath);
                    }

                    diagnosisDict.Add("fd_diagnosis_location", fontLocation);

                    // The condition cell describes the problem font that this duplicate matched,
                    // including that font's name and file path. The action cell, further down,
                    // reflects what happened to the duplicate itself, through fdStatus and
                    // fontFile.
                    var matchingDict = duplicatesProblemDictList[dictCounter]; //<long list matching duplicatesArray
                    FDFontFile matchingFontFile = matchingDict["fontFile"]; //<the one previously looked at
                    FDStatus matchingFdStatus = matchingDict["fontStatus"]; //<the one previously looked at


                    // A row is added for each kDuplicateFonts entry of the matching status. If
                    // there is none, nothing is added, and the dictionary, header included, is
                    // discarded when the iteration ends.
                    for (int i = 0; i < matchingFdStatus.fontErrors.Count; i++)
                    {
                        if (matchingFdStatus.fontErrors[i] == (uint)DiagnosisType.kDuplicateFonts)
                        {
                            string errorInfo = "<b>" + matchingFdStatus.fontErrorsInfo[i] + "</b><br><div style=\"padding-top:5px;font-size:11px;\">Matched Font: " + WebUtility.HtmlEncode(matchingFdStatus.fontName) + "<br><span style=\"color:#777;\">" + WebUtility.HtmlEncode(matchingFontFile.filePath) + "</span></div>";
                            diagnosisDict.Add("fd_diagnosis_condition", errorInfo);

                            // The quarantine state of the duplicate decides the action. The
                            // precedence matches the corrupt section, except that this section has
                            // no repair branch.
                            if (fdStatus.movedToQuarantine || fontFile.fileMovedToQuarantine)
                            {
                                if (fdStatus.movedToQuarantineErrorInfo != null)
                                {
                                    string message = "<span style=\"color: red;\">" + fdStatus.movedToQuarantineErrorInfo + "</span>";
                                    diagnosisDict.Add("fd_diagnosis_action", message);
                                }
                                else if (fdStatus.movedSisterToQuarantine)
                                {
                                    diagnosisDict.Add("fd_diagnosis_action", "<p style=\"text-align:center;\">Moved to<br>Quarantine*</p>");
                                    pseudoFilesMoved = true;
                                }
                                else
                                {
                                    diagnosisDict.Add("fd_diagnosis_action", "<p style=\"text-align:center;\">Moved to<br>Quarantine</p>");
                                }
                            }
                            else
                            {
                                if (fdStatus.movedToQuarantineErrorInfo != null)
                                {
                                    string message = "<span style=\"color: red;\">" + fdStatus.movedToQuarantineErrorInfo + "</span>";
                                    diagnosisDict.Add("fd_diagnosis_action", message);
                                }
                                else
                                {
                                    diagnosisDict.Add("fd_diagnosis_action", "<span style=\"color:red;\"><p style=\"text-align:center;\">Ignored</p></span>");
                                }
                            }

                            // A copy is stored because diagnosisDict is only replaced after the
                            // inner loop.
                            diagnosisList.Add(new Dictionary<string, dynamic>(diagnosisDict));
                        }
                    }

                    // The dictionary is reset after every duplicate, whether a row was added or
                    // not, and dictCounter moves on to the next parallel entry.
                    diagnosisDict = new Dictionary<string, dynamic>();
                    dictCounter++;
                }
            }

            if (missingBitmapDictList.Count > 0)
            {
                // Like the other headers, this count is of fonts in the list, not of rows
                // produced.
                string header = missingBitmapDictList.Count.ToString() + " PostScript fonts were diagnosed as missing their bitmap font counterparts:";

                if (missingBitmapDictList.Count == 1)
                {
                    header = "1 PostScript font was diagnosed as missing it's bitmap font counterpart:";
                }


                diagnosisDict.Add("fd_diagnosis_header", header);


                foreach (var dict in missingBitmapDictList)
                {
                    FDFontFile fontFile = dict["fontFile"];
                    FDStatus fdStatus = dict["fontStatus"];

                    // One row is built for each kMissingBitmaps entry of the status. The name cell
                    // leaves out the style and lists only the type.
                    for (int i = 0; i < fdStatus.fontErrors.Count; i++)
                    {
                        if (fdStatus.fontErrors[i] == (uint)DiagnosisType.kMissingBitmaps)
                        {

                            String fontName = "<b>" + WebUtility.HtmlEncode(fdStatus.fontName) + "</b><ul style=\"font-size:12px;color:#555\"><li>" + getFontTypeName(fdStatus.fontType) + "</ul>";

                            diagnosisDict.Add("fd_diagnosis_fontName", fontName);

                            string fontLocation;
                            if (fdStatus.PSname != "<none>")
                            {
                                fontLocation = WebUtility.HtmlEncode(fdStatus.fontPath) + "<br><br><span style=\"color:#555;\">PostScript Name: </span><span style=\"color:#333;\">" + WebUtility.HtmlEncode(fdStatus.PSname) + "</span>";
                            }
                            else
                            {
                                fontLocation = WebUtility.HtmlEncode(fdStatus.fontPath);
                            }
                            diagnosisDict.Add("fd_diagnosis_location", fontLocation);

                            diagnosisDict.Add("fd_diagnosis_condition", fdStatus.fontErrorsInfo[i]);

                            // This section has no movedSisterToQuarantine branch, so its rows
                            // never get the asterisk or trigger the footer.
                            if (fdStatus.movedToQuarantine || fontFile.fileMovedToQuarantine)
                            {
                                if (fdStatus.movedToQuarantineErrorInfo != null) {
                                    string message = "<span style=\"color:red;\">" + fdStatus.movedToQuarantineErrorInfo + "</span>";
                                    diagnosisDict.Add("fd_diagnosis_action", message);
                                }
                                else
                                {
                                    diagnosisDict.Add("fd_diagnosis_action", "<p style=\"text-align:center;\">Moved to<br>Quarantine</p>");
                                }
                            }
                            else
                            {
                                if (fdStatus.movedToQuarantineErrorInfo != null)
                                {
                                    string message = "<span style=\"color:red;\">" + fdStatus.movedToQuarantineErrorInfo + "</span>";
                                    diagnosisDict.Add("fd_diagnosis_action", message);
                                }
                                else
                                {
                                    diagnosisDict.Add("fd_diagnosis_action", "<span style=\"color:red;\"><p style=\"text-align:center;\">Ignored</p></span>");
                                }
                            }

                            // The dictionary object itself is added, not a copy. It is replaced
                            // once this font is done, so later fonts start a new row.
                            diagnosisList.Add(diagnosisDict);
                        }
                    }

                    diagnosisDict = new Dictionary<string, dynamic>();
                }
            }

            if (missingPostscriptDictList.Count > 0)
            {
                string header = missingPostscriptDictList.Count.ToString() + " bitmap fonts were diagnosed as missing their PostScript font counterparts:";

                if (missingPostscriptDictList.Count == 1)
                {
                    header = "1 bitmap font was diagnosed as missing it's PostScript font counterpart:";
                }


                diagnosisDict.Add("fd_diagnosis_header", header);

                foreach (var dict in missingPostscriptDictList)
                {
                    FDFontFile fontFile = dict["fontFile"];
                    FDStatus fdStatus = dict["fontStatus"];

                    for (int i = 0; i < fdStatus.fontErrors.Count; i++)
                    {
                        if (fdStatus.fontErrors[i] == (uint)DiagnosisType.kMissingPostscripts)
                        {

                            // Unlike the corrupt section, the style item is included here even
                            // when the style is empty.
                            String fontName = "<b>" + WebUtility.HtmlEncode(fdStatus.fontName) + "</b><ul style=\"font-size:12px;color:#555\"><li>" + WebUtility.HtmlEncode(fdStatus.fontStyle) + "<li>" + getFontTypeName(fdStatus.fontType) + "</ul>";

                            diagnosisDict.Add("fd_diagnosis_fontName", fontName);

                            string fontLocation;
                            if (fdStatus.PSname != "<none>")
                            {
                                fontLocation = WebUtility.HtmlEncode(fdStatus.fontPath) + "<br><br><span style=\"color:#555;\">PostScript Name: </span><span style=\"color:#333;\">" + WebUtility.HtmlEncode(fdStatus.PSname) + "</span>";
                            }
                            else
                            {
                                fontLocation = WebUtility.HtmlEncode(fdStatus.fontPath);
                            }
                            diagnosisDict.Add("fd_diagnosis_location", fontLocation);
                            diagnosisDict.Add("fd_diagnosis_condition", fdStatus.fontErrorsInfo[i]);

                            if (fdStatus.movedToQuarantine || fontFile.fileMovedToQuarantine)
                            {
                                if (fdStatus.movedToQuarantineErrorInfo != null)
                                {
                                    string message = "<span style=\"color:red;\">" + fdStatus.movedToQuarantineErrorInfo + "</span>";
                                    diagnosisDict.Add("fd_diagnosis_action", message);
                                }
                                else
                                {
                                    diagnosisDict.Add("fd_diagnosis_action", "<p style=\"text-align:center;\">Moved to<br>Quarantine</p>");
                                }
                            }
                            else
                            {
                                if (fdStatus.movedToQuarantineErrorInfo != null)
                                {
                                    string message = "<span style=\"color:red;\">" + fdStatus.movedToQuarantineErrorInfo + "</span>";
                                    diagnosisDict.Add("fd_diagnosis_action", message);
                                }
                                else
                                {
                                    diagnosisDict.Add("fd_diagnosis_action", "<span style=\"color:red;\"><p style=\"text-align:center;\">Ignored</p></span>");
                                }
                            }

                            diagnosisList.Add(diagnosisDict);
                        }
                    }

                    diagnosisDict = new Dictionary<string, dynamic>();
                }
            }

            // Covers the statuses whose move or copy into the organize folder failed. Their text
            // was collected from the font files earlier.
            if (organizeProblemFilesList.Count > 0)
            {
                string header = organizeProblemFilesList.Count.ToString() + " fonts had problems when being organized:";

                if (organizeProblemFilesList.Count == 1)
                {
                    header = "1 font had a problem when being organized:";
                }

                diagnosisDict.Add("fd_diagnosis_header", header);

                foreach (var dict in organizeProblemFilesList)
                {
                    FDFontFile fontFile = dict["fontFile"];
                    FDStatus fdStatus = dict["fontStatus"];

                    String fontName = "<b>" + WebUtility.HtmlEncode(fdStatus.fontName) + "</b><ul style=\"font-size:12px;color:#555\"><li>" + getFontTypeName(fdStatus.fontType) + "</ul>";

                    diagnosisDict.Add("fd_diagnosis_fontName", fontName);

                    string fontLocation;
                    if (fdStatus.PSname != "<none>")
                    {
                        fontLocation = WebUtility.HtmlEncode(fdStatus.fontPath) + "<br><br><span style=\"color:#555;\">PostScript Name: </span><span style=\"color:#333;\">" + WebUtility.HtmlEncode(fdStatus.PSname) + "</span>";
                    }
                    else
                    {
                        fontLocation = WebUtility.HtmlEncode(fdStatus.fontPath);
                    }
                    diagnosisDict.Add("fd_diagnosis_location", fontLocation);

                    // The condition wording depends on whether the organize step copies or moves
                    // fonts, and it names the configured folder.
                    if (settings.copyFontFiles) {
                        diagnosisDict.Add("fd_diagnosis_condition", "Couldn't copy font to folder \"" + settings.organizeFontsFolder + "\"");
                    }
                    else
                    {
                        diagnosisDict.Add("fd_diagnosis_condition", "Couldn't move font to folder \"" + settings.organizeFontsFolder + "\"");
                    }

                    // Uses the same precedence as when the list was built: the move error first,
                    // then the copy error.
                    string errorInfo = "";
                    if (fdStatus.movedToLibraryErrorInfo != null)
                    {
                        errorInfo = fdStatus.movedToLibraryErrorInfo;
                    }
                    else if (fdStatus.copiedToLibraryErrorInfo != null)
                    {
                        errorInfo = fdStatus.copiedToLibraryErrorInfo;
                    }

                    // The action key is added only when there is error text. getReportHTML reads
                    // that key for every row.
                    if (errorInfo.Length > 0)
                    {
                        string message = "<span style=\"color:red;\">" + errorInfo + "</span>";
                        diagnosisDict.Add("fd_diagnosis_action", message);
                    }

                    diagnosisList.Add(diagnosisDict);
                    diagnosisDict = new Dictionary<string, dynamic>();

                }
            }

            // Problems counts problem fonts, not report rows. Healthy is the examined total minus
            // that count; for example, 120 examined with 7 problem fonts gives 113. Organize
            // failures are not counted in either figure.
            reportData.Add("fd_total_problems", diagnosisManager.problemFontsList.Count);
			reportData.Add("fd_total_healthy", dataManager.totalFonts - diagnosisManager.problemFontsList.Count);
			reportData.Add("diagnosisList", diagnosisList);

			// The footer explains the asterisk, so it is added only when at least one row used it.
			if (pseudoFilesMoved)
            {
                reportData.Add("fd_diagnosis_info_footer", "<span style=\"font-style:italic;font-size:12px;\">* The Bitmap and PostScript files for this font have been moved to the Quarantine.</span>");
            }

            // Returns a shallow copy, so the diagnosisList inside is the same list object.
            return new Dictionary<string, dynamic>(reportData);
        }

        /// <summary>
        /// Maps a font type to the label shown in the name cell. Any type not listed yields an
        /// empty string, which leaves an empty list item.
        /// </summary>
        string getFontTypeName(FontType fontType)
        {
            string fontTypeString = "";

            switch (fontType)
            {
                case FontType.Bitmap:
                    fontTypeString = "Bitmap";
                    break;

                case FontType.PostScript1:
                    fontTypeString = "PostScript Type 1";
                    break;

                case FontType.TrueType:
                    fontTypeString = "TrueType";
                    break;

                case FontType.TrueTypeCollection:
                    fontTypeString = "TrueType Collection";
                    break;

                case FontType.OpenType:
                    fontTypeString = "OpenType";
                    break;
            }

            return fontTypeString;
        }

        /// <summary>
        /// Collects the report data synchronously on the calling thread, then queues HTML
        /// generation and the completion on the thread pool, and returns before the report exists.
        /// Progress can only be seen through reportIsReady and reportIsProcessing. showReport
        /// forces the window open; otherwise the showReports setting decides.
        /// </summary>
        public void createReport(string scanDate, bool showReport)
        {
            if (settings == null)
            {
                settings = new FDSettings();
            }
            
            // Cleared before any work starts, so it reads false until the completion has stored
            // the report.
            reportIsReady = false;
            
            Dictionary<string, dynamic> dataDict = createReportDataDictionary(scanDate);

            // The completion receives this same dictionary, so it gets the display choice and the
            // raw scan date from here.
            dataDict.Add("showReport", showReport);
            dataDict.Add("scanDate", scanDate);

            // Template filling and the completion both run on this pool thread, and any UI work
            // inside them goes through parentForm.BeginInvoke.
            ThreadPool.QueueUserWorkItem(s => {

                this.getReportHTML(dataDict, this.createReportCompletion);
            });
        }
        

        /// <summary>
        /// Runs on the pool thread with obj set to the data dictionary from createReport. It builds
        /// the record for fileManager.addFileToReports, with the finished HTML under "reportData".
        /// Then it takes the last entry of reportFilesDataList, whose "reportName" and "filePath"
        /// it uses for the window and the stored settings. It always returns true.
        /// </summary>
        bool createReportCompletion(string html, dynamic obj)
        {

            Dictionary<string, dynamic> variableDict = obj;
            
            Dictionary<string, dynamic> newDict = new Dictionary<string, dynamic>();
            string reportTitle = variableDict["fd_report_title"];
            bool shouldShowReport = variableDict["showReport"];
            newDict.Add("date", variableDict["scanDate"]);
            newDict.Add("reportName", reportTitle);
            newDict.Add("fd_total_examined", variableDict["fd_total_examined"]);
            newDict.Add("fd_total_problems", variableDict["fd_total_problems"]);
            newDict.Add("fd_total_quarantined", variableDict["fd_total_quarantined"]);
            newDict.Add("reportData", html);
            

            fileManager.addFileToReports(newDict);

            // The last entry in the list is taken as the report just added, and its "filePath" key
            // is read below.
            Dictionary<string, dynamic> reportDict = fileManager.reportFilesDataList.Last();

            // The window opens when the caller asked for it or the showReports setting is on.
            // Otherwise the report is only stored.
            if (shouldShowReport)
            {
                parentForm.BeginInvoke(new System.Action(() => {
                    showReport(reportDict);
                }));
            }
            else
            {
                if (settings.showReports == true)
                {
                    parentForm.BeginInvoke(new System.Action(() => {
                        showReport(reportDict);
                    }));
                }
            }

            // Keeps the latest report's name, path and counts in the settings. The counts are read
            // again from the managers, not taken from the report data.
            settings.lastReportName = reportDict["reportName"];
            settings.lastScanTotalCount = dataManager.totalFonts;
            settings.lastScanProblemCount = diagnosisManager.problemFontsList.Count;
            settings.lastReportFilePath = reportDict["filePath"];
            
            // The scan view text is refreshed on the UI thread after the settings hold the new
            // values.
            parentForm.BeginInvoke(new System.Action(() => {
                parentForm.updateScanViewText();
            }));

            // The flags change once the UI calls are queued, not after they have run, so a window
            // may still be opening when reportIsReady turns true.
            reportIsReady = true;
            reportIsProcessing = false;

            return true;
        }

        /// <summary>
        /// Fills the HTML template by plain string replacement of placeholder tags. The diagnosis
        /// section is used as a repeatable fragment: a table per category and a row per dictionary.
        /// The completion is called synchronously at the end on the same thread, with the finished
        /// HTML and the same dataDict.
        /// </summary>
        public void getReportHTML(Dictionary<string, dynamic> dataDict, Func<string, dynamic, bool> completion)
        {
            reportIsProcessing = true;
            // The template is read from the Resources folder next to the entry assembly. If the
            // file is missing, ReadAllText throws, and the completion never runs.
            string reportTemplate = System.IO.File.ReadAllText(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location)
                + @"\Resources\FDReportTemplate1.html");

            string userName = settings.userName;

            // An empty userName setting falls back to the operating system's account name.
            if (userName == "")
            {
				userName = Environment.UserName;
			}

			reportTemplate = reportTemplate.Replace("<fd_user_name>", userName);

            reportTemplate = reportTemplate.Replace("<fd_computer_name>", Environment.MachineName);

            string fullDate = dataDict["fd_date"];
            
            DateTime curDate = DateTime.Parse(fullDate);

            // The long date and the 12-hour time are formatted with the current culture.
            reportTemplate = reportTemplate.Replace("<fd_date>", curDate.ToString("MMMM dd, yyyy"));

            reportTemplate = reportTemplate.Replace("<fd_time>", curDate.ToString("h:mm tt"));

            // These dynamic values must hold an int at run time; otherwise the assignment throws a
            // RuntimeBinderException.
            int fdTotalExamined = dataDict["fd_total_examined"];
            reportTemplate = reportTemplate.Replace("<fd_total_examined>", fdTotalExamined.ToString());

            int fdTotalProblems = dataDict["fd_total_problems"];
            reportTemplate = reportTemplate.Replace("<fd_total_problems>", fdTotalProblems.ToString());

            int fdTotalHealthy = dataDict["fd_total_healthy"];
            reportTemplate = reportTemplate.Replace("<fd_total_healthy>", fdTotalHealthy.ToString());

            int fdTotalQuarantined = dataDict["fd_total_quarantined"];
            reportTemplate = reportTemplate.Replace("<fd_total_quarantined>", fdTotalQuarantined.ToString());

            //Look for <fd_diagnosis_table>
            Tuple<int, int> indexes1 = new Tuple<int, int>(
                reportTemplate.IndexOf("<fd_diagnosis_table>") + "<fd_diagnosis_table>".Length,
                reportTemplate.IndexOf("</fd_diagnosis_table>")
            );

            // The text between the table tags, with the tags themselves excluded, still contains
            // the row tags and the row fragment. This exact text is later swapped out of the
            // template, so the outer table tags remain around the generated tables.
            string diagnosisTable = reportTemplate.Substring(indexes1.Item1, indexes1.Item2 - indexes1.Item1);


            Tuple<int, int> indexes2 = new Tuple<int, int>(
                reportTemplate.IndexOf("<fd_diagnosis_row>") + "<fd_diagnosis_row>".Length,
                reportTemplate.IndexOf("</fd_diagnosis_row>")
            );

            // This is the fragment between the row tags, used as a clean starting point for every
            // row.
            string diagnosisRow = reportTemplate.Substring(indexes2.Item1, indexes2.Item2 - indexes2.Item1);


            List<Dictionary<string, dynamic>> diagnosisList = dataDict["diagnosisList"];
            
            string tableStr = "";
            string rowHTMLStr = "";
            string diagnosisRowsStr = "";
            string finalDiagnosisStr = "";
			bool evenRow = false;


            // A progress window is shown only for more than 100 rows. It is created on the UI
            // thread, and its maximum is set to the row count so that one increment per row fills
            // it.
            if (diagnosisList.Count > 100)
            {
                parentForm.BeginInvoke(new System.Action(() => {
                    progressWindow = new ProgressWindow();
                    progressWindow.progressLabel.Text = "Generating report...";
                    progressWindow.progressBar.Minimum = 0;
                    progressWindow.progressBar.Maximum = diagnosisList.Count;
                    progressWindow.Show();
                }));
            }
            

            foreach (var diagDict in diagnosisList)
			{

                // Each row posts one increment to the UI thread, but only once the window has been
                // created.
                if (progressWindow != null)
                {
                    this.parentForm.BeginInvoke(new System.Action(() => {
                        this.progressWindow.progressBar.Increment(1);
                    }));
                }

                // Rows alternate in shade. The toggle here is overridden to true on a header row,
                // so each table starts dark: a header row is dark, the next row light, the one
                // after dark again.
                evenRow = !evenRow;


                // A header marks the first row of a new category. The previous table is finished
                // with its collected rows, and a new copy of the table fragment is started with
                // this header.
                if (diagDict.ContainsKey("fd_diagnosis_header"))
                {
                    string diagnosisHeader = diagDict["fd_diagnosis_header"];

                    if (tableStr != "")
                    {
                        //Close the previous table with the rows collected for it.
                        indexes2 = new Tuple<int, int>(
                        tableStr.IndexOf("<fd_diagnosis_row>") + "<fd_diagnosis_row>".Length,
                        tableStr.IndexOf("</fd_diagnosis_row>")
                        );

                        // The collected rows replace the single row fragment inside the table
                        // copy, and the row tags stay around them.
                        rowHTMLStr = tableStr.Substring(indexes2.Item1, indexes2.Item2 - indexes2.Item1);
                        tableStr = tableStr.Replace(rowHTMLStr, diagnosisRowsStr);
                        finalDiagnosisStr += tableStr;
                    }

                    tableStr = diagnosisTable.Replace("<fd_diagnosis_header>", diagnosisHeader);
                    
                    diagnosisRowsStr = "";
                    evenRow = true;
                }
				
                // Each row starts from the clean row fragment so that no earlier replacements
                // carry over.
                rowHTMLStr = diagnosisRow;

                //Alternate the background color of each row.
				if (evenRow)
				{
					rowHTMLStr = rowHTMLStr.Replace("<fd_row_color>", "#CCCCCC"); //<--darker background
				}
				else
				{
					rowHTMLStr = rowHTMLStr.Replace("<fd_row_color>", "#E1E1E1"); //<--lighter background
				}


				// Every row dictionary must have all four keys; a missing one makes the dictionary
				// indexer throw a KeyNotFoundException.
				string fontNameStr = diagDict["fd_diagnosis_fontName"];
                rowHTMLStr = rowHTMLStr.Replace("<fd_diagnosis_fontName>", fontNameStr);

                string fontLocationStr = diagDict["fd_diagnosis_location"];
                rowHTMLStr = rowHTMLStr.Replace("<fd_diagnosis_location>", fontLocationStr);

                string conditionStr = diagDict["fd_diagnosis_condition"];
                rowHTMLStr = rowHTMLStr.Replace("<fd_diagnosis_condition>", conditionStr);
                
                string actionStr = diagDict["fd_diagnosis_action"];
                rowHTMLStr = rowHTMLStr.Replace("<fd_diagnosis_action>", actionStr);

                // Each row is added to the rows of the table currently open.
                diagnosisRowsStr += rowHTMLStr;
            }


            // The bar switches to marquee while the remaining string assembly runs.
            if (progressWindow != null)
            {
                parentForm.BeginInvoke(new System.Action(() => {
                    progressWindow.progressBar.Style = ProgressBarStyle.Marquee;
                }));
            }

            // With no diagnoses there is no table to close, and the template's table is dropped.
            if (tableStr != "")
            {
                indexes2 = new Tuple<int, int>(
                    tableStr.IndexOf("<fd_diagnosis_row>") + "<fd_diagnosis_row>".Length,
                    tableStr.IndexOf("</fd_diagnosis_row>")
                );

                // The last table is closed the same way as when a new header arrives.
                rowHTMLStr = tableStr.Substring(indexes2.Item1, indexes2.Item2 - indexes2.Item1);

                tableStr = tableStr.Replace(rowHTMLStr, diagnosisRowsStr);
            }

            // Holds every table in category order. When there are no rows it stays empty.
            finalDiagnosisStr += tableStr;
            

            // Replaces the original fragment between the table tags with the generated tables.
            // With no rows, the section becomes empty.
            reportTemplate = reportTemplate.Replace(diagnosisTable, finalDiagnosisStr);

            //Version update
			string appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // The placeholder gets the executing assembly's version as a four-part string.
            reportTemplate = reportTemplate.Replace("<fd_diagnosis_version>", appVersion);

            //Footer
            if (dataDict.ContainsKey("fd_diagnosis_info_footer"))
            {
                string fd_diagnosis_info_footer = dataDict["fd_diagnosis_info_footer"];
                // The footer text is inserted as HTML.
                reportTemplate = reportTemplate.Replace("<fd_diagnosis_info_footer>", fd_diagnosis_info_footer);
            }
            else
            {
                // Without a footer, the placeholder becomes a line break, so no raw placeholder
                // tag is left.
                reportTemplate = reportTemplate.Replace("<fd_diagnosis_info_footer>", "<br>");
            }


            // The window is closed and set to null on the UI thread, so the next large report
            // creates a new one.
            if (progressWindow != null)
            {
                this.parentForm.BeginInvoke(new System.Action(() => {
                    progressWindow.progressBar.Style = ProgressBarStyle.Continuous;
                    progressWindow.Close();
                    progressWindow = null;
                }));
            }
            

			// The completion receives the finished HTML and the same dataDict that was passed in.
			completion(reportTemplate, dataDict);
        }

        /// <summary>
        /// Dropping the window from the list means a later showReport for that file opens a new
        /// window instead of reusing this one.
        /// </summary>
        public void reportWindowDidClose(FDReportWindow reportWindow)
        {
            windowList.Remove(reportWindow);
        }

        /// <summary>
        /// Runs on the UI thread. If a window already shows the report's file URL, that window is
        /// retitled and brought to the front; otherwise a new window is opened.
        /// </summary>
        public void showReport(Dictionary<string, dynamic> dataDict)
        {
            bool windowExists = false;

            // The file URL is built by prefixing the stored path. Windows store the same prefixed
            // form, so the comparison below matches like with like.
            string filePath = "file:///" + dataDict["filePath"];
            string windowName = dataDict["reportName"];

            if (windowList != null)
            {

                foreach (FDReportWindow reportWindow in windowList)
                {
                    if (reportWindow.filePath == filePath)
                    {
                        reportWindow.Text = windowName;
                        reportWindow.BringToFront();
                        windowExists = true;
                        break;
                    }
                }
            }

            // The new window's browser navigates to the file URI. new Uri throws a
            // UriFormatException if the path does not form a valid URI.
            if (windowExists == false)
            {
                FDReportWindow reportWindow = new FDReportWindow(this);

                
                Uri uri = new Uri(filePath);
				reportWindow.webBrowser1.Navigate(uri);

				reportWindow.Text = windowName;
                reportWindow.filePath = filePath;

                reportWindow.Show();

                // The list is created lazily on the first window that opens.
                if (windowList == null)
                {
                    windowList = new List<FDReportWindow>();
                }
                windowList.Add(reportWindow);
            }
        }
    }
}
