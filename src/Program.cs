/*
 * Sets WinForms rendering defaults before any window exists, then runs frmWinUpdate until that
 * window closes.
 */
using System;
using System.Windows.Forms;

namespace WinUpdateApp
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmWinUpdate());
        }
    }
}
