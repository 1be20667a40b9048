/*
 * Connects the main app with a separate helper process over two named pipes: it listens on one
 * pipe name for commands from the helper and replies on another. Incoming messages are
 * colon-separated, with the first field naming the command and the second carrying an option, and
 * any UI work is queued onto the main form with BeginInvoke. Settings from one FDSettings instance
 * are flattened into key:value strings for the helper. The launch, kill, icon and autoscan methods
 * decide whether the helper must be started, messaged or stopped, and they keep the per-user Run
 * registry entry in line with that choice.
 */
using AutoUpdaterDotNET;
using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Windows;
using System.Windows.Forms;

namespace FontDoctor
{
    public class FDHelperCommunications
    {
        private PipeServer _pipeServer;
        public MainForm parentForm;
        private PipeClient _pipeClient;
        /// <summary>
        /// Every settings value sent to the helper is read from this one instance, which is created
        /// along with the object.
        /// </summary>
        FDSettings settings = new FDSettings();

        public delegate void NewMessageDelegate(string NewMessage);

        public FDHelperCommunications()
        {
            // create a named pipe with which the helper sends and receives data
            _pipeServer = new PipeServer();
            // Subscribing here only routes messages to PipesMessageHandler; nothing arrives until
            // startListeningWithServer calls Listen.
            _pipeServer.PipeMessage += new DelegateMessage(PipesMessageHandler);
        }

        public void startListeningWithServer()
        {
            try
            {
                // This side listens on FDH_SENDER and sends on FD_SENDER (see sendMessage), so
                // swapping the two names would break the exchange in both directions.
                _pipeServer.Listen("FDH_SENDER");
            } catch (Exception exception)
            {
                // Failures are only logged, so a caller can't tell that listening never started.
                Console.WriteLine("FD: " + exception.Message + Environment.NewLine);
            }
        }

        public void stopListeningWithServer()
        {
            try
            {
                _pipeServer.Stop();
            }
            catch (Exception exception)
            {
                Console.WriteLine("FD: " + exception.Message + Environment.NewLine);
            }
        }

        private void PipesMessageHandler(string message)
        {
            // this is a function that gets executed if there is data available for this pipe server from the client
            try
            {
                Console.WriteLine("FD GOT THIS MESSAGE: " + message + Environment.NewLine);
                // A message such as "kCommand_ScanFonts:isAutoScanLaunch" gives the command and
                // its option. A message without a colon makes components[1] throw, and the catch
                // below drops it. This is why outgoing values have their colons replaced.
                String[] components = message.Split(':');
                String command = components[0];
                String directiveOptions = components[1];
                switch (command)
                {
                    case "kCommand_ShowAutoscanSettings":
                        {
                            //show autoscan window
                            parentForm.BeginInvoke((Action)(() =>
                            {
                                // Any open overlay is closed first, so it and the autoscan form
                                // are never shown together.
                                if( parentForm.overlayWindow != null )
                                {
                                    parentForm.overlayWindow.Close();
                                }
                                parentForm.showAutoScanForm();
                            }));
                        }
                        break;
                    case "kCommand_HasPendingCommands":
                        {
                            // the Helper cached a message for this app
                            if (directiveOptions == "NO")
                            {
                                // the Helper is telling us this is the first time it's run;
                                // ask it to check for fonts in the background
                                if (Program.isWindowCacheMode)
                                {
                                    // BeginInvoke queues the form call and returns at once, so the
                                    // Ready reply below goes out without waiting for the UI.
                                    parentForm.BeginInvoke((Action)(() => { parentForm.showSerializationForm(); }));
                                } else
                                {
                                    if (!settings.dontShowWelcomeScreenAtStartup)
                                    {
                                        parentForm.BeginInvoke((Action)(() => { parentForm.showWelcomeOverlayForm(); }));
                                    }
                                }
                                sendMessage("kResponse_Ready:#:#"); // ask the Helper to check for fonts in the background
                                sendSettingsToHelper(); // send settings to the Helper's process
                                
                            } else
                            {
                                // just send this response to prevent a timeout in the client on the other side of the pipe
                                sendMessage("kResponse_Ready:#:#");
                            }
                        }
                        break;
                    case "kCommand_ScanFonts":
                        {
                            // Any other option value, such as "#", counts as a normal launch.
                            bool isAutoScanLaunch = (directiveOptions == "isAutoScanLaunch");
                            parentForm.BeginInvoke((Action)(() => { parentForm.handleScanFontsCommand(isAutoScanLaunch); }));
                        }
                        break;
                    case "kCommand_GetSettings":
                        sendSettingsToHelper();
                        break;
                    // Unknown commands are ignored and get no reply.
                    default: break;
                }
            } catch(Exception exception)
            {
                Console.WriteLine("FD: " + exception.Message + Environment.NewLine);
            }
        }

        public Boolean sendMessage(String message)
        {
            // A new client replaces the previous one on each call. Callers in this file ignore the
            // returned result.
            _pipeClient = new PipeClient();
            return _pipeClient.Send(message, "FD_SENDER", 1000);
        }

        /// <summary>
        /// This is an ordinary method, not a C# finalizer, so it runs only when called explicitly.
        /// It stops the server only.
        /// </summary>
        public void finalize()
        {
            stopListeningWithServer();
        }

        public void enableHelperAppAutoScan(Boolean enable)
        {
            String str = "";
            if (enable)
            {
                str = "kAutoScanEnabled:YES:#";
            }
            else
            {
                str = "kAutoScanEnabled:NO:#";
            }
            // The colon in the date is replaced with a dot so it stays one field. With
            // lastScanDate "X:Y" the result is "kAutoScanEnabled:YES:#:lastScanDate:X.Y:#". With
            // an empty date it is "kAutoScanEnabled:YES:##".
            if(settings.lastScanDate.Length > 0)
            {
                str += ":lastScanDate:" + settings.lastScanDate.Replace(":", ".") + ":";
            }
            str += "#";
            sendMessage(str);
        }

        public void sendSettingsToHelper()
        {
            // The reply is flat key:value: pairs ending in "#:#", e.g.
            // "kAutoScan_Settings:autoScanEnabled:YES:autoScanFrequency:kWeekly:autoScanModifiedFolders:NO:showHelperMenu:YES:#:#".
            String extraDirectivesString = "autoScanEnabled:" + (settings.autoScanEnabled? "YES:":"NO:")
                + "autoScanFrequency:" + settings.autoScanFrequency.ToString() + ":"
                + "autoScanModifiedFolders:" + (settings.autoScanModifiedFolders ? "YES:" : "NO:")
                + "showHelperMenu:" + (settings.showHelperMenu ? "YES:" : "NO:");
            if (settings.lastScanDate.Length > 0)
            {
                extraDirectivesString += "lastScanDate:" + settings.lastScanDate.Replace(":", ".") + ":";
            }
            // Folder paths use '^' instead of a dot, and the key repeats once per folder. For
            // example, "C:\Fonts" is sent as "fontFolderPaths:C^\Fonts:".
            if (settings.fontFolderPaths.Count > 0)
            {
                for (int index = 0; index < settings.fontFolderPaths.Count; index++)
                {
                    extraDirectivesString += "fontFolderPaths:" + settings.fontFolderPaths[index].Replace(":", "^") + ":";
                }
            }
            extraDirectivesString += "#:#";
            sendMessage("kAutoScan_Settings:" + extraDirectivesString);
        }

        public void launchHelperApp()
        {
            if ( !helperIsRunning() )
            {
                // The helper executable is expected in a Resources folder beside the entry
                // assembly.
                var helperAssembly = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\Resources\\FontDoctor Helper.exe";
                if (File.Exists(helperAssembly))
                {
                    System.Diagnostics.Process.Start(helperAssembly);
                    // The server starts listening, and the helper is set to start at login, only
                    // if the helper file was found and started.
                    startListeningWithServer();
                    Microsoft.Win32.RegistryKey key;
                    // Opening the Run key writable and storing the helper path there makes Windows
                    // start the helper at user login.
                    key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                    key.SetValue("FontDoctor Helper", helperAssembly);
                    key.Close();
                }
            }
            else
            {
                // The helper is already running, so only the server is started and the Run entry
                // is left unchanged.
                startListeningWithServer();
            }
        }

        public void killHelperApp()
        {
            if ( helperIsRunning() )
            {
                // The stop request is sent while the helper is still running. Passing false to
                // DeleteValue means a missing Run entry does not throw. If the helper is not
                // running, nothing is done, including the registry entry.
                sendMessage("kStop:#:#");
                stopListeningWithServer();
                Microsoft.Win32.RegistryKey key;
                key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                key.DeleteValue("FontDoctor Helper", false);
                key.Close();
            }
        }

        /// <summary>
        /// Showing the icon launches the helper or tells a running one to show it. When hiding the
        /// icon, the helper stays alive only if autoscan is on; otherwise a running helper is
        /// killed.
        /// </summary>
        public void setMenuIconVisible(Boolean makeVisible)
        {
            if (makeVisible)
            {
                if (!helperIsRunning())
                {
                    this.launchHelperApp();

                } else
                {
                    this.sendMessage("kShowIcon:#:#");

                    
                }
            } else
            {
                if (!helperIsRunning())
                {
                    if (settings.autoScanEnabled)
                    {
                        this.launchHelperApp();
                        // The hide request follows the launch so that a helper started only for
                        // autoscan keeps its icon hidden.
                        this.sendMessage("kHideIcon:#:#");
                    }
                }
                else
                {
                    if (settings.autoScanEnabled)
                    {
                        this.sendMessage("kHideIcon:#:#");
                    } else
                    {
                        this.killHelperApp();
                    }
                }
            }
        }

        public void handleAutoScanOnOffSwitch(Boolean on)
        {
 
            // The helper keeps running while either autoscan or the helper menu is wanted,
            // matching the logic in setMenuIconVisible.
            if(on)
            {
                //for sure a scan will occur, get app in memory
                if (!helperIsRunning())
                {
                    // A fresh launch sends no autoscan flag here. The helper gets the settings
                    // through sendSettingsToHelper when it sends kCommand_HasPendingCommands with
                    // "NO" or sends kCommand_GetSettings.
                    launchHelperApp();
                    return;
                } else
                {
                    enableHelperAppAutoScan(on);
                    return;
                }
            }
            else
            {
                //for sure no scan will occur, so kill
                if(!helperIsRunning())
                {
                    // Autoscan is off and the helper is stopped, so it is started only if the menu
                    // still needs it.
                    if ( settings.showHelperMenu )
                    {
                        launchHelperApp();
                    }
                    return;
                } else
                {
                    if ( !settings.showHelperMenu )
                    {
                        killHelperApp();
                        return;
                    } else
                    {
                        enableHelperAppAutoScan(on);
                        return;
                    }
                }
            }
        }

        private Boolean helperIsRunning()
        {
            // The result is true at the first process whose name contains the helper name, and
            // false if the list has no match.
            Boolean isRunning = false;
            foreach (var process in System.Diagnostics.Process.GetProcesses())
            {
                // The name check matches by substring across all processes the call lists. A
                // process that ended after the list was taken has no name to read, and is skipped.
                try
                {
                    if( process.ProcessName.Contains("FontDoctor Helper") )
                    {
                        isRunning = true;
                        break;
                    }
                }
                catch (InvalidOperationException)
                {
                }
            }
            return isRunning;
        }
    }
}
