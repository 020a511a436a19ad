/*
 * Starts the Windows Forms application with visual styles on and compatible (GDI+) text rendering
 * off by default, then runs Form1 until that window closes.
 */
using System;
using System.Windows.Forms;

namespace SRW4_CE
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
            Application.Run(new WindowsApplication2.Form1());
        }
    }
}
