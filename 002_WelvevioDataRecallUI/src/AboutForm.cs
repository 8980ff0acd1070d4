/*
 * Builds a fixed-size dialog whose controls are laid out in InitializeComponent, then fills the
 * version and last-update labels from Application in the constructor. OK is both the accept and
 * the cancel button, so Enter and Escape both close it with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Shows the program's name, version and date of the last update.
    /// </summary>
    public class AboutForm : Form
    {
        #region Private Member Variables

        private Label lblName;
        private Label lblVersion;
        private Label lblLastUpdate;
        private Button btnOK;

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Creates the dialog with <see cref="Application.Version"/> and
        /// <see cref="Application.LastUpdate"/>.
        /// </summary>
        public AboutForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // These two labels get no text in InitializeComponent and are only created there, so
            // they are filled here, after that call.
            lblVersion.Text = "Version " + Application.Version;
            lblLastUpdate.Text = "Last update " + Application.LastUpdate;
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; the labels and button are freed by the
            // base class as child controls.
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
            this.lblName = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblLastUpdate = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold);
            this.lblName.Location = new System.Drawing.Point(16, 16);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(240, 28);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Data Recall";
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(16, 52);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(240, 16);
            this.lblVersion.TabIndex = 1;
            // 
            // lblLastUpdate
            // 
            this.lblLastUpdate.Location = new System.Drawing.Point(16, 72);
            this.lblLastUpdate.Name = "lblLastUpdate";
            this.lblLastUpdate.Size = new System.Drawing.Size(240, 16);
            this.lblLastUpdate.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(181, 100);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            // 
            // AboutForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(272, 136);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblLastUpdate);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Data Recall";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
