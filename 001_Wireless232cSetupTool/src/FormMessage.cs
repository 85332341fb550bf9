/*
 * Cancel-only message window: the constructors set the label text and optionally the button
 * caption, and the button closes the form with DialogResult.Cancel, which is what ShowDialog
 * returns to its caller.
 */
using System;
using System.Windows.Forms;

namespace Wireless232c_SetupTool
{
    public partial class FormMessage : Form
    {
        public FormMessage()
        {
            InitializeComponent();
        }

        public FormMessage(string strMessage)
        {
            InitializeComponent();
            lb_Message.Text = strMessage;
        }

        public FormMessage(string strMessage, string strButton)
        {
            InitializeComponent();
            lb_Message.Text = strMessage;
            bt_Cancel.Text = strButton;
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
           DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
