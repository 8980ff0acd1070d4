/*
 * Holds a modal registration dialog. Register, or Enter through AcceptButton, calls the web
 * service's Register with the text of both boxes. Its answer decides what is shown, logged and
 * stored in Application. Cancel or Escape closes the dialog through the Cancel button's
 * DialogResult.
 */
using System;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer.Logging;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Sends the user name and registration key to the web service. Only an accepting answer
    /// sets Application.UserName and Application.Registered and closes the dialog with OK; a
    /// refusal or a failed call is reported and the dialog stays open.
    /// </summary>
    public class RegisterForm : Form
    {
        #region Private Member Variables

        private Label lblUserName;
        private TextBox txtUserName;
        private Label lblKey;
        private TextBox txtKey;
        private Button btnRegister;
        private Button btnCancel;

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Creates the dialog.
        /// </summary>
        public RegisterForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
        }

        /// <summary>
        /// components stays null unless the designer adds components, and the base class disposes
        /// the controls.
        /// </summary>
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
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblKey = new System.Windows.Forms.Label();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.btnRegister = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(12, 15);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(100, 20);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "User name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(118, 12);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(220, 20);
            this.txtUserName.TabIndex = 1;
            // 
            // lblKey
            // 
            this.lblKey.Location = new System.Drawing.Point(12, 41);
            this.lblKey.Name = "lblKey";
            this.lblKey.Size = new System.Drawing.Size(100, 20);
            this.lblKey.TabIndex = 2;
            this.lblKey.Text = "Registration key:";
            // 
            // txtKey
            // 
            this.txtKey.Location = new System.Drawing.Point(118, 38);
            this.txtKey.Name = "txtKey";
            this.txtKey.Size = new System.Drawing.Size(220, 20);
            this.txtKey.TabIndex = 3;
            // 
            // btnRegister
            // 
            this.btnRegister.Location = new System.Drawing.Point(182, 72);
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.Size = new System.Drawing.Size(75, 23);
            this.btnRegister.TabIndex = 4;
            this.btnRegister.Text = "&Register";
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(263, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // RegisterForm
            // 
            this.AcceptButton = this.btnRegister;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(350, 107);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.btnRegister);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegisterForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Registration";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region UI Code

        /// <summary>
        /// Only the service's answer is guarded, so a failure later on is not reported as an
        /// unreachable service.
        /// </summary>
        private void btnRegister_Click(object sender, EventArgs e)
        {
            // The variable is declared outside the try so it can be read after it. The catch
            // returns, so it is always assigned when read.
            bool accepted;
            try
            {
                // Each click creates a new proxy.
                localhost.Service service = new localhost.Service();
                // Both texts are sent exactly as typed, with no trimming, and empty boxes are sent
                // too.
                accepted = service.Register(txtUserName.Text, txtKey.Text);
            }
            catch (Exception ex)
            {
                // The message names the exception so the user can see why the call failed.
                MessageBox.Show("Can't reach the registration service. Error: " + ex.Message, "Data Recall",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.WriteToLog("Can't reach the registration service. Error: " + ex.Message, EntryType.Warning);
                // Returning leaves the dialog open, so the user can try again.
                return;
            }

            if (accepted)
            {
                // The stored name is the same text that the service accepted.
                Application.UserName = txtUserName.Text;
                Application.Registered = true;
                Application.WriteToLog("Application registered to " + txtUserName.Text, EntryType.Info);
                MessageBox.Show("Thank you for registering.", "Data Recall", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                // btnRegister has no DialogResult of its own, so only this line closes the dialog.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // A refusal is only shown, not logged, and the dialog stays open for another
                // attempt.
                MessageBox.Show("The registration key was refused.", "Data Recall", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
        }

        #endregion
    }
}
