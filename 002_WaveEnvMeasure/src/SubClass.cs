/*
 * Finds the COM port of a CP210x adapter through WMI, and runs serial command exchanges through a
 * Transmit object, reporting success as a bool. Each Get_SerialEnv overload calls trs only after
 * com.OpenPort returns 0, then closes the port whether the commands succeed or fail.
 */
using System;
using System.Management;
using System.IO.Ports;


namespace WaveEnvMeasure
{
    class SubClass
    {
        public void Set_SystemID(byte[] SysID_cp)
        {
        }
        public byte Get_Rssi(Transmit Trs)
        {
            // Starts at 0 and returns whatever Trs_UartSend16 leaves in it through the ref.
            byte Rssi = 0;
            Trs.Trs_UartSend16(ref Rssi);
            return Rssi;
        }
        public bool Get_SerialEnv(Class_ComIF com, Transmit trs, string strPort, int iBaud, Parity parity)
        {
            bool bRtn = false;
            // These reply buffers are local, so this overload returns only success or failure.
            byte[] recvB0 = new byte[256];
            byte[] recvB2 = new byte[256];

            // A nonzero result from OpenPort skips everything, returns false and does not call
            // ClosePort.
            if (com.OpenPort(strPort, iBaud, parity) == 0)
            {
                // B2 is sent only when B0 returns exactly 1; any other value counts as failure.
                if (trs.CmdB0_UartSend(recvB0) == 1)
                {
                    if (trs.CmdB2_UartSend(recvB2) == 1)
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
        /// <summary>
        /// Here the caller supplies the buffers, so the B9 and 7D replies reach the caller.
        /// </summary>
        public bool Get_SerialEnv(Class_ComIF com, Transmit trs, string strPort, int iBaud, Parity parity, byte[] recvB9_cp, byte[] recv7D_cp)
        {
            bool bRtn = false;
            byte kind = 0;
          
            if (com.OpenPort(strPort, iBaud, parity) == 0)
            {
                if (trs.CmdB9_UartSend(recvB9_cp) == 1)
                {
                        // The result is success once B9 returns 1; the 7D call's outcome and the
                        // kind byte are not checked.
                        trs.Trs_UartSend7D(recv7D_cp, ref kind);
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
        public void Get_ComName(ref string strCom)
        {
            // Enumerates every Plug and Play device instance known to WMI.
            using (ManagementClass mcPnPDevices = new ManagementClass("Win32_PnPEntity"))
            {
                foreach (ManagementObject mo in mcPnPDevices.GetInstances())
                {
                    string strName = (string)mo.GetPropertyValue("Name");

                    if ((strName != null) &&
                        (strName.IndexOf("(COM") != -1))
                    {
                        string strPortTemp;
                        try
                        {
                            int iPortPos = strName.IndexOf("(COM");
                            // Moves past '(' so the substring starts at "COM"; for example, a name
                            // ending "(COM3)" yields "COM3".
                            iPortPos++;

                            int iPortEnd = strName.IndexOf(")", iPortPos);
                            if (iPortEnd == -1)
                            {
                                continue;
                            }
                            strPortTemp = strName.Substring(iPortPos, iPortEnd - iPortPos);
                        }
                        catch (Exception )
                        {
                            continue;
                        }

                        // Only CP210x names set strCom, so if several match, the last one
                        // enumerated wins; if none match, strCom keeps its incoming value.
                        if (strName.IndexOf("Silicon Labs CP210x") != -1)
                        {
                            strCom = strPortTemp;
                        }
                    }
                }
            }

            return;
        }
    
    
    }
}
