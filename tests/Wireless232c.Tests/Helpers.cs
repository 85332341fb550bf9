using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Wireless232c_SetupTool;
using Xunit;

// The tests share the port COM3, the stand-in's files and the current directory (bin/).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Wireless232c.Tests
{
    /// <summary>
    /// Runs python3 with the given arguments in the current directory (by default the module
    /// stand-in, which links COM3 there) until disposed.
    /// </summary>
    internal sealed class Module : IDisposable
    {
        public const string Silent = "-c \"import os,pty,time; m,s=pty.openpty(); os.symlink(os.ttyname(s),'COM3'); time.sleep(300)\"";

        private readonly Process m_Process;

        public Module(string args = "")
        {
            // Both programs bring WinForms up before they talk; its first start outlasts RecvJob's
            // 300 ms inside CmdRecv2's DoEvents.
            Application.DoEvents();
            File.Delete("module.log");
            m_Process = Process.Start(new ProcessStartInfo("python3", args.StartsWith("-c") ? args : "../stubs/module.py " + args) { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists("COM3"); i++)
            {
                Thread.Sleep(100);
            }
        }

        public string[] Log
        {
            get { return File.Exists("module.log") ? File.ReadAllLines("module.log") : new string[0]; }
        }

        public void Dispose()
        {
            m_Process.Kill();
            m_Process.WaitForExit();
            File.Delete("COM3");
            File.Delete("Win32_PnPEntity.txt");
        }
    }

    internal static class Ui
    {
        /// <summary>
        /// Makes FormMain as Program.Main does and shows it.
        /// </summary>
        public static FormMain Start()
        {
            Program.fm = new FormMain();
            Program.fm.Show();
            Application.DoEvents();
            return Program.fm;
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true)[0];
        }

        public static void Click(FormMain fm, string name)
        {
            Find<Button>(fm, name).PerformClick();
        }

        public static void Menu(FormMain fm, string name)
        {
            fm.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>())
                .Single(i => i.Name == name).PerformClick();
        }

        /// <summary>
        /// Runs action while a timer closes every modal dialog that opens, and returns each one's
        /// caption and control texts.
        /// </summary>
        public static List<string> Dialogs(Action action)
        {
            List<string> seen = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        seen.Add(f.Text + ":" + string.Join("|", f.Controls.Cast<Control>().Select(c => c.Text)));
                        f.Close();
                    }
                };
                timer.Start();
                action();
            }
            return seen;
        }
    }
}
