/*
 * Shows a fixed text under a given title. The constructor stores both values, and the Load handler
 * copies them into the caption and the read-only box.
 */
using System;
using System.Windows.Forms;

namespace zalvevio.OutlookZipper.Forms
{
    public partial class MessageDialog : OutlookZipperForm
    {
        private readonly string _title;
        private readonly string _message;

        public MessageDialog(string title, string message)
        {
            _title = title;
            _message = message;
            InitializeComponent();
        }

        private void MessageDialog_Load(object sender, EventArgs e)
        {
            this.Text = _title;
            txtMessage.Text = _message;
        }
    }
}
