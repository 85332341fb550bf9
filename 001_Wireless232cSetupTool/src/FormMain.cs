/*
 * Main window: on Load it places a FormSerialEnv in the p_SerialEnv panel, passing it this form's
 * Class_ComIF, and it keeps a baud rate and parity that other code stores and reads back. A menu
 * item runs WaveEnvMeasure.exe from the current working directory, reads its standard output to
 * the end and puts it in fse.cb_bestchanel with line breaks removed. The launch is refused while
 * either public communication flag is set.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using WaveEnvMeasure;



namespace Wireless232c_SetupTool
{
    public partial class FormMain : Form
    {
        public FormSerialEnv fse;

        /// <summary>
        /// Both keep their defaults, 0 and Parity.None, until Save_SerialEnv is called, so
        /// Get_SerialEnv returns those before then.
        /// </summary>
        private int iBaudrate;
        private Parity parity;

        /// <summary>
        /// Set from outside this class; while either is true the measurement program is not
        /// started.
        /// </summary>
        public bool m_SerialInfoReadFlag_b;
        public bool m_SerialInfoWriteFlag_b;

        Class_ComIF ComIF_Main = new Class_ComIF();

        public string ChList = "";

       public FormMain()
        {
            InitializeComponent();
            this.Load += new EventHandler(FormMain_Load);
            this.Shown += new EventHandler(FormMain_Shown);
        }

       private void FormMain_Shown(object sender, EventArgs e)
       {

       }

        /***************************************************************************
           機能　　：フォームがロードされた時に
           注意事項：　
        * **************************************************************************/
        private void FormMain_Load(object sender, EventArgs e)
        {
            ChList = "";

            // fse is created only here, so code that uses it, such as the measurement menu
            // handler, needs Load to have run.
            fse = new FormSerialEnv(ComIF_Main);
            p_SerialEnv.Controls.Add(fse);
            fse.Show();
        }

        public void EnergyDetectEnabled(bool bEnabled)
        {
        }


        /// <summary>
        /// Disabling the panel also disables the serial form and every control inside it.
        /// </summary>
        public void SerialEnvEnabled(bool bEnabled)
        {
            p_SerialEnv.Enabled = bEnabled;
        }


        /***************************************************************************
           機能　　： シリアル環境の値を返す
           注意事項：　
         * **************************************************************************/
        public void Get_SerialEnv(ref int iBaud, ref Parity p)
        {
            iBaud = iBaudrate;
            p = parity;
        }


        /***************************************************************************
           機能　　： シリアル環境の値を保存する
           注意事項：　
         * **************************************************************************/
        public void Save_SerialEnv(Int32 rate, Parity p)
        {
            iBaudrate = rate;
            parity = p;
        }

        private void bt_Next_Click(object sender, EventArgs e)
        {
            p_SerialEnv.Visible = true;
        }

        private void bt_Prev_Click(object sender, EventArgs e)
        {
            p_SerialEnv.Visible = false;
        }

        /// <summary>
        /// バージョン情報のクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void バージョン情報AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Dialog_Version ver = new Dialog_Version();
            ver.ShowDialog();
        }

        /// <summary>
        /// 電波環境測定クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 電波環境測定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                //通信中の場合
                if (m_SerialInfoReadFlag_b || m_SerialInfoWriteFlag_b)
                {
                    MessageBox.Show("通信中の為、電波環境測定を起動できません。", "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Built from the current working directory, not from the executable's folder.
                string strFileName = Directory.GetCurrentDirectory() + "\\" + "WaveEnvMeasure.exe";
                if (!File.Exists(strFileName))
                {
                    MessageBox.Show("電波環境測定アプリケーションが見つかりません。", "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Cleared first so a failed launch leaves no earlier list behind.
                ChList = "";

                System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
                psi.FileName = strFileName;
                // Output redirection is allowed only with UseShellExecute set to false.
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                psi.RedirectStandardError = true;

                using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(psi))
                {
                    // The error output is drained in the background, so a full pipe cannot stop the
                    // program before it closes its standard output.
                    p.BeginErrorReadLine();
                    //標準出力を読み取り、表示する
                    ChList = p.StandardOutput.ReadToEnd();
                    //プロセス終了まで待機する
                    //WaitForExitはReadToEndの後である必要がある
                    //(親プロセス、子プロセスでブロック防止のため)
                    p.WaitForExit();
                    // The text is read through Program.fm, so it is the list just read only when
                    // Program.fm is this form.
                    if (Program.fm.ChList != "")
                    {
                        // Replace removes every line break, so output "11\r\n" becomes "11" and
                        // the two lines "11\r\n15\r\n" become "1115".
                        fse.cb_bestchanel.Text = Program.fm.ChList.Replace(Environment.NewLine, "");
                    }
                    else
                    {
                        fse.cb_bestchanel.Text = "";
                    }

                }
            }
            catch
            {
                // Any exception ends here; when the start itself fails, ChList stays "" and the
                // box keeps its old text.
                MessageBox.Show("電波環境測定アプリケーション起動エラー。", "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
