/*
 * Searches every entry of the open document for a typed text and lets the user pick one match.
 * Find, or Enter since it is the accept button, refills the result list, and each row carries its
 * Entry in its Tag. Selecting a row enables OK, which copies that row's Entry into the field
 * behind the Entry property and closes the dialog. The caller shows the dialog and reads Entry
 * afterwards; Cancel or Escape leaves it null.
 */
using System;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Finds a text in the open document's entries (title, note and field values, ignoring case),
    /// lists the matches with their category and returns the one chosen in <see cref="Entry"/>.
    /// </summary>
    public class SearchForm : Form
    {
        #region Private Member Variables

        private Label lblFind;
        private TextBox txtFind;
        private Button btnFind;
        private ListView lvResults;
        private ColumnHeader chEntry;
        private ColumnHeader chCategory;
        private Label lblStatus;
        private Button btnOK;
        private Button btnCancel;

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Set only in btnOK_Click, from the Tag of the selected row.
        /// </summary>
        private Entry _entry;

        #endregion

        #region Public Properties

        /// <summary>
        /// The entry chosen when the dialog closed with OK; null otherwise.
        /// </summary>
        public Entry Entry
        {
            get { return _entry; }
        }

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Creates the dialog; it searches <see cref="Application.Document"/>.
        /// </summary>
        public SearchForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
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
            this.lblFind = new System.Windows.Forms.Label();
            this.txtFind = new System.Windows.Forms.TextBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.lvResults = new System.Windows.Forms.ListView();
            this.chEntry = new System.Windows.Forms.ColumnHeader();
            this.chCategory = new System.Windows.Forms.ColumnHeader();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFind
            // 
            this.lblFind.Location = new System.Drawing.Point(8, 12);
            this.lblFind.Name = "lblFind";
            this.lblFind.Size = new System.Drawing.Size(40, 16);
            this.lblFind.TabIndex = 0;
            this.lblFind.Text = "Find:";
            // 
            // txtFind
            // 
            this.txtFind.Location = new System.Drawing.Point(48, 8);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(256, 20);
            this.txtFind.TabIndex = 1;
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(312, 7);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(80, 23);
            this.btnFind.TabIndex = 2;
            this.btnFind.Text = "&Find";
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // lvResults
            // 
            this.lvResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chEntry,
            this.chCategory});
            this.lvResults.FullRowSelect = true;
            this.lvResults.HideSelection = false;
            this.lvResults.Location = new System.Drawing.Point(8, 40);
            this.lvResults.MultiSelect = false;
            this.lvResults.Name = "lvResults";
            this.lvResults.Size = new System.Drawing.Size(384, 192);
            this.lvResults.TabIndex = 3;
            this.lvResults.View = System.Windows.Forms.View.Details;
            this.lvResults.SelectedIndexChanged += new System.EventHandler(this.lvResults_SelectedIndexChanged);
            // 
            // chEntry
            // 
            this.chEntry.Text = "Entry";
            this.chEntry.Width = 200;
            // 
            // chCategory
            // 
            this.chCategory.Text = "Category";
            this.chCategory.Width = 160;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(8, 244);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(216, 16);
            this.lblStatus.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(232, 240);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(317, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // SearchForm
            // 
            this.AcceptButton = this.btnFind;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 272);
            this.Controls.Add(this.lblFind);
            this.Controls.Add(this.txtFind);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.lvResults);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Search";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region UI Code

        /// <summary>
        /// Lists every entry of every category that contains the text, in document order.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            // Clearing first keeps the rows of an earlier search from mixing with this one.
            lvResults.Items.Clear();
            foreach (Category category in Application.Document.Categories)
            {
                foreach (Entry entry in category.Entries)
                {
                    // An empty search text matches every entry that has a non-null title, note or
                    // field value, because IndexOf returns 0 for an empty string.
                    if (Matches(entry, txtFind.Text))
                    {
                        ListViewItem item = new ListViewItem(new string[] { entry.Title, category.Name });
                        // The Tag holds the Entry itself, so btnOK_Click reads it back directly
                        // instead of searching again.
                        item.Tag = entry;
                        lvResults.Items.Add(item);
                    }
                }
            }

            if (lvResults.Items.Count == 0)
                lblStatus.Text = "No entries found";
            else
                lblStatus.Text = lvResults.Items.Count + " entries found";
        }

        private void lvResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK is enabled only while a row is selected, which btnOK_Click relies on when it
            // reads SelectedItems[0].
            btnOK.Enabled = lvResults.SelectedItems.Count > 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            _entry = (Entry)lvResults.SelectedItems[0].Tag;
            // Setting DialogResult on a modal form closes it and returns OK to the caller of
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// True when the title, the note or any field value contains the text, ignoring case.
        /// </summary>
        private static bool Matches(Entry entry, string text)
        {
            // Checks stop at the first hit: the title, then the note, then each field value in
            // order.
            if (Contains(entry.Title, text) || Contains(entry.Note, text))
                return true;

            foreach (Value value in entry.Values)
            {
                if (Contains(value.FieldValue, text))
                    return true;
            }
            return false;
        }

        private static bool Contains(string source, string text)
        {
            // A null title, note or value counts as no match instead of throwing, and case is
            // compared by the current culture's rules.
            return source != null && source.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        #endregion
    }
}
