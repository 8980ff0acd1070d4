/*
 * The constructor builds the field rows at run time inside the scrolling panel, one label and one
 * box per field, and keeps the boxes in _fieldBoxes. btnOK_Click reads those boxes by the same
 * index as category.Fields, so box i always belongs to field i. OK builds the Entry in its Click
 * handler before the dialog closes with DialogResult.OK. Cancel leaves Entry null, so a caller
 * should read Entry only after OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Asks for a new entry of a category: a title, a note and one box per field of the category,
    /// masked for Password fields.
    /// </summary>
    public class AddEntryForm : Form
    {
        #region Private Member Variables

        private Label lblTitle;
        private TextBox txtTitle;
        private Label lblNote;
        private TextBox txtNote;
        private Panel pnlFields;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Read both when the boxes are built and when the values are built. Its field list must
        /// keep the same count and order while the dialog is open, or _fieldBoxes[i] no longer
        /// matches Fields[i].
        /// </summary>
        private readonly Category _category;

        // One box per field, in the category's field order.
        private readonly List<TextBox> _fieldBoxes = new List<TextBox>();

        private Entry _entry;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of the <see cref="AddEntryForm"/> class for the category given.
        /// </summary>
        /// <param name="category">The category whose fields the entry gets.</param>
        public AddEntryForm(Category category)
        {
            InitializeComponent();

            _category = category;
            this.Text = "Add Entry - " + category.Name;

            for (int i = 0; i < category.Fields.Count; i++)
            {
                Field field = category.Fields[i];

                Label label = new Label();
                // Rows are 26 px apart, and each label sits 3 px below its box to line up the
                // text; field 2 gets its box at y 52 and its label at y 55. The panel is 260 px
                // high, so it scrolls after about ten fields.
                label.Location = new Point(0, i * 26 + 3);
                label.Size = new Size(220, 20);
                label.Text = field.Name + ":";

                TextBox box = new TextBox();
                box.Location = new Point(226, i * 26);
                box.Size = new Size(200, 20);
                // Only Password fields are masked; every other type gets a plain text box.
                if (field.Type == FieldType.Password)
                    box.PasswordChar = '*';

                pnlFields.Controls.Add(label);
                pnlFields.Controls.Add(box);
                _fieldBoxes.Add(box);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the entry built when OK was clicked; null before that.
        /// </summary>
        public Entry Entry
        {
            get { return _entry; }
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.txtNote = new System.Windows.Forms.TextBox();
            this.pnlFields = new System.Windows.Forms.Panel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(30, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Title:";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(238, 12);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(200, 20);
            this.txtTitle.TabIndex = 1;
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new System.Drawing.Point(12, 41);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(33, 13);
            this.lblNote.TabIndex = 2;
            this.lblNote.Text = "Note:";
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(238, 38);
            this.txtNote.Multiline = true;
            this.txtNote.Name = "txtNote";
            this.txtNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtNote.Size = new System.Drawing.Size(200, 52);
            this.txtNote.TabIndex = 3;
            // 
            // pnlFields
            // 
            this.pnlFields.AutoScroll = true;
            this.pnlFields.Location = new System.Drawing.Point(12, 100);
            this.pnlFields.Name = "pnlFields";
            this.pnlFields.Size = new System.Drawing.Size(446, 260);
            this.pnlFields.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(302, 370);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(383, 370);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // AddEntryForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(470, 405);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.pnlFields);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEntryForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Entry";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region UI Code

        /// <summary>
        /// Builds the entry: one value per field, in the category's field order, holding the text
        /// typed in that field's box.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Entry entry = new Entry(txtTitle.Text);
            entry.Note = txtNote.Text;
            for (int i = 0; i < _category.Fields.Count; i++)
            {
                // The value takes the field's current name and type, and the box's text is passed
                // as typed. A new Value is made per field, so entries never share value objects.
                Value value = new Value(_category.Fields[i].Name, _category.Fields[i].Type);
                value.FieldValue = _fieldBoxes[i].Text;
                entry.Values.Add(value);
            }
            // Set last, so Entry stays null unless the whole entry was built.
            _entry = entry;
        }

        #endregion
    }
}
