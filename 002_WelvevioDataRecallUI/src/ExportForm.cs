/*
 * Lets the user pick an export format and a target file, then writes all categories of the open
 * document through the chosen IExport. Each list row carries its IExport in Tag, and
 * SelectedExport reads it back, so the selection handler, Browse and Export all act on the same
 * object. Selecting a row resets the proposed target and enables or disables the buttons. Export
 * sets the target on the format object, runs the export, and closes the dialog with OK only when
 * the export succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer;
using Welvevio.DataRecall.BusinessLayer.Export;
using Welvevio.DataRecall.BusinessLayer.Logging;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Exports all the categories of <see cref="Application.Document"/> to a file in one of the
    /// export formats, and writes the export to the log. Choosing a format proposes a file in the
    /// exports folder, named after the document, with the format's extension.
    /// </summary>
    public class ExportForm : Form
    {
        #region Private Member Variables

        private ListView lvFormats;
        private ColumnHeader chFormat;
        private ColumnHeader chDescription;
        private Label lblFile;
        private TextBox txtFile;
        private Button btnBrowse;
        private Button btnExport;
        private Button btnCancel;

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Creates the dialog with the CSV, HTML and XML formats listed and the first one chosen.
        /// </summary>
        public ExportForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // The order of this array decides which format is preselected: the CSVExport entry
            // comes first and is chosen below.
            foreach (IExport export in new IExport[] { new CSVExport(), new HTMLExport(), new XMLExport() })
            {
                ListViewItem item = new ListViewItem(new string[] { export.Name, export.Description });
                item.Tag = export;
                lvFormats.Items.Add(item);
            }
            // The handler is called directly, so the target path and the button states are set
            // here whether or not selecting the item raised SelectedIndexChanged.
            lvFormats.Items[0].Selected = true;
            lvFormats_SelectedIndexChanged(this, EventArgs.Empty);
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
            this.lvFormats = new System.Windows.Forms.ListView();
            this.chFormat = new System.Windows.Forms.ColumnHeader();
            this.chDescription = new System.Windows.Forms.ColumnHeader();
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvFormats
            // 
            this.lvFormats.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFormat,
            this.chDescription});
            this.lvFormats.FullRowSelect = true;
            this.lvFormats.HideSelection = false;
            this.lvFormats.Location = new System.Drawing.Point(8, 8);
            this.lvFormats.MultiSelect = false;
            this.lvFormats.Name = "lvFormats";
            this.lvFormats.Size = new System.Drawing.Size(448, 104);
            this.lvFormats.TabIndex = 0;
            this.lvFormats.View = System.Windows.Forms.View.Details;
            this.lvFormats.SelectedIndexChanged += new System.EventHandler(this.lvFormats_SelectedIndexChanged);
            // 
            // chFormat
            // 
            this.chFormat.Text = "Format";
            this.chFormat.Width = 150;
            // 
            // chDescription
            // 
            this.chDescription.Text = "Description";
            this.chDescription.Width = 280;
            // 
            // lblFile
            // 
            this.lblFile.Location = new System.Drawing.Point(8, 124);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(64, 16);
            this.lblFile.TabIndex = 1;
            this.lblFile.Text = "Target file:";
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(72, 120);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(352, 20);
            this.txtFile.TabIndex = 2;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(428, 119);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(28, 23);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(296, 152);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 4;
            this.btnExport.Text = "&Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(381, 152);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // ExportForm
            // 
            this.AcceptButton = this.btnExport;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(464, 184);
            this.Controls.Add(this.lvFormats);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region UI Code

        /// <summary>
        /// The format chosen in the list, or null when none is.
        /// </summary>
        private IExport SelectedExport
        {
            get
            {
                // MultiSelect is off, so at most one row is selected, and the first selected row
                // is the chosen one.
                if (lvFormats.SelectedItems.Count == 0)
                    return null;
                return (IExport)lvFormats.SelectedItems[0].Tag;
            }
        }

        /// <summary>
        /// Proposes the default target for the chosen format; the exports folder path ends with a
        /// separator.
        /// </summary>
        private void lvFormats_SelectedIndexChanged(object sender, EventArgs e)
        {
            IExport export = SelectedExport;
            btnExport.Enabled = export != null;
            btnBrowse.Enabled = export != null;
            // Choosing a format overwrites any path typed or browsed earlier. For example, with an
            // exports folder of C:\Exports\, a document that converts to the string Notes and an
            // extension of csv, the target becomes C:\Exports\Notes.csv.
            if (export != null)
                txtFile.Text = Application.ApplicationExportsFolder + Application.Document + "." + export.DefaultExtension;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Browse is only enabled while a format is selected, so SelectedExport is not null
            // here.
            string extension = SelectedExport.DefaultExtension;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // With the extension csv the filter reads CSV files (*.csv)|*.csv|All files
                // (*.*)|*.*, so the second choice allows any extension.
                dialog.Filter = String.Format("{0} files (*.{1})|*.{1}|All files (*.*)|*.*", extension.ToUpper(), extension);
                dialog.DefaultExt = extension;
                dialog.InitialDirectory = Application.ApplicationExportsFolder;
                // Only the name part of the current target is passed on. The dialog opens in the
                // exports folder, not in the folder of a typed path.
                dialog.FileName = Path.GetFileName(txtFile.Text);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtFile.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// A file that cannot be written is reported and logged, and the dialog stays open so
        /// another target can be chosen.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            IExport export = SelectedExport;
            // Export receives only the categories, so the target has to be stored on the format
            // object before the call.
            export.TargetFile = txtFile.Text;
            try
            {
                // The categories are copied into a new List, so Export receives a List<Category>
                // that is separate from the document's own collection.
                export.Export(new List<Category>(Application.Document.Categories));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Cannot export to " + txtFile.Text + ": " + ex.Message, "Data Recall",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.WriteToLog("Cannot export to " + txtFile.Text + ": " + ex.Message, EntryType.Warning);
                // Returning without setting DialogResult keeps the dialog open, because the Export
                // button has no DialogResult of its own.
                return;
            }

            Application.WriteToLog("Information file " + Application.Document.FileName + " exported to " + txtFile.Text, EntryType.Info);
            // Setting DialogResult closes the modal dialog and returns OK to the caller of
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
