using System;
using System.Windows.Forms;

namespace FontDoctor
{
    static class Program
    {
        /// <summary>
        /// The licence gate. While it is set the diagnosis runs, but Resolve Issues is held back and
        /// a first run shows the registration window. Nothing in this program lifts it.
        /// </summary>
        public static bool isWindowCacheMode = true;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
