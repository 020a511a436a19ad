/*
 * Starts the Windows Forms message loop on a single-threaded apartment, with one MainWindow as the
 * main form.
 */
using System;
using System.Windows.Forms;

namespace SRW4UnitView
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }
    }
}
