/*
 * Builds the main window, opens the experiment named by the single command-line argument and only
 * then runs the message loop. A wrong argument count or any failure while opening ends the program
 * with exit code 1 after a message box, and a normal close returns 0.
 */
using System;
using System.Windows.Forms;
using Melbelor.ZAF.Text;

namespace Melbelor.ZAF.App
{
    /// <summary>
    /// The start of the program: opens the experiment file given on the command line and shows
    /// the main window on it.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            // Both calls must come before the first window is created, so they precede the usage
            // check and the main window.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length != 1)
            {
                MessageBox.Show(NZCTxtMessages.UsageOpenExperiment, NZCTxtStrings.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 1;
            }
            NZCAppUIMainWindow mainWindow = new NZCAppUIMainWindow();
            try
            {
                mainWindow.OpenExperiment(args[0]);
            }
            catch (Exception ex)
            {
                // The window was never handed to Application.Run, so it is disposed here before
                // the program exits.
                mainWindow.Dispose();
                MessageBox.Show(NZCTxtMessages.ErrorOpeningExperiment + Environment.NewLine + ex.Message, NZCTxtStrings.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }
            Application.Run(mainWindow);
            return 0;
        }
    }
}
