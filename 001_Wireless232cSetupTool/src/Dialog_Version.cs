/*
 * Shows the running program's assembly name and version in a fixed-size dialog that closes through
 * its OK button.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Wireless232c_SetupTool
{
    public partial class Dialog_Version : Form
    {
        /***************************************************************************
           機能　　：プログラム名とアセンブリのバージョンを表示する
           注意事項：　
        * **************************************************************************/
        public Dialog_Version()
        {
            InitializeComponent();
            // The executing assembly is the tool itself, the one holding FormMain, so the version
            // shown matches what the version test reads from FormMain's assembly.
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            lb_ProductName.Text = name.Name;
            lb_Version.Text = "Version " + name.Version.ToString();
        }
    }
}
