/*
 * UI tests that drive FormMain and its serial settings page through buttons and menu items, with a
 * python process on COM3 answering as the radio module. Each test starts with ComPort.txt deleted
 * and closes its FormMain in Dispose. Ui.Dialogs closes every dialog that opens and returns its
 * texts for checking. ReadBlock reads the B0 block directly, so the result of a write can be
 * compared byte for byte.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using WaveEnvMeasure;
using Wireless232c_SetupTool;
using Xunit;

namespace Wireless232c.Tests
{
    public class SetupToolTests : IDisposable
    {
        private FormMain m_Fm;

        public SetupToolTests()
        {
            // Without a saved port, the page's load starts empty unless the test writes a file
            // itself.
            File.Delete("ComPort.txt");
        }

        public void Dispose()
        {
            // A test that fails before Ui.Start leaves m_Fm null.
            if (m_Fm != null)
            {
                m_Fm.Close();
                m_Fm.Dispose();
            }
        }

        private static byte[] ReadBlock()
        {
            Class_ComIF com = new Class_ComIF();
            byte[] b0 = new byte[512];
            // Reads through SubClass outside the form and returns only the B0 buffer. The
            // assertion makes sure a later comparison is against real data.
            Assert.True(new SubClass().Get_SerialEnv(com, new Transmit(com), "COM3", 38400, Parity.None, new byte[512], new byte[512], b0, new byte[512]));
            return b0;
        }

        [Fact]
        public void StartLoadsThePageWithThePortSavedLast()
        {
            // No device list is written here, so the saved COM9 is what the box must show.
            File.WriteAllText("ComPort.txt", "COM9\r\n");
            m_Fm = Ui.Start();

            // At start the page sits in the p_SerialEnv panel and is visible.
            Assert.Same(Ui.Find<Panel>(m_Fm, "p_SerialEnv"), m_Fm.fse.Parent);
            Assert.True(m_Fm.fse.Visible);
            Assert.Equal("COM9", Ui.Find<TextBox>(m_Fm, "tb_ComName").Text);
        }

        [Fact]
        public void PrevHidesAndNextShowsThePage()
        {
            m_Fm = Ui.Start();
            Panel page = Ui.Find<Panel>(m_Fm, "p_SerialEnv");

            Ui.Click(m_Fm, "bt_Prev");
            Assert.False(page.Visible);
            Ui.Click(m_Fm, "bt_Next");
            Assert.True(page.Visible);
        }

        [Fact]
        public void VersionDialogShowsTheAssemblyVersion()
        {
            m_Fm = Ui.Start();

            List<string> dialogs = Ui.Dialogs(() => Ui.Menu(m_Fm, "バージョン情報AToolStripMenuItem"));

            string version = typeof(FormMain).Assembly.GetName().Version.ToString();
            // The joined dialog texts must hold both the assembly name and its version, which
            // Dialog_Version puts in its two labels.
            Assert.Contains(dialogs, d => d.Contains("Wireless232c_SetupTool") && d.Contains(version));
        }

        [Theory]
        [InlineData("8")]
        [InlineData("5")]
        public void ReadShowsChannelAndStrengthAndSavesThePort(string kind)
        {
            // The module is on channel 6, with energy 33 there and 1 on every other channel. The
            // strength label must show 33. The test runs for kinds 8 and 5.
            using (new Module("--kind " + kind + " --channel 6 --energy 1,1,1,1,1,1,33,1,1,1,1,1,1,1,1,1"))
            {
                m_Fm = Ui.Start();
                // COM3 comes from the device list the python process registers, since ComPort.txt
                // was deleted.
                Assert.Equal("COM3", Ui.Find<TextBox>(m_Fm, "tb_ComName").Text);

                // Sampled while the module is talked to: the read flag is set and the page disabled.
                List<bool> held = new List<bool>();
                Panel page = Ui.Find<Panel>(m_Fm, "p_SerialEnv");
                List<string> dialogs;
                using (Timer timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) => held.Add(m_Fm.m_SerialInfoReadFlag_b && !page.Enabled);
                    timer.Start();
                    dialogs = Ui.Dialogs(() => Ui.Click(m_Fm, "bt_Read"));
                }

                Assert.Empty(dialogs);
                Assert.Equal("6", m_Fm.fse.cb_bestchanel.Text);
                Assert.Equal("33", Ui.Find<Label>(m_Fm, "lb_Rssi").Text);
                // At least one sample must be taken during the click, and every sample must see
                // the flag set and the page disabled.
                Assert.True(held.Count > 0 && held.All(h => h));
                // Both are restored by the finally after the read.
                Assert.False(m_Fm.m_SerialInfoReadFlag_b);
                Assert.True(page.Enabled);
                // The port file is written because this read succeeded.
                Assert.Equal("COM3", File.ReadAllText("ComPort.txt").Trim());
            }
        }

        [Fact]
        public void ReadWithNoModuleShowsNoChannel()
        {
            m_Fm = Ui.Start();
            // No module runs, so nothing answers on COM3.
            Ui.Find<TextBox>(m_Fm, "tb_ComName").Text = "COM3";

            List<string> dialogs = Ui.Dialogs(() => Ui.Click(m_Fm, "bt_Read"));

            // Exactly one dialog appears, captioned _SM001 with its OK button, from the read's
            // failure branch.
            Assert.Equal(new[] { Def._SM001 + ":OK" }, dialogs);
            // A failed read leaves the channel box and the port file empty.
            Assert.Equal("", m_Fm.fse.cb_bestchanel.Text);
            Assert.False(m_Fm.m_SerialInfoReadFlag_b);
            Assert.Equal("", File.ReadAllText("ComPort.txt"));
        }

        [Fact]
        public void WriteChangesOnlyTheChannel()
        {
            using (new Module("--channel 6 --id A1B2C3D4"))
            {
                // Reads the block before the form touches the module, so it can be compared after
                // the write.
                byte[] before = ReadBlock();
                m_Fm = Ui.Start();
                Ui.Dialogs(() => Ui.Click(m_Fm, "bt_Read"));
                // Channel 12 is typed in place of the 6 that was read.
                m_Fm.fse.cb_bestchanel.Text = "12";

                List<string> dialogs = Ui.Dialogs(() => Ui.Click(m_Fm, "bt_Write"));

                Assert.Contains(Def._WR_115, Assert.Single(dialogs));
                Assert.False(m_Fm.m_SerialInfoWriteFlag_b);
                // Only byte 8 should change, to 12 << 4 = 0xC0. The ID and all other bytes must
                // come back unchanged.
                before[8] = 12 << 4;
                Assert.Equal(before, ReadBlock());
            }
        }

        [Fact]
        public void WriteSendsNothingBeforeAReadOrForABadChannel()
        {
            using (Module module = new Module())
            {
                m_Fm = Ui.Start();
                m_Fm.fse.cb_bestchanel.Text = "5";
                // A write before any read is refused with a single dialog.
                Assert.Single(Ui.Dialogs(() => Ui.Click(m_Fm, "bt_Write")));

                Ui.Dialogs(() => Ui.Click(m_Fm, "bt_Read"));
                m_Fm.fse.cb_bestchanel.Text = "16";
                // After a read, 16 is past the 0-15 range and is refused too.
                Assert.Single(Ui.Dialogs(() => Ui.Click(m_Fm, "bt_Write")));

                // The read reached the module, since B0 is logged, but no line starts with 30, so
                // neither refusal sent a write.
                Assert.Contains("B0", module.Log);
                Assert.DoesNotContain(module.Log, l => l.StartsWith("30"));
            }
        }

        [Fact]
        public void MeasureMenuShowsThePrintedChannel()
        {
            // Channel 11 has the lowest energy, 4, so the measuring program must print 11.
            using (new Module("--energy 50,50,50,50,50,50,50,50,50,50,50,4,50,50,50,50"))
            {
                m_Fm = Ui.Start();

                // No dialog means the measurement ran without an error.
                Assert.Empty(Ui.Dialogs(() => Ui.Menu(m_Fm, "電波環境測定ToolStripMenuItem")));

                // The printed channel is placed in the page's channel box.
                Assert.Equal("11", m_Fm.fse.cb_bestchanel.Text);
            }
        }

        [Fact]
        public void MeasureMenuRefusesWhileTalkingOrWithoutTheProgram()
        {
            m_Fm = Ui.Start();
            m_Fm.fse.cb_bestchanel.Text = "7";

            // While the write flag is set, the menu refuses with one dialog.
            m_Fm.m_SerialInfoWriteFlag_b = true;
            Assert.Single(Ui.Dialogs(() => Ui.Menu(m_Fm, "電波環境測定ToolStripMenuItem")));
            m_Fm.m_SerialInfoWriteFlag_b = false;

            string bin = Directory.GetCurrentDirectory();
            // From the temp directory the measuring program cannot be found, which gives another
            // single refusal.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            try
            {
                Assert.Single(Ui.Dialogs(() => Ui.Menu(m_Fm, "電波環境測定ToolStripMenuItem")));
            }
            finally
            {
                Directory.SetCurrentDirectory(bin);
            }
            // Neither refusal changed the channel box.
            Assert.Equal("7", m_Fm.fse.cb_bestchanel.Text);
        }
    }
}
