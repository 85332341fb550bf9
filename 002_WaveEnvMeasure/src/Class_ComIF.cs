/*
 * Frames and exchanges binary messages over a serial port. Commands are built in the
 * explicit-layout struct or in m_SendBuf, marshaled to bytes and written, and each successful
 * write is passed to FileLog. Replies are collected in one of two ways. RecvJob is polled with a
 * state value that the caller holds. ComIF_ReciveFrom keeps its parse state in fields between
 * calls. The port must be opened with OpenPort first; the command senders call ReadFlash before
 * writing so that stale input is drained and m_RecvBuf is cleared. ResponseCheck matches a reply's
 * sequence byte against the last frame in m_SendBuf, and long replies are verified with calc_crc.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO.Ports;

namespace WaveEnvMeasure
{
    public class Class_ComIF
    {
        /// <summary>
        /// Frame header laid over a 2048-byte block. Fields that share an offset give word and byte
        /// views of the same bytes, so the start marker and IDs can be set byte by byte. Offsets
        /// 0-12 form the 13-byte header: start marker, total length, message ID, sequence number,
        /// destination ID and source ID. Payload begins at offset 13.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct st_UART_IF
        {
            [FieldOffset(0)]
            public ushort _Start;
            [FieldOffset(0)]
            public byte _Start_Byte0;
            [FieldOffset(1)]
            public byte _Start_Byte1;
            [FieldOffset(2)]
            public byte _Len;
            [FieldOffset(3)]
            public byte _MsgID;
            [FieldOffset(4)]
            public byte _MsgNo;
            /// <summary>
            /// Reads bytes 5-8 in the platform's byte order; the four byte fields below address the
            /// same bytes.
            /// </summary>
            [FieldOffset(5)]
            public uint DstID;
            [FieldOffset(5)]
            public byte _DstID_Byte0;
            [FieldOffset(6)]
            public byte _DstID_Byte1;
            [FieldOffset(7)]
            public byte _DstID_Byte2;
            [FieldOffset(8)]
            public byte _DstID_Byte3;
            [FieldOffset(9)]
            public uint SrcID;
            [FieldOffset(9)]
            public byte _SrcID_Byte0;
            [FieldOffset(10)]
            public byte _SrcID_Byte1;
            [FieldOffset(11)]
            public byte _SrcID_Byte2;
            [FieldOffset(12)]
            public byte _SrcID_Byte3;
            [FieldOffset(13)]
            public byte _ByteParam0;
            /// <summary>
            /// A byte at offset 2047 makes Marshal.SizeOf report 2048, the same size as the class
            /// buffers, so StructToByte and ByteToStruct move a whole buffer.
            /// </summary>
            [FieldOffset(2047)]
            public byte _ByteParamEnd;
        }
        /// <summary>
        /// Null while closed; replaced by a new SerialPort on each OpenPort.
        /// </summary>
        private SerialPort m_ComPort;
        /// <summary>
        /// 1 while the port is open and 0 otherwise; every send method checks it before writing.
        /// </summary>
        public int m_PortOpen;
        /// <summary>
        /// Reused by the command senders. Fields a sender does not set keep their values from
        /// earlier calls, but only the first _Len bytes are sent.
        /// </summary>
        private st_UART_IF sSendPacket;
        /// <summary>
        /// Overwritten by RecvJob with the whole of m_RecvBuf after each complete reply.
        /// </summary>
        private st_UART_IF sRecvPacket;
        /// <summary>
        /// Staging buffer that StructToByte fills with the marshaled sSendPacket; DirctSend then
        /// sends its first _Len bytes.
        /// </summary>
        private byte[] m_TmpBuf = new byte[2048];
        /// <summary>
        /// Holds the last frame written; ResponseCheck reads its byte 4 as the sequence number a
        /// reply must match.
        /// </summary>
        public byte[] m_SendBuf = new byte[2048];
        public byte[] m_RecvBuf = new byte[2048];
        /// <summary>
        /// Sequence number stamped by Send; the post-increment wraps from 255 to 0.
        /// </summary>
        private byte m_MsgNo_INC;
        /// <summary>
        /// Times RecvJob from its state 1 to detect a reply timeout.
        /// </summary>
        private Stopwatch m_sw = new Stopwatch();
        /// <summary>
        /// Write offset into m_RecvBuf for RecvJob, reset in state 1.
        /// </summary>
        private int m_recv_len;
        public int m_NewCreate;
        // ファイル名
        public string m_TmpFileName = "";
        public string m_SaveFileName = "";
        public string m_EquipName = "";
        public string m_ComName = "";
        /// <summary>
        /// Header bytes gathered by ComIF_ReciveFrom, kept between calls so a header split across
        /// several calls is assembled in place.
        /// </summary>
        private byte[] Header_cp = new byte[13];
        /// <summary>
        /// Parse state of ComIF_ReciveFrom: 0 hunts for 0x0f, 1 expects 0x5a, 2 reads the rest of
        /// the header and 3 reads the payload.
        /// </summary>
        private byte RecvSeq_uc;
        /// <summary>
        /// Next write index into Header_cp.
        /// </summary>
        private int header_cnt;

        /// <summary>
        /// Starts closed; OpenPort must succeed before any send.
        /// </summary>
        public Class_ComIF()
        {
            m_ComPort = null;
            m_PortOpen = 0;
            Marshal.SizeOf(typeof(st_UART_IF));
        }
        /// <summary>
        /// Opens the port at 38400 baud, 8 data bits, no parity and one stop bit, closing any port
        /// already open. Returns -1 if creating or opening the port throws, with m_PortOpen left at
        /// 0. Otherwise it drains pending input through ReadFlash and returns 0.
        /// </summary>
        public int OpenPort(string _ComPortName)
        {
            if( m_PortOpen == 1 )
            {
                ClosePort();
            }

            try
            {
                m_ComPort = new SerialPort(_ComPortName, 38400, Parity.None, 8, StopBits.One);
                m_ComPort.Open();
                // The 2000 ms timeouts bound each blocking Read and Write; the receive methods
                // avoid blocking by checking BytesToRead first.
                m_ComPort.WriteTimeout = 2000;
                m_ComPort.ReadTimeout = 2000;
            }
            catch (Exception)
            {
                return -1;
            }
            ReadFlash();
            m_PortOpen = 1;
         
            return 0;
        }

        /// <summary>
        /// Same as the other overload, but with a caller-chosen baud rate and parity, and with RTS
        /// asserted after opening.
        /// </summary>
        public int OpenPort(string _ComPortName, int baudrate, Parity parity)
        {
            if (m_PortOpen == 1)
            {
                ClosePort();
            }

            try
            {
                m_ComPort = new SerialPort(_ComPortName, baudrate, parity, 8, StopBits.One);
                m_ComPort.Open();
                m_ComPort.WriteTimeout = 2000;
                m_ComPort.ReadTimeout = 2000;
                m_ComPort.RtsEnable = true; //20160829
            }
            catch (Exception)
            {
                return -1;
            }
            ReadFlash();
            m_PortOpen = 1;

            return 0;
        }

        /// <summary>
        /// Does nothing unless the port is open. Errors from Close or Dispose are ignored, so the
        /// method still ends with the port field null and m_PortOpen 0.
        /// </summary>
        public void ClosePort()
        {
            if( m_PortOpen == 1 )
            {
                try
                {
                    m_ComPort.Close();
                    m_ComPort.Dispose();
                }
                catch (Exception)    
                {
                }

                m_ComPort = null;
		        m_PortOpen = 0;
            }
        }
        /// <summary>
        /// Writes the first _length bytes of _SendData unchanged, passing them through m_SendBuf so
        /// the frame stays there for ResponseCheck. Returns 1 on success, and -1 if the port is
        /// closed or Write throws. _length must not exceed 2048 or the length of _SendData.
        /// </summary>
        public int DirctSend(byte[] _SendData, int _length)
        {
            if (m_PortOpen != 1)
            {
                return -1;
            }

            for (int i = 0; i < _length; i++)
                    m_SendBuf[i] = _SendData[i];
            try
            {
                m_ComPort.Write(m_SendBuf, 0, _length);
            }
            catch (Exception)
            {
                return -1;
            }

            FileLog(m_SendBuf, _length, "<<");

            return 1;
        }
        /// <summary>
        /// Same steps and return values as DirctSend.
        /// </summary>
        public int DirectCmd(byte[] _SendData, int _length)
        {
            if (m_PortOpen != 1)
            {
                return -1;
            }

            for (int i = 0; i < _length; i++)
                m_SendBuf[i] = _SendData[i];
            try
            {
                m_ComPort.Write(m_SendBuf, 0, _length);
            }
            catch (Exception)
            {
                return -1;
            }
            FileLog(m_SendBuf, _length, "<<");

            return 1;
        }
        /// <summary>
        /// Wraps _length payload bytes in a 13-byte header and writes the whole frame, returning 0
        /// on success and -1 on failure (DirctSend returns 1 on success). Bytes 8-11 of the payload
        /// are also copied into the destination ID slot, so _SendData must hold at least 12 bytes.
        /// The source ID is set to all 0xff.
        /// </summary>
        public int Send(byte[] _SendData, int _length)
        {
            if (m_PortOpen != 1)
            {
                return -1;
            }

            m_SendBuf[0] = 0x0f;
            m_SendBuf[1] = 0x5a;
            // Total frame length in one byte: a 7-byte payload gives 20. Payloads above 242 bytes
            // wrap, e.g. 243 + 13 = 256 becomes 0.
            m_SendBuf[2] = (byte)(_length + 13);
            // Message ID 0x11, one of the two IDs ResponseCheck accepts in a reply.
            m_SendBuf[3] = 0x11;
            // The number stamped here is what ResponseCheck expects back at byte 4.
            m_SendBuf[4] = m_MsgNo_INC++;
            m_SendBuf[5] = _SendData[8];
            m_SendBuf[6] = _SendData[9];
            m_SendBuf[7] = _SendData[10];
            m_SendBuf[8] = _SendData[11];
            m_SendBuf[9] = 0xff;
            m_SendBuf[10] = 0xff;
            m_SendBuf[11] = 0xff;
            m_SendBuf[12] = 0xff;

            int Index = 13;
            for (int i = 0; i < _length; i++)
            {
                m_SendBuf[Index] = _SendData[i];
                Index++;
            }
            try
            {
                m_ComPort.Write(m_SendBuf, 0, _length + 13);
            }
            catch (Exception)
            {
                return -1;
            }
            FileLog(m_SendBuf, _length + 13, "<<");
            return 0;
        }

        /// <summary>
        /// Drains the input buffer 256 bytes per Read until BytesToRead reports 0, then zeroes all
        /// of m_RecvBuf. A Read error ends the draining silently, and the buffer is still cleared.
        /// Returns without clearing when no port object exists.
        /// </summary>
        public void ReadFlash()
        {
            if (m_ComPort == null)
            {
                return;
            }
            byte[] ReadBuf = new byte[256];
            if (m_ComPort.BytesToRead != 0)
            {
                try
                {
                    do
                    {
                        int len = m_ComPort.BytesToRead;
                        if (len > ReadBuf.Length)
                        {
                            len = ReadBuf.Length;
                        }

                        m_ComPort.Read(ReadBuf, 0, len);
                    }
                    while (m_ComPort.BytesToRead != 0);
                }
                catch (Exception)
                {
                }
            }

            for (int i = 0; i < m_RecvBuf.Length; i++)
            {
                m_RecvBuf[i] = 0;
            }
        }

        /// <summary>
        /// Checks a short reply in m_RecvBuf against the last sent frame. Returns 1 if the message
        /// ID (byte 3) is 0 or 0x11 and the sequence number (byte 4) equals byte 4 of m_SendBuf,
        /// otherwise 0.
        /// </summary>
        public short ResponseCheck()
        {
            if ((m_RecvBuf[3] != 0) && (m_RecvBuf[3] != 0x11))
            {
                return 0;
            }

            if (m_RecvBuf[4] != m_SendBuf[4])
            {
                return 0;
            }
            return 1;
        }

        /// <summary>
        /// Non-blocking state machine for one reply, called repeatedly with the same sta: set sta
        /// to 1 to start, then poll while it is positive. It ends at 0 on a valid reply, -7777 on a
        /// failed check, -8888 if no complete reply arrives within 300 ms of state 1, and -9999 if
        /// any step throws. A sta of 0 or below, or above 4, leaves everything unchanged.
        /// </summary>
        public void RecvJob(ref int sta)
        {
            try
            {
                switch (sta)
                {
                    case 1:

                        // Clears all but the last byte; the timer restarted just below measures
                        // the timeout from this point.
                        for (int i = 0; i < m_RecvBuf.Length - 1; i++)
                        {
                            m_RecvBuf[i] = 0x00;
                        }
                        m_recv_len = 0;

                        m_sw.Stop();
                        m_sw.Reset();
                        m_sw.Start();

                        sta = sta + 1;
                        break;

                    case 2:
                        // Waits for 4 bytes so that the start marker and length field of either
                        // frame type can be read without blocking.
                        if (m_ComPort.BytesToRead >= 4)
                        {
                            // Reads at m_recv_len, which is still 0 here. An unknown marker leaves
                            // sta at 2 and the next read overwrites these two bytes, so the stream
                            // is scanned two bytes at a time.
                            m_ComPort.Read(m_RecvBuf, m_recv_len, 2);

                            if ((m_RecvBuf[0] == 0x0f) && (m_RecvBuf[1] == 0x5a))
                            {   //Short Response
                                m_recv_len += 2;
                                // Short frames carry a one-byte total length at byte 2.
                                m_ComPort.Read(m_RecvBuf, m_recv_len, 1);
                                m_recv_len += 1;
                                sta = 3;
                            }
                            else if ((m_RecvBuf[0] == 0x55) && (m_RecvBuf[1] == 0xaa))
                            {   //Long Response
                                m_recv_len += 2;
                                // Long frames carry a two-byte little-endian total length at bytes
                                // 2 and 3.
                                m_ComPort.Read(m_RecvBuf, m_recv_len, 2);
                                m_recv_len += 2;
                                sta = 4;
                            }
                        }
                        break;

                    case 3:
                        // Short Response
                        {
                            // Remaining bytes are the total length less the 3 already read: a
                            // length byte of 14 leaves 11. A length byte below 3 gives a negative
                            // count, so Read throws and sta becomes -9999.
                            int len = m_RecvBuf[2] - 3;
                            if (m_ComPort.BytesToRead >= len)
                            {
                                m_ComPort.Read(m_RecvBuf, m_recv_len, len);
                                m_recv_len += len;

                                // Copies the whole 2048-byte m_RecvBuf into sRecvPacket, not only
                                // the received frame.
                                ByteToStruct(ref sRecvPacket, m_RecvBuf, m_RecvBuf.Length);

                                if (ResponseCheck() == 1)
                                {
                                    sta = 0;
                                }
                                else
                                {
                                    sta = -7777;
                                }
                                // Returns before the timeout check, so a completed reply keeps its
                                // result even if it took longer than 300 ms.
                                FileLog(m_RecvBuf, m_RecvBuf[2], ">>");
                                return;
                            }
                            break;
                        }
                    case 4:
                        {   // Long Response
                            // Total length from byte 2 (low) and byte 3 (high), less the 4 already
                            // read: 0x14 0x00 gives 20 - 4 = 16 more bytes.
                            int len = m_RecvBuf[2] + (m_RecvBuf[3] << 8);
                            len -= 4;
                            if (m_ComPort.BytesToRead >= len)
                            {
                                m_ComPort.Read(m_RecvBuf, m_recv_len, len);
                                m_recv_len += len;

                                ByteToStruct(ref sRecvPacket, m_RecvBuf, m_RecvBuf.Length);
                               
                                ushort crc_us;
                                // The last two bytes of the frame are a CRC over everything before
                                // them, low byte first. With a total of 20, bytes 0-17 are summed
                                // and compared with bytes 18 and 19 (len + 2 and len + 3).
                                crc_us = calc_crc(m_RecvBuf, (ushort)(len + 2));
                                if ((m_RecvBuf[len + 2] == (byte)(crc_us & 0xff))
                                    && (m_RecvBuf[len + 3] == (byte)((crc_us >> 8) & 0xff)))
                                {
                                    sta = 0;
                                }
                                else
                                {
                                    sta = -7777;
                                }
                                // Logs only as many bytes as the low length byte states.
                                FileLog(m_RecvBuf, m_RecvBuf[2], ">>");
                                return;
                            }
                        }
                        break;

                    default:
                        return;
                }

                // Reached only while a reply is incomplete; the timer started in state 1 limits
                // the whole reply to 300 ms.
                if (m_sw.ElapsedMilliseconds >= 300)
                {
                    m_sw.Stop();
                    sta = -8888;
                }
            }
            catch (Exception)
            {
                sta = -9999;
            }
        }

        /// <summary>
        /// Variant for replies of a known size. After state 1 it waits until Len bytes are
        /// buffered, reads them without any marker, length or CRC check, and sets sta to 0. The
        /// timeout is 3000 ms (-8888), and exceptions give -9999, including a Len above 2048.
        /// </summary>
        public void RecvJob(ref int sta, int Len)
        {
            try
            {
                switch (sta)
                {
                    case 1:

                        for (int i = 0; i < m_RecvBuf.Length - 1; i++)
                        {
                            m_RecvBuf[i] = 0x00;
                        }
                        m_recv_len = 0;

                        m_sw.Stop();
                        m_sw.Reset();
                        m_sw.Start();

                        sta = sta + 1;
                        break;

                    case 2:
                        {
                            if (m_ComPort.BytesToRead >= Len)
                            {
                                m_ComPort.Read(m_RecvBuf, m_recv_len, Len);
                                m_recv_len += Len;

                                ByteToStruct(ref sRecvPacket, m_RecvBuf, m_RecvBuf.Length);
                                sta = 0;
                                return;
                            }
                            break;
                        }

                    default:
                        return;
                }

                if (m_sw.ElapsedMilliseconds >= 3000)
                {
                    m_sw.Stop();
                    sta = -8888;
                }
            }
            catch (Exception)
            {
                sta = -9999;
            }
        }

        /// <summary>
        /// Sends a 13-byte command consisting only of a header, with the given message ID and
        /// sequence number; DstID and SrcID must each hold at least 4 bytes. Input is drained and
        /// m_RecvBuf cleared before sending so a following RecvJob sees only the reply. Returns 1
        /// or -1 from DirctSend.
        /// </summary>
        public Int32 Zb24DevCmdSend(byte Cmd, byte SeqNo, byte[] DstID, byte[] SrcID)
        {
            sSendPacket._Start_Byte0 = 0x0f;
            sSendPacket._Start_Byte1 = 0x5a;
            sSendPacket._Len = 13;
            sSendPacket._MsgID = Cmd;       // MsgID
            sSendPacket._MsgNo = SeqNo;       // MsgNo
            sSendPacket._DstID_Byte0 = DstID[0];
            sSendPacket._DstID_Byte1 = DstID[1];
            sSendPacket._DstID_Byte2 = DstID[2];
            sSendPacket._DstID_Byte3 = DstID[3];
            sSendPacket._SrcID_Byte0 = SrcID[0];
            sSendPacket._SrcID_Byte1 = SrcID[1];
            sSendPacket._SrcID_Byte2 = SrcID[2];
            sSendPacket._SrcID_Byte3 = SrcID[3];
            ReadFlash();
            StructToByte(m_TmpBuf, sSendPacket, sSendPacket._Len);
            return DirctSend(m_TmpBuf, sSendPacket._Len);
        }

        /// <summary>
        /// Same as Zb24DevCmdSend, but 14 bytes long with one payload byte set to 0.
        /// </summary>
        public Int32 H001DevCmdSend(byte Cmd, byte SeqNo, byte[] DstID, byte[] SrcID)
        {
            sSendPacket._Start_Byte0 = 0x0f;
            sSendPacket._Start_Byte1 = 0x5a;
            sSendPacket._Len = 14;
            sSendPacket._MsgID = Cmd;       // MsgID
            sSendPacket._MsgNo = SeqNo;       // MsgNo
            sSendPacket._DstID_Byte0 = DstID[0];
            sSendPacket._DstID_Byte1 = DstID[1];
            sSendPacket._DstID_Byte2 = DstID[2];
            sSendPacket._DstID_Byte3 = DstID[3];
            sSendPacket._SrcID_Byte0 = SrcID[0];
            sSendPacket._SrcID_Byte1 = SrcID[1];
            sSendPacket._SrcID_Byte2 = SrcID[2];
            sSendPacket._SrcID_Byte3 = SrcID[3];
            sSendPacket._ByteParam0 = 0;
            ReadFlash();
            StructToByte(m_TmpBuf, sSendPacket, sSendPacket._Len);
            return DirctSend(m_TmpBuf, sSendPacket._Len);
        }

        /// <summary>
        /// Bitwise CRC-16 over the first len_us bytes, using the reflected polynomial 0xA001,
        /// initial value 0 and no final XOR, with bits taken least significant first. This is the
        /// CRC-16/ARC form; RecvJob compares the result with the last two bytes of a long reply.
        /// </summary>
        public ushort calc_crc(byte[] buf_cp, ushort len_us)
        {
            ushort crc_us;
            crc_us = 0;
            for (ushort i = 0; i < len_us; i++)
            {
                byte j;
                byte buf_uc;
                byte crc_uc;
                buf_uc = buf_cp[i];
                for (j = 0; j < 8; j++)
                {
                    crc_uc = (byte)crc_us;
                    // When the low bits of the data and the running CRC differ, the shifted CRC is
                    // XORed with the polynomial. Either way, the next data bit then moves into
                    // place.
                    if (((buf_uc ^ crc_uc) & 0x01) == 0x01)
                    {
                        crc_us = (ushort)(crc_us >> 1);
                        crc_us = (ushort)(crc_us ^ 0xA001);
                    }
                    else
                        crc_us = (ushort)(crc_us >> 1);
                    buf_uc = (byte)(buf_uc >> 1);
                }
            }
            return (crc_us);
        }

        /// <summary>
        /// Copies the first _length bytes into a new array and formats them with ToHexString;
        /// _length must not exceed the length of _SendData.
        /// </summary>
        public void FileLog(byte[] _SendData, int _length, string str)
        {
            byte[] tmp = new byte[_length];
            for (int i = 0; i < _length; i++)
            {
                tmp[i] = _SendData[i];
            }
            ToHexString(tmp);
        }
        /// <summary>
        /// Formats each byte as two lowercase hex digits followed by a space, e.g. {0x0f, 0x5a}
        /// gives "0f 5a ". Returns an empty string if formatting throws.
        /// </summary>
        public string ToHexString(Byte[] bytes)
        {
            try
            {
                StringBuilder sb = new StringBuilder(bytes.Length * 2);
                foreach (byte b in bytes)
                {
                    // Convert.ToString drops the leading zero, so it is added by hand for values
                    // below 0x10.
                    if (b < 0x10)
                    {
                        sb.Append('0');
                    }
                    sb.Append(Convert.ToString(b, 16) + " ");
                }
                return sb.ToString();
            }
            catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// Resumable, non-blocking frame reader: each call consumes what it can and keeps a partial
        /// header in Header_cp, RecvSeq_uc and header_cnt for the next call. On a complete frame it
        /// copies up to Length_uc payload bytes into Data_cp and the source ID into ID_cp, then
        /// returns the number of bytes copied. It returns -1 when no frame is complete yet or no
        /// port object exists.
        /// </summary>
        public short ComIF_ReciveFrom(byte[] ID_cp, byte[] Data_cp, byte Length_uc)
        {
            short Ret = -1;
            if (m_ComPort == null)
            {
                return Ret;
            }

            // Loops so that one call can move through several states when the bytes are already
            // waiting.
            while (true)
            {
                // States 2 and 3 check their own byte counts, so a header with no payload is
                // delivered even when nothing more is waiting.
                if ((m_ComPort.BytesToRead == 0) && (RecvSeq_uc < 2))
                {
                    break;
                }
                switch (RecvSeq_uc)
                {
                    case 0:
                        // A byte other than 0x0f is dropped; header_cnt stays 0, so the next byte
                        // is read into the same slot.
                        m_ComPort.Read(Header_cp, header_cnt, 1);
                        if (Header_cp[0] == 0x0f)
                        {
                            header_cnt++;
                            RecvSeq_uc++;
                        }
                        break;


                    case 1:
                        m_ComPort.Read(Header_cp, header_cnt, 1);
                        // Any other byte, including another 0x0f, is dropped and sends the scan
                        // back to state 0.
                        if (Header_cp[1] == 0x5a)
                        {
                            header_cnt++;
                            RecvSeq_uc++;
                        }
                        else
                        {
                            header_cnt = 0;
                            RecvSeq_uc = 0;
                        }
                        break;

                    case 2:
                        {
                            int len = 11;

                            // The rest of the 13-byte header is read once its 11 bytes are
                            // waiting; until then -1 is returned and the next call resumes here.
                            if (m_ComPort.BytesToRead >= len)
                            {

                                m_ComPort.Read(Header_cp, header_cnt, len);
                                header_cnt += len;
                                RecvSeq_uc++;
                            }
                            else
                            {
                                return Ret;
                            }
                            break;
                        }
                    case 3:
                        {
                            // Payload size is the total length less the 13 header bytes, e.g. a
                            // length byte of 20 gives 7.
                            int len = Header_cp[2] - 13;
                            if (m_ComPort.BytesToRead >= len)
                            {
                                // Copies at most Length_uc bytes: with 7 payload bytes and
                                // Length_uc 4, Ret is 4 and the other 3 stay in the port buffer,
                                // where the next call scans through them in state 0. A length byte
                                // below 13 makes Ret negative, so nothing is read and that
                                // negative value is returned.
                                if (Length_uc > len)
                                {
                                    Ret = (short)len;
                                }
                                else
                                {
                                    Ret = Length_uc;
                                }
                                // A frame with no payload has nothing more to read, and a read of
                                // 0 bytes waits for input under Mono.
                                if (Ret > 0)
                                {
                                    m_ComPort.Read(Data_cp, 0, Ret);
                                }

                                // Receives the source ID from header bytes 9-12; ID_cp must hold
                                // at least 4 bytes.
                                ID_cp[0] = Header_cp[9];
                                ID_cp[1] = Header_cp[10];
                                ID_cp[2] = Header_cp[11];
                                ID_cp[3] = Header_cp[12];

                                // Resetting the state here makes the next call hunt for a new
                                // frame.
                                header_cnt = 0;
                                RecvSeq_uc = 0;

                                return Ret;
                            }
                        }
                        // The payload has not all arrived; the next call resumes here.
                        return Ret;
                }
            }
            return Ret;
        }

        /// <summary>
        /// Same as H001DevCmdSend, but with the single payload byte set to para.
        /// </summary>
        public int CmdSend2(byte Cmd, byte SeqNo, byte[] DstID, byte[] SrcID, byte para)
        {
            sSendPacket._Start_Byte0 = 0x0f;
            sSendPacket._Start_Byte1 = 0x5a;
            sSendPacket._Len = 14;
            sSendPacket._MsgID = Cmd;       // MsgID
            sSendPacket._MsgNo = SeqNo;       // MsgNo
            sSendPacket._DstID_Byte0 = DstID[0];
            sSendPacket._DstID_Byte1 = DstID[1];
            sSendPacket._DstID_Byte2 = DstID[2];
            sSendPacket._DstID_Byte3 = DstID[3];
            sSendPacket._SrcID_Byte0 = SrcID[0];
            sSendPacket._SrcID_Byte1 = SrcID[1];
            sSendPacket._SrcID_Byte2 = SrcID[2];
            sSendPacket._SrcID_Byte3 = SrcID[3];
            sSendPacket._ByteParam0 = para;
            ReadFlash();
            StructToByte(m_TmpBuf, sSendPacket, sSendPacket._Len);
            return DirctSend(m_TmpBuf, sSendPacket._Len);
        }

        /// <summary>
        /// Marshals st_obj into buffer through a pinned handle. copy_byte_Len only gates the call
        /// and must be below 2048. StructureToPtr writes the full marshaled size of MY_TYPE (2048
        /// bytes for st_UART_IF), so buffer must be at least that long. Marshaling errors are
        /// ignored and may leave buffer unchanged or partly written.
        /// </summary>
        public static void StructToByte<MY_TYPE>(byte[] buffer, MY_TYPE st_obj, int copy_byte_Len)
        {
            if (copy_byte_Len < 2048)
            {
                GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
                try
                {
                    Marshal.StructureToPtr(st_obj, handle.AddrOfPinnedObject(), false);
                }
                catch (Exception)
                {
                }
                finally
                {
                    handle.Free();
                }
            }
        }
        /// <summary>
        /// Fills st_obj from the first copy_byte_Len bytes of buffer. GCHandle.Alloc boxes a copy
        /// of the struct and pins it, the bytes are copied over that box, and PtrToStructure reads
        /// the result back into st_obj. A length above 2048, or a failure in the copy, resets
        /// st_obj to its default value. The result is both stored in st_obj and returned.
        /// </summary>
        public static MY_TYPE ByteToStruct<MY_TYPE>(ref MY_TYPE st_obj, byte[] buffer, int copy_byte_Len) where MY_TYPE : struct
        {
            if (copy_byte_Len <= 2048)
            {
                GCHandle handle = GCHandle.Alloc(st_obj, GCHandleType.Pinned);
                try
                {
                    Marshal.Copy(buffer, 0, handle.AddrOfPinnedObject(), copy_byte_Len);
                    st_obj = (MY_TYPE)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(MY_TYPE));
                    return st_obj;
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Frees the handle on every path, including the early return.
                    handle.Free();
                }
            }
            st_obj = new MY_TYPE();
            return st_obj;
        }

    }
}
