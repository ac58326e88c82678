/*
 * Appends each message on a new line of a docked text box and scrolls to it, switching to the UI
 * thread when needed.
 */
using System.Windows.Forms;

namespace VELRALIX
{
    public partial class LogForm : Form
    {
        public static LogForm logform;

        public LogForm()
        {
            InitializeComponent();
        }

        public void log(string txt)
        {
            // Controls may only be touched on their creating thread; Invoke blocks until the
            // append runs there.
            if (this.InvokeRequired)
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    logEdit.AppendText("\r\n" + txt);
                    logEdit.ScrollToCaret();
                }));
            }
            else
            {
                this.logEdit.AppendText("\r\n" + txt);
                this.logEdit.ScrollToCaret();
            }
        }
    }
}
