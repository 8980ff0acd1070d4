/*
 * Holds a modal settings dialog. The constructor fills the font and colour lists, then copies the
 * current Application values into the controls, clamping each number into its box's range. OK
 * copies every control back into Application and then closes the dialog. Cancel and Escape close
 * it through the Cancel button's DialogResult, leaving Application untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Edits the settings Application loads and saves: the font, the action panel and the idle
    /// times. OK sets the Application properties; the caller saves them.
    /// </summary>
    public class PreferencesForm : Form
    {
        #region Private Member Variables

        private Label lblFontName;
        private ComboBox cbFontName;
        private Label lblFontSize;
        private NumericUpDown nudFontSize;
        private Label lblFontColor;
        private ComboBox cbFontColor;
        private CheckBox chkShowActionPanel;
        private Label lblCloseDocument;
        private NumericUpDown nudCloseDocument;
        private Label lblClearClipboard;
        private NumericUpDown nudClearClipboard;
        private CheckBox chkClearClipboardOnExit;
        private Button btnOK;
        private Button btnCancel;

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Creates the dialog showing the current settings. An idle time of zero or less (off)
        /// shows as 0.
        /// </summary>
        public PreferencesForm()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // The list takes each installed family name. The box is sorted, so the order of adding
            // doesn't matter. The box is editable, so a typed name that isn't in the list is also
            // kept.
            foreach (FontFamily family in FontFamily.Families)
                cbFontName.Items.Add(family.Name);
            foreach (KnownColor known in Enum.GetValues(typeof(KnownColor)))
            {
                Color color = Color.FromKnownColor(known);
                // System colours are left out, so the list holds only named colours such as "Red".
                if (!color.IsSystemColor)
                    cbFontColor.Items.Add(color.Name);
            }

            // Both lists are filled first. cbFontColor is a DropDownList, so setting its Text can
            // only pick an entry that is already there.
            cbFontName.Text = Application.FontName;
            // A stored size of 30 shows as 24, and a stored size of 3 shows as 5.
            nudFontSize.Value = InRange(nudFontSize, Application.FontSize);
            cbFontColor.Text = Application.FontColor;
            chkShowActionPanel.Checked = Application.ShowActionPanel;
            // The box allows 0 to 1440 minutes, so a stored -1 shows as 0 and a stored 2000 shows
            // as 1440.
            nudCloseDocument.Value = InRange(nudCloseDocument, Application.AutoCloseDocumentTime);
            // The box allows 0 to 3600 seconds.
            nudClearClipboard.Value = InRange(nudClearClipboard, Application.AutoClearClipboardTime);
            chkClearClipboardOnExit.Checked = Application.ClearClipboardOnExit;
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
            this.lblFontName = new System.Windows.Forms.Label();
            this.cbFontName = new System.Windows.Forms.ComboBox();
            this.lblFontSize = new System.Windows.Forms.Label();
            this.nudFontSize = new System.Windows.Forms.NumericUpDown();
            this.lblFontColor = new System.Windows.Forms.Label();
            this.cbFontColor = new System.Windows.Forms.ComboBox();
            this.chkShowActionPanel = new System.Windows.Forms.CheckBox();
            this.lblCloseDocument = new System.Windows.Forms.Label();
            this.nudCloseDocument = new System.Windows.Forms.NumericUpDown();
            this.lblClearClipboard = new System.Windows.Forms.Label();
            this.nudClearClipboard = new System.Windows.Forms.NumericUpDown();
            this.chkClearClipboardOnExit = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCloseDocument)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudClearClipboard)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFontName
            // 
            this.lblFontName.Location = new System.Drawing.Point(8, 12);
            this.lblFontName.Name = "lblFontName";
            this.lblFontName.Size = new System.Drawing.Size(96, 16);
            this.lblFontName.TabIndex = 0;
            this.lblFontName.Text = "Font:";
            // 
            // cbFontName
            // 
            this.cbFontName.Location = new System.Drawing.Point(112, 8);
            this.cbFontName.Name = "cbFontName";
            this.cbFontName.Size = new System.Drawing.Size(200, 21);
            this.cbFontName.Sorted = true;
            this.cbFontName.TabIndex = 1;
            // 
            // lblFontSize
            // 
            this.lblFontSize.Location = new System.Drawing.Point(8, 40);
            this.lblFontSize.Name = "lblFontSize";
            this.lblFontSize.Size = new System.Drawing.Size(96, 16);
            this.lblFontSize.TabIndex = 2;
            this.lblFontSize.Text = "Font size:";
            // 
            // nudFontSize
            // 
            this.nudFontSize.Location = new System.Drawing.Point(112, 36);
            this.nudFontSize.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
            this.nudFontSize.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.nudFontSize.Name = "nudFontSize";
            this.nudFontSize.Size = new System.Drawing.Size(56, 20);
            this.nudFontSize.TabIndex = 3;
            this.nudFontSize.Value = new decimal(new int[] { 8, 0, 0, 0 });
            // 
            // lblFontColor
            // 
            this.lblFontColor.Location = new System.Drawing.Point(8, 68);
            this.lblFontColor.Name = "lblFontColor";
            this.lblFontColor.Size = new System.Drawing.Size(96, 16);
            this.lblFontColor.TabIndex = 4;
            this.lblFontColor.Text = "Font colour:";
            // 
            // cbFontColor
            // 
            this.cbFontColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFontColor.Location = new System.Drawing.Point(112, 64);
            this.cbFontColor.Name = "cbFontColor";
            this.cbFontColor.Size = new System.Drawing.Size(200, 21);
            this.cbFontColor.TabIndex = 5;
            // 
            // chkShowActionPanel
            // 
            this.chkShowActionPanel.Location = new System.Drawing.Point(8, 96);
            this.chkShowActionPanel.Name = "chkShowActionPanel";
            this.chkShowActionPanel.Size = new System.Drawing.Size(304, 20);
            this.chkShowActionPanel.TabIndex = 6;
            this.chkShowActionPanel.Text = "Show the action panel";
            // 
            // lblCloseDocument
            // 
            this.lblCloseDocument.Location = new System.Drawing.Point(8, 128);
            this.lblCloseDocument.Name = "lblCloseDocument";
            this.lblCloseDocument.Size = new System.Drawing.Size(240, 16);
            this.lblCloseDocument.TabIndex = 7;
            this.lblCloseDocument.Text = "Close the document after idle minutes (0 = never):";
            // 
            // nudCloseDocument
            // 
            this.nudCloseDocument.Location = new System.Drawing.Point(256, 124);
            this.nudCloseDocument.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.nudCloseDocument.Name = "nudCloseDocument";
            this.nudCloseDocument.Size = new System.Drawing.Size(56, 20);
            this.nudCloseDocument.TabIndex = 8;
            // 
            // lblClearClipboard
            // 
            this.lblClearClipboard.Location = new System.Drawing.Point(8, 156);
            this.lblClearClipboard.Name = "lblClearClipboard";
            this.lblClearClipboard.Size = new System.Drawing.Size(240, 16);
            this.lblClearClipboard.TabIndex = 9;
            this.lblClearClipboard.Text = "Clear the clipboard after idle seconds (0 = never):";
            // 
            // nudClearClipboard
            // 
            this.nudClearClipboard.Location = new System.Drawing.Point(256, 152);
            this.nudClearClipboard.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.nudClearClipboard.Name = "nudClearClipboard";
            this.nudClearClipboard.Size = new System.Drawing.Size(56, 20);
            this.nudClearClipboard.TabIndex = 10;
            // 
            // chkClearClipboardOnExit
            // 
            this.chkClearClipboardOnExit.Location = new System.Drawing.Point(8, 180);
            this.chkClearClipboardOnExit.Name = "chkClearClipboardOnExit";
            this.chkClearClipboardOnExit.Size = new System.Drawing.Size(304, 20);
            this.chkClearClipboardOnExit.TabIndex = 11;
            this.chkClearClipboardOnExit.Text = "Clear the clipboard on exit";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(156, 212);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(237, 212);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            // 
            // PreferencesForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 244);
            this.Controls.Add(this.lblFontName);
            this.Controls.Add(this.cbFontName);
            this.Controls.Add(this.lblFontSize);
            this.Controls.Add(this.nudFontSize);
            this.Controls.Add(this.lblFontColor);
            this.Controls.Add(this.cbFontColor);
            this.Controls.Add(this.chkShowActionPanel);
            this.Controls.Add(this.lblCloseDocument);
            this.Controls.Add(this.nudCloseDocument);
            this.Controls.Add(this.lblClearClipboard);
            this.Controls.Add(this.nudClearClipboard);
            this.Controls.Add(this.chkClearClipboardOnExit);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreferencesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preferences";
            ((System.ComponentModel.ISupportInitialize)(this.nudFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCloseDocument)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudClearClipboard)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region UI Code

        /// <summary>
        /// Sets every Application property from the dialog; the font setters raise StyleChanged.
        /// An idle time of 0 is stored as 0, which Application reads as off.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Application.FontName = cbFontName.Text;
            // The cast from decimal drops any fraction.
            Application.FontSize = (int)nudFontSize.Value;
            Application.FontColor = cbFontColor.Text;
            Application.ShowActionPanel = chkShowActionPanel.Checked;
            Application.AutoCloseDocumentTime = (int)nudCloseDocument.Value;
            Application.AutoClearClipboardTime = (int)nudClearClipboard.Value;
            Application.ClearClipboardOnExit = chkClearClipboardOnExit.Checked;
            // btnOK has no DialogResult of its own, so the dialog closes only here, after every
            // property has been set.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Brings a stored value into the box's range, since setting Value outside it throws; a
        /// negative idle time (off) becomes 0.
        /// </summary>
        private static decimal InRange(NumericUpDown box, int value)
        {
            // With a minimum of 5 and a maximum of 24, a value of 30 gives Min(24, 30) = 24, then
            // Max(5, 24) = 24.
            return Math.Max(box.Minimum, Math.Min(box.Maximum, value));
        }

        #endregion
    }
}
