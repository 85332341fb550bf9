using System;
using System.Windows.Forms;

namespace Wireless232c_SetupTool
{
    static class Program
    {
        /// <summary>
        /// The running main window; FormMain and FormSerialEnv reach it here.
        /// </summary>
        public static FormMain fm;

        /***************************************************************************
           機能　　：アプリケーションのメイン エントリ ポイント
           注意事項：　
        * **************************************************************************/
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // fm is assigned only after FormMain's constructor returns, so Program.fm is still
            // null while that constructor runs.
            fm = new FormMain();
            Application.Run(fm);
        }
    }
}
