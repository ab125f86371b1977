/*
 * Starts the Windows Forms app: sets rendering defaults, runs startup initialization, then blocks
 * in the message loop until Form1 closes.
 */
using System;
using System.Windows.Forms;

namespace Launcher
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            Core.Utilities.StartupHelper.Initialize();
            Application.Run(new SoltaRio.Form1());
        }

    }
}
