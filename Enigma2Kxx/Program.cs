using System;
using System.Windows.Forms;

namespace Enigma2Kxx
{
    static class Program
    {
        /// <summary>
        /// The program's start. The main window reads the configuration file to load from the
        /// first command-line argument itself.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
