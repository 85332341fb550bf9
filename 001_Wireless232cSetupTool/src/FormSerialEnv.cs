/*
 * Settings page, hosted inside the main window, that reads a radio module's serial settings over a
 * COM port and writes back only its channel. On load it fills the port box from the last-saved
 * port file, replaced by a CP210x port when the device list has one. 読込 checks the module, fills
 * four reply buffers, shows the channel from the B0 block and a signal strength, then saves the
 * port. 書込 needs that read first and resends the read B0 block with the new channel. Both handlers
 * set the main window's read or write flag and disable the page until they finish.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using WaveEnvMeasure;

namespace Wireless232c_SetupTool
{
    public partial class FormSerialEnv : Form
    {
        /// <summary>
        /// One-line value file in the current directory that keeps the port read last.
        /// </summary>
        private const string PORT_FILE_C = "ComPort.txt";

        private Class_ComIF m_Com;
        private Transmit m_Trs;
        private SubClass m_Sub = new SubClass();
        private CValueFile m_PortFile = new CValueFile();

        /// <summary>
        /// Filled by the second Get_SerialEnv call. Only m_RecvB0 is used afterwards: the high
        /// nibble of byte 8 is the channel, and bytes 7 and 0x28-0x2A are passed back unchanged on
        /// write.
        /// </summary>
        private byte[] m_RecvB9 = new byte[512];
        private byte[] m_Recv7D = new byte[512];
        private byte[] m_RecvB0 = new byte[512];
        private byte[] m_RecvB2 = new byte[512];

        /// <summary>
        /// Set by a successful 読込; 書込 sends the other settings from m_RecvB0 only after it.
        /// </summary>
        private bool m_ReadDone_b;

        public FormSerialEnv(Class_ComIF com)
        {
            InitializeComponent();
            m_Com = com;
            // Transmit is built on the same port object that the handlers open and close around
            // its calls.
            m_Trs = new Transmit(com);
            // Defaults of 38400 and no parity, the same settings the measuring program uses.
            cb_Baudrate.SelectedItem = "38400";
            cb_Parity.SelectedItem = Parity.None;
        }

        /***************************************************************************
           機能　　：フォームがロードされた時に前回のポートと CP210x のポートを表示する
           注意事項：　
        * **************************************************************************/
        private void FormSerialEnv_Load(object sender, EventArgs e)
        {
            string strCom = "";

            m_PortFile.CValueFileInit(PORT_FILE_C);
            m_PortFile.CValueFileRead(ref strCom);
            // The saved value is kept unless a CP210x device is listed. With no file and no such
            // device, the box stays empty.
            m_Sub.Get_ComName(ref strCom);
            tb_ComName.Text = strCom;
        }

        /***************************************************************************
           機能　　：読込ボタン　無線機の設定を読み込む
           注意事項：　
        * **************************************************************************/
        private void bt_Read_Click(object sender, EventArgs e)
        {
            int iBaud = Convert.ToInt32(cb_Baudrate.SelectedItem);
            Parity parity = (Parity)cb_Parity.SelectedItem;

            // The flag is set before any traffic and cleared in finally, so it and the disabled
            // page hold for the whole exchange, even if a call throws.
            Program.fm.m_SerialInfoReadFlag_b = true;
            Program.fm.SerialEnvEnabled(false);
            try
            {
                // Stores the chosen speed and parity in the main window. 書込 later takes its port
                // settings from there, not from the combo boxes.
                Program.fm.Save_SerialEnv(iBaud, parity);
                // The first call is the module check, true only when a module answers. The second
                // fills the four buffers. Both must succeed before anything is shown or saved.
                if (m_Sub.Get_SerialEnv(m_Com, m_Trs, tb_ComName.Text, iBaud, parity)
                    && m_Sub.Get_SerialEnv(m_Com, m_Trs, tb_ComName.Text, iBaud, parity, m_RecvB9, m_Recv7D, m_RecvB0, m_RecvB2))
                {
                    // The channel is the high nibble of B0 byte 8, so a byte of 0x60 shows 6.
                    cb_bestchanel.Text = (m_RecvB0[8] >> 4).ToString();
                    // The port is opened just for the strength reading and closed right after.
                    m_Com.OpenPort(tb_ComName.Text, iBaud, parity);
                    m_Trs.Trs_UartSend7D();
                    lb_Rssi.Text = m_Sub.Get_Rssi(m_Trs).ToString();
                    m_Com.ClosePort();
                    // The port is saved only on success. A failed read leaves the file unwritten.
                    m_PortFile.CValueFileWrite(tb_ComName.Text);
                    m_ReadDone_b = true;
                }
                else
                {
                    MessageBox.Show(Def._WR_031, Def._SM001, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            finally
            {
                Program.fm.m_SerialInfoReadFlag_b = false;
                Program.fm.SerialEnvEnabled(true);
            }
        }

        /***************************************************************************
           機能　　：書込ボタン　チャネルを書き込む（他の設定は読込の値のまま）
           注意事項：　
        * **************************************************************************/
        private void bt_Write_Click(object sender, EventArgs e)
        {
            byte ch;
            int iBaud = 0;
            Parity parity = Parity.None;

            // Refuses before any serial traffic, because the write resends bytes taken from the
            // read's B0 block.
            if (!m_ReadDone_b)
            {
                MessageBox.Show(Def._WR_120, Def._SM001, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Accepts only 0 to 15. Text such as 16, a negative or a non-number shows a message
            // and sends nothing.
            if (!byte.TryParse(cb_bestchanel.Text, out ch) || ch > 15)
            {
                MessageBox.Show(Def._WR_118, Def._SM001, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Program.fm.m_SerialInfoWriteFlag_b = true;
            Program.fm.SerialEnvEnabled(false);
            try
            {
                // Speed and parity come from what the last 読込 stored in the main window.
                Program.fm.Get_SerialEnv(ref iBaud, ref parity);
                // The radio ID is B0 body 0-3, so the block itself is handed as DstID_cp.
                bool bWritten = m_Com.OpenPort(tb_ComName.Text, iBaud, parity) == 0
                    && m_Trs.Cmd30_UartSend(m_RecvB0, ch, m_RecvB0[0x28], m_RecvB0[0x29], m_RecvB0[0x2A], m_RecvB0[7]) == 1;
                // Closed whether or not the open or the send succeeded. The && skips the send when
                // OpenPort does not return 0.
                m_Com.ClosePort();
                if (bWritten)
                {
                    new FormMessage(Def._WR_115, "OK").ShowDialog();
                }
                else
                {
                    // The command number 30 is appended to the error text.
                    MessageBox.Show(Def._WR_096 + "30", Def._SM002, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                Program.fm.m_SerialInfoWriteFlag_b = false;
                Program.fm.SerialEnvEnabled(true);
            }
        }
    }
}
