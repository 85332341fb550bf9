/*
 * Starts WaveEnvMeasure.exe while a Module set up with a kind, channel 3 and sixteen energies is
 * open, then checks the printed channel and the last logged "30" line.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Wireless232c.Tests
{
    public class WaveEnvMeasureTests
    {
        [Theory]
        [InlineData("8")]
        [InlineData("5")]
        public void PrintsTheQuietestChannelAndPutsTheFirstBack(string kind)
        {
            // The value 9 sits at zero-based positions 9 and 12, so the expected "9" means the
            // earlier of two equal minima wins.
            using (Module module = new Module("--kind " + kind + " --channel 3 --energy 50,50,50,50,50,50,50,50,50,9,50,50,9,50,50,50"))
            {
                // As FormMain's 電波環境測定 starts it.
                ProcessStartInfo psi = new ProcessStartInfo(Directory.GetCurrentDirectory() + "\\" + "WaveEnvMeasure.exe");
                // Redirecting standard output needs UseShellExecute off.
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                string output;
                using (Process p = Process.Start(psi))
                {
                    // Reading to the end before WaitForExit keeps a full output pipe from blocking
                    // the child.
                    output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                }

                Assert.Equal("9\n", output);
                // The last "30" line must carry ch=3, the channel the run started on.
                Assert.Equal("30 ch=3", module.Log.Last(l => l.StartsWith("30")));
            }
        }
    }
}
