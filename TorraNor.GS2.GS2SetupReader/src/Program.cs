using System;
using System.Windows.Forms;

namespace TorraNor.GS2.GS2SetupReader
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs on the STA thread that the folder browser dialog requires.
            Application.Run(new frmMain());
        }
    }
}
