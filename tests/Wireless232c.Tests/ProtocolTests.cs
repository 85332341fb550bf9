using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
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
            string strCom = "COM1";
            File.WriteAllLines("Win32_PnPEntity.txt", new[] { "USB Serial Port (COM5)" });
            new SubClass().Get_ComName(ref strCom);
            Assert.Equal("COM1", strCom);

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
            using (new Module(Module.Silent))
            {
                Assert.False(new SubClass().Get_SerialEnv(com, trs, strCom, 38400, Parity.None));
            }
        }

        [Fact]
        public void UartSend7DIsAnsweredWithoutAResend()
        {
            using (Module module = new Module())
            {
                Class_ComIF com = new Class_ComIF();
                byte kind = 0;
                Assert.Equal(0, com.OpenPort("COM3", 38400, Parity.None));

                // A resend first waits out RecvJob's 300 ms and CmdRecv2's 200 ms.
                Stopwatch sw = Stopwatch.StartNew();
                Assert.Equal(1, new Transmit(com).Trs_UartSend7D(new byte[64], ref kind));
                Assert.InRange(sw.ElapsedMilliseconds, 0, 1000);
                com.ClosePort();
                Assert.Equal(new[] { "2A 7D" }, module.Log);
            }
        }
    }
}
