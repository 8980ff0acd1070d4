/*
 * Ties a menu, an action panel, a category/entry tree and a value grid to the static Application
 * class. Menu and button clicks call Application directly. Application's events come back in to
 * rebuild the tree, reselect a node and refill the grid. User selections in the tree push the
 * active category or entry to Application, while _updating blocks that write-back whenever the
 * form changes the selection itself. Password values are masked only when displayed or printed,
 * never in the grid's row data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Welvevio.DataRecall.BusinessLayer;
using Welvevio.DataRecall.UI.Printing;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// The main window: a menu whose items call Application, a tree of the document's categories
    /// and entries, and a grid of the active entry's values. Its caption is the one Application's
    /// idle timers look for when they send WM_PAINT.
    /// </summary>
    public class MainForm : Form
    {
        #region Private Member Variables

        /// <summary>
        /// Win32 message number of WM_PAINT, which WndProc compares each incoming message against.
        /// </summary>
        private const int WM_PAINT = 0x0F;

        private MenuStrip msMain;
        private ToolStripMenuItem miFile;
        private ToolStripMenuItem miNew;
        private ToolStripMenuItem miOpen;
        private ToolStripMenuItem miSave;
        private ToolStripMenuItem miClose;
        private ToolStripMenuItem miExport;
        private ToolStripMenuItem miPrint;
        private ToolStripMenuItem miExit;
        private ToolStripMenuItem miEdit;
        private ToolStripMenuItem miUndo;
        private ToolStripMenuItem miCut;
        private ToolStripMenuItem miCopy;
        private ToolStripMenuItem miPaste;
        private ToolStripMenuItem miSearch;
        private ToolStripMenuItem miAddEntry;
        private ToolStripMenuItem miShowPasswords;
        private ToolStripMenuItem miTools;
        private ToolStripMenuItem miCategoryEditor;
        private ToolStripMenuItem miNewCategory;
        private ToolStripMenuItem miWebTransfer;
        private ToolStripMenuItem miActiveSync;
        private ToolStripMenuItem miPreferences;
        private ToolStripMenuItem miViewLog;
        private ToolStripMenuItem miClearClipboard;
        private ToolStripMenuItem miHelp;
        private ToolStripMenuItem miRegistration;
        private ToolStripMenuItem miCheckForUpdates;
        private ToolStripMenuItem miVisitWebsite;
        private ToolStripMenuItem miAbout;
        private Panel pnlActions;
        private Button btAddEntry;
        private Button btSearch;
        private SplitContainer scMain;
        /// <summary>
        /// Two-level tree: each top node's Tag holds a Category, and each child node's Tag holds
        /// one of its Entry objects. SelectNode and AfterSelect depend on exactly this shape.
        /// </summary>
        private UltraTree tvwCategories;
        /// <summary>
        /// Read-only grid whose rows hold a value's name, its FieldType object and its raw text.
        /// CellFormatting turns the raw text into what is shown.
        /// </summary>
        private DataGridView dgvValues;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colType;
        private DataGridViewTextBoxColumn colFieldValue;

        /// <summary>
        /// Set while the tree is rebuilt or selected from code, so that its selection events do
        /// not set the active category or entry back.
        /// </summary>
        private bool _updating;

        /// <summary>
        /// Set once closing has gone through Application.Exit.
        /// </summary>
        private bool _exiting;

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Creates the main window and follows Application's document, selection and style events.
        /// </summary>
        public MainForm()
        {
            // Controls must exist before the handlers below can run, because each handler touches
            // the tree or the grid.
            InitializeComponent();

            // Opening, changing and closing a document all lead to the same full tree rebuild.
            Application.DocumentOpened += new EventHandler(Application_DocumentChanged);
            Application.DocumentChanged += new EventHandler(Application_DocumentChanged);
            Application.DocumentClosed += new EventHandler(Application_DocumentChanged);
            Application.ActiveCategoryChanged += new EventHandler<CategoryEventArgs>(Application_ActiveCategoryChanged);
            Application.ActiveEntryChanged += new EventHandler(Application_ActiveEntryChanged);
            Application.PasswordsVisibleChanged += new EventHandler(Application_PasswordsVisibleChanged);
            Application.StyleChanged += new EventHandler(Application_StyleChanged);

            // StyleChanged only reports later changes, so the current style is applied once here.
            ApplyStyle();
            // No event carries this setting, so it is read here and again after Preferences
            // closes.
            pnlActions.Visible = Application.ShowActionPanel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Application's events are static and would otherwise keep this disposed form
                // reachable and call into its controls. Removing a new delegate works because
                // delegates to the same method and target compare equal.
                Application.DocumentOpened -= new EventHandler(Application_DocumentChanged);
                Application.DocumentChanged -= new EventHandler(Application_DocumentChanged);
                Application.DocumentClosed -= new EventHandler(Application_DocumentChanged);
                Application.ActiveCategoryChanged -= new EventHandler<CategoryEventArgs>(Application_ActiveCategoryChanged);
                Application.ActiveEntryChanged -= new EventHandler(Application_ActiveEntryChanged);
                Application.PasswordsVisibleChanged -= new EventHandler(Application_PasswordsVisibleChanged);
                Application.StyleChanged -= new EventHandler(Application_StyleChanged);
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.msMain = new System.Windows.Forms.MenuStrip();
            this.miFile = new System.Windows.Forms.ToolStripMenuItem();
            this.miNew = new System.Windows.Forms.ToolStripMenuItem();
            this.miOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.miSave = new System.Windows.Forms.ToolStripMenuItem();
            this.miClose = new System.Windows.Forms.ToolStripMenuItem();
            this.miExport = new System.Windows.Forms.ToolStripMenuItem();
            this.miPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.miEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.miUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.miCut = new System.Windows.Forms.ToolStripMenuItem();
            this.miCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.miPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.miSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.miAddEntry = new System.Windows.Forms.ToolStripMenuItem();
            this.miShowPasswords = new System.Windows.Forms.ToolStripMenuItem();
            this.miTools = new System.Windows.Forms.ToolStripMenuItem();
            this.miCategoryEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.miNewCategory = new System.Windows.Forms.ToolStripMenuItem();
            this.miWebTransfer = new System.Windows.Forms.ToolStripMenuItem();
            this.miActiveSync = new System.Windows.Forms.ToolStripMenuItem();
            this.miPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.miViewLog = new System.Windows.Forms.ToolStripMenuItem();
            this.miClearClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.miHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.miRegistration = new System.Windows.Forms.ToolStripMenuItem();
            this.miCheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.miVisitWebsite = new System.Windows.Forms.ToolStripMenuItem();
            this.miAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlActions = new System.Windows.Forms.Panel();
            this.btAddEntry = new System.Windows.Forms.Button();
            this.btSearch = new System.Windows.Forms.Button();
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.tvwCategories = new Infragistics.Win.UltraWinTree.UltraTree();
            this.dgvValues = new System.Windows.Forms.DataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFieldValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.msMain.SuspendLayout();
            this.pnlActions.SuspendLayout();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvValues)).BeginInit();
            this.SuspendLayout();
            // 
            // msMain
            // 
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFile,
            this.miEdit,
            this.miTools,
            this.miHelp});
            this.msMain.Location = new System.Drawing.Point(0, 0);
            this.msMain.Name = "msMain";
            this.msMain.Size = new System.Drawing.Size(792, 24);
            this.msMain.TabIndex = 0;
            // 
            // miFile
            // 
            this.miFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNew,
            this.miOpen,
            this.miSave,
            this.miClose,
            this.miExport,
            this.miPrint,
            this.miExit});
            this.miFile.Name = "miFile";
            this.miFile.Text = "&File";
            this.miNew.Name = "miNew";
            this.miNew.Text = "&New...";
            this.miNew.Click += new System.EventHandler(this.miNew_Click);
            this.miOpen.Name = "miOpen";
            this.miOpen.Text = "&Open...";
            this.miOpen.Click += new System.EventHandler(this.miOpen_Click);
            this.miSave.Name = "miSave";
            this.miSave.Text = "&Save";
            this.miSave.Click += new System.EventHandler(this.miSave_Click);
            this.miClose.Name = "miClose";
            this.miClose.Text = "&Close";
            this.miClose.Click += new System.EventHandler(this.miClose_Click);
            this.miExport.Name = "miExport";
            this.miExport.Text = "&Export...";
            this.miExport.Click += new System.EventHandler(this.miExport_Click);
            this.miPrint.Name = "miPrint";
            this.miPrint.Text = "&Print...";
            this.miPrint.Click += new System.EventHandler(this.miPrint_Click);
            this.miExit.Name = "miExit";
            this.miExit.Text = "E&xit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // miEdit
            // 
            this.miEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miUndo,
            this.miCut,
            this.miCopy,
            this.miPaste,
            this.miSearch,
            this.miAddEntry,
            this.miShowPasswords});
            this.miEdit.Name = "miEdit";
            this.miEdit.Text = "&Edit";
            this.miUndo.Name = "miUndo";
            this.miUndo.Text = "&Undo";
            this.miUndo.Click += new System.EventHandler(this.miUndo_Click);
            this.miCut.Name = "miCut";
            this.miCut.Text = "Cu&t";
            this.miCut.Click += new System.EventHandler(this.miCut_Click);
            this.miCopy.Name = "miCopy";
            this.miCopy.Text = "&Copy";
            this.miCopy.Click += new System.EventHandler(this.miCopy_Click);
            this.miPaste.Name = "miPaste";
            this.miPaste.Text = "&Paste";
            this.miPaste.Click += new System.EventHandler(this.miPaste_Click);
            this.miSearch.Name = "miSearch";
            this.miSearch.Text = "&Search...";
            this.miSearch.Click += new System.EventHandler(this.miSearch_Click);
            this.miAddEntry.Name = "miAddEntry";
            this.miAddEntry.Text = "&Add Entry...";
            this.miAddEntry.Click += new System.EventHandler(this.miAddEntry_Click);
            this.miShowPasswords.Name = "miShowPasswords";
            this.miShowPasswords.Text = "Show Pass&words";
            this.miShowPasswords.Click += new System.EventHandler(this.miShowPasswords_Click);
            // 
            // miTools
            // 
            this.miTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCategoryEditor,
            this.miNewCategory,
            this.miWebTransfer,
            this.miActiveSync,
            this.miPreferences,
            this.miViewLog,
            this.miClearClipboard});
            this.miTools.Name = "miTools";
            this.miTools.Text = "&Tools";
            this.miCategoryEditor.Name = "miCategoryEditor";
            this.miCategoryEditor.Text = "Category &Editor...";
            this.miCategoryEditor.Click += new System.EventHandler(this.miCategoryEditor_Click);
            this.miNewCategory.Name = "miNewCategory";
            this.miNewCategory.Text = "&New Category...";
            this.miNewCategory.Click += new System.EventHandler(this.miNewCategory_Click);
            this.miWebTransfer.Name = "miWebTransfer";
            this.miWebTransfer.Text = "&Web Transfer...";
            this.miWebTransfer.Click += new System.EventHandler(this.miWebTransfer_Click);
            this.miActiveSync.Name = "miActiveSync";
            this.miActiveSync.Text = "&ActiveSync...";
            this.miActiveSync.Click += new System.EventHandler(this.miActiveSync_Click);
            this.miPreferences.Name = "miPreferences";
            this.miPreferences.Text = "&Preferences...";
            this.miPreferences.Click += new System.EventHandler(this.miPreferences_Click);
            this.miViewLog.Name = "miViewLog";
            this.miViewLog.Text = "View &Log...";
            this.miViewLog.Click += new System.EventHandler(this.miViewLog_Click);
            this.miClearClipboard.Name = "miClearClipboard";
            this.miClearClipboard.Text = "&Clear Clipboard";
            this.miClearClipboard.Click += new System.EventHandler(this.miClearClipboard_Click);
            // 
            // miHelp
            // 
            this.miHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miRegistration,
            this.miCheckForUpdates,
            this.miVisitWebsite,
            this.miAbout});
            this.miHelp.Name = "miHelp";
            this.miHelp.Text = "&Help";
            this.miRegistration.Name = "miRegistration";
            this.miRegistration.Text = "&Registration...";
            this.miRegistration.Click += new System.EventHandler(this.miRegistration_Click);
            this.miCheckForUpdates.Name = "miCheckForUpdates";
            this.miCheckForUpdates.Text = "Check for &Updates";
            this.miCheckForUpdates.Click += new System.EventHandler(this.miCheckForUpdates_Click);
            this.miVisitWebsite.Name = "miVisitWebsite";
            this.miVisitWebsite.Text = "Visit &Website";
            this.miVisitWebsite.Click += new System.EventHandler(this.miVisitWebsite_Click);
            this.miAbout.Name = "miAbout";
            this.miAbout.Text = "&About...";
            this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
            // 
            // pnlActions
            // 
            this.pnlActions.Controls.Add(this.btSearch);
            this.pnlActions.Controls.Add(this.btAddEntry);
            this.pnlActions.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlActions.Location = new System.Drawing.Point(0, 24);
            this.pnlActions.Name = "pnlActions";
            this.pnlActions.Size = new System.Drawing.Size(792, 32);
            this.pnlActions.TabIndex = 1;
            // 
            // btAddEntry
            // 
            this.btAddEntry.Location = new System.Drawing.Point(4, 4);
            this.btAddEntry.Name = "btAddEntry";
            this.btAddEntry.Size = new System.Drawing.Size(88, 24);
            this.btAddEntry.TabIndex = 0;
            this.btAddEntry.Text = "Add Entry";
            this.btAddEntry.Click += new System.EventHandler(this.miAddEntry_Click);
            // 
            // btSearch
            // 
            this.btSearch.Location = new System.Drawing.Point(96, 4);
            this.btSearch.Name = "btSearch";
            this.btSearch.Size = new System.Drawing.Size(88, 24);
            this.btSearch.TabIndex = 1;
            this.btSearch.Text = "Search";
            this.btSearch.Click += new System.EventHandler(this.miSearch_Click);
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.Location = new System.Drawing.Point(0, 56);
            this.scMain.Name = "scMain";
            this.scMain.Panel1.Controls.Add(this.tvwCategories);
            this.scMain.Panel2.Controls.Add(this.dgvValues);
            this.scMain.Size = new System.Drawing.Size(792, 510);
            this.scMain.SplitterDistance = 260;
            this.scMain.TabIndex = 2;
            // 
            // tvwCategories
            // 
            this.tvwCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvwCategories.HideSelection = false;
            this.tvwCategories.Name = "tvwCategories";
            this.tvwCategories.TabIndex = 0;
            this.tvwCategories.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwCategories_AfterSelect);
            // 
            // dgvValues
            // 
            this.dgvValues.AllowUserToAddRows = false;
            this.dgvValues.AllowUserToDeleteRows = false;
            this.dgvValues.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colType,
            this.colFieldValue});
            this.dgvValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvValues.MultiSelect = false;
            this.dgvValues.Name = "dgvValues";
            this.dgvValues.ReadOnly = true;
            this.dgvValues.RowHeadersVisible = false;
            this.dgvValues.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvValues.TabIndex = 0;
            this.dgvValues.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvValues_CellFormatting);
            // 
            // colName
            // 
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            // 
            // colType
            // 
            this.colType.HeaderText = "Type";
            this.colType.Name = "colType";
            // 
            // colFieldValue
            // 
            this.colFieldValue.HeaderText = "FieldValue";
            this.colFieldValue.Name = "colFieldValue";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.scMain);
            this.Controls.Add(this.pnlActions);
            this.Controls.Add(this.msMain);
            this.MainMenuStrip = this.msMain;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Data Recall  2.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.pnlActions.ResumeLayout(false);
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvValues)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Window Messages

        /// <summary>
        /// Application's idle timers send WM_PAINT from a pool thread; here, on the UI thread, the
        /// document is closed or the clipboard cleared when they asked for it.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Any WM_PAINT, including one sent by Application, is used as the moment to act on
            // Application's pending requests on this thread.
            if (m.Msg == WM_PAINT)
            {
                if (Application.NeedToCloseDocument)
                {
                    // The flag is cleared before acting, so a WM_PAINT handled while CloseDocument
                    // is still running sees false and does not start it again.
                    Application.NeedToCloseDocument = false;
                    Application.CloseDocument();
                }
                if (Application.NeedToClearClipboard)
                {
                    Application.NeedToClearClipboard = false;
                    Application.ClearClipBoard();
                }
            }
            // The base handler still runs for every message, so painting itself is never skipped.
            base.WndProc(ref m);
        }

        /// <summary>
        /// Mono disables this window while a modal dialog is open and enables it again as the
        /// dialog closes. With no window manager nothing activates it then, so the focus is lost
        /// with the dialog: GetFocus answers 0, and a click in the tree or grid no longer moves the
        /// focus. The active control takes it back, as a dialog's owner does on Windows; the form
        /// itself can't, as Mono enables its window only after the dialog's message loop.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // ActiveControl is null when no control has held the focus, and then there is nothing
            // to restore.
            if (Enabled && ActiveControl != null)
                ActiveControl.Focus();
        }

        #endregion

        #region Application Events

        private void Application_DocumentChanged(object sender, EventArgs e)
        {
            RebuildTree();
        }

        private void Application_ActiveCategoryChanged(object sender, CategoryEventArgs e)
        {
            // A category has no values of its own, so the grid is emptied.
            SelectNode(e.Category);
            ShowValues(null);
        }

        private void Application_ActiveEntryChanged(object sender, EventArgs e)
        {
            // SelectNode gives null when the entry is not in the tree. In that case the active
            // category is left alone, but the grid still shows the entry.
            TreeNode node = SelectNode(Application.ActiveEntry);
            if (node != null)
                Application.SetActiveCategory((Category)node.Parent.Tag, false);
            ShowValues(Application.ActiveEntry);
        }

        private void Application_PasswordsVisibleChanged(object sender, EventArgs e)
        {
            // Only a repaint is needed: CellFormatting masks again on redraw, and the rows are not
            // rebuilt.
            miShowPasswords.Checked = Application.ShowPassword;
            dgvValues.Invalidate();
        }

        private void Application_StyleChanged(object sender, EventArgs e)
        {
            ApplyStyle();
        }

        #endregion

        #region Views

        /// <summary>
        /// Lists the open document's categories with their entries as children, and selects the
        /// active entry or category again.
        /// </summary>
        private void RebuildTree()
        {
            // Clearing and adding nodes can raise selection events; _updating keeps them from
            // resetting the active category or entry.
            _updating = true;
            tvwCategories.BeginUpdate();
            tvwCategories.Nodes.Clear();
            if (Application.Document != null)
            {
                foreach (Category category in Application.Document.Categories)
                {
                    TreeNode categoryNode = tvwCategories.Nodes.Add(category.Name);
                    categoryNode.Tag = category;
                    foreach (Entry entry in category.Entries)
                        categoryNode.Nodes.Add(entry.Title).Tag = entry;
                }
            }
            tvwCategories.EndUpdate();
            _updating = false;

            // The entry is preferred over the category. For example, an active entry from a
            // document that is no longer open is not found, so the active category is selected
            // instead and the grid is emptied.
            if (SelectNode(Application.ActiveEntry) != null)
                ShowValues(Application.ActiveEntry);
            else
            {
                SelectNode(Application.ActiveCategory);
                ShowValues(null);
            }
        }

        /// <summary>
        /// Selects the node of this category or entry; returns it, or null when it is not shown.
        /// </summary>
        private TreeNode SelectNode(object item)
        {
            // Only the two tree levels are searched.
            foreach (TreeNode categoryNode in tvwCategories.Nodes)
            {
                // A matching entry among the children replaces a category match.
                TreeNode found = categoryNode.Tag == item ? categoryNode : null;
                foreach (TreeNode entryNode in categoryNode.Nodes)
                    if (entryNode.Tag == item)
                        found = entryNode;
                if (found != null)
                {
                    // _updating stops AfterSelect from setting ActiveEntry again. Without it,
                    // ActiveEntryChanged would lead back into SelectNode.
                    _updating = true;
                    tvwCategories.SelectedNode = found;
                    _updating = false;
                    return found;
                }
            }
            // Null is returned when the item is null or has no node in the tree.
            return null;
        }

        /// <summary>
        /// Fills the grid with the entry's values, or empties it.
        /// </summary>
        private void ShowValues(Entry entry)
        {
            // The grid is cleared even when no entry follows, so a null entry always leaves it
            // empty.
            dgvValues.Rows.Clear();
            if (entry == null)
                return;
            // The Type column receives the FieldType value itself, which CellFormatting casts
            // back.
            foreach (Value value in entry.Values)
                dgvValues.Rows.Add(value.Name, value.Type, value.FieldValue);
        }

        /// <summary>
        /// The value as it is shown: a Password value is masked unless passwords are shown.
        /// </summary>
        private static string DisplayText(FieldType type, string text)
        {
            // The mask keeps the text's length, so "abc1" shows as "****". Null text gives an
            // empty string.
            if (type == FieldType.Password && !Application.ShowPassword)
                return new string('*', text == null ? 0 : text.Length);
            // Every other type, and a password while passwords are shown, is returned unchanged,
            // including null.
            return text;
        }

        /// <summary>
        /// Applies Application's font name, size and colour to the tree and the grid.
        /// </summary>
        private void ApplyStyle()
        {
            // FontName and FontSize build a new Font on each call. FontColor is a colour name such
            // as "Red", which Color.FromName resolves.
            Font font = new Font(Application.FontName, Application.FontSize);
            Color color = Color.FromName(Application.FontColor);
            tvwCategories.Font = font;
            tvwCategories.ForeColor = color;
            dgvValues.Font = font;
            // Cell text takes its colour from DefaultCellStyle.
            dgvValues.DefaultCellStyle.ForeColor = color;
        }

        #endregion

        #region Control Events

        private void tvwCategories_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selections made by RebuildTree or SelectNode are ignored here.
            if (_updating)
                return;
            // Any Tag that is not an Entry is taken to be a Category; the tree holds no other
            // kind.
            Entry entry = e.Node.Tag as Entry;
            if (entry != null)
            {
                // The entry's category is made active before the entry itself, passing false as
                // Application_ActiveEntryChanged does.
                Application.SetActiveCategory((Category)e.Node.Parent.Tag, false);
                Application.ActiveEntry = entry;
            }
            else
                Application.ActiveCategory = (Category)e.Node.Tag;
        }

        private void dgvValues_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only value cells are changed, and header cells (RowIndex −1) are skipped.
            if (e.ColumnIndex == colFieldValue.Index && e.RowIndex >= 0)
            {
                // The Type cell of the same row holds the boxed FieldType added by ShowValues, so
                // this cast matches it.
                FieldType type = (FieldType)dgvValues.Rows[e.RowIndex].Cells[colType.Index].Value;
                e.Value = DisplayText(type, e.Value as string);
                // Marking the value as formatted stops the grid from formatting it any further.
                e.FormattingApplied = true;
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // _exiting makes sure Application.Exit runs at most once, even if closing passes
            // through this handler again. The close is never cancelled here.
            if (_exiting)
                return;
            _exiting = true;
            Application.Exit();
        }

        #endregion

        #region Menu Events

        private void miNew_Click(object sender, EventArgs e)
        {
            Application.CreateDocument();
        }

        private void miOpen_Click(object sender, EventArgs e)
        {
            Application.OpenDocument();
        }

        private void miSave_Click(object sender, EventArgs e)
        {
            Application.SaveDocument();
        }

        private void miClose_Click(object sender, EventArgs e)
        {
            Application.CloseDocument();
        }

        private void miExport_Click(object sender, EventArgs e)
        {
            Application.ShowExportWizard();
        }

        /// <summary>
        /// Prints the active category's entries with a preview: one row per entry with its title,
        /// its values as "Name: value" lines and its note.
        /// </summary>
        private void miPrint_Click(object sender, EventArgs e)
        {
            Category category = Application.ActiveCategory;
            // Nothing is printed without a document, without an active category, or when that
            // category has no entries.
            if (Application.Document == null || category == null || category.Entries.Count == 0)
                return;

            List<PrintRow> rows = new List<PrintRow>();
            foreach (Entry entry in category.Entries)
            {
                StringBuilder values = new StringBuilder();
                // Masking follows the current Show Passwords setting, so the printout hides the
                // same values as the screen.
                foreach (Value value in entry.Values)
                    values.AppendLine(value.Name + ": " + DisplayText(value.Type, value.FieldValue));
                // TrimEnd removes the line break left by the last AppendLine. For example, User
                // "bob" plus a hidden Password "pw" gives "User: bob\r\nPassword: **".
                rows.Add(new PrintRow(entry.Title, values.ToString().TrimEnd(), entry.Note));
            }

            // The shared Printing instance takes its header and rows first. The Print attributes
            // on PrintRow give its columns.
            Printing.Printing printing = Printing.Printing.Instance;
            printing.HeaderLines = new string[] { category.Name };
            printing.Data = rows;
            printing.Print(true);
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            // Closing leads to MainForm_FormClosing, which calls Application.Exit.
            Close();
        }

        private void miUndo_Click(object sender, EventArgs e)
        {
            // Undo goes straight to the document, and only when one is open.
            if (Application.Document != null)
                Application.Document.Undo();
        }

        private void miCut_Click(object sender, EventArgs e)
        {
            Application.Cut();
        }

        private void miCopy_Click(object sender, EventArgs e)
        {
            Application.Copy();
        }

        private void miPaste_Click(object sender, EventArgs e)
        {
            Application.Paste();
        }

        private void miSearch_Click(object sender, EventArgs e)
        {
            Application.ShowSearch();
        }

        private void miAddEntry_Click(object sender, EventArgs e)
        {
            // The active category may be one of a document that was closed or undone.
            if (Application.Document != null && Application.Document.Categories.Contains(Application.ActiveCategory))
                Application.AddEntry(Application.ActiveCategory);
        }

        private void miShowPasswords_Click(object sender, EventArgs e)
        {
            Application.ShowPassword = !Application.ShowPassword;
        }

        private void miCategoryEditor_Click(object sender, EventArgs e)
        {
            // false opens the editor on existing categories, while miNewCategory passes true.
            Application.ShowCategoryEditor(false);
        }

        private void miNewCategory_Click(object sender, EventArgs e)
        {
            Application.ShowCategoryEditor(true);
        }

        private void miWebTransfer_Click(object sender, EventArgs e)
        {
            Application.ShowWebServiceTransferWizard();
        }

        private void miActiveSync_Click(object sender, EventArgs e)
        {
            Application.ShowActiveSyncSinchronizationForm();
        }

        private void miPreferences_Click(object sender, EventArgs e)
        {
            Application.ShowPreferences();
            // Preferences may have changed the action panel setting, and no event reports that
            // change.
            pnlActions.Visible = Application.ShowActionPanel;
        }

        private void miViewLog_Click(object sender, EventArgs e)
        {
            Application.ShowLogForm();
        }

        private void miClearClipboard_Click(object sender, EventArgs e)
        {
            Application.ClearClipBoard();
        }

        private void miRegistration_Click(object sender, EventArgs e)
        {
            Application.Registration();
        }

        private void miCheckForUpdates_Click(object sender, EventArgs e)
        {
            Application.CheckVersion();
        }

        private void miVisitWebsite_Click(object sender, EventArgs e)
        {
            Application.VisitDataRecallWebsite();
        }

        private void miAbout_Click(object sender, EventArgs e)
        {
            Application.ShowAbout();
        }

        #endregion

        #region Print Row

        /// <summary>
        /// One printed row: an entry's title, values and note.
        /// </summary>
        public class PrintRow
        {
            /// <summary>
            /// Set once in the constructor and only read by the Print-attributed properties.
            /// </summary>
            private readonly string _title;
            private readonly string _values;
            private readonly string _note;

            /// <summary>
            /// Creates a new instance of the <see cref="PrintRow"/> class.
            /// </summary>
            public PrintRow(string title, string values, string note)
            {
                _title = title;
                _values = values;
                _note = note;
            }

            /// <summary>Gets the entry's title.</summary>
            [Print("Title", 140)]
            public string Title
            {
                get { return _title; }
            }

            /// <summary>Gets the entry's values, one "Name: value" line each.</summary>
            [Print("Values", 320)]
            public string Values
            {
                get { return _values; }
            }

            /// <summary>Gets the entry's note.</summary>
            [Print("Note", 160)]
            public string Note
            {
                get { return _note; }
            }
        }

        #endregion
    }
}
