using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FontDoctor;
using FontDoctor.Properties;

namespace FontDoctor.Tests
{
    /// <summary>
    /// The test assembly is an exe so that it can stand as the entry assembly: the program finds
    /// its Resources folder beside the entry assembly, and the test host has none of its own.
    /// </summary>
    public static class TestProgram
    {
        public static void Main()
        {
        }

        static bool isReady;

        /// <summary>
        /// Prepares the process once: the entry assembly and the registry key Windows always has.
        /// </summary>
        public static void Prepare()
        {
            if (isReady)
            {
                return;
            }
            isReady = true;
            if (Assembly.GetEntryAssembly() == null)
            {
                AppDomain.CurrentDomain.ExecuteAssembly(typeof(TestProgram).Assembly.Location);
            }
            // Mono ends the application on an exception in a window's message handling. Such an
            // exception fails the test instead, but for Mono's own painting of a tab control whose
            // window was closed a moment before, which a closed test window can leave behind.
            Application.ThreadException += (sender, e) =>
            {
                if (!e.Exception.StackTrace.Contains("TabControl.GetTab"))
                {
                    Ui.failures.Enqueue(e.Exception);
                }
            };
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                ".mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"));
        }

        /// <summary>
        /// Default settings, an empty quarantine and no reports, as on a first start.
        /// </summary>
        public static void ClearData()
        {
            Prepare();
            Program.isWindowCacheMode = true;
            Settings.Default.Reset();
            FileManager fileManager = new FileManager(new DataManager(), new FDHelperCommunications());
            fileManager.clearQuarantine();
            fileManager.clearReports();
        }
    }

    /// <summary>
    /// A temporary folder that a test fills with font files.
    /// </summary>
    public sealed class TempFolder : IDisposable
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fd-test-" + Guid.NewGuid().ToString("N"));

        public TempFolder()
        {
            Directory.CreateDirectory(Path);
        }

        /// <summary>
        /// A damaged font, a PostScript font without its bitmap font and a bitmap font without
        /// its PostScript font, and a healthy font when asked for.
        /// </summary>
        public static TempFolder WithProblemFonts(bool withHealthyFont)
        {
            TempFolder folder = new TempFolder();
            Fonts.TrueType(folder.File("Damaged.ttf"), "Damaged-Regular", damaged: true);
            Fonts.PostScript(folder.File("LonePS.pfb"), "LonePS-Regular");
            Fonts.Bitmap(folder.File("LoneBitmap.pfm"), "LoneBitmap-Regular");
            if (withHealthyFont)
            {
                Fonts.TrueType(folder.File("Good.ttf"), "Good-Regular");
            }
            return folder;
        }

        public string File(string relativePath)
        {
            string path = System.IO.Path.Combine(Path, relativePath);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            return path;
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(Path, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// Writes small font files with the fields FDFontDiagnose reads.
    /// </summary>
    public static class Fonts
    {
        /// <summary>
        /// An sfnt with an hhea and a name table, and a cmap table when one is given. A damaged one
        /// has hhea version 2, which the diagnosis reports as bad table data.
        /// </summary>
        public static string TrueType(string path, string psName, bool damaged = false, string family = "Test Family", string foundry = "Bitstream", byte[] cmap = null)
        {
            byte[] hhea = new byte[36];
            hhea[1] = (byte)(damaged ? 2 : 1);

            string[] names = { foundry, family, psName + " Full", psName };
            int[] nameIds = { 0, 1, 4, 6 };
            MemoryStream strings = new MemoryStream();
            MemoryStream name = new MemoryStream();
            BigEndian.Write16(name, 0);
            BigEndian.Write16(name, names.Length);
            BigEndian.Write16(name, 6 + 12 * names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                byte[] text = Encoding.BigEndianUnicode.GetBytes(names[i]);
                BigEndian.Write16(name, 3);
                BigEndian.Write16(name, 1);
                BigEndian.Write16(name, 0x409);
                BigEndian.Write16(name, nameIds[i]);
                BigEndian.Write16(name, text.Length);
                BigEndian.Write16(name, (int)strings.Length);
                strings.Write(text, 0, text.Length);
            }
            strings.WriteTo(name);

            List<KeyValuePair<string, byte[]>> tables = new List<KeyValuePair<string, byte[]>>();
            tables.Add(new KeyValuePair<string, byte[]>("hhea", hhea));
            tables.Add(new KeyValuePair<string, byte[]>("name", name.ToArray()));
            if (cmap != null)
            {
                tables.Add(new KeyValuePair<string, byte[]>("cmap", cmap));
            }

            MemoryStream font = new MemoryStream();
            BigEndian.Write32(font, 0x00010000);
            BigEndian.Write16(font, tables.Count);
            BigEndian.Write16(font, 0);
            BigEndian.Write16(font, 0);
            BigEndian.Write16(font, 0);
            int offset = 12 + tables.Count * 16;
            foreach (KeyValuePair<string, byte[]> table in tables)
            {
                font.Write(Encoding.ASCII.GetBytes(table.Key), 0, 4);
                BigEndian.Write32(font, 1);
                BigEndian.Write32(font, offset);
                BigEndian.Write32(font, table.Value.Length);
                offset += table.Value.Length;
            }
            foreach (KeyValuePair<string, byte[]> table in tables)
            {
                font.Write(table.Value, 0, table.Value.Length);
            }
            File.WriteAllBytes(path, font.ToArray());
            return path;
        }

        /// <summary>
        /// A collection of the given sfnt files, each face's table offsets moved to count from the
        /// start of the collection.
        /// </summary>
        public static string Collection(string path, params byte[][] faces)
        {
            MemoryStream collection = new MemoryStream();
            collection.Write(Encoding.ASCII.GetBytes("ttcf"), 0, 4);
            BigEndian.Write32(collection, 0x00010000);
            BigEndian.Write32(collection, faces.Length);
            int faceOffset = 12 + 4 * faces.Length;
            foreach (byte[] face in faces)
            {
                BigEndian.Write32(collection, faceOffset);
                faceOffset += face.Length;
            }
            foreach (byte[] face in faces)
            {
                int start = (int)collection.Length;
                int tableCount = face[4] << 8 | face[5];
                for (int i = 0; i < tableCount; i++)
                {
                    int at = 12 + 16 * i + 8;
                    int tableOffset = (face[at] << 24 | face[at + 1] << 16 | face[at + 2] << 8 | face[at + 3]) + start;
                    face[at] = (byte)(tableOffset >> 24);
                    face[at + 1] = (byte)(tableOffset >> 16);
                    face[at + 2] = (byte)(tableOffset >> 8);
                    face[at + 3] = (byte)tableOffset;
                }
                collection.Write(face, 0, face.Length);
            }
            File.WriteAllBytes(path, collection.ToArray());
            return path;
        }

        /// <summary>
        /// A PostScript Type 1 font: its name and version are read from the first third of the
        /// file.
        /// </summary>
        public static string PostScript(string path, string psName, string version = "001.000")
        {
            string text = "%!PS-AdobeFont-1.0: " + psName + "\n/version ('" + version + "') readonly def\n/FontName /" + psName + " def\n";
            byte[] head = new byte[8];
            head[0] = 0x80;
            head[1] = 1;
            byte[] body = Encoding.ASCII.GetBytes(text + new string(' ', text.Length * 3));
            File.WriteAllBytes(path, head.Concat(body).ToArray());
            return path;
        }

        /// <summary>
        /// A bitmap (.pfm) metrics file whose header passes the checks and names psName.
        /// </summary>
        public static string Bitmap(string path, string psName)
        {
            byte[] data = new byte[160 + psName.Length + 1];
            BitConverter.GetBytes((short)0x100).CopyTo(data, 0);
            BitConverter.GetBytes(data.Length).CopyTo(data, 2);
            Encoding.ASCII.GetBytes("Copyright Bitstream").CopyTo(data, 6);
            BitConverter.GetBytes((short)0x81).CopyTo(data, 66);
            BitConverter.GetBytes((short)400).CopyTo(data, 83);
            BitConverter.GetBytes(160).CopyTo(data, 139);
            Encoding.ASCII.GetBytes(psName).CopyTo(data, 160);
            File.WriteAllBytes(path, data);
            return path;
        }
    }

    static class BigEndian
    {
        public static void Write16(Stream stream, int value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }

        public static void Write32(Stream stream, int value)
        {
            Write16(stream, value >> 16);
            Write16(stream, value);
        }
    }

    /// <summary>
    /// Runs the window's message loop and reaches the members the program keeps to itself.
    /// </summary>
    public static class Ui
    {
        internal static readonly System.Collections.Concurrent.ConcurrentQueue<Exception> failures = new System.Collections.Concurrent.ConcurrentQueue<Exception>();

        static void doEvents()
        {
            Application.DoEvents();
            Exception failure;
            if (failures.TryDequeue(out failure))
            {
                throw new Exception("A window failed while handling a message.", failure);
            }
        }

        public static void PumpUntil(Func<bool> condition, int timeoutMs = 30000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("The condition was not met in time.");
                }
                doEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs a static method in an application domain of its own, for windows that end the
        /// application (Application.Exit), which would leave this domain's windows unable to run
        /// a message loop again.
        /// </summary>
        public static void InOwnDomain(CrossAppDomainDelegate action)
        {
            AppDomain domain = AppDomain.CreateDomain("own", null, AppDomain.CurrentDomain.SetupInformation);
            domain.DoCallBack(action);
        }

        /// <summary>
        /// Closes the window once the work it posted to itself (a report after a diagnosis) is
        /// done, so that none of it runs while the next test does, and closes what it opened.
        /// </summary>
        public static void Close(MainForm form)
        {
            foreach (Form window in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
            {
                window.Close();
            }
            Pump(300);
            FDReportManager reportManager = Get<FDReportManager>(form, "reportManager");
            if (reportManager != null)
            {
                PumpUntil(() => !reportManager.reportIsProcessing);
            }
            Pump(100);
            form.Close();
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                doEvents();
                Thread.Sleep(10);
            }
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// Answers the next message box with the given button while the action runs.
        /// </summary>
        public static string AnswerMessageBox(DialogResult answer, Action action)
        {
            return AnswerDialog("MessageBox", answer, action);
        }

        /// <summary>
        /// Closes the next dialog whose type name holds typeName with the given result while the
        /// action runs, and returns the texts it showed.
        /// </summary>
        public static string AnswerDialog(string typeName, DialogResult answer, Action action)
        {
            string text = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name.Contains(typeName))
                    {
                        timer.Stop();
                        text = string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)) + " " + form.Text;
                        form.DialogResult = answer;
                        form.Close();
                    }
                }
            };
            timer.Start();
            action();
            timer.Stop();
            return text;
        }

        /// <summary>
        /// A main window as the program starts it, with its handle made so that work posted
        /// from other threads can run.
        /// </summary>
        public static MainForm NewMainForm()
        {
            TestProgram.ClearData();
            MainForm form = new MainForm();
            form.Show();
            IntPtr handle = form.Handle;
            return form;
        }

        /// <summary>
        /// Selects a tab of the window and waits until its controls can take clicks.
        /// </summary>
        public static void ShowTab(MainForm form, MainButtonType tab)
        {
            form.setButtonSelection(tab);
            TabPage page = Get<TabControl>(form, "tabControl1").TabPages[(int)tab];
            PumpUntil(() => page.Visible && page.Controls.Cast<Control>().All(c => c.IsHandleCreated || !c.Visible));
        }

        /// <summary>
        /// Scans a folder from the window and waits until the diagnosis has ended.
        /// </summary>
        public static void Scan(MainForm form, string folder)
        {
            form.startManualScan(folder);
            FileManager fileManager = Get<FileManager>(form, "fileManager");
            DiagnosisManager diagnoseMgr = Get<DiagnosisManager>(form, "diagnoseMgr");
            Button scanCancelButton = Get<Button>(form, "scanCancelButton");
            PumpUntil(() => !fileManager.isFindingFonts && !diagnoseMgr.isDiagnosingFonts && scanCancelButton.Text == "Done");
        }

        /// <summary>
        /// Scans a folder and returns the diagnosis window it opens.
        /// </summary>
        public static DiagnosisActionWindow ScanWithProblems(MainForm form, string folder)
        {
            Scan(form, folder);
            DiagnosisActionWindow window = Get<DiagnosisActionWindow>(form, "diagnosisActionWindow");
            PumpUntil(() => window.Visible);
            return window;
        }

        public static void Click(DataGridView grid, string handler, object owner, int column, int row)
        {
            Call(owner, handler, grid, new DataGridViewCellEventArgs(column, row));
        }
    }
}
