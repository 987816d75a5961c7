using System;
using System.Windows.Forms;

namespace EgBoot
{
    static class Program
    {
        /// <summary>
        /// Shows the splash while MainForm's constructor boots the edge system, then runs MainForm.
        /// </summary>
        [STAThread]
        static void Main()
        {
            EgCoreSplash splash = new EgCoreSplash();
            splash.Show();
            splash.Refresh();

            MainForm form = new MainForm();

            splash.Close();
            Application.Run(form);
        }
    }
}
