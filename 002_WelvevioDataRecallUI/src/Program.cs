using System;
using Microsoft.Win32;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// The program's start.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Creates the main window, opens the file given on the command line or else the last
        /// document, and runs the window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            MainForm mainForm = new MainForm();

            if (args.Length > 0)
                Application.OpenDocument(args[0]);
            else
                Application.OpenDocument(Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "LastDocument", "") as string);

            System.Windows.Forms.Application.Run(mainForm);
        }
    }
}
