/*
 * Captures the open document once, in _document, and makes every edit on it directly. The list box
 * holds the document's own Category objects, and each row of the field list carries its Field in
 * Tag. SelectedCategory and SelectedField read the current selection back from those controls.
 * ShowFields rebuilds the field list from the selected category after every edit. Each edit only
 * sets _changed, and FormClosed turns that flag into a single ResetBindings call.
 */
using System;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Edits the categories of the document open in <see cref="Application"/>: adds a category
    /// (name and description) or deletes one, and in the selected category adds, deletes or
    /// retypes a field through the Category methods, so that the category's entries follow. Each
    /// edit is made on the document at once; closing the form tells the document that its
    /// categories changed.
    /// </summary>
    public class CategoryEditorForm : Form
    {
        #region Private Member Variables

        private GroupBox gbCategories;
        private ListBox lstCategories;
        private Label lblCategoryName;
        private TextBox txtCategoryName;
        private Label lblCategoryDescription;
        private TextBox txtCategoryDescription;
        private Button btnAddCategory;
        private Button btnDeleteCategory;
        private GroupBox gbFields;
        private ListView lvFields;
        private ColumnHeader chFieldName;
        private ColumnHeader chFieldType;
        private Label lblFieldName;
        private TextBox txtFieldName;
        private Label lblFieldType;
        private ComboBox cboFieldType;
        private Button btnAddField;
        private Button btnDeleteField;
        private Button btnChangeType;
        private Button btnOK;

        /// <summary>
        /// The document open at construction; all edits go to it, even if Application's document
        /// changes while the form is open.
        /// </summary>
        private readonly Document _document;
        private readonly bool _addNewNow;
        /// <summary>
        /// Set by every edit and read once, on close, so ResetBindings runs at most once per visit
        /// and not at all when nothing was edited.
        /// </summary>
        private bool _changed;

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Creates the editor for the open document.
        /// </summary>
        /// <param name="addNewNow">True to start with a new category: the focus is in the new
        /// category's name and Enter adds it.</param>
        public CategoryEditorForm(bool addNewNow)
        {
            InitializeComponent();

            _document = Application.Document;
            _addNewNow = addNewNow;
            // The combo holds FieldType values themselves, so SelectedItem casts straight back to
            // FieldType and can be set from a field's Type.
            foreach (FieldType type in Enum.GetValues(typeof(FieldType)))
                cboFieldType.Items.Add(type);
            cboFieldType.SelectedIndex = 0;
            // Without addNewNow no AcceptButton is set until a category is added, so Enter does
            // nothing at first.
            if (addNewNow)
                this.AcceptButton = this.btnAddCategory;

            // The items are the document's own Category objects, so IndexOf and Remove below find
            // the same instances.
            foreach (Category category in _document.Categories)
                lstCategories.Items.Add(category);
            if (!addNewNow && lstCategories.Items.Count > 0)
            {
                // Starts on the category the main window has active when the list holds it, else
                // on the first; a null or unlisted ActiveCategory gives -1 and so index 0.
                int active = Application.ActiveCategory == null ? -1 : lstCategories.Items.IndexOf(Application.ActiveCategory);
                lstCategories.SelectedIndex = active >= 0 ? active : 0;
            }
            // Needed where no selection was set (addNewNow or no categories): no
            // SelectedIndexChanged fires, so only this call disables the field group.
            ShowFields();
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
            this.gbCategories = new System.Windows.Forms.GroupBox();
            this.lstCategories = new System.Windows.Forms.ListBox();
            this.lblCategoryName = new System.Windows.Forms.Label();
            this.txtCategoryName = new System.Windows.Forms.TextBox();
            this.lblCategoryDescription = new System.Windows.Forms.Label();
            this.txtCategoryDescription = new System.Windows.Forms.TextBox();
            this.btnAddCategory = new System.Windows.Forms.Button();
            this.btnDeleteCategory = new System.Windows.Forms.Button();
            this.gbFields = new System.Windows.Forms.GroupBox();
            this.lvFields = new System.Windows.Forms.ListView();
            this.chFieldName = new System.Windows.Forms.ColumnHeader();
            this.chFieldType = new System.Windows.Forms.ColumnHeader();
            this.lblFieldName = new System.Windows.Forms.Label();
            this.txtFieldName = new System.Windows.Forms.TextBox();
            this.lblFieldType = new System.Windows.Forms.Label();
            this.cboFieldType = new System.Windows.Forms.ComboBox();
            this.btnAddField = new System.Windows.Forms.Button();
            this.btnDeleteField = new System.Windows.Forms.Button();
            this.btnChangeType = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.gbCategories.SuspendLayout();
            this.gbFields.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbCategories
            // 
            this.gbCategories.Controls.Add(this.lstCategories);
            this.gbCategories.Controls.Add(this.lblCategoryName);
            this.gbCategories.Controls.Add(this.txtCategoryName);
            this.gbCategories.Controls.Add(this.lblCategoryDescription);
            this.gbCategories.Controls.Add(this.txtCategoryDescription);
            this.gbCategories.Controls.Add(this.btnAddCategory);
            this.gbCategories.Controls.Add(this.btnDeleteCategory);
            this.gbCategories.Location = new System.Drawing.Point(8, 8);
            this.gbCategories.Name = "gbCategories";
            this.gbCategories.Size = new System.Drawing.Size(232, 344);
            this.gbCategories.TabIndex = 0;
            this.gbCategories.TabStop = false;
            this.gbCategories.Text = "Categories";
            // 
            // lstCategories
            // 
            this.lstCategories.IntegralHeight = false;
            this.lstCategories.Location = new System.Drawing.Point(8, 20);
            this.lstCategories.Name = "lstCategories";
            this.lstCategories.Size = new System.Drawing.Size(216, 172);
            this.lstCategories.TabIndex = 0;
            this.lstCategories.SelectedIndexChanged += new System.EventHandler(this.lstCategories_SelectedIndexChanged);
            // 
            // lblCategoryName
            // 
            this.lblCategoryName.Location = new System.Drawing.Point(8, 200);
            this.lblCategoryName.Name = "lblCategoryName";
            this.lblCategoryName.Size = new System.Drawing.Size(216, 16);
            this.lblCategoryName.TabIndex = 1;
            this.lblCategoryName.Text = "New category name:";
            // 
            // txtCategoryName
            // 
            this.txtCategoryName.Location = new System.Drawing.Point(8, 216);
            this.txtCategoryName.Name = "txtCategoryName";
            this.txtCategoryName.Size = new System.Drawing.Size(216, 21);
            this.txtCategoryName.TabIndex = 2;
            // 
            // lblCategoryDescription
            // 
            this.lblCategoryDescription.Location = new System.Drawing.Point(8, 244);
            this.lblCategoryDescription.Name = "lblCategoryDescription";
            this.lblCategoryDescription.Size = new System.Drawing.Size(216, 16);
            this.lblCategoryDescription.TabIndex = 3;
            this.lblCategoryDescription.Text = "Description:";
            // 
            // txtCategoryDescription
            // 
            this.txtCategoryDescription.Location = new System.Drawing.Point(8, 260);
            this.txtCategoryDescription.Multiline = true;
            this.txtCategoryDescription.Name = "txtCategoryDescription";
            this.txtCategoryDescription.Size = new System.Drawing.Size(216, 40);
            this.txtCategoryDescription.TabIndex = 4;
            // 
            // btnAddCategory
            // 
            this.btnAddCategory.Location = new System.Drawing.Point(8, 308);
            this.btnAddCategory.Name = "btnAddCategory";
            this.btnAddCategory.Size = new System.Drawing.Size(104, 24);
            this.btnAddCategory.TabIndex = 5;
            this.btnAddCategory.Text = "Add Category";
            this.btnAddCategory.Click += new System.EventHandler(this.btnAddCategory_Click);
            // 
            // btnDeleteCategory
            // 
            this.btnDeleteCategory.Location = new System.Drawing.Point(120, 308);
            this.btnDeleteCategory.Name = "btnDeleteCategory";
            this.btnDeleteCategory.Size = new System.Drawing.Size(104, 24);
            this.btnDeleteCategory.TabIndex = 6;
            this.btnDeleteCategory.Text = "Delete Category";
            this.btnDeleteCategory.Click += new System.EventHandler(this.btnDeleteCategory_Click);
            // 
            // gbFields
            // 
            this.gbFields.Controls.Add(this.lvFields);
            this.gbFields.Controls.Add(this.lblFieldName);
            this.gbFields.Controls.Add(this.txtFieldName);
            this.gbFields.Controls.Add(this.lblFieldType);
            this.gbFields.Controls.Add(this.cboFieldType);
            this.gbFields.Controls.Add(this.btnAddField);
            this.gbFields.Controls.Add(this.btnDeleteField);
            this.gbFields.Controls.Add(this.btnChangeType);
            this.gbFields.Location = new System.Drawing.Point(248, 8);
            this.gbFields.Name = "gbFields";
            this.gbFields.Size = new System.Drawing.Size(296, 344);
            this.gbFields.TabIndex = 1;
            this.gbFields.TabStop = false;
            this.gbFields.Text = "Fields of the selected category";
            // 
            // lvFields
            // 
            this.lvFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFieldName,
            this.chFieldType});
            this.lvFields.FullRowSelect = true;
            this.lvFields.HideSelection = false;
            this.lvFields.Location = new System.Drawing.Point(8, 20);
            this.lvFields.MultiSelect = false;
            this.lvFields.Name = "lvFields";
            this.lvFields.Size = new System.Drawing.Size(280, 216);
            this.lvFields.TabIndex = 0;
            this.lvFields.View = System.Windows.Forms.View.Details;
            this.lvFields.SelectedIndexChanged += new System.EventHandler(this.lvFields_SelectedIndexChanged);
            // 
            // chFieldName
            // 
            this.chFieldName.Text = "Field";
            this.chFieldName.Width = 170;
            // 
            // chFieldType
            // 
            this.chFieldType.Text = "Type";
            this.chFieldType.Width = 90;
            // 
            // lblFieldName
            // 
            this.lblFieldName.Location = new System.Drawing.Point(8, 244);
            this.lblFieldName.Name = "lblFieldName";
            this.lblFieldName.Size = new System.Drawing.Size(168, 16);
            this.lblFieldName.TabIndex = 1;
            this.lblFieldName.Text = "New field name:";
            // 
            // txtFieldName
            // 
            this.txtFieldName.Location = new System.Drawing.Point(8, 260);
            this.txtFieldName.Name = "txtFieldName";
            this.txtFieldName.Size = new System.Drawing.Size(168, 21);
            this.txtFieldName.TabIndex = 2;
            // 
            // lblFieldType
            // 
            this.lblFieldType.Location = new System.Drawing.Point(184, 244);
            this.lblFieldType.Name = "lblFieldType";
            this.lblFieldType.Size = new System.Drawing.Size(104, 16);
            this.lblFieldType.TabIndex = 3;
            this.lblFieldType.Text = "Type:";
            // 
            // cboFieldType
            // 
            this.cboFieldType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFieldType.Location = new System.Drawing.Point(184, 260);
            this.cboFieldType.Name = "cboFieldType";
            this.cboFieldType.Size = new System.Drawing.Size(104, 21);
            this.cboFieldType.TabIndex = 4;
            // 
            // btnAddField
            // 
            this.btnAddField.Location = new System.Drawing.Point(8, 308);
            this.btnAddField.Name = "btnAddField";
            this.btnAddField.Size = new System.Drawing.Size(88, 24);
            this.btnAddField.TabIndex = 5;
            this.btnAddField.Text = "Add Field";
            this.btnAddField.Click += new System.EventHandler(this.btnAddField_Click);
            // 
            // btnDeleteField
            // 
            this.btnDeleteField.Location = new System.Drawing.Point(104, 308);
            this.btnDeleteField.Name = "btnDeleteField";
            this.btnDeleteField.Size = new System.Drawing.Size(88, 24);
            this.btnDeleteField.TabIndex = 6;
            this.btnDeleteField.Text = "Delete Field";
            this.btnDeleteField.Click += new System.EventHandler(this.btnDeleteField_Click);
            // 
            // btnChangeType
            // 
            this.btnChangeType.Location = new System.Drawing.Point(200, 308);
            this.btnChangeType.Name = "btnChangeType";
            this.btnChangeType.Size = new System.Drawing.Size(88, 24);
            this.btnChangeType.TabIndex = 7;
            this.btnChangeType.Text = "Change Type";
            this.btnChangeType.Click += new System.EventHandler(this.btnChangeType_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(464, 360);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 24);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            // 
            // CategoryEditorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(552, 392);
            this.Controls.Add(this.gbCategories);
            this.Controls.Add(this.gbFields);
            this.Controls.Add(this.btnOK);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CategoryEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Category Editor";
            this.Shown += new System.EventHandler(this.CategoryEditorForm_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CategoryEditorForm_FormClosed);
            this.gbCategories.ResumeLayout(false);
            this.gbCategories.PerformLayout();
            this.gbFields.ResumeLayout(false);
            this.gbFields.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region UI Code

        private Category SelectedCategory
        {
            // Null when nothing is selected; ShowFields and the delete handler treat that as no
            // category.
            get { return lstCategories.SelectedItem as Category; }
        }

        private Field SelectedField
        {
            // The Tag holds the Field object that ShowFields stored, so edits act on the
            // category's own field.
            get { return lvFields.SelectedItems.Count > 0 ? (Field)lvFields.SelectedItems[0].Tag : null; }
        }

        /// <summary>
        /// Lists the selected category's fields, each with its type.
        /// </summary>
        private void ShowFields()
        {
            // The list is rebuilt from scratch, which also drops the field selection.
            lvFields.Items.Clear();
            if (SelectedCategory != null)
            {
                foreach (Field field in SelectedCategory.Fields)
                {
                    ListViewItem item = new ListViewItem(new string[] { field.Name, field.Type.ToString() });
                    item.Tag = field;
                    lvFields.Items.Add(item);
                }
            }
            // The field buttons rely on this, since they use SelectedCategory without a null
            // check.
            gbFields.Enabled = SelectedCategory != null;
        }

        private void CategoryEditorForm_Shown(object sender, EventArgs e)
        {
            // Done in Shown rather than in the constructor, because a control cannot take focus
            // before its form is visible.
            if (_addNewNow)
                txtCategoryName.Focus();
        }

        private void lstCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowFields();
        }

        private void lvFields_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Preselects the field's current type, so Change Type starts from it.
            if (SelectedField != null)
                cboFieldType.SelectedItem = SelectedField.Type;
        }

        private void btnAddCategory_Click(object sender, EventArgs e)
        {
            // A blank or all-space name adds nothing. The stored name is trimmed, but the
            // description is kept as typed.
            if (txtCategoryName.Text.Trim() == "")
                return;

            Category category = new Category();
            category.Name = txtCategoryName.Text.Trim();
            category.Description = txtCategoryDescription.Text;
            // Added to the document before the list, so both keep the same order with the new
            // category last.
            _document.Categories.Add(category);
            _changed = true;

            // Items.Add returns the new index; selecting it fires SelectedIndexChanged, which
            // shows the new category's empty field list.
            lstCategories.SelectedIndex = lstCategories.Items.Add(category);
            txtCategoryName.Text = "";
            txtCategoryDescription.Text = "";
            // The new category's fields come next, so Enter now adds a field.
            this.AcceptButton = this.btnAddField;
            txtFieldName.Focus();
        }

        /// <summary>
        /// Deletes the selected category with all its entries, once the user agrees.
        /// </summary>
        private void btnDeleteCategory_Click(object sender, EventArgs e)
        {
            Category category = SelectedCategory;
            if (category == null
                || MessageBox.Show("Delete the category " + category.Name + " and its " + category.Entries.Count + " entries?",
                    "Data Recall", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            _document.Categories.Remove(category);
            _changed = true;

            lstCategories.Items.Remove(category);
            // The selection moves to the first remaining category; with none left, ShowFields
            // disables the field group.
            if (lstCategories.Items.Count > 0)
                lstCategories.SelectedIndex = 0;
            ShowFields();
        }

        /// <summary>
        /// Adds a field of the chosen type; every entry of the category gets an empty value for it.
        /// A name the category already has is refused: values are matched to fields by name.
        /// </summary>
        private void btnAddField_Click(object sender, EventArgs e)
        {
            if (txtFieldName.Text.Trim() == "")
                return;
            // The trimmed name is compared case-sensitively, so "PIN" and "pin" can both exist.
            foreach (Field field in SelectedCategory.Fields)
            {
                if (field.Name == txtFieldName.Text.Trim())
                {
                    MessageBox.Show("The category " + SelectedCategory.Name + " already has a field named " + field.Name + ".",
                        "Data Recall", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // The trimmed name is stored, the same text the duplicate check compared.
            SelectedCategory.AddField(txtFieldName.Text.Trim(), (FieldType)cboFieldType.SelectedItem);
            _changed = true;
            txtFieldName.Text = "";
            ShowFields();
        }

        /// <summary>
        /// Deletes the selected field and its value in every entry of the category, once the user
        /// agrees.
        /// </summary>
        private void btnDeleteField_Click(object sender, EventArgs e)
        {
            Field field = SelectedField;
            if (field == null
                || MessageBox.Show("Delete the field " + field.Name + " and its value in every entry?",
                    "Data Recall", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // The Field from the row's Tag is passed, and ShowFields then drops the deleted row.
            SelectedCategory.DeleteField(field);
            _changed = true;
            ShowFields();
        }

        /// <summary>
        /// Gives the selected field, and its value in every entry, the chosen type.
        /// </summary>
        private void btnChangeType_Click(object sender, EventArgs e)
        {
            Field field = SelectedField;
            if (field == null)
                return;

            // Choosing the type the field already has still calls ChangeFieldType and marks the
            // form as changed.
            SelectedCategory.ChangeFieldType(field, (FieldType)cboFieldType.SelectedItem);
            _changed = true;
            ShowFields();
        }

        /// <summary>
        /// Retyping a field raises no change event, nor does any field edit in a template category
        /// (the templates build their own field list), so once anything was edited the document is
        /// told here that its categories changed, which marks it changed and lets the main window
        /// rebuild.
        /// </summary>
        private void CategoryEditorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing without any edit resets nothing, so an untouched document is not marked
            // changed by this form.
            if (_changed)
                _document.Categories.ResetBindings();
        }

        #endregion
    }
}
