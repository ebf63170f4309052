using System;
using System.Drawing;
using System.Windows.Forms;

namespace zalvevio.OutlookZipper.Forms
{
    /// <summary>
    /// Shows a message and a progress bar while an action runs. Once the dialog is shown it calls
    /// the action with itself and the state, on the UI thread; the action closes the dialog.
    /// </summary>
    public class ProgressDialog<T> : OutlookZipperForm
    {
        private readonly Label lblMessage = new Label();
        private readonly ProgressBar progressBar = new ProgressBar();

        public ProgressDialog(Action<object, T> action, T state)
        {
            lblMessage.SetBounds(12, 12, 360, 20);
            progressBar.SetBounds(12, 40, 360, 23);
            Controls.Add(lblMessage);
            Controls.Add(progressBar);
            BackColor = SystemColors.Window;
            ClientSize = new Size(384, 75);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Shown += (sender, e) => action(this, state);
        }

        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        public int ProgressMinimum
        {
            get { return progressBar.Minimum; }
            set { progressBar.Minimum = value; }
        }

        public int ProgressMaximum
        {
            get { return progressBar.Maximum; }
            set { progressBar.Maximum = value; }
        }

        /// <summary>
        /// The bar is repainted at once, since the action keeps the UI thread busy.
        /// </summary>
        public int ProgressValue
        {
            get { return progressBar.Value; }
            set
            {
                progressBar.Value = value;
                progressBar.Update();
            }
        }
    }
}
