/*
 * Collects the settings for a new information file and hands them back through read-only
 * properties, which the caller reads after ShowDialog returns OK. The constructor uses reflection
 * to fill the checked list with one instance of each Category subclass in the business layer's
 * Categories namespace. The file name can only be set through Browse, and OK stays disabled until
 * a name is set. Each read of Categories builds fresh copies of the ticked templates.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Asks for what a new file needs: its name, a description, an optional password and the
    /// category templates to start with.
    /// </summary>
    public class CreateDocumentForm : Form
    {
        #region Private Member Variables

        private Label lblFileName;
        private TextBox txtFileName;
        private Button btnBrowse;
        private Label lblDescription;
        private TextBox txtDescription;
        private CheckBox chkPasswordRequired;
        private TextBox txtPassword;
        private Label lblCategories;
        private CheckedListBox clbCategories;
        private Button btnOK;
        private Button btnCancel;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="CreateDocumentForm"/> class, listing one
        /// instance of every template in the business layer's Categories namespace, sorted by name.
        /// </summary>
        public CreateDocumentForm()
        {
            InitializeComponent();

            // Each matching type is created with Activator.CreateInstance, so every template class
            // there needs a public parameterless constructor, or this throws.
            foreach (Type type in typeof(Category).Assembly.GetTypes())
            {
                // Both tests are needed. The namespace check keeps out Category subclasses from
                // elsewhere in the assembly, and IsSubclassOf leaves out Category itself and any
                // non-Category types in that namespace.
                if (type.Namespace == "Welvevio.DataRecall.BusinessLayer.Categories" && type.IsSubclassOf(typeof(Category)))
                    clbCategories.Items.Add(Activator.CreateInstance(type));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the full path of the new file, as chosen with Browse.
        /// </summary>
        public string FileName
        {
            get { return txtFileName.Text; }
        }

        /// <summary>
        /// Gets the description of the file.
        /// </summary>
        public string FileDescription
        {
            get { return txtDescription.Text; }
        }

        /// <summary>
        /// Gets whether the file is protected by a password.
        /// </summary>
        public bool IsPasswordRequired
        {
            get { return chkPasswordRequired.Checked; }
        }

        /// <summary>
        /// Gets the password, or an empty string when none is required.
        /// </summary>
        public string Password
        {
            // Text typed before the box was unticked is ignored here, so unticking the box is
            // enough to drop the password.
            get { return chkPasswordRequired.Checked ? txtPassword.Text : ""; }
        }

        /// <summary>
        /// Gets a new list of plain categories made from the ticked templates, in the order shown:
        /// each with the template's name, description, icon and fields.
        /// </summary>
        public BindingList<Category> Categories
        {
            get
            {
                // Each read builds a new list and new Category objects. Edits to the result never
                // touch the template instances in the list box, and two reads give two separate
                // sets.
                BindingList<Category> categories = new BindingList<Category>();
                foreach (Category template in clbCategories.CheckedItems)
                {
                    Category category = new Category();
                    category.Name = template.Name;
                    category.Description = template.Description;
                    category.IconName = template.IconName;
                    // Only each field's name and type are passed on to AddField.
                    foreach (Field field in template.Fields)
                        category.AddField(field.Name, field.Type);
                    categories.Add(category);
                }
                return categories;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblFileName = new System.Windows.Forms.Label();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.chkPasswordRequired = new System.Windows.Forms.CheckBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblCategories = new System.Windows.Forms.Label();
            this.clbCategories = new System.Windows.Forms.CheckedListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFileName
            // 
            this.lblFileName.AutoSize = true;
            this.lblFileName.Location = new System.Drawing.Point(12, 15);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(26, 13);
            this.lblFileName.TabIndex = 0;
            this.lblFileName.Text = "File:";
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(100, 12);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.ReadOnly = true;
            this.txtFileName.Size = new System.Drawing.Size(210, 20);
            this.txtFileName.TabIndex = 1;
            this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(316, 10);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "&Browse...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(12, 41);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(63, 13);
            this.lblDescription.TabIndex = 3;
            this.lblDescription.Text = "Description:";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(100, 38);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(291, 20);
            this.txtDescription.TabIndex = 4;
            // 
            // chkPasswordRequired
            // 
            this.chkPasswordRequired.AutoSize = true;
            this.chkPasswordRequired.Location = new System.Drawing.Point(12, 66);
            this.chkPasswordRequired.Name = "chkPasswordRequired";
            this.chkPasswordRequired.Size = new System.Drawing.Size(75, 17);
            this.chkPasswordRequired.TabIndex = 5;
            this.chkPasswordRequired.Text = "Password:";
            this.chkPasswordRequired.CheckedChanged += new System.EventHandler(this.chkPasswordRequired_CheckedChanged);
            // 
            // txtPassword
            // 
            this.txtPassword.Enabled = false;
            this.txtPassword.Location = new System.Drawing.Point(100, 64);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(291, 20);
            this.txtPassword.TabIndex = 6;
            // 
            // lblCategories
            // 
            this.lblCategories.AutoSize = true;
            this.lblCategories.Location = new System.Drawing.Point(12, 94);
            this.lblCategories.Name = "lblCategories";
            this.lblCategories.Size = new System.Drawing.Size(140, 13);
            this.lblCategories.TabIndex = 7;
            this.lblCategories.Text = "Start with these categories:";
            // 
            // clbCategories
            // 
            this.clbCategories.CheckOnClick = true;
            this.clbCategories.Location = new System.Drawing.Point(12, 112);
            this.clbCategories.Name = "clbCategories";
            this.clbCategories.Size = new System.Drawing.Size(379, 214);
            this.clbCategories.Sorted = true;
            this.clbCategories.TabIndex = 8;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(235, 336);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(316, 336);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            // 
            // CreateDocumentForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(403, 371);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.chkPasswordRequired);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblCategories);
            this.Controls.Add(this.clbCategories);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateDocumentForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Information File";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region UI Code

        /// <summary>
        /// Picks where the new file goes; the name always ends in .drc.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Data Recall files (*.drc)|*.drc";
                dialog.DefaultExt = "drc";
                // AddExtension together with DefaultExt appends .drc to a name typed without an
                // extension. The dialog starts in the application data folder.
                dialog.AddExtension = true;
                dialog.InitialDirectory = Application.ApplicationDataFolder;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFileName.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// The file is written as soon as OK is clicked, so OK waits for a file name.
        /// </summary>
        private void txtFileName_TextChanged(object sender, EventArgs e)
        {
            // The box is read-only, so in practice only Browse changes the text. A cancelled
            // Browse leaves both the text and the button as they were.
            btnOK.Enabled = txtFileName.Text != "";
        }

        private void chkPasswordRequired_CheckedChanged(object sender, EventArgs e)
        {
            // The password box starts disabled in InitializeComponent, which matches the check box
            // starting unticked.
            txtPassword.Enabled = chkPasswordRequired.Checked;
        }

        #endregion
    }
}
