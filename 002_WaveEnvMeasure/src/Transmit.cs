/*
 * Builds command frames for a radio device, sends them through a Class_ComIF link, and turns the
 * replies into results for the caller. There are two frame forms. One is a 0x0F 0x5A frame with a
 * 13-byte header, sent as is. The other is a 0x55 0xAA frame with an 8-byte header, an 8-bit sum
 * at byte 7 and a trailing CRC; it either carries its own command or wraps a 0x0F frame through
 * MakeUartPacket2A. Each command method leaves its frame in SendRemote_cp so CmdRecv2 can resend
 * it while polling RecvJob, and the reply is then read from m_Com.m_RecvBuf. A 7D query sets the
 * device type in m_H001_ZB24, the 29 read fills Command2ABuf_cp, and the 2A write sends that
 * buffer back with a few bytes changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WaveEnvMeasure
{
    /// <summary>
    /// One instance holds one link plus the counters and buffers that every command shares, so
    /// calls on the same instance share SendRemote_cp, Command2ABuf_cp, m_RemotSeq_uc and
    /// TrsScan_st.TxNo_uc.
    /// </summary>
    internal class Transmit
    {
        private const byte TRS_SCANNING_C = 0x20;
        private const byte TRS_OPEN_EN = 0x00;
        private const byte TRS_SETUP_EN = 0x01;
        private const byte TRS_RECV_EN = 0x02;
        private const byte TRS_SEND_EN = 0x03;
        private const byte TRS_SENDCHK_EN = 0x04;

        /// <summary>
        /// Result codes returned by Trs_Check_PacketData; NG_C is signed so it can be widened into
        /// the short return value.
        /// </summary>
        private const byte OK_C = 1;
        private const sbyte NG_C = -1;

        private const byte NOP_C = 0x00;

        /// <summary>
        /// Only TxNo_uc is used by the senders here: it numbers each 0x55 0xAA frame at byte 6 and
        /// wraps from 255 back to 0.
        /// </summary>
        private TrsSendScan_st TrsScan_st;

        /// <summary>
        /// Holds the timer and sequence state that Trs_TransmitOpen reads and sets.
        /// </summary>
        private TransmitInfo_st Transmit_st;

        /// <summary>
        /// The link that supplies calc_crc, ReadFlash, DirctSend, DirectCmd, RecvJob and the shared
        /// receive buffer m_RecvBuf; every send and reply passes through it.
        /// </summary>
        private Class_ComIF m_Com;

        private short RespRecv_sh;

        /// <summary>
        /// Goes into byte 4 of each 0x0F 0x5A frame and is post-incremented on each use, so the
        /// first frame carries 0x40, the next 0x41, and 0xFF is followed by 0x00.
        /// </summary>
        private byte m_RemotSeq_uc = 0x40;
        private byte[] RecvRemote_cp = new byte[0x100];
        /// <summary>
        /// Holds the last frame built, up to 256 bytes. CmdRecv2 resends it using byte 2 as the
        /// length, which works for both frame forms because each keeps the low byte of its total
        /// length there.
        /// </summary>
        private byte[] SendRemote_cp = new byte[0x100];

        private byte[] Trs_ID_cp = new byte[4];
        /// <summary>
        /// Settings block shared by the 29 read and the 2A write: 23 bytes are used for type 1 and
        /// 22 for type 2. Bytes the 2A write does not set keep whatever the last 29 read stored.
        /// </summary>
        private byte[] Command2ABuf_cp = new byte[32];


        /// <summary>
        /// Device type code: 0 until a 7D reply gives a known kind, then 2 for kind 5, or 1 for
        /// kind 8 or 0x0A. The 29, 2A and UART 16 commands depend on it.
        /// </summary>
        private int m_H001_ZB24 = 0;

        /// <summary>
        /// m_Com stays null here, so an instance built this way cannot run any method that calls
        /// through m_Com.
        /// </summary>
        public Transmit()
        {
            this.TrsScan_st.Buff_cp = new byte[0x20, 6];
            this.Transmit_st.AckID_cp = new byte[4];
            this.Transmit_st.Seq_uc = 2;
        }

        /// <summary>
        /// Sizes the scan buffer at 32 rows of 6 bytes and the acknowledge ID at 4 bytes, sets the
        /// starting sequence to 2 and keeps the given link for all later sends.
        /// </summary>
        public Transmit(Class_ComIF com)
        {
            this.TrsScan_st.Buff_cp = new byte[0x20, 6];
            this.Transmit_st.AckID_cp = new byte[4];
            this.Transmit_st.Seq_uc = 2;
            this.m_Com = com;
        }

        private short Remort_ReciveFrom(byte Ch_uc, byte[] ID_cp, byte[] Data_cp, byte Len_uc)
        {
            return 0;
        }

        private short Remort_SendTo(byte Ch_uc, byte[] ID_cp, byte[] Data_cp, byte Len_uc)
        {
            return 0;
        }

        /// <summary>
        /// Completes a 0x55 0xAA style frame in place. Byte 4 takes the code, byte 2 the total
        /// length including CRC, and byte 7 the wrapping 8-bit sum of bytes 0 to 6. The CRC covers
        /// header plus body and is stored low byte first. Example: Length_uc 4 gives PacketLen 12,
        /// byte 2 = 14, CRC at 12 and 13, return 14. The caller must fill bytes 0, 1, 3, 5 and 6
        /// and the body beforehand, and the byte arithmetic wraps if Length_uc exceeds 245.
        /// </summary>
        public byte Trs_EdgeCheck_MakePacket(byte[] Data_cp, byte Code_uc, byte Length_uc)
        {
            byte PacketLen_uc = (byte)(Length_uc + 8);
            Data_cp[4] = Code_uc;
            Data_cp[2] = (byte)(PacketLen_uc + 2);

            // Byte 7 is cleared first so the loop below sums bytes 0 to 6 into a fresh value
            // rather than adding to an old checksum.
            Data_cp[7] = 0;
            byte i;
            for (i = 0; i < 7; i++)
            {
                Data_cp[7] += Data_cp[i];
            }

            ushort crc = m_Com.calc_crc(Data_cp, PacketLen_uc);

            Data_cp[PacketLen_uc] = (byte)(crc & 0x00FF);
            Data_cp[PacketLen_uc + 1] = (byte)((crc & 0xFF00) >> 8);
            PacketLen_uc += 2;

            return PacketLen_uc;
        }

        /// <summary>
        /// Builds a fixed 14-byte acknowledge frame plus a 2-byte CRC, 16 bytes in all. Bytes 12
        /// and 13 are zeroed before the CRC so they count as zero in it, and byte 2 is set to 16.
        /// </summary>
        private byte Trs_Acknowledge_MakePacket(byte[] Data_cp, byte Code_uc)
        {
            byte PacketLen_uc = 14;

            Data_cp[4] = Code_uc;
            Data_cp[2] = (byte)(PacketLen_uc + 2);

            Data_cp[7] = 0;
            Data_cp[12] = 0;
            Data_cp[13] = 0;
            byte i;
            for (i = 0; i < 7; i++)
            {
                Data_cp[7] += Data_cp[i];
            }
            ushort crc = m_Com.calc_crc(Data_cp, PacketLen_uc);

            Data_cp[PacketLen_uc] = (byte)(crc & 0x00FF);
            Data_cp[PacketLen_uc + 1] = (byte)((crc & 0xFF00) >> 8);

            PacketLen_uc += 2;

            return PacketLen_uc;
        }

        /// <summary>
        /// Returns OK_C only when the frame starts with 0x55 0xAA, byte 7 equals the 8-bit sum of
        /// bytes 0 to 6, and the two bytes at len_sh-2 and len_sh-1 match the CRC of the first
        /// Data_cp[2]-2 bytes, low byte first. Example: byte 2 = 16 and len_sh = 16 check the CRC
        /// of bytes 0 to 13 against bytes 14 and 15. The CRC length comes from byte 2 but its
        /// position from len_sh, so both must describe the same frame.
        /// </summary>
        private short Trs_Check_PacketData(byte[] Data_cp, short len_sh)
        {
            byte i, sum;
            ushort crc;
            short ret = NG_C;

            if ((Data_cp[0] == 0x55) && (Data_cp[1] == 0xAA))
            {
                sum = 0;
                for (i = 0; i < 7; i++)
                {
                    sum += Data_cp[i];
                }
                if (sum == Data_cp[7])
                {
                    crc = m_Com.calc_crc(Data_cp, (ushort)(Data_cp[2] - 2));
                    if ((Data_cp[len_sh - 2] == (byte)(crc & 0x00FF)) && (Data_cp[len_sh - 1] == (byte)((crc & 0xFF00) >> 8)))
                    {
                        ret = OK_C;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Starts an open step only when Time_ul is zero: it then sets Time_ul to 500 and Seq_uc to
        /// 1 and returns 1. While Time_ul is nonzero it returns 0 and changes nothing.
        /// </summary>
        private short Trs_TransmitOpen(byte Ch_uc)
        {
            short retval = 0;

            if (this.Transmit_st.Time_ul == 0)
            {
                if (retval == NG_C)
                {
                    this.Transmit_st.Time_ul = 100;
                    retval = 0;
                }
                else
                {
                    this.Transmit_st.Time_ul = 500;
                    this.Transmit_st.Seq_uc = 1;
                    retval = 1;
                }
            }
            else
            {
                retval = 0;
            }
            return retval;
        }

        private short Trs_TransmitSetup(byte Ch_uc)
        {
            short retval = 0;
            return retval;
        }

        /// <summary>
        /// Polls m_Com.RecvJob until it reports 0, sleeping 250 ms and pumping Windows messages
        /// between polls so the form stays responsive. The codes -9999, -8888 and -7777 either fail
        /// at once when RetryNone is 1, or resend SendRemote_cp after 200 ms. One counter is shared
        /// by all three codes, so at most four resends happen and the fifth such code returns 0.
        /// Other negative codes just keep the loop polling. It returns 1 once RecvJob reports 0,
        /// and the reply is then in m_Com.m_RecvBuf.
        /// </summary>
        private int CmdRecv2(int RetryNone = 0)
        {

            int i = 0;

            int kekka = 1;

            try
            {
                while (kekka != 0)
                {
                    this.m_Com.RecvJob(ref kekka);

                    if (kekka < 0)
                    {
                        if (kekka == -9999)
                        {
                            if (RetryNone == 1)
                            {
                                return (0);
                            }

                            // Pre-increment: i runs 1 to 4 with a resend each time, and at i = 5
                            // the method gives up.
                            if (++i != 5)
                            {
                                System.Threading.Thread.Sleep(200);

                                // Resends the whole stored frame with byte 2 as its length, so the
                                // caller's frame must still be in SendRemote_cp at this point.
                                this.m_Com.DirctSend(SendRemote_cp, SendRemote_cp[2]);

                                kekka = 1;
                            }
                            else
                            {
                                return (0);//失敗
                            }
                        }
                        else if (kekka == -8888)
                        {
                            if (RetryNone == 1)
                            {
                                return (0);
                            }

                            if (++i != 5)
                            {
                                System.Threading.Thread.Sleep(200);

                                this.m_Com.DirctSend(SendRemote_cp, SendRemote_cp[2]);

                                kekka = 1;
                            }
                            else
                            {
                                return (0);//失敗
                            }
                        }
                        //送信に対するACKが返ってこない
                        else if (kekka == -7777)
                        {
                            if (RetryNone == 1)
                            {
                                return (0);
                            }

                            if (++i != 5)
                            {
                                System.Threading.Thread.Sleep(200);

                                this.m_Com.DirctSend(SendRemote_cp, SendRemote_cp[2]);

                                kekka = 1;
                            }
                            else
                            {
                                // Only the ACK-timeout path tells the user, showing byte 4 of the
                                // stored frame in hex; the other two codes fail silently.
                                MessageBox.Show("送信先に接続できませんでした。 MsgID = " + SendRemote_cp[4].ToString("X2"), "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return (0);//失敗
                            }
                        }
                    }
                    System.Threading.Thread.Sleep(250);

                    Application.DoEvents();
                }
            }
            catch (Exception)
            {


                MessageBox.Show("大変申し訳ありません。\n\r 例外を検知しました。正常に動作出来ない可能性があります。", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return (1);
        }

        /// <summary>
        /// Like CmdRecv2 but passes Len to RecvJob, polls every 50 ms and never resends: -9999 or
        /// -8888 returns 0 at once, and any other value keeps polling until RecvJob reports 0.
        /// </summary>
        private int CmdRecv3(int Len)
        {
            int kekka = 1;

            try
            {
                while (kekka != 0)
                {
                    this.m_Com.RecvJob(ref kekka, Len);

                    if (kekka < 0)
                    {
                        if (kekka == -9999)
                        {
                            return (0);//失敗
                        }
                        else if (kekka == -8888)
                        {
                            return (0);//失敗
                        }
                    }
                    System.Threading.Thread.Sleep(50);

                    Application.DoEvents();
                }
            }

            catch (Exception)
            {


                MessageBox.Show("大変申し訳ありません。\n\r 例外を検知しました。正常に動作出来ない可能性があります。", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return (1);
        }


        /// <summary>
        /// Sends a 13-byte 7D query with no resend and sets m_H001_ZB24 from the reply's kind
        /// nibble. It returns 1 whenever a reply arrives, even if the kind is unknown, and 0 when
        /// the wait fails.
        /// </summary>
        public int Trs_Send7D()
        {
            int ret = 1;
            int iDataLen = 13;

            SendRemote_cp[0] = 0x0F;
            SendRemote_cp[1] = 0x5A;
            SendRemote_cp[2] = (byte)iDataLen;
            SendRemote_cp[3] = 0x7D;
            SendRemote_cp[4] = this.m_RemotSeq_uc++;
            SendRemote_cp[5] = 0xFF;
            SendRemote_cp[6] = 0xFF;
            SendRemote_cp[7] = 0xFF;
            SendRemote_cp[8] = 0xFF;
            SendRemote_cp[9] = 0xFF;
            SendRemote_cp[10] = 0xFF;
            SendRemote_cp[11] = 0xFF;
            SendRemote_cp[12] = 0xFF;

            // ReadFlash runs before the first send of every command method here.
            this.m_Com.ReadFlash();
            this.m_Com.DirctSend(this.SendRemote_cp, iDataLen);

            if (this.CmdRecv2(1) == 1)
            {
                // Byte 2 holds the reply length. For example, 21 gives len 13, so kind is the high
                // nibble of byte 14. Shifting a byte right by 4 already leaves a value from 0 to
                // 15.
                byte len = this.m_Com.m_RecvBuf[2];
                len -= 8;
                byte kind = (byte)(this.m_Com.m_RecvBuf[len + 1] >> 4);
                kind &= 0x0F;

                
                if (kind == 0x05)
                {
                    this.m_H001_ZB24 = 2;
                }
                else if (kind == 0x08)
                {
                    this.m_H001_ZB24 = 1;
                }
                else if (kind == 0x0A)
                {
                    this.m_H001_ZB24 = 1;
                }
                else
                {
                    // An unknown kind leaves m_H001_ZB24 as it was, so later type-dependent
                    // commands keep the earlier type, or do nothing if it is still 0.
                    MessageBox.Show( kind.ToString()+ " に該当する型式番号は、ありません。", "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

            }
            else
            {
                ret = 0;//失敗
            }

            return (ret);

        }

        /// <summary>
        /// Variant of the 7D query that allows resends (RetryNone 0), returns the kind nibble
        /// through kind instead of setting m_H001_ZB24, and copies the reply body after the 13-byte
        /// header into Recv_cp.
        /// </summary>
        public int Trs_Send7D(byte[] Recv_cp, ref byte kind)
        {
            int ret = 1;
            int iDataLen = 13;

            SendRemote_cp[0] = 0x0F;
            SendRemote_cp[1] = 0x5A;
            SendRemote_cp[2] = (byte)iDataLen;
            SendRemote_cp[3] = 0x7D;
            SendRemote_cp[4] = this.m_RemotSeq_uc++;
            SendRemote_cp[5] = 0xFF;
            SendRemote_cp[6] = 0xFF;
            SendRemote_cp[7] = 0xFF;
            SendRemote_cp[8] = 0xFF;
            SendRemote_cp[9] = 0xFF;
            SendRemote_cp[10] = 0xFF;
            SendRemote_cp[11] = 0xFF;
            SendRemote_cp[12] = 0xFF;

            this.m_Com.ReadFlash();
            this.m_Com.DirctSend(this.SendRemote_cp, iDataLen);

            if (this.CmdRecv2(0) == 1)
            {
                byte len = this.m_Com.m_RecvBuf[2];
                len -= 8;
                kind = (byte)(this.m_Com.m_RecvBuf[len + 1] >> 4);
                kind &= 0x0F;

                // The count is capped by the destination and by the space left in m_RecvBuf. For
                // example, a reply length of 20 copies bytes 13 to 19 into Recv_cp[0..6]; a length
                // below 13 gives a negative count and copies nothing.
                int length = this.m_Com.m_RecvBuf[2] - 13;
                length = Math.Min(length, Math.Min(Recv_cp.Length, this.m_Com.m_RecvBuf.Length - 13));
                for (int cnt = 0; cnt < length; cnt++)
                {
                    Recv_cp[cnt] = this.m_Com.m_RecvBuf[cnt+13];
                }


            }
            else
            {
                ret = 0;//失敗
            }

            return (ret);

        }

        /// <summary>
        /// Same 7D query as Trs_Send7D, but the 13-byte frame is wrapped in a 0x55 0xAA frame. The
        /// reply offsets therefore shift by the 8-byte outer header, and its length counts the 2
        /// outer CRC bytes.
        /// </summary>
        public int Trs_UartSend7D()
        {
            short total_len = 0;

            int ret = 1;

            byte[] SendBuffer = new byte[24];
            int data_len = 13;

            SendBuffer[0] = 0x0F;
            SendBuffer[1] = 0x5A;
            SendBuffer[2] = (byte)data_len;
            SendBuffer[3] = 0x7D;
            SendBuffer[4] = this.m_RemotSeq_uc++;
            SendBuffer[5] = 0xFF;
            SendBuffer[6] = 0xFF;
            SendBuffer[7] = 0xFF;
            SendBuffer[8] = 0xFF;
            SendBuffer[9] = 0xFF;
            SendBuffer[10] = 0xFF;
            SendBuffer[11] = 0xFF;
            SendBuffer[12] = 0xFF;

            // SendBuffer is only the inner frame: MakeUartPacket2A copies it into SendRemote_cp
            // with the outer header and CRC, 13 + 10 = 23 bytes, and SendRemote_cp is what is
            // sent.
            MakeUartPacket2A(SendBuffer, data_len, out total_len);

            this.m_Com.ReadFlash();

            this.m_Com.DirctSend(this.SendRemote_cp, total_len);

            if (this.CmdRecv2(1) == 1)
            {
                // A reply length of 31 gives 31 - 8 - 2 = 21, so kind comes from byte 22. That is
                // the same inner byte 14 that Trs_Send7D reads, moved by the 8-byte outer header.
                byte len = this.m_Com.m_RecvBuf[2];
                len -= 8;
                len -= 2;//CRC
                byte kind = (byte)(this.m_Com.m_RecvBuf[len + 1] >> 4);
                kind &= 0x0F;

                if (kind == 0x05)
                {
                    this.m_H001_ZB24 = 2;
                }
                else if (kind == 0x08)
                {
                    this.m_H001_ZB24 = 1;
                }
                else if (kind == 0x0A)
                {
                    this.m_H001_ZB24 = 1;
                }
                else
                {
                    MessageBox.Show(kind.ToString() + " に該当する型式番号は、ありません。", "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

            }
            else
            {
                ret = 0;//失敗
            }

            return (ret);
        }

        /// <summary>
        /// Wrapped form of the two-argument 7D query: it allows resends, returns the kind nibble
        /// and copies the inner body into Recv_cp, with m_H001_ZB24 left untouched.
        /// </summary>
        public int Trs_UartSend7D(byte[] Recv_cp, ref byte kind)
        {
            short total_len = 0;

            int ret = 1;

            byte[] SendBuffer = new byte[24];
            int data_len = 13;

            SendBuffer[0] = 0x0F;
            SendBuffer[1] = 0x5A;
            SendBuffer[2] = (byte)data_len;
            SendBuffer[3] = 0x7D;
            SendBuffer[4] = this.m_RemotSeq_uc++;
            SendBuffer[5] = 0xFF;
            SendBuffer[6] = 0xFF;
            SendBuffer[7] = 0xFF;
            SendBuffer[8] = 0xFF;
            SendBuffer[9] = 0xFF;
            SendBuffer[10] = 0xFF;
            SendBuffer[11] = 0xFF;
            SendBuffer[12] = 0xFF;

            MakeUartPacket2A(SendBuffer, data_len, out total_len);

            this.m_Com.ReadFlash();

            this.m_Com.DirctSend(this.SendRemote_cp, total_len);

            if (this.CmdRecv2(0) == 1)
            {
                byte len = this.m_Com.m_RecvBuf[2];
                len -= 8;
                len -= 2;//CRC
                kind = (byte)(this.m_Com.m_RecvBuf[len + 1] >> 4);
                kind &= 0x0F;

                // The inner body follows the 8-byte outer header and the 13-byte inner header, and
                // the outer CRC ends the frame.
                int length = this.m_Com.m_RecvBuf[2] - 8 - 13 - 2;
                // Capped so that neither Recv_cp nor m_RecvBuf is indexed past its end.
                length = Math.Min(length, Math.Min(Recv_cp.Length, this.m_Com.m_RecvBuf.Length - 8 - 13));
                for (int cnt = 0; cnt < length; cnt++)
                {
                    Recv_cp[cnt] = this.m_Com.m_RecvBuf[cnt + 8 + 13];
                }

            }
            else
            {
                ret = 0;//失敗
            }

            return (ret);
        }


        /// <summary>
        /// Sends a 14-byte 29 query whose last byte is 0x00. For type 1 it stores 23 settings bytes
        /// from the reply into Command2ABuf_cp, ready for Trs_Send2A. It returns 0 only when the
        /// wait fails.
        /// </summary>
        public int Trs_Send29()
        {
            int ret = 1;
            int iDataLen = 14;

            SendRemote_cp[0] = 0x0F;
            SendRemote_cp[1] = 0x5A;
            SendRemote_cp[2] = (byte)iDataLen;
            SendRemote_cp[3] = 0x29;
            SendRemote_cp[4] = this.m_RemotSeq_uc++;
            SendRemote_cp[5] = 0xFF;
            SendRemote_cp[6] = 0xFF;
            SendRemote_cp[7] = 0xFF;
            SendRemote_cp[8] = 0xFF;
            SendRemote_cp[9] = 0xFF;
            SendRemote_cp[10] = 0xFF;
            SendRemote_cp[11] = 0xFF;
            SendRemote_cp[12] = 0xFF;
            SendRemote_cp[13] = 0x00;

            this.m_Com.ReadFlash();
            this.m_Com.DirctSend(this.SendRemote_cp, iDataLen);

            if (this.CmdRecv2(0) == 1)
            {
                // m_H001_ZB24 must already be set by a 7D query; for any value other than 1,
                // Command2ABuf_cp is not touched.
                if (this.m_H001_ZB24 == 1)
                {
                    for (int cnt = 0; cnt < 23; cnt++)
                    {
                        this.Command2ABuf_cp[cnt] = this.m_Com.m_RecvBuf[cnt + 13];
                    }
                }
                else if (this.m_H001_ZB24 == 2)
                {

                }

            }
            else
            {
                ret = 0;//失敗
            }

            return (ret);
        }

        /// <summary>
        /// Wrapped 29 query. The inner length depends on the type: 14 bytes for type 1, or 13 for
        /// type 2, which drops the trailing 0x00. Trs_UartSend7D must run first so the type is
        /// known.
        /// </summary>
        public int Trs_UartSend29()
        {
            short total_len = 0;

            int ret = 1;

            byte[] SendBuffer = new byte[24];
            int iDataLen = 0;

            if (this.m_H001_ZB24 == 1)
            {
                iDataLen = 14;
            }
            else if (this.m_H001_ZB24 == 2)
            {
                iDataLen = 13;
            }

            SendBuffer[0] = 0x0F;
            SendBuffer[1] = 0x5A;
            SendBuffer[2] = (byte)iDataLen;
            SendBuffer[3] = 0x29;
            SendBuffer[4] = this.m_RemotSeq_uc++;
            SendBuffer[5] = 0xFF;
            SendBuffer[6] = 0xFF;
            SendBuffer[7] = 0xFF;
            SendBuffer[8] = 0xFF;
            SendBuffer[9] = 0xFF;
            SendBuffer[10] = 0xFF;
            SendBuffer[11] = 0xFF;
            SendBuffer[12] = 0xFF;
            SendBuffer[13] = 0x00;

            // The type decides how many of the 14 bytes built above get wrapped: 14 for type 1
            // give a 24-byte outer frame, 13 for type 2 give 23.
            MakeUartPacket2A(SendBuffer, iDataLen, out total_len);

            this.m_Com.ReadFlash();
            this.m_Com.DirctSend(this.SendRemote_cp, total_len);

            if (this.CmdRecv2(1) == 1)
            {
                if (this.m_H001_ZB24 == 1)
                {
                    for (int cnt = 0; cnt < 23; cnt++)
                    {
                        // The settings start after the outer 8 and inner 13 header bytes, at
                        // offset 21. Type 1 copies 23 bytes and type 2 copies 22.
                        this.Command2ABuf_cp[cnt] = this.m_Com.m_RecvBuf[cnt + 8 + 13];
                    }
                }
                else if (this.m_H001_ZB24 == 2)
                {
                    for (int cnt = 0; cnt < 22; cnt++)
                    {
                        this.Command2ABuf_cp[cnt] = this.m_Com.m_RecvBuf[cnt + 8 + 13];
                    }

                }

            }
            else
            {
                ret = 0;//失敗
            }

            return (ret);

        }


        /// <summary>
        /// Writes settings back with a 2A frame. It edits the first bytes of Command2ABuf_cp and
        /// sends all of it after the 13-byte header, so Trs_Send29 should run first to fill the
        /// rest. It returns 0 when the type is unknown or the wait fails.
        /// </summary>
        public int Trs_Send2A(int iWireless, byte Rot_uc, byte CsMode_uc)
        {
            int ret = 1;
            int iDataLen = 0;

            byte WL = 0;
            byte Bps_uc = 24;
            byte step_uc = 5;

            // CsMode 0 keeps Bps_uc 24 and step_uc 5 and uses WL 3 for iWireless 2. CsMode 1 uses
            // 33, 1 and WL 4. Any other CsMode, or an iWireless other than 2, keeps WL at 0, and
            // any CsMode besides 1 keeps Bps_uc 24 and step_uc 5.
            if (CsMode_uc == 0)
            {
                if (1 == iWireless)
                {
                    WL = 0;
                }
                else if (2 == iWireless)
                {
                    WL = 3;
                }
            }
            else if (CsMode_uc == 1)
            {
                step_uc = 1;
                Bps_uc = 33;

                if (1 == iWireless)
                {
                    WL = 0;
                }
                else if (2 == iWireless)
                {
                    WL = 4;
                }
            }

            // For type 1 the frame is the 13-byte header plus 23 settings bytes, 36 in all. For
            // type 2 it is 13 plus 22, 35 in all. When m_H001_ZB24 is neither, nothing is sent and
            // the write fails.
            if (this.m_H001_ZB24 == 1)
            {
                iDataLen = 36;

                SendRemote_cp[0] = 0x0F;
                SendRemote_cp[1] = 0x5A;
                SendRemote_cp[2] = (byte)iDataLen;
                SendRemote_cp[3] = 0x2A;
                SendRemote_cp[4] = this.m_RemotSeq_uc++;
                SendRemote_cp[5] = 0xFF;
                SendRemote_cp[6] = 0xFF;
                SendRemote_cp[7] = 0xFF;
                SendRemote_cp[8] = 0xFF;
                SendRemote_cp[9] = 0xFF;
                SendRemote_cp[10] = 0xFF;
                SendRemote_cp[11] = 0xFF;
                SendRemote_cp[12] = 0xFF;

                Command2ABuf_cp[0] = 3;
                // Three values share one byte and wrap on overflow. For example, Rot_uc 1, CsMode
                // 1 and iWireless 2 give 1 + 33 + 4 = 38.
                Command2ABuf_cp[1] = (byte)(Rot_uc + Bps_uc + WL);
                Command2ABuf_cp[2] = 7;
                Command2ABuf_cp[3] = step_uc;

                for (int cnt = 0; cnt < 23; cnt++)
                {
                    SendRemote_cp[cnt + 13] = Command2ABuf_cp[cnt];
                }
            }
            else if (this.m_H001_ZB24 == 2)
            {
                iDataLen = 35;

                SendRemote_cp[0] = 0x0F;
                SendRemote_cp[1] = 0x5A;
                SendRemote_cp[2] = (byte)iDataLen;
                SendRemote_cp[3] = 0x2A;
                SendRemote_cp[4] = this.m_RemotSeq_uc++;
                SendRemote_cp[5] = 0xFF;
                SendRemote_cp[6] = 0xFF;
                SendRemote_cp[7] = 0xFF;
                SendRemote_cp[8] = 0xFF;
                SendRemote_cp[9] = 0xFF;
                SendRemote_cp[10] = 0xFF;
                SendRemote_cp[11] = 0xFF;
                SendRemote_cp[12] = 0xFF;

                // Type 2 packs only the rotation and WL; Bps_uc and step_uc are not sent for this
                // type.
                Command2ABuf_cp[0] = (byte)(Rot_uc + WL);
                Command2ABuf_cp[1] = 7;

                for (int cnt = 0; cnt < 22; cnt++)
                {
                    SendRemote_cp[cnt + 13] = Command2ABuf_cp[cnt];
                }

            }
            else
            {
                return 0;//失敗
            }

            this.m_Com.ReadFlash();
            this.m_Com.DirctSend(this.SendRemote_cp, iDataLen);

            // Resends are allowed here (RetryNone 0), so a lost reply is retried up to four times
            // before the write counts as failed.
            if (this.CmdRecv2(0) != 1)
            {
                ret = 0;//失敗
            }

            return (ret);
        }



        /// <summary>
        /// Wrapped form of Trs_Send2A: the 36- or 35-byte inner frame is built in SendBuffer and
        /// wrapped into a 46- or 45-byte outer frame in SendRemote_cp. The type rules, value mixing
        /// and need for a prior 29 read are the same.
        /// </summary>
        public int Trs_UartSend2A(int iWireless, byte Rot_uc, byte CsMode_uc)
        {
            short total_len = 0;

            int result = 1;
            int iDataLen = 0;

            byte WL = 0;
            byte[] SendBuffer = new byte[48];
            byte Bps_uc = 24;
            byte step_uc = 5;

            if (CsMode_uc == 0)
            {
                if (1 == iWireless)
                {
                    WL = 0;
                }
                else if (2 == iWireless)
                {
                    WL = 3;
                }
            }
            else if (CsMode_uc == 1)
            {
                step_uc = 1;
                Bps_uc = 33;

                if (1 == iWireless)
                {
                    WL = 0;
                }
                else if (2 == iWireless)
                {
                    WL = 4;
                }
            }

            if (this.m_H001_ZB24 == 1)
            {
                iDataLen = 36;

                SendBuffer[0] = 0x0F;
                SendBuffer[1] = 0x5A;
                SendBuffer[2] = (byte)iDataLen;
                SendBuffer[3] = 0x2A;
                SendBuffer[4] = this.m_RemotSeq_uc++;
                SendBuffer[5] = 0xFF;
                SendBuffer[6] = 0xFF;
                SendBuffer[7] = 0xFF;
                SendBuffer[8] = 0xFF;
                SendBuffer[9] = 0xFF;
                SendBuffer[10] = 0xFF;
                SendBuffer[11] = 0xFF;
                SendBuffer[12] = 0xFF;

                // Byte 0 is 2 in this wrapped form, where Trs_Send2A writes 3; the remaining type
                // 1 fields match.
                Command2ABuf_cp[0] = 2;
                Command2ABuf_cp[1] = (byte)(Rot_uc + Bps_uc + WL);
                Command2ABuf_cp[2] = 7;
                Command2ABuf_cp[3] = step_uc;

                for (int cnt = 0; cnt < 23; cnt++)
                {
                    SendBuffer[cnt + 13] = Command2ABuf_cp[cnt];
                }

                MakeUartPacket2A(SendBuffer, iDataLen, out total_len);
            }
            else if (this.m_H001_ZB24 == 2)
            {
                iDataLen = 35;

                SendBuffer[0] = 0x0F;
                SendBuffer[1] = 0x5A;
                SendBuffer[2] = (byte)iDataLen;
                SendBuffer[3] = 0x2A;
                SendBuffer[4] = this.m_RemotSeq_uc++;
                SendBuffer[5] = 0xFF;
                SendBuffer[6] = 0xFF;
                SendBuffer[7] = 0xFF;
                SendBuffer[8] = 0xFF;
                SendBuffer[9] = 0xFF;
                SendBuffer[10] = 0xFF;
                SendBuffer[11] = 0xFF;
                SendBuffer[12] = 0xFF;

                Command2ABuf_cp[0] = (byte)(Rot_uc + WL);
                Command2ABuf_cp[1] = 7;

                for (int cnt = 0; cnt < 22; cnt++)
                {
                    SendBuffer[cnt + 13] = Command2ABuf_cp[cnt];
                }

                MakeUartPacket2A(SendBuffer, iDataLen, out total_len);

            }
            else
            {
                return 0;//失敗
            }

            this.m_Com.ReadFlash();
            this.m_Com.DirctSend(this.SendRemote_cp, total_len);

            // Called with the default RetryNone of 0, so unlike the other wrapped commands this
            // one resends the stored outer frame on a timeout.
            if (this.CmdRecv2() == 1)
            {
                result = 1;

            }
            else
            {
                result = 0;//失敗
            }

            return (result);
        }


        /// <summary>
        /// Broadcasts a search frame (command 0x10, byte 13 = 1) and then collects one line per
        /// reply until a wait fails. Each reply overwrites _SrcID and _DstID with bytes 5 to 8 and
        /// 9 to 12, so after the loop they hold the last reply's IDs. It returns null when no reply
        /// arrives.
        /// </summary>
        public List<string> Trs_DeviceSearch(byte[] _SrcID, byte[] _DstID)
        {
            int cnt = 0;
            int iDataLen = 14;
            List<string> ret = null;
            byte[] SrcAddress = { 0xFF, 0xFF, 0xFF, 0xFF };
            byte[] DstAddress = { 0xFF, 0xFF, 0xFF, 0xFF };

            this.SendRemote_cp[0] = 0x0F;
            this.SendRemote_cp[1] = 0x5A;
            this.SendRemote_cp[2] = (byte)iDataLen;
            this.SendRemote_cp[3] = 0x10;
            this.SendRemote_cp[4] = this.m_RemotSeq_uc++;
            this.SendRemote_cp[5] = 0xFF;
            this.SendRemote_cp[6] = 0xFF;
            this.SendRemote_cp[7] = 0xFF;
            this.SendRemote_cp[8] = 0xFF;
            this.SendRemote_cp[9] = 0xFF;
            this.SendRemote_cp[10] = 0xFF;
            this.SendRemote_cp[11] = 0xFF;
            this.SendRemote_cp[12] = 0xFF;
            this.SendRemote_cp[13] = 0x01;

            this.m_Com.ReadFlash();
            this.m_Com.DirctSend(this.SendRemote_cp, iDataLen);

            while (true)
            {
                // RetryNone 1 means the first timeout ends the collection instead of
                // rebroadcasting, and that timeout is the normal end of the loop.
                if (this.CmdRecv2(1) == 1)
                {

                    _SrcID[0] = this.m_Com.m_RecvBuf[5];
                    _SrcID[1] = this.m_Com.m_RecvBuf[6];
                    _SrcID[2] = this.m_Com.m_RecvBuf[7];
                    _SrcID[3] = this.m_Com.m_RecvBuf[8];

                    _DstID[0] = this.m_Com.m_RecvBuf[9];
                    _DstID[1] = this.m_Com.m_RecvBuf[10];
                    _DstID[2] = this.m_Com.m_RecvBuf[11];
                    _DstID[3] = this.m_Com.m_RecvBuf[12];

                    // Builds one line per device, for example "01-02-03-04, SystemID = 0x0A0B,
                    // ProductID = 0x0C0D, Rssi1 = 40, Rssi2 = 38", from the destination ID, the
                    // two-byte IDs at 13 to 16 and the two signal bytes at 17 and 18.
                    string str_id = this.m_Com.m_RecvBuf[9].ToString("X2") + "-" + this.m_Com.m_RecvBuf[10].ToString("X2") + "-" + this.m_Com.m_RecvBuf[11].ToString("X2") + "-" + this.m_Com.m_RecvBuf[12].ToString("X2");
                    string str_sys = " SystemID = 0x" + this.m_Com.m_RecvBuf[13].ToString("X2") + m_Com.m_RecvBuf[14].ToString("X2");
                    string str_pro = " ProductID = 0x" + this.m_Com.m_RecvBuf[15].ToString("X2") + m_Com.m_RecvBuf[16].ToString("X2");
                    string str_rssi1 = " Rssi1 = " + this.m_Com.m_RecvBuf[17].ToString();
                    string str_rssi2 = " Rssi2 = " + this.m_Com.m_RecvBuf[18].ToString();

                    if (null == ret)
                    {
                        ret = new List<string>();
                    }

                    ret.Add(str_id + "," + str_sys + "," + str_pro + "," + str_rssi1 + "," + str_rssi2);
                }
                else
                {
                    break;
                }
            }

            if (null == ret)
            {

                if (++cnt != 3)
                {
                    System.Threading.Thread.Sleep(200);
                    this.m_Com.DirctSend(this.SendRemote_cp, iDataLen);

                }
            }


            return (ret);
        }

        /// <summary>
        /// Sends a 13-byte 16 query, allowing resends, and returns through eDetect the first byte
        /// after the 13-byte reply header. It returns 0 only when the wait fails.
        /// </summary>
        public int Trs_Send16(ref byte eDetect)
        {
            int ret = 1;
            int iDataLen = 13;

            SendRemote_cp[0] = 0x0F;
            SendRemote_cp[1] = 0x5A;
            SendRemote_cp[2] = (byte)iDataLen;
            SendRemote_cp[3] = 0x16;
            SendRemote_cp[4] = this.m_RemotSeq_uc++;
            SendRemote_cp[5] = 0xFF;
            SendRemote_cp[6] = 0xFF;
            SendRemote_cp[7] = 0xFF;
            SendRemote_cp[8] = 0xFF;
            SendRemote_cp[9] = 0xFF;
            SendRemote_cp[10] = 0xFF;
            SendRemote_cp[11] = 0xFF;
            SendRemote_cp[12] = 0xFF;

            this.m_Com.ReadFlash();
            this.m_Com.DirctSend(this.SendRemote_cp, iDataLen);

            if (this.CmdRecv2(0) == 1)
            {
                eDetect = this.m_Com.m_RecvBuf[13];

            }
            else
            {
                ret = 0;//失敗
            }


            return (ret);
        }

        /// <summary>
        /// Wraps len bytes of an inner frame into SendRemote_cp as an 8-byte 0x55 0xAA header, the
        /// inner bytes, then a 2-byte CRC. Byte 4 is 0x2A for every wrapped command, and the inner
        /// command byte sits at offset 11. With 256 bytes of buffer, len can be at most 246.
        /// </summary>
        private void MakeUartPacket2A(byte[] data_cp, int len, out short total_len)
        {
            // Adds the 8 header bytes and 2 CRC bytes, so a 13-byte inner frame becomes 23 bytes.
            int sendlen = len + 8 + 2;
            int i;
            // The clear runs over all of SendRemote_cp, so bytes past the frame are zero.
            for (i = 0; i < this.SendRemote_cp.Length; i++)
            {
                this.SendRemote_cp[i] = 0;
            }
            SendRemote_cp[0] = 0x55;
            SendRemote_cp[1] = 0xAA;
            // The length is stored in two bytes, low byte first, so 23 gives 0x17 at byte 2 and 0
            // at byte 3.
            SendRemote_cp[2] = (byte)(sendlen & 0xFF);
            SendRemote_cp[3] = (byte)((sendlen >> 8) & 0xFF);
            SendRemote_cp[4] = 0x2A;
            SendRemote_cp[5] = 0x70;
            SendRemote_cp[6] = this.TrsScan_st.TxNo_uc++;
            // The sum is cast back to a byte, so it keeps only the low 8 bits of the sum of bytes
            // 0 to 6, the same rule that Trs_Check_PacketData checks.
            SendRemote_cp[7] = (byte)(SendRemote_cp[0] + SendRemote_cp[1] + SendRemote_cp[2] + SendRemote_cp[3] + SendRemote_cp[4] + SendRemote_cp[5] + SendRemote_cp[6]);

            for (i = 0; i < len; i++)
            {
                SendRemote_cp[8 + i] = data_cp[i];
            }
            // The CRC covers header plus inner bytes and fills the last two positions, low byte
            // first. For sendlen 23 it covers bytes 0 to 20 and lands at 21 and 22.
            ushort crc = m_Com.calc_crc(SendRemote_cp, (ushort)(sendlen - 2));

            SendRemote_cp[sendlen - 2] = (byte)(crc & 0xFF);
            SendRemote_cp[sendlen - 1] = (byte)((crc >> 8) & 0xFF);

            total_len = (short)sendlen;
        }

        /// <summary>
        /// Wrapped 16 query without resends. eDetect comes from byte 8, the first byte after the
        /// outer header of the reply, and for type 2 it is shifted right by one, so 0x06 becomes
        /// 0x03.
        /// </summary>
        public int Trs_UartSend16(ref byte eDetect)
        {
            short total_len = 0;

            int ret = 1;

            byte[] SendBuffer = new byte[24];
            int iDataLen = 13;

            SendBuffer[0] = 0x0F;
            SendBuffer[1] = 0x5A;
            SendBuffer[2] = (byte)iDataLen;
            SendBuffer[3] = 0x16;
            SendBuffer[4] = this.m_RemotSeq_uc++;
            SendBuffer[5] = 0xFF;
            SendBuffer[6] = 0xFF;
            SendBuffer[7] = 0xFF;
            SendBuffer[8] = 0xFF;
            SendBuffer[9] = 0xFF;
            SendBuffer[10] = 0xFF;
            SendBuffer[11] = 0xFF;
            SendBuffer[12] = 0xFF;

            MakeUartPacket2A(SendBuffer, iDataLen, out total_len);

            this.m_Com.ReadFlash();
            this.m_Com.DirctSend(this.SendRemote_cp, total_len);

            if (this.CmdRecv2(1) == 1)
            {
                eDetect = this.m_Com.m_RecvBuf[8];

                if (m_H001_ZB24 == 2)
                {
                    eDetect >>= 1;
                }

            }
            else
            {
                ret = 0;//失敗
            }

            return (ret);

        }


        /// <summary>
        /// Wrapped 24 query without resends; eDetect is byte 21 of the reply, the first byte after
        /// the outer 8 and inner 13 header bytes.
        /// </summary>
        public int Trs_UartSend24(ref byte eDetect)
        {
            short total_len = 0;

            int ret = 1;

            byte[] SendBuffer = new byte[24];
            int iDataLen = 13;

            SendBuffer[0] = 0x0F;
            SendBuffer[1] = 0x5A;
            SendBuffer[2] = (byte)iDataLen;
            SendBuffer[3] = 0x24;
            SendBuffer[4] = this.m_RemotSeq_uc++;
            SendBuffer[5] = 0xFF;
            SendBuffer[6] = 0xFF;
            SendBuffer[7] = 0xFF;
            SendBuffer[8] = 0xFF;
            SendBuffer[9] = 0xFF;
            SendBuffer[10] = 0xFF;
            SendBuffer[11] = 0xFF;
            SendBuffer[12] = 0xFF;

            MakeUartPacket2A(SendBuffer, iDataLen, out total_len);

            this.m_Com.ReadFlash();
            this.m_Com.DirctSend(this.SendRemote_cp, total_len);

            if (this.CmdRecv2(1) == 1)
            {
                eDetect = this.m_Com.m_RecvBuf[21];

            }
            else
            {
                ret = 0;//失敗
            }

            return (ret);

        }

        /// <summary>
        /// Sends a bare 0x55 0xAA frame with command 0xB9 and no body: 8 header bytes plus the CRC,
        /// 10 bytes in all. On a reply it copies the body between the outer header and the CRC into
        /// recv_cp. It returns 0 only when the wait fails.
        /// </summary>
        public int CmdB9_UartSend(byte[] recv_cp)
        {
            short iDataLen = 0x0A;

            try
            {

                for (int i = 0; i < this.SendRemote_cp.Length; i++)
                {
                    this.SendRemote_cp[i] = 0;
                }
                this.SendRemote_cp[0] = 0x55;
                this.SendRemote_cp[1] = 0xAA;
                this.SendRemote_cp[2] = (byte)(iDataLen & 0xFF);
                this.SendRemote_cp[3] = (byte)((iDataLen >> 8) & 0xFF);
                this.SendRemote_cp[4] = 0xB9;
                this.SendRemote_cp[5] = 0x70;
                this.SendRemote_cp[6] = this.TrsScan_st.TxNo_uc++;                     //TxNo
                this.SendRemote_cp[7] = (byte)(this.SendRemote_cp[0] + this.SendRemote_cp[1] + this.SendRemote_cp[2] + this.SendRemote_cp[3] + this.SendRemote_cp[4] + this.SendRemote_cp[5] + this.SendRemote_cp[6]);
                // With no body, the CRC covers just the 8 header bytes and lands at 8 and 9.
                ushort crc = m_Com.calc_crc(this.SendRemote_cp, (ushort)(iDataLen - 2));
                this.SendRemote_cp[iDataLen - 2] = (byte)(crc & 0xFF);
                this.SendRemote_cp[iDataLen - 1] = (byte)((crc >> 8) & 0xFF);

                this.m_Com.ReadFlash();

                //Uart送信用
                this.m_Com.DirectCmd(this.SendRemote_cp, iDataLen);


                // RetryNone 1: a timeout fails at once, because a resend inside CmdRecv2 would go
                // out through DirctSend rather than the DirectCmd used here.
                if (this.CmdRecv2(1) != 1)
                {
                    return 0;
                }
                else
                {
                    // A reply length of 20 copies 10 bytes, offsets 8 to 17, into recv_cp; the
                    // copy is also capped by recv_cp and m_RecvBuf.
                    int length = this.m_Com.m_RecvBuf[2] - 10;
                    length = Math.Min(length, Math.Min(recv_cp.Length, this.m_Com.m_RecvBuf.Length - 8));
                    for (int i = 0; i < length; i++)
                    {
                        recv_cp[i] = this.m_Com.m_RecvBuf[i + 8];
                    }
                }
            }
            catch (Exception)
            {


                MessageBox.Show("大変申し訳ありません。\n\r 例外を検知しました。正常に動作出来ない可能性があります。", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }

            return (1);
        }

        /// <summary>
        /// Sends a 66-byte 0x30 frame whose body is mostly zero. It carries the target ID at 8 to
        /// 11, power at 0x0F, the channel in the high nibble of 0x10, and the UART settings at 0x30
        /// to 0x32. Nothing is read from the reply; only its arrival decides the 0 or 1 result.
        /// </summary>
        public int Cmd30_UartSend(byte[] DstID_cp, byte ch_uc, byte baudrate_uc, byte parity_uc, byte flow_uc, byte power_uc)
        {
            short iDataLen = 0x42;

            try
            {
                for (int i = 0; i < this.SendRemote_cp.Length; i++)
                {
                    this.SendRemote_cp[i] = 0;
                }

                SendRemote_cp[0] = 0x55;
                SendRemote_cp[1] = 0xAA;
                SendRemote_cp[2] = (byte)(iDataLen & 0xFF);
                SendRemote_cp[3] = (byte)((iDataLen >> 8) & 0xFF);
                SendRemote_cp[4] = 0x30;
                SendRemote_cp[5] = 0x70;
                SendRemote_cp[6] = this.TrsScan_st.TxNo_uc++;                     //TxNo
                SendRemote_cp[7] = (byte)(SendRemote_cp[0] + SendRemote_cp[1] + SendRemote_cp[2] + SendRemote_cp[3] + SendRemote_cp[4] + SendRemote_cp[5] + SendRemote_cp[6]);

                for (int i = 0; i < 4; i++)
                {
                    SendRemote_cp[8 + i] = DstID_cp[i];
                }
                SendRemote_cp[0x0F] = power_uc;
                // Only the low four bits of ch_uc survive the shift into the byte, so channel 3
                // becomes 0x30 and channel 0x13 also becomes 0x30.
                SendRemote_cp[0x10] = (byte)(ch_uc << 4);

                //UART
                SendRemote_cp[0x30] = baudrate_uc;
                SendRemote_cp[0x31] = parity_uc;
                SendRemote_cp[0x32] = flow_uc;



                // The clear at the start matters: the CRC over bytes 0 to 63 includes all the
                // unset zero bytes, and it is stored at 64 and 65.
                ushort crc = m_Com.calc_crc(SendRemote_cp, (ushort)(iDataLen - 2));
                SendRemote_cp[iDataLen - 2] = (byte)(crc & 0xFF);
                SendRemote_cp[iDataLen - 1] = (byte)((crc >> 8) & 0xFF);

                this.m_Com.ReadFlash();

                //Uart送信用
                this.m_Com.DirectCmd(this.SendRemote_cp, iDataLen);


                if (this.CmdRecv2(1) != 1)
                {
                    return 0;
                }
            }
            catch (Exception)
            {


                MessageBox.Show("大変申し訳ありません。\n\r 例外を検知しました。正常に動作出来ない可能性があります。", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }

            return (1);
        }


        /// <summary>
        /// Sends a 96-byte 0x32 frame linking a sending ID at 8 to 11 to a receiving ID at 14 to
        /// 17, with 0x80 at byte 13 and zeros elsewhere before the CRC at 94 and 95. Only the
        /// reply's arrival is checked.
        /// </summary>
        public int Cmd32_UartSend(byte[] SrcID_cp, byte[] DstID_cp)
        {
            short iDataLen = 0x20+0x40;

            try
            {
                for (int i = 0; i < this.SendRemote_cp.Length; i++)
                {
                    this.SendRemote_cp[i] = 0;
                }

                SendRemote_cp[0] = 0x55;
                SendRemote_cp[1] = 0xAA;
                SendRemote_cp[2] = (byte)(iDataLen & 0xFF);
                SendRemote_cp[3] = (byte)((iDataLen >> 8) & 0xFF);
                SendRemote_cp[4] = 0x32;
                SendRemote_cp[5] = 0x70;
                SendRemote_cp[6] = this.TrsScan_st.TxNo_uc++;                     //TxNo
                SendRemote_cp[7] = (byte)(SendRemote_cp[0] + SendRemote_cp[1] + SendRemote_cp[2] + SendRemote_cp[3] + SendRemote_cp[4] + SendRemote_cp[5] + SendRemote_cp[6]);

                for (int i = 0; i < 4; i++)
                {
                    SendRemote_cp[8 + i] = SrcID_cp[i];
                }
                // Set after the source ID and before the destination ID; byte 12 stays zero from
                // the clear.
                SendRemote_cp[13] = 0x80;
                //受信側
                for (int i = 0; i < 4; i++)
                {
                    SendRemote_cp[14 + i] = DstID_cp[i];                        //受信側の無線ID
                }

                ushort crc = m_Com.calc_crc(SendRemote_cp, (ushort)(iDataLen - 2));
                SendRemote_cp[iDataLen - 2] = (byte)(crc & 0xFF);
                SendRemote_cp[iDataLen - 1] = (byte)((crc >> 8) & 0xFF);

                this.m_Com.ReadFlash();

                //Uart送信用
                this.m_Com.DirectCmd(this.SendRemote_cp, iDataLen);


                if (this.CmdRecv2(1) != 1)
                {
                    return 0;
                }
            }
            catch (Exception)
            {


                MessageBox.Show("大変申し訳ありません。\n\r 例外を検知しました。正常に動作出来ない可能性があります。", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }

            return (1);
        }

        /// <summary>
        /// This is a 16-byte request whose body bytes 8 to 13 stay zero. Its CRC goes at 14 and 15,
        /// the last two of its iDataLen bytes.
        /// </summary>
        public int CmdB0_UartSend(byte[] recv_cp)
        {
            short iDataLen = 0x10;

            try
            {
                for (int i = 0; i < this.SendRemote_cp.Length; i++)
                {
                    this.SendRemote_cp[i] = 0;
                }
                this.SendRemote_cp[0] = 0x55;
                this.SendRemote_cp[1] = 0xAA;
                this.SendRemote_cp[2] = (byte)(iDataLen & 0xFF);
                this.SendRemote_cp[3] = (byte)((iDataLen >> 8) & 0xFF);
                this.SendRemote_cp[4] = 0xB0;
                this.SendRemote_cp[5] = 0x70;
                this.SendRemote_cp[6] = this.TrsScan_st.TxNo_uc++;                     //TxNo
                this.SendRemote_cp[7] = (byte)(this.SendRemote_cp[0] + this.SendRemote_cp[1] + this.SendRemote_cp[2] + this.SendRemote_cp[3] + this.SendRemote_cp[4] + this.SendRemote_cp[5] + this.SendRemote_cp[6]);

                ushort crc = m_Com.calc_crc(this.SendRemote_cp, (ushort)(iDataLen - 2));
                this.SendRemote_cp[iDataLen - 2] = (byte)(crc & 0xFF);
                this.SendRemote_cp[iDataLen - 1] = (byte)((crc >> 8) & 0xFF);

                this.m_Com.ReadFlash();

                //Uart送信用
                this.m_Com.DirectCmd(this.SendRemote_cp, iDataLen);


                if (this.CmdRecv2(1) != 1)
                {
                    return 0;
                }
                else
                {
                    // Same body extraction as CmdB9_UartSend: a reply length L gives L - 10 bytes
                    // from offset 8, capped by recv_cp and m_RecvBuf.
                    int length = this.m_Com.m_RecvBuf[2] - 10;
                    length = Math.Min(length, Math.Min(recv_cp.Length, this.m_Com.m_RecvBuf.Length - 8));
                    for (int i = 0; i < length; i++)
                    {
                        recv_cp[i] = this.m_Com.m_RecvBuf[i + 8];
                    }
                }
            }
            catch (Exception)
            {


                MessageBox.Show("大変申し訳ありません。\n\r 例外を検知しました。正常に動作出来ない可能性があります。", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }

            return (1);
        }

        /// <summary>
        /// Same 16-byte request and reply handling as CmdB0_UartSend, with 0xB2 as the command
        /// byte; body bytes 8 to 13 stay zero and the CRC sits at 14 and 15.
        /// </summary>
        public int CmdB2_UartSend(byte[] recv_cp)
        {
            short iDataLen = 0x10;

            try
            {
                for (int i = 0; i < this.SendRemote_cp.Length; i++)
                {
                    this.SendRemote_cp[i] = 0;
                }
                this.SendRemote_cp[0] = 0x55;
                this.SendRemote_cp[1] = 0xAA;
                this.SendRemote_cp[2] = (byte)(iDataLen & 0xFF);
                this.SendRemote_cp[3] = (byte)((iDataLen >> 8) & 0xFF);
                this.SendRemote_cp[4] = 0xB2;
                this.SendRemote_cp[5] = 0x70;
                this.SendRemote_cp[6] = this.TrsScan_st.TxNo_uc++;                     //TxNo
                this.SendRemote_cp[7] = (byte)(this.SendRemote_cp[0] + this.SendRemote_cp[1] + this.SendRemote_cp[2] + this.SendRemote_cp[3] + this.SendRemote_cp[4] + this.SendRemote_cp[5] + this.SendRemote_cp[6]);

                ushort crc = m_Com.calc_crc(this.SendRemote_cp, (ushort)(iDataLen - 2));
                this.SendRemote_cp[iDataLen - 2] = (byte)(crc & 0xFF);
                this.SendRemote_cp[iDataLen - 1] = (byte)((crc >> 8) & 0xFF);

                this.m_Com.ReadFlash();

                //Uart送信用
                this.m_Com.DirectCmd(this.SendRemote_cp, iDataLen);


                if (this.CmdRecv2(1) != 1)
                {
                    return 0;
                }
                else
                {
                    int length = this.m_Com.m_RecvBuf[2] - 10;
                    length = Math.Min(length, Math.Min(recv_cp.Length, this.m_Com.m_RecvBuf.Length - 8));
                    for (int i = 0; i < length; i++)
                    {
                        recv_cp[i] = this.m_Com.m_RecvBuf[i + 8];
                    }
                }
            }
            catch (Exception)
            {


                MessageBox.Show("大変申し訳ありません。\n\r 例外を検知しました。正常に動作出来ない可能性があります。", "エラーメッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }

            return (1);
        }

        /// <summary>
        /// Returns m_H001_ZB24 as it stands: 0 before a 7D reply with a known kind, otherwise 1 or
        /// 2. Callers can use it to choose between type-dependent layouts.
        /// </summary>
        public int Trs_GetRfSort()
        {
            return (this.m_H001_ZB24);
        }

        /// <summary>
        /// Timer and sequence state for the open step. AckID_cp is a 4-byte array allocated by the
        /// constructors, because a struct field array starts out null.
        /// </summary>
        private struct TransmitInfo_st
        {
            public byte Seq_uc;
            public byte RxNo_uc;
            public byte AckNo_uc;
            public byte[] AckID_cp;
            public uint Time_ul;
        }


        /// <summary>
        /// Scan state kept inside Transmit as a struct field, so TxNo_uc++ updates the stored copy
        /// in place. Buff_cp is sized by the constructors to 32 rows of 6 bytes.
        /// </summary>
        private struct TrsSendScan_st
        {
            public byte TxNo_uc;
            public byte Count_uc;
            public byte Put_uc;
            public byte Get_uc;
            public byte[,] Buff_cp;
        }
    }
}
