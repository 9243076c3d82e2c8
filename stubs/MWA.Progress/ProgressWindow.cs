// Stand-in for MWA.Progress, a third-party progress dialog that can't be had here:
// a small working replacement with only the members that ECBatch calls.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace MWA.Progress
{
    /// <summary>
    /// A dialog whose Begin, SetText, StepTo and End block until it has been shown, then run on its
    /// own thread through Invoke. After End closes it, these calls skip their work. Cancel only
    /// sets the flag that IsAborting returns.
    /// </summary>
    public interface IProgressCallback
    {
        void Begin(int minimum, int maximum);
        void SetText(string text);
        void StepTo(int val);
        bool IsAborting { get; }
        void End();
    }

    public class ProgressWindow : Form, IProgressCallback
    {
        private Label lblText = new Label();
        private ProgressBar progressBar = new ProgressBar();
        private Button btnCancel = new Button();
        private ManualResetEvent shownEvent = new ManualResetEvent(false);
        private bool bAborting = false;
        private bool bEnded = false;

        public ProgressWindow()
        {
            this.ClientSize = new Size(400, 100);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ControlBox = false;
            this.ShowInTaskbar = false;

            this.lblText.SetBounds(12, 10, 376, 20);
            this.progressBar.SetBounds(12, 35, 376, 20);
            this.btnCancel.SetBounds(313, 65, 75, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += delegate { bAborting = true; };
            this.Controls.AddRange(new Control[] { this.lblText, this.progressBar, this.btnCancel });
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            shownEvent.Set();
        }

        // Waits until the window is shown, then runs the call on the window's thread
        private void RunShown(MethodInvoker method)
        {
            shownEvent.WaitOne();
            if (!bEnded)
            {
                this.Invoke(method);
            }
        }

        public void Begin(int minimum, int maximum)
        {
            RunShown(delegate
            {
                this.progressBar.Minimum = minimum;
                this.progressBar.Maximum = maximum;
            });
        }

        public void SetText(string text)
        {
            RunShown(delegate { this.lblText.Text = text; });
        }

        public void StepTo(int val)
        {
            RunShown(delegate { this.progressBar.Value = val; });
        }

        public bool IsAborting
        {
            get
            {
                return bAborting;
            }
        }

        public void End()
        {
            RunShown(delegate
            {
                bEnded = true;
                this.Close();
            });
        }
    }
}
