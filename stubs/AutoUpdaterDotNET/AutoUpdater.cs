// Stand-in for the AutoUpdater.NET package (not the real library): only the members the program
// calls, with a plain update check behind them.
//
// The appcast is a small XML file whose first <item> names the newest version and its download:
//
//     <item>
//         <version>1.2.0.0</version>
//         <url>http://.../setup.exe</url>
//     </item>
//
// The <item> may be the root element or sit anywhere below it.

using System;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace AutoUpdaterDotNET
{
    public delegate void CheckForUpdateEventHandler(UpdateInfoEventArgs args);

    public class UpdateInfoEventArgs : EventArgs
    {
        /// <summary>True when the appcast names a newer version than the running program's.</summary>
        public bool IsUpdateAvailable { get; set; }

        /// <summary>The version the appcast names, as written there.</summary>
        public string CurrentVersion { get; set; }
    }

    public static class AutoUpdater
    {
        private const int requestTimeout = 15000;

        /// <summary>
        /// Raised once per Start, after the appcast was read. Without handlers Start instead offers
        /// the download when a newer version exists.
        /// </summary>
        public static event CheckForUpdateEventHandler CheckForUpdateEvent;

        /// <summary>
        /// Reads the appcast at appcastUrl on a background thread. The result is handled on the
        /// calling thread's SynchronizationContext if it has one, else on the background thread.
        /// A failed download or a bad appcast is written to the console and nothing else happens.
        /// </summary>
        public static void Start(string appcastUrl)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            Thread worker = new Thread(() => checkForUpdate(appcastUrl, context));
            worker.IsBackground = true;
            worker.Name = "AutoUpdater";
            worker.Start();
        }

        private static void checkForUpdate(string appcastUrl, SynchronizationContext context)
        {
            string appcastVersion;
            string downloadUrl;
            try
            {
                readAppcast(appcastUrl, out appcastVersion, out downloadUrl);
            }
            catch (Exception exception)
            {
                Console.WriteLine("AutoUpdater: " + exception.Message);
                return;
            }

            Version latestVersion;
            if (!Version.TryParse(appcastVersion, out latestVersion))
            {
                Console.WriteLine("AutoUpdater: the appcast's version is not a version: " + appcastVersion);
                return;
            }
            bool isUpdateAvailable = latestVersion > installedVersion();

            if (context != null)
            {
                context.Post(state => reportResult(isUpdateAvailable, appcastVersion, downloadUrl), null);
            }
            else
            {
                reportResult(isUpdateAvailable, appcastVersion, downloadUrl);
            }
        }

        private static void readAppcast(string appcastUrl, out string version, out string downloadUrl)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(appcastUrl);
            request.Timeout = requestTimeout;
            request.ReadWriteTimeout = requestTimeout;
            XmlDocument appcast = new XmlDocument();
            using (WebResponse response = request.GetResponse())
            {
                using (var stream = response.GetResponseStream())
                {
                    appcast.Load(stream);
                }
            }

            XmlNode item = appcast.SelectSingleNode("//item");
            XmlNode versionNode = item == null ? null : item.SelectSingleNode("version");
            if (versionNode == null)
            {
                throw new FormatException("the appcast has no <item> with a <version>");
            }
            XmlNode urlNode = item.SelectSingleNode("url");
            version = versionNode.InnerText.Trim();
            downloadUrl = urlNode == null ? "" : urlNode.InnerText.Trim();
        }

        private static Version installedVersion()
        {
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            if (entryAssembly == null)
            {
                return new Version(0, 0);
            }
            return entryAssembly.GetName().Version;
        }

        private static void reportResult(bool isUpdateAvailable, string appcastVersion, string downloadUrl)
        {
            CheckForUpdateEventHandler handlers = CheckForUpdateEvent;
            if (handlers != null)
            {
                UpdateInfoEventArgs args = new UpdateInfoEventArgs();
                args.IsUpdateAvailable = isUpdateAvailable;
                args.CurrentVersion = appcastVersion;
                handlers(args);
                return;
            }

            if (!isUpdateAvailable || downloadUrl.Length == 0)
            {
                return;
            }
            DialogResult answer = MessageBox.Show("Version " + appcastVersion + " is available. You are using version "
                + installedVersion() + "." + Environment.NewLine + Environment.NewLine + "Do you want to download it now?",
                "Update Available", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
            if (answer == DialogResult.Yes)
            {
                try
                {
                    Process.Start(downloadUrl);
                }
                catch (Exception exception)
                {
                    Console.WriteLine("AutoUpdater: could not open " + downloadUrl + ": " + exception.Message);
                }
            }
        }
    }
}
