/*
 * Tests the serial protocol layer directly: the CRC, the CP210x port lookup, the module check, the
 * 7D exchange and frame reception. Tests needing an answering module run a python process through
 * the Module helper; it links COM3 in the current directory, and some tests check its command log.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WaveEnvMeasure;
using Wireless232c_SetupTool;
using Xunit;

namespace Wireless232c.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void CrcIsTheModulesCrc16()
        {
            // Reflected polynomial 0xA001, initial value 0, no final XOR: 0xBB3D for "123456789".
            Assert.Equal(0xBB3D, new Class_ComIF().calc_crc(Encoding.ASCII.GetBytes("123456789"), 9));
        }

        [Fact]
        public void ComNameTakesTheCp210xPortAndPassesOverOtherMakers()
        {
            // With no CP210x entry in the device list, the port passed in comes back unchanged.
            string strCom = "COM1";
            File.WriteAllLines("Win32_PnPEntity.txt", new[] { "USB Serial Port (COM5)" });
            new SubClass().Get_ComName(ref strCom);
            Assert.Equal("COM1", strCom);

            // The CP210x entry's port, COM7, replaces the current value even though another
            // maker's port is also listed.
            File.WriteAllLines("Win32_PnPEntity.txt", new[] { "Silicon Labs CP210x USB to UART Bridge (COM7)", "USB Serial Port (COM5)" });
            new SubClass().Get_ComName(ref strCom);
            Assert.Equal("COM7", strCom);
            File.Delete("Win32_PnPEntity.txt");
        }

        [Fact]
        public void ModuleCheckAnswersOnlyWhenAModuleAnswers()
        {
            Class_ComIF com = new Class_ComIF();
            Transmit trs = new Transmit(com);
            string strCom = "";

            using (new Module())
            {
                new SubClass().Get_ComName(ref strCom);
                Assert.True(new SubClass().Get_SerialEnv(com, trs, strCom, 38400, Parity.None));
            }
            // This process links COM3 but never writes, so the check must return false. strCom
            // still holds the port found in the first block.
            using (new Module(Module.Silent))
            {
                Assert.False(new SubClass().Get_SerialEnv(com, trs, strCom, 38400, Parity.None));
            }
        }

        [Fact]
        public void UartSend7DIsAnsweredWithoutAResendAndReadsTheInnerReply()
        {
            using (Module module = new Module("--kind A"))
            {
                Class_ComIF com = new Class_ComIF();
                byte kind = 0;
                byte[] body = new byte[64];
                Assert.Equal(0, com.OpenPort("COM3", 38400, Parity.None));

                // A resend first waits out RecvJob's 300 ms and CmdRecv2's 200 ms.
                Stopwatch sw = Stopwatch.StartNew();
                Assert.Equal(1, new Transmit(com).Trs_UartSend7D(body, ref kind));
                Assert.InRange(sw.ElapsedMilliseconds, 0, 1000);
                com.ClosePort();
                // Exactly one 2A 7D line in the log shows that the request went out once.
                Assert.Equal(new[] { "2A 7D" }, module.Log);

                // The inner body's first byte carries the kind; its 7 bytes are all that is copied.
                Assert.Equal(0xA, kind);
                // 0xA0's high nibble is 0xA, the value returned through kind.
                Assert.Equal(0xA0, body[0]);
                Assert.Equal(new byte[57], body.Skip(7));
            }
        }

        [Fact]
        public void ReciveFromDeliversAHeaderOnlyFrameAndReturnsOnAPartOne()
        {
            // Each byte the test sends is answered with the next piece: a whole frame with no
            // payload from 01-02-03-04, then the first 5 bytes of another.
            using (new Module("-c \"import os,pty,tty; m,s=pty.openpty(); tty.setraw(s); os.symlink(os.ttyname(s),'COM3'); os.read(m,1); os.write(m,bytes.fromhex('0f5a0d7d00ffffffff01020304')); os.read(m,1); os.write(m,bytes.fromhex('0f5a0e7d00')); os.read(m,1)\""))
            {
                Class_ComIF com = new Class_ComIF();
                byte[] id = new byte[4];
                Assert.Equal(0, com.OpenPort("COM3", 38400, Parity.None));
                // The first round expects 0 for the complete header-only frame, and the second
                // expects -1 for the 5-byte piece.
                foreach (short expected in new short[] { 0, -1 })
                {
                    // One byte prompts the python side's next write. The 500 ms sleep lets that
                    // write arrive before reading.
                    com.DirctSend(new byte[1], 1);
                    Thread.Sleep(500);
                    // Running the read on a task makes a blocking read fail the 2-second Wait
                    // assertion instead of hanging the test run.
                    Task<short> recv = Task.Run(() => com.ComIF_ReciveFrom(id, new byte[16], 16));
                    Assert.True(recv.Wait(2000));
                    Assert.Equal(expected, recv.Result);
                }
                com.ClosePort();
                // After both rounds, id still holds the four bytes from the complete frame.
                Assert.Equal(new byte[] { 1, 2, 3, 4 }, id);
            }
        }
    }
}
