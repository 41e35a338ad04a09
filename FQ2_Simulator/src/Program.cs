using System;
using System.Windows.Forms;

namespace FQ2_Simulator
{
    internal static class Program
    {
        /// <summary>
        /// Windows Forms dialogs such as FolderBrowserDialog need a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }
    }
}
