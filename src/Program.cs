/*
 * Starts the program: enables visual styles, sets default text rendering, and runs Form1 as the
 * main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace SURUGANOKAZE {
    static class Program {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
