using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace WaveEnvMeasure
{
    static class Program
    {
        /// <summary>
        /// Sets each channel 0-15 in turn, reads its strength, puts the module's own channel back
        /// and prints the quietest channel (the first on a tie) on standard output.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Class_ComIF com = new Class_ComIF();
            Transmit trs = new Transmit(com);
            SubClass sub = new SubClass();
            string strPort = "";
            byte[] recvB0 = new byte[256];
            byte bestCh = 0;
            byte bestRssi = byte.MaxValue;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            sub.Get_ComName(ref strPort);
            if (!sub.Get_SerialEnv(com, trs, strPort, 38400, Parity.None))
            {
                MessageBox.Show("指定されたデバイスが検索できませんでした。", "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            com.OpenPort(strPort, 38400, Parity.None);
            trs.Trs_UartSend7D();
            trs.CmdB0_UartSend(recvB0);

            // The radio ID is B0 body 0-3, so the block itself is handed as DstID_cp.
            for (byte ch = 0; ch < 16; ch++)
            {
                trs.Cmd30_UartSend(recvB0, ch, recvB0[0x28], recvB0[0x29], recvB0[0x2A], recvB0[7]);
                byte rssi = sub.Get_Rssi(trs);
                if (rssi < bestRssi)
                {
                    bestRssi = rssi;
                    bestCh = ch;
                }
            }
            trs.Cmd30_UartSend(recvB0, (byte)(recvB0[8] >> 4), recvB0[0x28], recvB0[0x29], recvB0[0x2A], recvB0[7]);
            com.ClosePort();

            Console.WriteLine(bestCh);
        }
    }
}
