/*
 * Shows a log file read-only in a multiline text box that scrolls both ways without wrapping. The
 * constructor builds the controls, then loads the whole file in one read. The Close button is also
 * the form's cancel button, so Escape closes the form with DialogResult.Cancel.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Shows the text of the log file, read-only.
    /// </summary>
    public class FrmLogView : Form
    {
        #region Private Member Variables

        private TextBox txtLog;
        private Button btnClose;

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Creates the view of the given log file. A log not written yet shows as empty.
        /// </summary>
        /// <param name="logFileName">Full path of the log file.</param>
        public FrmLogView(string logFileName)
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // A missing file leaves the box empty instead of throwing. ReadAllText loads the whole
            // log into memory at once.
            if (File.Exists(logFileName))
                txtLog.Text = File.ReadAllText(logFileName);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IWindowForm Designer generated code

        private void InitializeComponent()
        {
            this.txtLog = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtLog
            // 
            this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLog.Location = new System.Drawing.Point(8, 8);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtLog.Size = new System.Drawing.Size(576, 320);
            this.txtLog.TabIndex = 1;
            this.txtLog.WordWrap = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(509, 336);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            // 
            // FrmLogView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(592, 368);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtLog);
            this.MinimizeBox = false;
            this.Name = "FrmLogView";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Log";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
