/*
 * Drives the main form's helper pipe protocol end to end. Each test opens a PipeServer on the pipe
 * the program sends to and collects every message it gets, then starts the form's listener and
 * sends commands on the pipe the program reads. Replies are read back through next, which keeps
 * the UI message loop running so the form's handlers can run and answer while the test waits.
 * Every test stops its own server in a finally block. Tests that quit the program or reset
 * settings run in their own app domain.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FontDoctor.Properties;
using Xunit;

namespace FontDoctor.Tests
{
    /// <summary>
    /// The program's side of the pipes, with the test playing the helper: it sends on
    /// "FDH_SENDER" and listens on "FD_SENDER".
    /// </summary>
    public class HelperPipeTests
    {
        /// <summary>
        /// Queues every message from the program in arrival order. The caller must Stop the
        /// returned server so the pipe name is free for later tests.
        /// </summary>
        static PipeServer listenAsHelper(BlockingCollection<string> received)
        {
            PipeServer server = new PipeServer();
            // The handler adds to a BlockingCollection, which next takes from on the test thread.
            server.PipeMessage += message => received.Add(message);
            server.Listen("FD_SENDER");
            return server;
        }

        static void send(string message)
        {
            // Fails the test at once if Send reports that the program's listening pipe could not
            // be reached within the given 5000 timeout, rather than waiting for a reply that will
            // never come.
            Assert.True(new PipeClient().Send(message, "FDH_SENDER", 5000));
        }

        /// <summary>
        /// Returns the first queued message that starts with prefix and drops any earlier ones. For
        /// example, with Start and then Complete queued, asking for "kResponse_ScanFonts_Complete:"
        /// returns the second message and discards the first.
        /// </summary>
        static string next(BlockingCollection<string> received, MainForm form, string prefix)
        {
            string message = null;
            List<string> skipped = new List<string>();
            try
            {
                // PumpUntil processes UI messages between polls, so the form can handle the
                // command and send its reply. It throws TimeoutException if the condition never
                // holds.
                Ui.PumpUntil(() =>
                {
                    if (!received.TryTake(out message))
                    {
                        return false;
                    }
                    // Every message taken, including the one that matches, is recorded so that a
                    // timeout can list what did arrive.
                    skipped.Add(message);
                    return message.StartsWith(prefix);
                });
            }
            catch (TimeoutException)
            {
                // Rethrown with the prefix and the messages seen, so a failure shows whether the
                // program sent something else or nothing at all.
                throw new TimeoutException("No " + prefix + " message came; others: " + string.Join(" | ", skipped));
            }
            return message;
        }

        [Fact]
        public void GetSettingsIsAnsweredWithTheSettingsAndAMessageWithoutFieldsIsDropped()
        {
            MainForm form = Ui.NewMainForm();
            // Added before listening starts so the settings reply carries it. The colon inside the
            // path is expected back as "^", because colons separate the reply's fields.
            Settings.Default.fontFolderPaths.Add("/fonts/a:b");
            BlockingCollection<string> received = new BlockingCollection<string>();
            PipeServer helper = listenAsHelper(received);
            form.helperCommunicator.startListeningWithServer();
            try
            {
                // A command with no field part is dropped. Pumping for 1500 gives the program time
                // to answer wrongly before the queue is checked to be empty.
                send("kCommand_GetSettings");
                Ui.Pump(1500);
                Assert.Empty(received);

                // The same command with a "#" field is answered.
                send("kCommand_GetSettings:#");
                string settings = next(received, form, "kAutoScan_Settings:");
                Assert.Contains("autoScanEnabled:NO:", settings);
                Assert.Contains("fontFolderPaths:/fonts/a^b:", settings);
                // The reply ends in the same "#:#" terminator that the other messages use.
                Assert.EndsWith("#:#", settings);
            }
            finally
            {
                Ui.Close(form);
                helper.Stop();
            }
        }

        [Fact]
        public void AFirstRunShowsTheRegistrationWindowAndGetsReadyAndTheSettings()
        {
            MainForm form = Ui.NewMainForm();
            BlockingCollection<string> received = new BlockingCollection<string>();
            PipeServer helper = listenAsHelper(received);
            form.helperCommunicator.startListeningWithServer();
            try
            {
                // With no pending commands this counts as a first run. The program answers Ready,
                // then sends its settings, then shows the registration window as an overlay, and
                // the test checks all three in that order.
                send("kCommand_HasPendingCommands:NO");
                Assert.Equal("kResponse_Ready:#:#", next(received, form, "kResponse_Ready"));
                next(received, form, "kAutoScan_Settings:");
                // The overlay can appear after the replies, so the test waits until it exists and
                // is visible before reading its title and label.
                Ui.PumpUntil(() => form.overlayWindow != null && form.overlayWindow.Visible);
                Assert.Equal("FontDoctor Registration", form.overlayWindow.Text);
                Assert.Contains("not registered", form.overlayWindow.Controls.OfType<Label>().First().Text);
            }
            finally
            {
                Ui.Close(form);
                helper.Stop();
            }
        }

        [Fact]
        public void ScanFontsRunsAnAutoScanOfTheAutoScanFoldersAndQuitsWhenAllIsWell()
        {
            // Runs in its own domain because quitting when done closes the main form, and the scan
            // leaves changed settings that must not reach other tests.
            Ui.InOwnDomain(scanFontsAndQuit);
        }

        static void scanFontsAndQuit()
        {
            using (TempFolder one = new TempFolder())
            using (TempFolder two = new TempFolder())
            {
                // Two valid fonts in two separate folders, so the scan must cover both auto-scan
                // folders to reach a total of 2.
                Fonts.TrueType(one.File("One.ttf"), "One-Regular");
                Fonts.TrueType(two.File("Two.ttf"), "Two-Regular");
                MainForm form = Ui.NewMainForm();
                Settings.Default.fontFolderPaths.Add(one.Path);
                Settings.Default.fontFolderPaths.Add(two.Path);
                // Makes the program quit after a scan that finds no problems, which the wait for
                // the form to close below checks.
                Settings.Default.autoScanQuitWhenDone = true;
                BlockingCollection<string> received = new BlockingCollection<string>();
                PipeServer helper = listenAsHelper(received);
                form.helperCommunicator.startListeningWithServer();
                try
                {
                    // The isAutoScanLaunch field marks the scan as automatic, which is recorded
                    // afterwards as lastScanType "AutoScan".
                    send("kCommand_ScanFonts:isAutoScanLaunch");
                    next(received, form, "kResponse_ScanFonts_Start:");
                    next(received, form, "kResponse_ScanFonts_Complete:");
                    // Either disposal or hiding counts as the program having quit.
                    Ui.PumpUntil(() => form.IsDisposed || !form.Visible);

                    Assert.Equal("AutoScan", Settings.Default.lastScanType);
                    Assert.Equal(2, Settings.Default.lastScanTotalCount);
                    Assert.Equal(0, Settings.Default.lastScanProblemCount);
                }
                finally
                {
                    helper.Stop();
                }
            }
        }

        [Fact]
        public void UninstallStopsTheHelperEmptiesQuarantineAndReportsResetsSettingsAndEnds()
        {
            Ui.InOwnDomain(uninstall);
        }

        static void uninstall()
        {
            // Problem fonts give the resolve step something to quarantine and report on, so
            // uninstall has state to clear.
            using (TempFolder folder = TempFolder.WithProblemFonts(false))
            {
                MainForm form = Ui.NewMainForm();
                Program.isWindowCacheMode = false;
                DiagnosisActionWindow window = Ui.ScanWithProblems(form, folder.Path);
                Ui.Get<Button>(window, "resolveIssuesButton").PerformClick();
                FileManager fileManager = Ui.Get<FileManager>(form, "fileManager");
                // Resolving quarantines three fonts and writes one report. Uninstall must later
                // empty both of them.
                Ui.PumpUntil(() => !window.Visible && fileManager.quarantinedFilesDataList.Count == 3 && fileManager.reportFilesDataList.Count == 1);
                // Changed away from its default so the reset done by uninstall shows: the value
                // must read true again afterwards.
                Settings.Default.findDuplicateFonts = false;

                // Starts the real helper executable that sits next to the test assembly, with
                // standard output captured so the messages it received can be checked.
                System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo(
                    System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(TestProgram).Assembly.Location), "Helper", "FontDoctor Helper.exe"));
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                System.Diagnostics.Process helper = System.Diagnostics.Process.Start(start);
                try
                {
                    // Sent once the helper listens: the program waits a second at most.
                    Assert.True(new PipeClient().Send("kShowIcon:#:#", "FD_SENDER", 5000));
                    // Uninstall asks for confirmation in a message box. Answering OK lets it stop
                    // the helper, clear its state and end the program.
                    Ui.AnswerMessageBox(DialogResult.OK, () => Ui.Get<ToolStripMenuItem>(form, "uninstallmenu").PerformClick());
                    Ui.PumpUntil(() => form.IsDisposed || !form.Visible);

                    // The helper must exit on its own after the program's stop message. Its output
                    // lists each message it received, one per line, in order.
                    Assert.True(helper.WaitForExit(10000));
                    Assert.Equal(new[] { "kShowIcon:#:#", "kStop:#:#" }, helper.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                }
                finally
                {
                    // A helper left running would take the pipe that the other tests listen on.
                    if (!helper.HasExited)
                    {
                        helper.Kill();
                    }
                }
                // A new FileManager loads the stored lists from disk, so the checks cover the
                // saved state and not only the form's copies.
                FileManager stored = new FileManager(new DataManager(), new FDHelperCommunications());
                Assert.Empty(stored.quarantinedFilesDataList);
                Assert.Empty(System.IO.Directory.GetFiles(stored.getQuarantineFolder()));
                Assert.Empty(stored.reportFilesDataList);
                Assert.True(Settings.Default.findDuplicateFonts);
            }
        }
    }
}
