/*
 * Sends the open document to the web service under the current user name, or downloads the stored
 * one and merges it into the open document. Each button creates its own service proxy and makes
 * one call. Any exception from that call, or from reading the downloaded content with the open
 * document's password, goes to ReportFailure, which shows and logs it, and the click ends there.
 * Only a completed transfer is logged as information and confirmed to the user.
 */
using System;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer;
using Welvevio.DataRecall.BusinessLayer.Logging;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Moves the open document through the web service under Application.UserName: Send stores
    /// it there, Receive fetches what is stored and merges it into the open document. The
    /// stored content is encrypted with the document password, so it can be received only into
    /// a document with the same password.
    /// </summary>
    public class WebSyncForm : Form
    {
        #region Private Member Variables

        private Label lblInfo;
        private Button btnSend;
        private Button btnReceive;
        private Button btnClose;

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Creates the dialog for Application.Document, which must be open.
        /// </summary>
        public WebSyncForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            // {0} is filled with the open document's own string form, so Application.Document must
            // already be set when the form is built.
            lblInfo.Text = String.Format("Send the document \"{0}\" to the web service, or receive the one stored there for user \"{1}\" and merge it in.",
                Application.Document, Application.UserName);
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnReceive = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(326, 48);
            this.lblInfo.TabIndex = 0;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(101, 72);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 1;
            this.btnSend.Text = "&Send";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnReceive
            // 
            this.btnReceive.Location = new System.Drawing.Point(182, 72);
            this.btnReceive.Name = "btnReceive";
            this.btnReceive.Size = new System.Drawing.Size(75, 23);
            this.btnReceive.TabIndex = 2;
            this.btnReceive.Text = "&Receive";
            this.btnReceive.Click += new System.EventHandler(this.btnReceive_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(263, 72);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            // 
            // WebSyncForm
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(350, 107);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnReceive);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebSyncForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Web Transfer";
            this.ResumeLayout(false);

        }
        #endregion

        #region UI Code

        private void btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                localhost.Service service = new localhost.Service();
                // The upload carries the whole document as the single string that SaveToString
                // produces.
                service.UploadDocument(Application.UserName, Application.Document.SaveToString());
            }
            catch (Exception ex)
            {
                ReportFailure(ex);
                // Returning here keeps a failed send out of the information log and skips the
                // success message.
                return;
            }

            Application.WriteToLog("Information file sent to the web service", EntryType.Info);
            MessageBox.Show("The document was sent.", "Data Recall", MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Nothing stored is reported as such. A stored document that does not read with this
        /// document's password fails in OpenFromString and is reported like a failed call.
        /// </summary>
        private void btnReceive_Click(object sender, EventArgs e)
        {
            Document received;
            try
            {
                localhost.Service service = new localhost.Service();
                string content = service.DownloadDocument(Application.UserName);
                // Null and empty content both mean that nothing is stored for this user, and the
                // open document is left unchanged.
                if (String.IsNullOrEmpty(content))
                {
                    MessageBox.Show("There is no document to receive.", "Data Recall", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }
                // Only this path assigns received; every other path returns, which lets the merge
                // below use it.
                received = Document.OpenFromString(content, Application.Document.Password);
            }
            catch (Exception ex)
            {
                ReportFailure(ex);
                return;
            }

            // Reached only after the download and the read both succeeded; a failure in either
            // returns before the open document is touched.
            Application.Document.Combine(received);
            Application.WriteToLog("Information file received from the web service and merged", EntryType.Info);
            MessageBox.Show("The received document was merged into the open one.", "Data Recall",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private static void ReportFailure(Exception ex)
        {
            // The same text goes to the user and, at Warning level, to the log.
            MessageBox.Show("Web transfer failed. Error: " + ex.Message, "Data Recall", MessageBoxButtons.OK,
                MessageBoxIcon.Warning);
            Application.WriteToLog("Web transfer failed. Error: " + ex.Message, EntryType.Warning);
        }

        #endregion
    }
}
