/*
 * Runs the Windows Forms message loop on a single-threaded apartment thread with FormMain,
 * returning when that window closes.
 */
using System;
using System.Windows.Forms;

namespace MitaBex.Sim
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }
    }
}
