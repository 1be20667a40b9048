/*
 * Runs a font scan over dataManager.fontFileItems as up to four checks queued on thread-pool
 * threads at the same time: file-structure errors, PostScript fonts without a bitmap in their
 * folder, bitmap fonts without a PostScript file, and duplicates across files. diagnoseFonts
 * resets state from the settings, splits the files into bitmap and PostScript lists, then queues
 * each enabled check. Every check reports through addProblemFont into problemFontsList, sends its
 * progress-bar changes to the UI thread with BeginInvoke, and ends by calling cleanUp. cleanUp
 * counts finished checks and, when the last one finishes or a cancel arrives, stores a scan
 * summary in the settings and tells parentForm the scan ended.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.IO;
using System.Windows.Forms;

namespace FontDoctor
{
   /// <summary>
   /// parentForm and all bar and label fields are public and assigned by the caller;
   /// setStateFromUserPrefs and diagnoseFonts use them with no null check, so they must be set
   /// before a scan starts.
   /// </summary>
   public class DiagnosisManager {

      /// <summary>
      /// Source of fontFileItems, the list every check walks; the duplicate check stores positions
      /// in it as text keys and looks them up again later, so the list has to keep its order during
      /// a scan.
      /// </summary>
      DataManager dataManager;
      public MainForm parentForm;


      public ProgressBar overallProgressBar;

      public Label overallProgressLabel;

      public ProgressBar fileStructureProgressBar;

      public Label fileStructureProgressLabel;

      public ProgressBar missingBitmapsProgressBar;

      public Label missingBitmapsProgressLabel;

      public ProgressBar missingPostscriptsProgressBar;

      public Label missingPostscriptsProgressLabel;

      public ProgressBar duplicatesProgressBar;

      public Label duplicatesProgressLabel;



      /// <summary>
      /// Read to choose which checks run and how strict they are, and written with the last scan's
      /// summary in cleanUp; this one instance is reused for every scan.
      /// </summary>
      private FDSettings settings = new FDSettings();

      /// <summary>
      /// True from the start of a scan until cleanUp ends it; cleanUp and cancelDiagnosis test it
      /// so that a scan is finished only once.
      /// </summary>
      public bool isDiagnosingFonts;

      /// <summary>
      /// Set by cancelDiagnosis and cleared only at the start of diagnoseFonts; cleanUp uses it
      /// both to end the scan early and to pass false to the form.
      /// </summary>
      private bool didCancel;

      /// <summary>
      /// One dictionary per reported FDStatus, with keys fontFile, fontStatus, diagnosisType and,
      /// for duplicate groups, duplicatesArray; replaced by a new list at each scan.
      /// </summary>
      public List<Dictionary<string,object>> problemFontsList;


      /// <summary>
      /// Files holding at least one PostScript1 status; a file is added once per such status, so it
      /// can appear more than once.
      /// </summary>
      private List<FDFontFile> postscripts;

      /// <summary>
      /// Files holding at least one Bitmap status, added once per such status in the same way as
      /// postscripts.
      /// </summary>
      private List<FDFontFile> bitmaps;

      /// <summary>
      /// Number of cleanUp calls in the current scan, raised with Interlocked; reaching testCount
      /// marks the last check to finish.
      /// </summary>
      private int completedCount;

      /// <summary>
      /// Number of worker checks queued: one for file structure, one for duplicates and two for
      /// orphans, since that setting starts both the missing-bitmap and missing-PostScript checks.
      /// </summary>
      private int testCount;

      private int totalFontProblems;

      /// <summary>
      /// Per-check tallies, each written only by its own worker and summed into totalFontProblems
      /// in cleanUp.
      /// </summary>
      private int fileStructureProblemCount;

      /// <summary>
      /// Counts duplicate groups, not the fonts inside them.
      /// </summary>
      private int duplicateProblemCount;

      private int missingBitmapProblemCount;

      private int missingPSProblemCount;
     
      /// <summary>
      /// One token source per check, created fresh for each scan; workers poll
      /// IsCancellationRequested through these fields.
      /// </summary>
      private CancellationTokenSource ctsFontFileStructure;

      private CancellationTokenSource ctsDiagnoseMissingBitmaps;

      private CancellationTokenSource ctsDiagnoseMissingPostscripts;

      private CancellationTokenSource ctsDiagnoseDuplicateFonts;



      /// <summary>
      /// Only the data source is set here; the form, bars and labels are assigned afterwards
      /// through the public fields.
      /// </summary>
      public DiagnosisManager(DataManager manager) {
         dataManager = manager;
      }

      /// <summary>
      /// Zeroes the per-check tallies and enables only the bars and labels of checks the settings
      /// turn on. The orphaned-font setting drives both the missing-bitmap and the
      /// missing-PostScript controls.
      /// </summary>
      void setStateFromUserPrefs() {

         totalFontProblems = 0;
         fileStructureProblemCount = 0;
         duplicateProblemCount = 0;
         missingBitmapProblemCount = 0;
         missingPSProblemCount = 0;

         fileStructureProgressBar.Enabled = this.settings.diagnoseFileStructure;
         fileStructureProgressLabel.Enabled = this.settings.diagnoseFileStructure;


         missingBitmapsProgressBar.Enabled = this.settings.findOrpanedFonts;
         missingBitmapsProgressLabel.Enabled = this.settings.findOrpanedFonts;


         missingPostscriptsProgressBar.Enabled = this.settings.findOrpanedFonts;
         missingPostscriptsProgressLabel.Enabled = this.settings.findOrpanedFonts;


         duplicatesProgressBar.Enabled = this.settings.findDuplicateFonts;
         duplicatesProgressLabel.Enabled = this.settings.findDuplicateFonts;

      }

      /// <summary>
      /// The token sources exist only after a scan has started, hence the isDiagnosingFonts guard.
      /// didCancel is already set, so the cleanUp call records the scan, notifies the form and
      /// clears isDiagnosingFonts at once.
      /// </summary>
      public void cancelDiagnosis() {

         // Set before signalling, so the cleanUp call below and every worker that stops see the
         // scan as cancelled.
         this.didCancel = true;

         if (this.isDiagnosingFonts == true) {
            this.ctsFontFileStructure.Cancel();
            this.ctsDiagnoseMissingBitmaps.Cancel();
            this.ctsDiagnoseMissingPostscripts.Cancel();
            this.ctsDiagnoseDuplicateFonts.Cancel();
         }

         // With no scan running this still raises completedCount, but cleanUp does nothing else
         // because isDiagnosingFonts is false.
         this.cleanUp();

         Console.WriteLine("DIAGNOSIS CANCELLED");
      }

      /// <summary>
      /// Starts a scan and returns at once; results come from pool threads and the end is signalled
      /// through parentForm.handleDiagnosisEnded. With an empty fontFileItems nothing is queued and
      /// the form is not notified from here.
      /// </summary>
      public void diagnoseFonts()
      {

         // Cleared here because cancelDiagnosis leaves it set after the previous scan.
         this.didCancel = false;
         this.completedCount = 0;

         this.setStateFromUserPrefs();

         this.problemFontsList = new List<Dictionary<string,object>>();

         if (this.dataManager.fontFileItems.Count > 0) {

            // Set before any worker is queued, so a cleanUp from the first worker to finish sees
            // the scan as running.
            this.isDiagnosingFonts = true;

            // New sources for each scan: a source cancelled in an earlier scan would stop the new
            // workers at once.
            this.ctsFontFileStructure = new CancellationTokenSource();
            this.ctsDiagnoseMissingBitmaps = new CancellationTokenSource();
            this.ctsDiagnoseMissingPostscripts = new CancellationTokenSource();
            this.ctsDiagnoseDuplicateFonts = new CancellationTokenSource();

            // Example: file structure and orphans on, duplicates off gives 1 + 2 + 0 = 3, so the
            // third cleanUp call ends the scan.
            this.testCount = 0;
            this.testCount += (this.settings.diagnoseFileStructure) ? 1 : 0;
            this.testCount += (this.settings.findOrpanedFonts) ? 2 : 0;
            this.testCount += (this.settings.findDuplicateFonts) ? 1 : 0;

            this.overallProgressBar.Style = ProgressBarStyle.Continuous;
            this.overallProgressBar.Value = 0;
            // The overall bar gains one step per check that runs to its end; a cancelled check
            // returns before its step.
            this.overallProgressBar.Maximum = testCount;
            this.overallProgressLabel.Text = "Diagnosing Fonts...";

            // Must run before the orphan checks are queued, because those read bitmaps and
            // postscripts from their own threads.
            this.populateArrays();

            // Each call queues a pool work item and returns, so all enabled checks run at the same
            // time.
            if (this.settings.diagnoseFileStructure == true) {
               this.diagnoseFileStructure();
            }

            if (this.settings.findOrpanedFonts == true) {
               this.diagnoseMissingBitmaps();
               this.diagnoseMissingPostscripts();
            }

            if (this.settings.findDuplicateFonts == true) {
               this.diagnoseDuplicateFonts();
            }

         }

      }

      /// <summary>
      /// Sorts files by the type of each FDStatus they hold. A file with two Bitmap statuses is
      /// added to bitmaps twice; a status of any other type adds nothing.
      /// </summary>
      private void populateArrays() {

         this.postscripts = new List<FDFontFile>();
         this.bitmaps = new List<FDFontFile>();

         for (int i = 0; i < this.dataManager.fontFileItems.Count; i++) {

            FDFontFile fontFile = this.dataManager.fontFileItems[i];

            for (int j = 0; j < fontFile.fontStatusList.Count; j++) {

               FDStatus fontStatus = fontFile.fontStatusList[j];

               if (fontStatus.fontType == FontType.Bitmap) {

                  this.bitmaps.Add(fontFile);

               } else if (fontStatus.fontType == FontType.PostScript1) {

                  this.postscripts.Add(fontFile);

               }

            }

         }

      }

      /// <summary>
      /// Merges findings by FDStatus index. A status already in the list keeps its first
      /// diagnosisType, and only a duplicatesArray is attached to it. The workers call this on
      /// their own threads, one at a time.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      private void addProblemFont(FDFontFile fontFile, FDStatus fontStatus, DiagnosisType diagnosisType, Dictionary<string,object> options = null) {

         // Starts as a fresh dictionary and is replaced by the existing entry when one with the
         // same FDStatus index is found.
         bool addNewPair = true;
         Dictionary<string, object> pair = new Dictionary<string, object>();

         for (int i = 0; i < this.problemFontsList.Count; i++) {

            Dictionary<string, object> p = this.problemFontsList[i];

            // Entries are matched by index alone, so two FDStatus objects with equal index count
            // as one font.
            if (((FDStatus)p["fontStatus"]).index == fontStatus.index) {

               pair = p;

               addNewPair = false;
               break;
            }

         }

         if (addNewPair == true) {

            pair.Add("fontFile", fontFile);
            pair.Add("fontStatus", fontStatus);
            pair.Add("diagnosisType", diagnosisType);

         }

         // Applies to a new or an existing entry, so a duplicate group can be attached to a status
         // first reported by another check.
         if (diagnosisType == DiagnosisType.kDuplicateFonts && options != null) {

            pair.Add("duplicatesArray", options["duplicatesArray"]);

         }

         // Added last, once all keys are in place; the Synchronized attribute holds the lock on
         // this instance for the whole method, the same lock diagnoseMissingPostscripts takes when
         // copying the list.
         if (addNewPair == true) {
            this.problemFontsList.Add(pair);
         }
         
      }


      /// <summary>
      /// Synchronized, so two workers finishing together cannot both pass the test below and notify
      /// the form twice.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      private void cleanUp() {

         // Once didCancel is set, the next call finishes the scan, whatever completedCount has
         // reached; the calls of the cancelled workers after it find the scan ended. The workers
         // call this on their own threads, so the count goes up atomically and only the last one
         // to finish sees it reach testCount.
         if ((Interlocked.Increment(ref this.completedCount) == this.testCount || didCancel) && this.isDiagnosingFonts) {

            // Cleared first, so every later call in this scan, from a cancelled worker or from
            // cancelDiagnosis, skips this block.
            this.isDiagnosingFonts = false;
            // A check that did not run keeps the zero from setStateFromUserPrefs; a cancelled one
            // adds whatever it had reached.
            this.totalFontProblems = duplicateProblemCount + fileStructureProblemCount + missingPSProblemCount + missingBitmapProblemCount;

            // One timestamp is both logged and stored, in the general date and long time pattern
            // of the current culture.
            DateTime dt = DateTime.Now;
            Console.WriteLine(dt.ToString("G"));

            this.settings.lastScanDate = dt.ToString("G");
            this.settings.lastScanProblemCount = this.totalFontProblems;
            this.settings.lastScanTotalCount = this.dataManager.fontFileItems.Count;
            // The report fields are emptied on every finished or cancelled scan.
            this.settings.lastReportName = "";
            this.settings.lastReportFilePath = "";

            // handleDiagnosisEnded runs on the UI thread, getting true after a full run and false
            // after a cancel; didCancel is read when the call runs, not when it is queued.
            this.parentForm.BeginInvoke(new Action(() => {
               parentForm.handleDiagnosisEnded(!didCancel);
            }));

         }

      }



      /// <summary>
      /// Reports statuses whose fontErrors already hold kBadFileStructure or kAtmIssues; this check
      /// reads errors recorded on the statuses rather than opening the font files.
      /// </summary>
      private void diagnoseFileStructure() {

         this.fileStructureProblemCount = 0;

         // The token passed here goes in as the work item's state argument, which the callback
         // does not read; cancellation is polled through ctsFontFileStructure once per file.
         System.Threading.ThreadPool.QueueUserWorkItem(s =>
         {

            
            // Control changes go through BeginInvoke because this code runs on a pool thread, not
            // the UI thread.
            this.fileStructureProgressBar.BeginInvoke(new Action(() => {
               this.fileStructureProgressBar.Style = ProgressBarStyle.Continuous;
               this.fileStructureProgressBar.Value = 0;
               this.fileStructureProgressBar.Minimum = 0;
               this.fileStructureProgressBar.Maximum = this.dataManager.fontFileItems.Count;
            }));

            for (int i = 0; i < this.dataManager.fontFileItems.Count; i++)
            {

               // A cancelled check calls cleanUp and returns without its overall-bar step or its
               // Complete label.
               if (ctsFontFileStructure.IsCancellationRequested)
               {
                  this.cleanUp();
                  return;
               }

               // One step per file, against the Maximum of fontFileItems.Count set above.
               this.fileStructureProgressBar.BeginInvoke(new Action(() => {
                  this.fileStructureProgressBar.Value++;
               }));

               FDFontFile fontFile = this.dataManager.fontFileItems[i];

               // A blank status for each file, so the comparison below only relates statuses
               // within the same file.
               FDStatus previousFontStatus = new FDStatus();

               for (int j = 0; j < fontFile.fontStatusList.Count; j++) {

                  FDStatus fontStatus = fontFile.fontStatusList[j];

                  // The other checks add to fontErrors meanwhile. A copy taken under the list's
                  // lock holds only whole entries.
                  List<uint> fontErrors;
                  lock (fontStatus.fontErrors) {
                     fontErrors = new List<uint>(fontStatus.fontErrors);
                  }

                  if (fontErrors.Count > 0) {

                     for (int k = 0; k < fontErrors.Count; k++) {

                        uint error = fontErrors[k];

                        // Only adding bad file struction and atm fonts here, even if they are duplicates...
                        if (error == (uint)DiagnosisType.kBadFileStructure || error == (uint)DiagnosisType.kAtmIssues) {

                           bool isDuplicate = false;

                           // Example: a status holding both kBadFileStructure and kAtmIssues is
                           // reported for the first; at the second error previousFontStatus is
                           // that same status, so type and path match and it is skipped. A later
                           // status of the same file with equal type and path is skipped too.
                           if (previousFontStatus.fontType == fontStatus.fontType && previousFontStatus.fontPath == fontStatus.fontPath) {
                              isDuplicate = true;
                           }

                           if (isDuplicate == false) {
                              previousFontStatus = fontStatus;

                              // The error value is cast back to DiagnosisType, so the entry
                              // records which of the two errors came first in fontErrors.
                              this.addProblemFont(fontFile, fontStatus, (DiagnosisType)error);

                              this.fileStructureProblemCount++;
                           }

                        }

                     }

                  }

               }

            }


            // These updates run only after the loop has visited every file; the bar is then set to
            // 1 of 1 so it shows full whatever its count was.
            this.overallProgressBar.BeginInvoke(new Action(() => {
               this.overallProgressBar.Value++;
            }));

            this.fileStructureProgressLabel.BeginInvoke(new Action(() => {
               this.fileStructureProgressLabel.Text += " - Complete ✓";
            }));

            this.fileStructureProgressBar.BeginInvoke(new Action(() => {
               this.fileStructureProgressBar.Maximum = 1;
               this.fileStructureProgressBar.Value = 1;
            }));

            // Each worker ends in cleanUp whether it finished or was cancelled, which is what lets
            // completedCount reach testCount.
            this.cleanUp();

         }, ctsFontFileStructure.Token);

      }

      /// <summary>
      /// Flags each non-quarantined status in a PostScript file that has no bitmap status with the
      /// same PSname in the same directory.
      /// </summary>
      private void diagnoseMissingBitmaps() {

         this.missingBitmapProblemCount = 0;

         System.Threading.ThreadPool.QueueUserWorkItem(s =>
         {
            this.missingBitmapsProgressBar.BeginInvoke(new Action(() => {
               this.missingBitmapsProgressBar.Style = ProgressBarStyle.Continuous;
               this.missingBitmapsProgressBar.Value = 0;
               this.missingBitmapsProgressBar.Minimum = 0;
               // The bar follows the PostScript list, which this check walks, not the bitmap list.
               this.missingBitmapsProgressBar.Maximum = this.postscripts.Count;
            }));

            // Bitmap statuses usable as partners: from files not moved to quarantine, not
            // quarantined themselves, and with a non-empty PSname. Built once so the loop below
            // only scans this list.
            List<FDStatus> bitmapFontStatusItems = new List<FDStatus>();

            for (int i = 0; i < this.bitmaps.Count; i++) {
               FDFontFile bitmap = this.bitmaps[i];

               if (!bitmap.fileMovedToQuarantine) {
                  for (int j = 0; j < bitmap.fontStatusList.Count; j++) {
                     FDStatus fontStatus = bitmap.fontStatusList[j];
                     if (fontStatus.PSname != "" && !fontStatus.movedToQuarantine) {
                        bitmapFontStatusItems.Add(fontStatus);
                     }

                  }

               }


            }

            // Every status of each listed file is checked, whatever its own type, and a file
            // listed twice is walked twice.
            for (int i = 0; i < this.postscripts.Count; i++)
            {

               if (ctsDiagnoseMissingBitmaps.IsCancellationRequested)
               {
                  this.cleanUp();
                  return;
               }

               this.missingBitmapsProgressBar.BeginInvoke(new Action(() => {
                  this.missingBitmapsProgressBar.Value++;
               }));

               FDFontFile fontFile = this.postscripts[i];

               for (int j = 0; j < fontFile.fontStatusList.Count; j++) {

                  FDStatus fontStatus = fontFile.fontStatusList[j];

                  if (!fontStatus.movedToQuarantine) {

                     bool foundBitmap = false;

                     for (int k = 0; k < bitmapFontStatusItems.Count; k++) {

                        FDStatus bitmapFontStatus = bitmapFontStatusItems[k];

                        // A partner must match on PSname and on folder. Example: a PostScript
                        // status in folder A and a bitmap with the same PSname in folder B do not
                        // match, so the PostScript status is reported. A status with an empty
                        // PSname finds no partner, since empty names were left out of the list.
                        if (bitmapFontStatus.PSname == fontStatus.PSname) {

                           string dirname = Path.GetDirectoryName(fontStatus.fontPath);
                           string dirname2 = Path.GetDirectoryName(bitmapFontStatus.fontPath);

                           if (dirname == dirname2) {
                              foundBitmap = true;
                              break;
                           }
                        }

                     }

                     if (foundBitmap == false) {

                        // Marks the status, adds one to this check's tally per status and records
                        // a problemFontsList entry.
                        fontStatus.setFontError(DiagnosisType.kMissingBitmaps);
                        fontStatus.setFontErrorInfo("Couldn't Find Bitmap Font");
                        this.missingBitmapProblemCount++;

                        this.addProblemFont(fontFile, fontStatus, DiagnosisType.kMissingBitmaps);

                     }

                  }


               }
            }

            this.overallProgressBar.BeginInvoke(new Action(() => {
               this.overallProgressBar.Value++;
            }));

            this.missingBitmapsProgressLabel.BeginInvoke(new Action(() => {
               this.missingBitmapsProgressLabel.Text += " - Complete ✓";
            }));

            this.missingBitmapsProgressBar.BeginInvoke(new Action(() => {
               this.missingBitmapsProgressBar.Maximum = 1;
               this.missingBitmapsProgressBar.Value = 1;
            }));

            this.cleanUp();

         }, ctsDiagnoseMissingBitmaps.Token);

      }

      /// <summary>
      /// Mirror of diagnoseMissingBitmaps: flags each non-quarantined status in a bitmap file that
      /// has no PostScript status with the same PSname in its directory, with extra filters for
      /// earlier reports and font style.
      /// </summary>
      private void diagnoseMissingPostscripts() {

         this.missingPSProblemCount = 0;

         System.Threading.ThreadPool.QueueUserWorkItem(s =>
         {
            this.missingPostscriptsProgressBar.BeginInvoke(new Action(() => {
               this.missingPostscriptsProgressBar.Style = ProgressBarStyle.Continuous;
               this.missingPostscriptsProgressBar.Value = 0;
               this.missingPostscriptsProgressBar.Minimum = 0;
               // Sized to the bitmap list, which this check walks.
               this.missingPostscriptsProgressBar.Maximum = this.bitmaps.Count;
            }));


            // Partner list built with the same filters as the bitmap list in
            // diagnoseMissingBitmaps.
            List<FDStatus> postscriptFontStatusItems = new List<FDStatus>();

            for (int i = 0; i < this.postscripts.Count; i++) {
               FDFontFile postscript = this.postscripts[i];

               if (!postscript.fileMovedToQuarantine) {
                  for (int j = 0; j < postscript.fontStatusList.Count; j++) {
                     FDStatus fontStatus = postscript.fontStatusList[j];
                     if (fontStatus.PSname != "" && !fontStatus.movedToQuarantine) {
                        postscriptFontStatusItems.Add(fontStatus);
                     }
                  }
               }


            }

            for (int i = 0; i < this.bitmaps.Count; i++)
            {

               if (ctsDiagnoseMissingPostscripts.IsCancellationRequested)
               {
                  this.cleanUp();
                  return;
               }

               this.missingPostscriptsProgressBar.BeginInvoke(new Action(() => {
                  this.missingPostscriptsProgressBar.Value++;
               }));

               FDFontFile fontFile = this.bitmaps[i];

               for (int j = 0; j < fontFile.fontStatusList.Count; j++)
               {

                  FDStatus fontStatus = fontFile.fontStatusList[j];

                  if (!fontStatus.movedToQuarantine) {

                     bool foundPostscript = false;

                     for (int k = 0; k < postscriptFontStatusItems.Count; k++) {

                        FDStatus postscriptFontStatus = postscriptFontStatusItems[k];

                        if (fontStatus.PSname == postscriptFontStatus.PSname) {

                           string dirname2 = Path.GetDirectoryName(postscriptFontStatus.fontPath);
                           string dirname = Path.GetDirectoryName(fontStatus.fontPath);

                           if (dirname2 == dirname) {

                              foundPostscript = true;
                              break;
                           }

                        }

                     }


                     if (foundPostscript == false) {

                        // A status counts as reported if its own fontErrors already hold
                        // kMissingPostscripts, or if problemFontsList holds an entry with the same
                        // PSname, path and type carrying that error; the second test also catches
                        // a different FDStatus object for the same font.
                        bool alreadyReported = false;

                        if (fontStatus.fontErrors.Count > 0 && fontStatus.fontErrors.IndexOf((uint)DiagnosisType.kMissingPostscripts) != -1) {
                           alreadyReported = true;
                        }

                        // Skipped when the list is empty, since no entry can then match.
                        if (!alreadyReported && this.problemFontsList.Count > 0) {
                           // A snapshot, since other checks may add entries to problemFontsList
                           // while this one iterates. It is taken under the lock that
                           // addProblemFont holds, so no entry is added while it is copied.
                           List<Dictionary<string, object>> p1;
                           lock (this) {
                              p1 = new List<Dictionary<string,object>>(problemFontsList);
                           }

                           foreach (Dictionary<string, object> p2 in p1) {

                              FDStatus fontStatusProblem = (FDStatus)p2["fontStatus"];

                              if (fontStatusProblem.PSname == fontStatus.PSname && fontStatusProblem.fontPath == fontStatus.fontPath && fontStatusProblem.fontType == fontStatus.fontType && fontStatusProblem.fontErrors.IndexOf((uint)DiagnosisType.kMissingPostscripts) != -1) {
                                 alreadyReported = true;
                                 break;
                              }

                           }
                        }

                        // With allStylesRequirePostScript off, only statuses whose fontStyle is
                        // exactly "Plain" need a PostScript partner; other styles without one are
                        // passed over. With it on, every style is checked.
                        bool checkPS = true;

                        if (this.settings.allStylesRequirePostScript == false) {
                           checkPS = (fontStatus.fontStyle == "Plain");
                        }

                        if (checkPS == true && !alreadyReported) {

                           fontStatus.setFontError(DiagnosisType.kMissingPostscripts);
                           fontStatus.setFontErrorInfo("Couldn't Find PostScript File");
                           this.missingPSProblemCount++;

                           this.addProblemFont(fontFile, fontStatus, DiagnosisType.kMissingPostscripts);

                        }


                     }

                  }


               }



            }

            this.overallProgressBar.BeginInvoke(new Action(() => {
               this.overallProgressBar.Value++;
            }));


            this.missingPostscriptsProgressLabel.BeginInvoke(new Action(() => {
               this.missingPostscriptsProgressLabel.Text += " - Complete ✓";
            }));

            this.missingPostscriptsProgressBar.BeginInvoke(new Action(() => {
               this.missingPostscriptsProgressBar.Maximum = 1;
               this.missingPostscriptsProgressBar.Value = 1;
            }));

            this.cleanUp();

         }, ctsDiagnoseMissingPostscripts.Token);






      }

      /// <summary>
      /// Groups statuses that share PSname and fontType, and fontVersion when matchVersionNumbers
      /// is on, across different files; each group is reported once, under its lowest-version
      /// member, with the others in duplicatesArray.
      /// </summary>
      private void diagnoseDuplicateFonts() {

         this.duplicateProblemCount = 0;

         System.Threading.ThreadPool.QueueUserWorkItem(s =>
         {

            // Cancellation is checked only here, before any work; once past this point the check
            // runs to the end.
            if (ctsDiagnoseDuplicateFonts.IsCancellationRequested)
            {
               this.cleanUp();
               return;
            }

            this.duplicatesProgressBar.BeginInvoke(new Action(() => {
               this.duplicatesProgressBar.Style = ProgressBarStyle.Continuous;
               this.duplicatesProgressBar.Value = 0;
               this.duplicatesProgressBar.Minimum = 0;
               this.duplicatesProgressBar.Maximum = this.dataManager.fontFileItems.Count;
            }));

            List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();

            FDStatus duplicateFontStatus = new FDStatus();

            // Index of candidate statuses keyed "i-j" for file i and status j, mapping to PSname,
            // fontType and fontVersion; the keys let matches be traced back into fontFileItems.
            Dictionary<string, List<object>> d1 = new Dictionary<string, List<object>>();

            for (int i = 0; i < this.dataManager.fontFileItems.Count; i++)
            {
               FDFontFile fontFile = this.dataManager.fontFileItems[i];


               for (int j = 0; j < fontFile.fontStatusList.Count; j++)
               {

                  FDStatus fontStatus = fontFile.fontStatusList[j];

                  string keyString = i.ToString() + "-" + j.ToString();

                  bool skipStatus = false;
                  if (fontStatus.PSname == "<none>" || fontStatus.fontType == FontType.PostScript1)
                  {
                     skipStatus = true;
                  } else if (duplicateFontStatus.fontPath != "" && duplicateFontStatus.fontSize != fontStatus.fontSize && duplicateFontStatus.PSname == fontStatus.PSname && duplicateFontStatus.fontPath == fontStatus.fontPath && duplicateFontStatus.fontType == fontStatus.fontType)
                  {
                     skipStatus = true;
                  }

                  if (!skipStatus)
                  {
                     List<object> a = new List<object>();
                     a.Add(fontStatus.PSname);
                     a.Add(fontStatus.fontType);
                     a.Add(fontStatus.fontVersion);

                     d1.Add(keyString, a);

                     // Only kept statuses become the comparison point, so a run of sizes is
                     // compared against its first member.
                     duplicateFontStatus = fontStatus;
                  }

               }

            }

            duplicateFontStatus = null;


            for (int i = 0; i < this.dataManager.fontFileItems.Count; i++)
            {

               // Counting up all duplicates

               this.duplicatesProgressBar.BeginInvoke(new Action(() => {
                  this.duplicatesProgressBar.Value++;
               }));

               FDFontFile fontFile = this.dataManager.fontFileItems[i];

               for (int j = 0; j < fontFile.fontStatusList.Count; j++) {

                  FDStatus fontStatus = fontFile.fontStatusList[j];

                  bool skipStatus = false;

                  // Statuses already marked kDuplicateFonts are skipped, so members of a group
                  // found earlier are not reported again. The PostScript1 test sits inside the
                  // error loop and applies only to statuses with errors; a PostScript1 status
                  // without errors gets through but matches nothing, as no PostScript1 entries are
                  // in d1.
                  if (fontStatus.fontErrors.Count > 0) {

                     for (int k = 0; k < fontStatus.fontErrors.Count; k++) {

                        if (fontStatus.fontErrors[k] == (uint)DiagnosisType.kDuplicateFonts || (fontStatus.fontType == FontType.PostScript1)) {
                           skipStatus = true;
                        }

                     }

                  }

                  if (!skipStatus) {

                     string psName = fontStatus.PSname;
                     FontType fontType = fontStatus.fontType;
                     double fontVersion = fontStatus.fontVersion;

                     // Reset per status, so it holds only this status's newly marked partners.
                     result = new List<Dictionary<string, object>>();

                     List<string> tempA = new List<string>();

                     string keyIndex = i.ToString(); // i corresponds to FDFontFile index , j corresponds to FDStatus index

                     foreach (var p in d1) {

                        // Compares file positions as text and excludes the status's own file, so
                        // duplicates are only looked for across files.
                        string kIndex = p.Key.Split('-')[0];

                        List<object> values = p.Value;

                        string psn = (string)values[0];
                        FontType ft = (FontType)values[1];
                        double fv = (long)values[2];

                        if (psn == psName && ft == fontType && keyIndex != kIndex) {

                           // With matchVersionNumbers on, a partner also needs an equal
                           // fontVersion.
                           if (this.settings.matchVersionNumbers) {
                              if (fv == fontVersion) {
                                 tempA.Add(p.Key);
                              }
                           } else {
                              tempA.Add(p.Key);
                           }

                        }

                     }

                     if (tempA.Count > 0) {

                        duplicateFontStatus = fontStatus;

                        foreach (string k in tempA) {

                           string[] pieces = k.Split('-');

                           string keyI = pieces[0];
                           string keyJ = pieces[1];

                           int idxI = Int32.Parse(keyI);
                           int idxJ = Int32.Parse(keyJ);

                           FDFontFile fontFileKey = dataManager.fontFileItems[idxI];
                           FDStatus fontStatusKey = fontFileKey.fontStatusList[idxJ];

                           bool alreadyReported = false;

                           // Partners already marked by an earlier group stay with that group and
                           // are not added to this one.
                           if (fontStatusKey.fontErrors.Count > 0 && fontStatusKey.fontErrors.IndexOf((uint)DiagnosisType.kDuplicateFonts) != -1) {
                              alreadyReported = true;
                           }

                           if (!alreadyReported) {

                              fontStatusKey.setFontError(DiagnosisType.kDuplicateFonts);

                              Dictionary<string, object> d2 = new Dictionary<string, object>();
                              d2.Add("fontFile", fontFileKey);
                              d2.Add("fontStatus", fontStatusKey);

                              result.Add(d2);
                           }
                        }

                        // If every partner was already marked, this status is neither marked nor
                        // reported.
                        if (result.Count > 0) {

                           fontStatus.setFontError(DiagnosisType.kDuplicateFonts);

                           List<Dictionary<string, object>> sortedList = new List<Dictionary<string, object>>(result);

                           Dictionary<string, object> d3 = new Dictionary<string, object>();
                           d3.Add("fontFile", fontFile);
                           d3.Add("fontStatus", fontStatus);

                           sortedList.Add(d3);

                           // Sorted by ascending fontVersion, and the first entry becomes the
                           // reported font. Example: 2.0 for this status and 1.0 and 1.5 for
                           // partners give 1.0, 1.5, 2.0; the 1.0 entry is reported with the 1.5
                           // and 2.0 entries as its duplicatesArray. List.Sort is not stable, so
                           // among equal versions the leader is not fixed.
                           sortedList.Sort((x, y) => ((FDStatus)x["fontStatus"]).fontVersion.CompareTo(((FDStatus)y["fontStatus"]).fontVersion));

                           FDFontFile theFontFile = (FDFontFile)sortedList[0]["fontFile"];
                           FDStatus theFontStatus = (FDStatus)sortedList[0]["fontStatus"];
                           sortedList.RemoveAt(0);

                           for (int x = 0; x < sortedList.Count; x++)
                           {
                              ((FDStatus)sortedList[x]["fontStatus"]).setFontErrorInfo("Duplicate Font");
                           }

                           Dictionary<string, object> options = new Dictionary<string, object>();
                           options.Add("duplicatesArray", sortedList);

                           theFontStatus.setFontErrorInfo("Found Duplicate Fonts");
                           // The group is stored under the reported font's FDStatus; if that
                           // status already has an entry from another check, the group is attached
                           // to it.
                           this.addProblemFont(theFontFile, theFontStatus, DiagnosisType.kDuplicateFonts, options);

                           // One count per group: the example above adds 1, not 3.
                           this.duplicateProblemCount++;

                        }

                     }

                  }

               }

            }


            this.overallProgressBar.BeginInvoke(new Action(() => {
               this.overallProgressBar.Value++;
            }));

            this.duplicatesProgressLabel.BeginInvoke(new Action(() => {
               this.duplicatesProgressLabel.Text += " - Complete ✓";
            }));

            this.duplicatesProgressBar.BeginInvoke(new Action(() => {
               this.duplicatesProgressBar.Maximum = 1;
               this.duplicatesProgressBar.Value = 1;
            }));

            this.cleanUp();

         }, ctsDiagnoseDuplicateFonts.Token);

      }

   }

}
