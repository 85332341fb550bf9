/*
 * Helpers that query a radio module through Transmit commands over a port opened by Class_ComIF,
 * and find a USB bridge's COM port name from Windows device data. Each environment check opens the
 * port, sends its commands in a fixed order, and closes the port before returning, so callers need
 * no port already open.
 */
using Wireless232c_SetupTool;
using System;
using System.IO.Ports;
using System.Management;
using WaveEnvMeasure;

namespace Wireless232c_SetupTool
{
    class SubClass
    {
      
        //***** ログイン IDリセット ************************************
        public void Set_SystemID(byte[] SysID_cp)
        {
        }
        //------ 電波強度検索 ----------------
        public byte Get_Rssi(Transmit Trs)
        {
            byte Rssi = 0;

            // Rssi starts at 0, so 0 is returned if the call leaves it unchanged.
            Trs.Trs_UartSend16(ref Rssi);

            return Rssi;
        }

        //****** 起動時ハードチェック環境情報取得 **********************
        public bool Get_SerialEnv(Class_ComIF com, Transmit trs, string strPort, Int32 iBaud, Parity parity)
        {
            bool bRtn = false;
            byte[] recvB9 = new byte[512];
            byte iID = 0;
            // OpenPort returns 0 on success; otherwise the method returns false without sending
            // any command or closing the port.
            if (com.OpenPort(strPort, iBaud, parity) == 0)
            {
                // The return value depends only on the B9 reply; the 7D result does not change it.
                if (trs.CmdB9_UartSend(recvB9) == 1)
                {
                    if (trs.Trs_UartSend7D(recvB9, ref iID) == 1)
                    {
                        // Takes the upper four bits of byte 30 of the B9 buffer (for example 0x5A
                        // gives 5), replacing the ID from the 7D reply.
                        iID = (byte)(recvB9[30] >> 4); //実験用
                    }
                    com.ClosePort();
                    bRtn = true;
                }
                else
                {
                    com.ClosePort();
                    bRtn = false;
                }
            }

            return bRtn;
        }

        public bool Get_SerialEnv(Class_ComIF com, Transmit trs, string strPort, Int32 iBaud, Parity parity, byte[] recvB9_cp, byte[] recv7D_cp, byte[] recvB0_cp, byte[] recvB2_cp)
        {
            bool bRtn = false;
            if (com.OpenPort(strPort, iBaud, parity) == 0)
            {
                // B2 is sent only if B0 returned 1, and the port is closed on each path once it
                // has been opened.
                if (trs.CmdB0_UartSend(recvB0_cp) == 1)
                {
                    if (trs.CmdB2_UartSend(recvB2_cp) == 1)
                    {
                        com.ClosePort();
                        bRtn = true;
                    }
                    else
                    {
                        com.ClosePort();
                        bRtn = false;
                    }
                }
                else
                {
                    com.ClosePort();
                    bRtn = false;
                }
            }
            return bRtn;
        }

        //------- ComNo 取得 ---------------
        public void Get_ComName(ref string strCom)
        {
            using (var mcPnPDevices = new ManagementClass("Win32_PnPEntity"))
            {
                foreach (var mo in mcPnPDevices.GetInstances())
                {
                    string name = (string)mo.GetPropertyValue("Name");
                    if (name != null && name.IndexOf("(COM") != -1)
                    {
                        string comName;
                        try
                        {
                            // For a name such as "Bridge (COM3)", index lands on "(", the
                            // increment moves past it, and the substring up to ")" gives "COM3".
                            int index = name.IndexOf("(COM");
                            index++;
                            int index2 = name.IndexOf(")", index);
                            if (index2 == -1)
                            {
                                continue;
                            }
                            comName = name.Substring(index, index2 - index);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        // Only names containing the bridge-chip text update strCom, so the last
                        // matching device wins, and strCom keeps its passed-in value when none
                        // matches.
                        if (name.IndexOf("Silicon Labs CP210x") != -1)
                        {
                            strCom = comName;
                        }
                    }
                }
            }
        }
    }
}
