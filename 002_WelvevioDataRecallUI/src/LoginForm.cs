using System;
using System.Drawing;
using System.Windows.Forms;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Asks for the password of a protected file. The password can be typed or clicked in on the
    /// virtual keyboard, which opens below this form.
    /// </summary>
    public class LoginForm : Form
    {
        #region Private Member Variables

        private Label lblPassword;
        private TextBox txtPassword;
        private Button btnKeyboard;
        private Button btnOK;
        private Button btnCancel;

        // Created on the first click of the Keyboard button.
        private VirtualKeyboardForm vkForm;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="LoginForm"/> class.
        /// </summary>
        public LoginForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the password entered.
        /// </summary>
        public string Password
        {
            get { return txtPassword.Text; }
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnKeyboard = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 15);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 0;
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(80, 12);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(200, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // btnKeyboard
            // 
            this.btnKeyboard.Location = new System.Drawing.Point(12, 48);
            this.btnKeyboard.Name = "btnKeyboard";
            this.btnKeyboard.Size = new System.Drawing.Size(75, 23);
            this.btnKeyboard.TabIndex = 2;
            this.btnKeyboard.Text = "&Keyboard";
            this.btnKeyboard.Click += new System.EventHandler(this.btnKeyboard_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(124, 48);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            // 
            // LoginForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(292, 83);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnKeyboard);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Data Recall - Password";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LoginForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region UI Code

        /// <summary>
        /// Shows the virtual keyboard just below this form; the keyboard is borderless and placed
        /// manually, so its Location is set here.
        /// </summary>
        private void btnKeyboard_Click(object sender, EventArgs e)
        {
            if (vkForm == null)
            {
                vkForm = new VirtualKeyboardForm();
                vkForm.KeyClick += new EventHandler<VkEventArgs>(vkForm_KeyClick);
            }
            vkForm.Location = new Point(this.Left, this.Bottom);
            vkForm.Show(this);
        }

        /// <summary>
        /// Types the key into the password box: the Space key gives a space, and Caps or Shift
        /// gives the upper case.
        /// </summary>
        private void vkForm_KeyClick(object sender, VkEventArgs e)
        {
            string text = e.KeyText == "Space" ? " " : e.KeyText;
            if (e.Shift)
                text = text.ToUpperInvariant();
            txtPassword.AppendText(text);
        }

        /// <summary>
        /// The keyboard goes with the form.
        /// </summary>
        private void LoginForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (vkForm != null)
                vkForm.Close();
        }

        #endregion
    }
}
