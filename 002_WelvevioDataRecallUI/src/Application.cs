/*
 * Keeps the program's process-wide state and actions in one private instance whose fields back the
 * static members: settings read from and written to the current user's registry, folders under the
 * user's Personal folder, the log, the open document with its active category and entry, and the
 * commands that open dialogs. Static events tell the rest of the UI about document, selection,
 * style and password-visibility changes. An input-aware idle handler rearms two one-shot
 * thread-pool timers after each burst of keyboard or mouse activity, and a timer that fires only
 * sets a flag and sends a paint message to the main window. The document commands share one
 * sequence: confirm, close and save the current document, obtain the new one, then publish it, log
 * it and record its path in the registry.
 */
using System;
using System.IO;
using Welvevio.DataRecall.BusinessLayer;
using Welvevio.DataRecall.BusinessLayer.Security;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using Infragistics.Win.UltraWinTree;
using Welvevio.DataRecall.BusinessLayer.Logging;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Contains information file operations and events
    /// </summary>
    public class Application : IMessageFilter
    {

        #region Member

        /// <summary>
        /// The only instance, built by the static initializer. Every static member that reads or
        /// writes state goes through it, so there is one shared state per process.
        /// </summary>
        private static readonly Application _instance = new Application();

        /// <summary>
        /// Set once by Init to paths that end with a backslash. The Logs and Exports paths are
        /// built by appending to this data folder path.
        /// </summary>
        private string _applicationDataFolder;
        private string _applicationLogsFolder;
        private string _applicationExportsFolder;
        /// <summary>
        /// Set by the ActiveCategory and ActiveEntry setters and by SetActiveCategory. Closing a
        /// document does not clear them.
        /// </summary>
        private Category _activeCategory;
        private Entry _activeEntry;
        private Document _document;
        /// <summary>
        /// These initial values stand until LoadSettings overrides them. A registry key that is
        /// missing leaves the matching default in place.
        /// </summary>
        private bool _showActionPanel = true;
        private bool _showPassword;

        private string _userName = "";
        private string _fontName = "Tahoma";
        private int _fontSize = 8;
        private string _fontColor = "Black";

        private string _logFileName = "";
        /// <summary>
        /// Writes every log line to _logFileName. Init creates it before LoadSettings, so logging
        /// works from that point on.
        /// </summary>
        private LogToFileAttribute _logHelper;

        /// <summary>
        /// Minutes before the close timer fires. Zero or below disables it, because
        /// Application_Idle arms the timer only for positive values.
        /// </summary>
        private int _autoCloseDocumentTime = -1;
        /// <summary>
        /// Seconds, not minutes, before the clipboard timer fires. Zero or below disables it.
        /// </summary>
        private int _autoClearClipboardTime = -1;
        private bool _clearClipboardOnExit;

        /// <summary>
        /// Both timers are created stopped in Init and are armed only by Application_Idle, each for
        /// a single shot. Their callbacks run on thread-pool threads.
        /// </summary>
        private System.Threading.Timer _closeDocumentTimer;
        private System.Threading.Timer _clearClipboardTimer;
        /// <summary>
        /// True once the idle handler has armed the timers. While it is true, idle passes with no
        /// new input return early.
        /// </summary>
        private bool _timersEnabled;
        /// <summary>
        /// Set by PreFilterMessage on keyboard or mouse messages, and cleared by the next idle
        /// pass, which then rearms the timers.
        /// </summary>
        private bool _inputSinceIdle;

        /// <summary>
        /// Set to true by the timer callbacks on a thread-pool thread. This class never sets them
        /// back to false itself, so whatever reads them must reset them.
        /// </summary>
        private bool _needToClearClipboard;
        private bool _needToCloseDocument;

        /// <summary>
        /// Loaded from an encrypted registry string and written back by SaveSettings. The category
        /// editor and both sync commands refuse to run while it is false.
        /// </summary>
        private bool _registered;

        #endregion

        #region Events

        /// <summary>
        /// The events are static, but the invokers pass the singleton as sender. Each invoker
        /// checks for subscribers first, so raising an event with none attached does nothing.
        /// </summary>
        public static event EventHandler DocumentClosed;
        public static event EventHandler DocumentChanged;
        public static event EventHandler DocumentOpened;
        public static event EventHandler PasswordsVisibleChanged;
        public static event EventHandler StyleChanged;
        public static event EventHandler<CategoryEventArgs> ActiveCategoryChanged;
        public static event EventHandler ActiveEntryChanged;
        public static event EventHandler ActiveSyncConnected;
        #endregion

        #region Event Invokers
        private void OnStyleChanged()
        {
            if (StyleChanged != null)
                StyleChanged(this, System.EventArgs.Empty);
        }

        private void OnActiveSyncConnected()
        {
            if (ActiveSyncConnected != null)
                ActiveSyncConnected(this, System.EventArgs.Empty);
        }

        private void OnPasswordsVisibleChanged()
        {
            if (PasswordsVisibleChanged != null)
                PasswordsVisibleChanged(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Reached only through _document_DocumentChanged, which OnDocumentOpened hooks onto the
        /// open document.
        /// </summary>
        private void OnDocumentChanged()
        {
            if (DocumentChanged != null)
                DocumentChanged(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Subscribers hear about the opening before this class hooks the document's change event,
        /// once, even when the same document is opened again. The hook is added only when at least
        /// one handler is attached, so with no subscribers, document changes are never forwarded.
        /// </summary>
        private void OnDocumentOpened()
        {
            if (DocumentOpened != null)
            {
                DocumentOpened(this, System.EventArgs.Empty);
                _document.DocumentChanged -= new EventHandler(_document_DocumentChanged);
                _document.DocumentChanged += new EventHandler(_document_DocumentChanged);
            }
        }

        void _document_DocumentChanged(object sender, EventArgs e)
        {
            OnDocumentChanged();
        }

        private void OnDocumentClosed()
        {
            if (DocumentClosed != null)
                DocumentClosed(this, System.EventArgs.Empty);

        }

        /// <summary>
        /// Passes the new category in the event args. ActiveCategory always passes a non-null
        /// value, while SetActiveCategory may pass null.
        /// </summary>
        private void OnActiveCategoryChanged(Category category)
        {
            if (ActiveCategoryChanged != null)
                ActiveCategoryChanged(this, new CategoryEventArgs(category));
        }

        private void OnActiveEntryChanged()
        {
            if (ActiveEntryChanged != null)
                ActiveEntryChanged(this, System.EventArgs.Empty);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Setting the user name writes every setting to the registry, not just the name, using the
        /// current values of all fields.
        /// </summary>
        public static string UserName
        {
            get { return _instance._userName; }
            set
            {
                _instance._userName = value;
                SaveSettings();
            }
        }

        /// <summary>
        /// The font setters only raise StyleChanged. Their values reach the registry only when
        /// SaveSettings runs later, for example after Preferences returns OK.
        /// </summary>
        public static string FontName
        {
            get { return _instance._fontName; }
            set
            {
                _instance._fontName = value;
                _instance.OnStyleChanged();
            }
        }

        public static string FontColor
        {
            get { return _instance._fontColor; }
            set
            {
                _instance._fontColor = value;
                _instance.OnStyleChanged();
            }
        }

        public static int FontSize
        {
            get { return _instance._fontSize; }
            set
            {
                _instance._fontSize = value;
                _instance.OnStyleChanged();
            }
        }

        /// <summary>
        /// Changes only the field: no event is raised and nothing is saved until SaveSettings runs.
        /// </summary>
        public static bool ShowActionPanel
        {
            get { return _instance._showActionPanel; }
            set
            {
                _instance._showActionPanel = value;
            }
        }

        public static bool Registered
        {
            get { return _instance._registered; }
            set
            {
                _instance._registered = value;
            }
        }

        /// <summary>
        /// Set to true by OnCloseDocumentTimer on a thread-pool thread, then read and reset by
        /// other code.
        /// </summary>
        public static bool NeedToCloseDocument
        {
            get { return _instance._needToCloseDocument; }
            set { _instance._needToCloseDocument = value; }
        }

        public static bool NeedToClearClipboard
        {
            get { return _instance._needToClearClipboard; }
            set { _instance._needToClearClipboard = value; }
        }

        /// <summary>
        /// Application_Idle reads this value each time it rearms the timers, so a changed value
        /// takes effect after the next keyboard or mouse input, not at once.
        /// </summary>
        public static int AutoClearClipboardTime
        {
            get { return _instance._autoClearClipboardTime; }
            set { _instance._autoClearClipboardTime = value; }
        }

        public static int AutoCloseDocumentTime
        {
            get { return _instance._autoCloseDocumentTime; }
            set { _instance._autoCloseDocumentTime = value; }
        }

        public static bool ClearClipboardOnExit
        {
            get { return _instance._clearClipboardOnExit; }
            set { _instance._clearClipboardOnExit = value; }
        }

        public static string LogFileName
        {
            get { return _instance._logFileName; }
            set { _instance._logFileName = value; }
        }
        public static bool ShowPassword
        {
            get { return _instance._showPassword; }
            set
            {
                _instance._showPassword = value;
                _instance.OnPasswordsVisibleChanged();
            }
        }

        public static Application Instance
        {
            get { return _instance; }
        }

        public static string ApplicationDataFolder
        {
            get { return _instance._applicationDataFolder; }
        }

        public static string ApplicationLogsFolder
        {
            get { return _instance._applicationLogsFolder; }
        }

        public static string ApplicationExportsFolder
        {
            get { return _instance._applicationExportsFolder; }
        }

        /// <summary>
        /// Null when no document is open. CloseDocument sets it to null before raising
        /// DocumentClosed.
        /// </summary>
        public static Document Document
        {
            get { return _instance._document; }
        }
        /// <summary>
        /// Null is ignored. Any other value becomes active, clears the active entry without raising
        /// ActiveEntryChanged, and raises ActiveCategoryChanged even when the same category is set
        /// again.
        /// </summary>
        public static Category ActiveCategory
        {
            get { return _instance._activeCategory; }
            set
            {
                if (value != null)
                {
                    _instance._activeCategory = value;
                    _instance._activeEntry = null;
                    _instance.OnActiveCategoryChanged(value);
                }
            }
        }

        /// <summary>
        /// Null is ignored, so an entry cannot be cleared through this setter. Setting the same
        /// entry again still raises ActiveEntryChanged.
        /// </summary>
        public static Entry ActiveEntry
        {
            get { return _instance._activeEntry; }
            set
            {
                if (value != null)
                {
                    _instance._activeEntry = value;
                    _instance.OnActiveEntryChanged();
                }

            }
        }

        /// <summary>
        /// CheckVersion compares this string as a number after removing its dots.
        /// </summary>
        public static string Version
        {
            get { return "2.0.1"; }
        }

        public static string LastUpdate
        {
            get { return "12/01/2007"; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Init must run first: it creates the log that WriteToLog uses and installs the idle hook
        /// and message filter that drive the timers.
        /// </summary>
        private Application()
        {
            Init();

            Version syncVersion;
            // Only the yes-or-no result of the installation check is used here; the reported
            // version is discarded.
            if (!Application.IsActiveSyncInstalled(out syncVersion))
            {
                WriteToLog("You cannot use direct synchronization with your device. Please install Active Sync or Windows Mobile Device Center.", EntryType.Warning);
            }

        }
        #endregion

        #region Initialize Methods
        private void Init()
        {
            // Builds the root folder under the user's Personal folder. Each folder is created if
            // absent, parents before children, so the log file can be placed inside Logs.
            _applicationDataFolder = String.Format("{0}\\Data Recall\\", Environment.GetFolderPath(Environment.SpecialFolder.Personal));

            if (!Directory.Exists(_applicationDataFolder))
                Directory.CreateDirectory(_applicationDataFolder);

            _applicationLogsFolder = String.Format("{0}Logs\\", _applicationDataFolder);
            if (!Directory.Exists(_applicationLogsFolder))
                Directory.CreateDirectory(_applicationLogsFolder);

            _applicationExportsFolder = String.Format("{0}Exports\\", _applicationDataFolder);
            if (!Directory.Exists(_applicationExportsFolder))
                Directory.CreateDirectory(_applicationExportsFolder);

            _logFileName = _applicationLogsFolder + "DataRecall.log";
            _logHelper = new LogToFileAttribute(_logFileName);

            // Settings load after the log exists and before any timer is armed, so the first idle
            // pass already uses the stored times.
            LoadSettings();
            System.Windows.Forms.Application.Idle += new EventHandler(Application_Idle);
            System.Windows.Forms.Application.AddMessageFilter(this);
            // A due time and period of Timeout.Infinite create the timers stopped; nothing fires
            // until Application_Idle calls Change.
            _closeDocumentTimer = new System.Threading.Timer(new TimerCallback(OnCloseDocumentTimer), null, Timeout.Infinite, Timeout.Infinite);
            _clearClipboardTimer = new System.Threading.Timer(new TimerCallback(OnClearClipboardTimer), null, Timeout.Infinite, Timeout.Infinite);


        }
        #endregion



        #region Global Events

        /// <summary>
        /// Runs whenever the UI message queue empties, so every burst of user activity pushes both
        /// deadlines back. An idle pass after keyboard or mouse input (or the first one) stops any
        /// armed timers and then rearms them with the full interval, which means the document
        /// closes only after that much time with no input. Idle passes without input, which Mono
        /// raises many times a second, leave the timers running.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            if (_timersEnabled && !_inputSinceIdle)
                return;
            _inputSinceIdle = false;

            if (_timersEnabled)
            {
                // Stopping both timers first means a timer disabled in the settings since the last
                // pass stays stopped instead of keeping its old deadline.
                _closeDocumentTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _clearClipboardTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _timersEnabled = false;
            }


            _timersEnabled = true;
            if (_autoCloseDocumentTime > 0)
            {
                // A period of zero makes the timer fire once. Example: an AutoCloseDocumentTime of
                // 5 arms the close timer for 5 minutes, and an AutoClearClipboardTime of 30 arms
                // the clipboard timer for 30 seconds.
                _closeDocumentTimer.Change(TimeSpan.FromMinutes(_autoCloseDocumentTime), TimeSpan.FromMinutes(0));
            }

            if (_autoClearClipboardTime > 0)
            {
                _clearClipboardTimer.Change(TimeSpan.FromSeconds(_autoClearClipboardTime), TimeSpan.FromSeconds(0));
            }

        }

        /// <summary>
        /// Notes keyboard and mouse input for the next idle pass; lets every message through.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // 0x100 to 0x109 are the keyboard messages from WM_KEYDOWN upward, and 0x200 to 0x20E
            // the mouse messages from WM_MOUSEMOVE upward. Returning false lets every message
            // reach its window.
            if ((m.Msg >= 0x100 && m.Msg <= 0x109) || (m.Msg >= 0x200 && m.Msg <= 0x20E))
                _inputSinceIdle = true;
            return false;
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it does not close the document itself. It sets the flag
        /// and then asks the main window to repaint.
        /// </summary>
        private void OnCloseDocumentTimer(object st)
        {
            NeedToCloseDocument = true;

            // The window is found by its exact caption. If no window has that caption, nothing is
            // sent and only the flag records that the time ran out.
            IntPtr hWnd = FindWindow(null, "Data Recall  2.0");
            if (hWnd != IntPtr.Zero)
            {
                // 0x0F is WM_PAINT. SendMessage blocks this thread until the window's UI thread
                // has handled the message, and the flag is already set by then.
                SendMessage(hWnd, 0x0F, IntPtr.Zero, IntPtr.Zero);
            }

        }

        /// <summary>
        /// Follows the same pattern as the close timer. Clipboard calls need an STA thread, which a
        /// thread-pool thread is not, so only the flag is set here.
        /// </summary>
        private void OnClearClipboardTimer(object st)
        {
            NeedToClearClipboard = true;
            IntPtr hWnd = FindWindow(null, "Data Recall  2.0");
            if (hWnd != IntPtr.Zero)
            {
                SendMessage(hWnd, 0x0F, IntPtr.Zero, IntPtr.Zero);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Registry.GetValue returns null when the key itself is missing and the given default when
        /// only the value is missing. A null result leaves the field at its initial value.
        /// </summary>
        void LoadSettings()
        {
            object userName = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "UserName", "");
            if (userName != null)
                _userName = userName.ToString();

            // Any stored value other than "1" hides the action panel. A missing value defaults to
            // "1", which shows it.
            object actionPanelNeedToBeVisible = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall\\View", "ShowActionPanel", "1");
            if (actionPanelNeedToBeVisible != null)
            {
                if (actionPanelNeedToBeVisible.ToString() != "1")
                {
                    _showActionPanel = false;
                }
            }

            object fontName = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall\\FontAndColor", "FontName", "Tahoma");
            if (fontName != null)
                _fontName = fontName.ToString();

            object fontColor = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall\\FontAndColor", "FontColor", "Black");
            if (fontColor != null)
                _fontColor = fontColor.ToString();

            // Accepts only sizes 5 through 24. Example: "12" gives 12, while "30", "4" or text
            // that is not a number all give 8.
            object fontSize = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall\\FontAndColor", "FontSize", 8);
            if (fontSize != null)
            {
                int v = 8;
                if (int.TryParse(fontSize.ToString(), out v) && v < 25 && v > 4)
                    _fontSize = v;
                else
                    _fontSize = 8;
            }

            // Any integer is accepted, including zero and negatives, which Application_Idle treats
            // as disabled. Text that does not parse gives -1.
            object autoClearClipboardTime = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "AutoClearClipboardTime", -1);
            if (autoClearClipboardTime != null)
            {
                int v = 8;
                if (int.TryParse(autoClearClipboardTime.ToString(), out v))
                {
                    _autoClearClipboardTime = v;
                }
                else
                    _autoClearClipboardTime = -1;
            }

            object autoCloseDocumentTime = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "AutoCloseDocumentTime", -1);
            if (autoCloseDocumentTime != null)
            {
                int v = 8;
                if (int.TryParse(autoCloseDocumentTime.ToString(), out v))
                {
                    _autoCloseDocumentTime = v;
                }
                else
                    _autoCloseDocumentTime = -1;
            }

            // Only a value whose text is exactly "1" turns the option on; anything else leaves the
            // field false.
            object clearClipboardOnExit = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "ClearClipboardOnExit", false);
            if (clearClipboardOnExit != null)
            {
                if (clearClipboardOnExit.ToString() == "1")
                {
                    _clearClipboardOnExit = true;
                }
            }

            // The default is the encrypted text "false", so a missing value decodes to
            // unregistered. An empty string, or decrypted text that bool.TryParse cannot read,
            // also leaves the program unregistered.
            object registrationData = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "AppData",
                CryptoHelper.Encrypt("false"));
            if (registrationData != null)
            {
                if (registrationData.ToString() != "")
                {
                    bool registered = false;
                    if (bool.TryParse(CryptoHelper.Decrypt(registrationData.ToString()), out registered))
                        _registered = registered;
                    else
                        _registered = false;
                }
                else
                    _registered = false;
            }
        }

        /// <summary>
        /// Writes every setting in one pass from the singleton's fields. LastDocument is not among
        /// them; the document commands write it themselves.
        /// </summary>
        static void SaveSettings()
        {
            Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "AutoClearClipboardTime", _instance._autoClearClipboardTime, RegistryValueKind.DWord);
            Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "AutoCloseDocumentTime", _instance._autoCloseDocumentTime, RegistryValueKind.DWord);
            Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "ClearClipboardOnExit", _instance._clearClipboardOnExit, RegistryValueKind.DWord);
            // The registration flag is stored as the encrypted text of the bool, which
            // LoadSettings decrypts and parses back.
            Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "AppData",
                CryptoHelper.Encrypt(_instance._registered.ToString()), RegistryValueKind.String);
            Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall\\FontAndColor", "FontName", _instance._fontName, RegistryValueKind.String);
            Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall\\FontAndColor", "FontColor", _instance._fontColor, RegistryValueKind.String);
            // The font size is stored as a string, and LoadSettings parses it back with the 5 to
            // 24 range check.
            Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall\\FontAndColor", "FontSize", _instance._fontSize.ToString(), RegistryValueKind.String);
            Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall\\View", "ShowActionPanel", _instance._showActionPanel, RegistryValueKind.DWord);
            Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "UserName", _instance._userName, RegistryValueKind.String);

        }

        #endregion

        #region Helper Methods

        #region IDE Control Methods
        [DllImport("user32.dll")]
        private static extern IntPtr GetFocus();

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32", SetLastError = true)]
        private static extern IntPtr GetParent(IntPtr hwnd);
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Maps the focused window handle to its WinForms control. When the handle itself is not a
        /// control, it tries the direct parent, one level only, and returns null for a zero handle
        /// or when neither maps.
        /// </summary>
        private static Control GetFrameworkControl(IntPtr hControl)
        {
            Control control = null;
            if (hControl.ToInt32() != 0)
            {
                control = Control.FromHandle(hControl);
                if (control == null)
                {
                    control = Control.FromHandle(GetParent(hControl));
                }
            }

            return control;
        }

        #endregion

        #region Document Methods

        /// <summary>
        /// The prompt appears only while a document is open, and answering No keeps that document
        /// and stops. The current document is closed, and so saved, only after the create dialog
        /// returns OK.
        /// </summary>
        public static void CreateDocument()
        {
            if ((_instance._document != null) && (MessageBox.Show(
                "Would you like to close current document?", "Data Recall",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes))
            {
                return;
            }

            CreateDocumentForm frm = new CreateDocumentForm();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                CloseDocument();

                Document dr = new Document();
                dr.FileName = frm.FileName;
                dr.FileDescription = frm.FileDescription;
                dr.IsPasswordRequired = frm.IsPasswordRequired;
                dr.Password = frm.Password;
                dr.Categories = frm.Categories;
                // The new document is saved before it becomes the current one.
                dr.Save();

                _instance._document = dr;

                // Raised after _document is set, so subscribers read the new document through
                // Application.Document.
                _instance.OnDocumentOpened();
                WriteToLog("New information file created : " + frm.FileName, EntryType.Info);
                Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "LastDocument", frm.FileName, RegistryValueKind.String);

            }
        }

        /// <summary>
        /// Unlike CreateDocument, this closes and saves the current document before the file dialog
        /// appears, so cancelling the dialog leaves no document open.
        /// </summary>
        public static void OpenDocument()
        {
            if (_instance._document != null
                && MessageBox.Show("Would you like to close current document?",
                "Data Recall", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
            {
                return;
            }

            CloseDocument();

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Data Recall files (*.drc)|*.drc|All files (*.*)|*.*";
            dialog.FilterIndex = 0;
            dialog.InitialDirectory = ApplicationDataFolder;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Document dr = null;
                // A null from the one-argument Open is taken to mean the file needs a password.
                // The login form is then shown and Open is retried with what was typed; a second
                // null shows a warning and leaves no document open.
                dr = Document.Open(dialog.FileName);
                if (dr == null)
                {
                    LoginForm frm = new LoginForm();
                    if (frm.ShowDialog() != DialogResult.OK)
                        return;

                    dr = Document.Open(dialog.FileName, frm.Password);
                    if (dr != null)
                    {
                        _instance._document = dr;
                        _instance.OnDocumentOpened();
                        WriteToLog("Information file " + dialog.FileName + " loaded", EntryType.Info);
                        Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "LastDocument", dialog.FileName, RegistryValueKind.String);
                    }
                    else
                    {
                        MessageBox.Show("Cannot open file: " + dialog.FileName,
                               "Data Recall", MessageBoxButtons.OK,
                               MessageBoxIcon.Warning);
                        WriteToLog("Cannot open file: " + dialog.FileName, EntryType.Warning);
                    }

                    // Returning here makes the success steps below run only for a file that opened
                    // without a password.
                    return;
                }

                _instance._document = dr;
                _instance.OnDocumentOpened();
                WriteToLog("Information file " + dialog.FileName + " loaded", EntryType.Info);
                Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "LastDocument", dialog.FileName, RegistryValueKind.String);

            }
        }

        /// <summary>
        /// Same flow as the dialog version. A path that does not exist returns at once, before any
        /// prompt, and the current document stays open.
        /// </summary>
        public static void OpenDocument(string fileName)
        {
            if (!File.Exists(fileName))
                return;

            if (_instance._document != null
                && MessageBox.Show("Would you like to close current document?",
                "Data Recall", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
            {
                return;
            }

            CloseDocument();


            Document dr = null;
            dr = Document.Open(fileName);
            if (dr == null)
            {
                LoginForm frm = new LoginForm();
                if (frm.ShowDialog() != DialogResult.OK)
                    return;

                dr = Document.Open(fileName, frm.Password);
                if (dr != null)
                {
                    _instance._document = dr;
                    _instance.OnDocumentOpened();
                    WriteToLog("Information file " + fileName + " loaded", EntryType.Info);
                    Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "LastDocument", fileName, RegistryValueKind.String);
                }
                else
                {
                    MessageBox.Show("Cannot open file: " + fileName,
                           "Data Recall", MessageBoxButtons.OK,
                           MessageBoxIcon.Warning);
                    WriteToLog("Cannot open file: " + fileName, EntryType.Warning);
                }

                return;
            }

            _instance._document = dr;
            _instance.OnDocumentOpened();
            WriteToLog("Information file " + fileName + " loaded", EntryType.Info);
            Registry.SetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "LastDocument", fileName, RegistryValueKind.String);
        }

        /// <summary>
        /// Does nothing when no document is open.
        /// </summary>
        public static void SaveDocument()
        {
            if (_instance._document != null)
                _instance._document.Save();
        }

        /// <summary>
        /// Saves whether or not anything changed, then clears _document before raising
        /// DocumentClosed. With no document open, no event is raised.
        /// </summary>
        public static void CloseDocument()
        {
            if (_instance._document != null)
            {
                _instance._document.Save();
                _instance._document = null;
                _instance.OnDocumentClosed();
            }
        }

        /// <summary>
        /// Offers to save only when the open document reports changes, and answering No skips the
        /// save. ExitThread then ends the message loop of the calling thread.
        /// </summary>
        public static void Exit()
        {
            if (Application.Document != null)
                if (Document.IsDitry)
                    if (MessageBox.Show("Do you want to save the changes to " + Path.GetFileNameWithoutExtension(Application.Document.FileName) + "?",
                        "Data Recall", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        Application.SaveDocument();
            WriteToLog("Application shutdown", EntryType.Info);

            // Runs whatever NeedToClearClipboard holds, so the clipboard is emptied on exit
            // whenever the option is on.
            if (ClearClipboardOnExit)
                Application.ClearClipBoard();
            System.Windows.Forms.Application.ExitThread();

        }
        #endregion

        #region IDE Action Methods

        /// <summary>
        /// Does nothing without an open document. An unregistered program gets a warning instead of
        /// the editor.
        /// </summary>
        public static void ShowCategoryEditor(bool addNewNow)
        {
            if (_instance._document != null)
            {
                if (Registered)
                {
                    CategoryEditorForm frm = new CategoryEditorForm(addNewNow);
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        return;
                    }
                }
                else
                {
                    MessageBox.Show("Application is not registered. You cannot open category editor.", "Data Recall",
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Same gating as the category editor: silent without a document, a warning when
        /// unregistered.
        /// </summary>
        public static void ShowWebServiceTransferWizard()
        {
            if (_instance._document == null)
                return;

            if (Registered)
            {
                WebSyncForm frm = new WebSyncForm();
                frm.ShowDialog();
            }
            else
            {
                MessageBox.Show("Application is not registered. You cannot synchronize it with your device.", "Data Recall",
               MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Opens the log viewer on the same file the log helper writes to.
        /// </summary>
        public static void ShowLogForm()
        {
            FrmLogView frm = new FrmLogView(_instance._logFileName);
            frm.ShowDialog();
        }

        /// <summary>
        /// Replaces the clipboard contents with an empty data object. This must run on an STA
        /// thread such as the UI thread.
        /// </summary>
        public static void ClearClipBoard()
        {
            System.Windows.Forms.Clipboard.SetDataObject(new System.Windows.Forms.DataObject());
            WriteToLog("Clipboard was cleared", EntryType.Info);
        }

        /// <summary>
        /// The null check matters while the singleton is being built: _instance stays null until
        /// the private constructor has returned, so calls made before then are not logged.
        /// </summary>
        public static void WriteToLog(string logEntry, EntryType entryType)
        {
            if (_instance != null)
                _instance._logHelper.Log(logEntry, entryType);

        }
        /// <summary>
        /// Resolves the focused control and acts by its type. Text boxes and rich text boxes lose
        /// the selected text, while the tree and the grid only copy to the clipboard and remove
        /// nothing.
        /// </summary>
        public static void Cut()
        {
            IntPtr hControl = Application.GetFocus();
            Control control = GetFrameworkControl(hControl);
            // Focus on no window, or on one that is not a control of this program.
            if (control == null)
                return;

            // Text boxes and rich text boxes, and the classes derived from them, cut their
            // selection.
            if (control is TextBox)
            {
                (control as TextBox).Cut();

            }
            else if (control is RichTextBox)
            {
                (control as RichTextBox).Cut();
            }
            else if (control.GetType() == typeof(UltraTree))
            {
                // Only the first selected node's text is taken, even when several nodes are
                // selected.
                UltraTree tvwControl = control as UltraTree;
                if (tvwControl.SelectedNodes.Count > 0)
                    System.Windows.Forms.Clipboard.SetDataObject(tvwControl.SelectedNodes[0].Text);
            }
            else if (control.GetType() == typeof(DataGridView))
            {
                // Takes the value of the third cell, index 2, of the first selected row, so the
                // grid must have at least three columns.
                DataGridView dgvControl = control as DataGridView;
                if (dgvControl.SelectedRows.Count > 0)
                    System.Windows.Forms.Clipboard.SetDataObject(dgvControl.SelectedRows[0].Cells[2].Value);
            }
        }

        public static void Copy()
        {
            IntPtr hControl = Application.GetFocus();
            Control control = GetFrameworkControl(hControl);
            if (control == null)
                return;

            // Direct subclasses of TextBox are caught by their base type. The switch below matches
            // controls by simple type name, so classes deeper in a hierarchy match neither test
            // and are ignored.
            if (control.GetType().BaseType == typeof(TextBox))
            {
                (control as TextBox).Copy();
            }
            else
            {
                switch (control.GetType().Name)
                {
                    case "TextBox":
                        (control as TextBox).Copy();
                        break;
                    case "UltraTree":
                        UltraTree tvwControl = control as UltraTree;
                        if (tvwControl.SelectedNodes.Count > 0)
                            System.Windows.Forms.Clipboard.SetDataObject(tvwControl.SelectedNodes[0].Text);
                        break;
                    case "RichTextBox":
                        (control as RichTextBox).Copy();
                        break;
                    case "DataGridView":
                        DataGridView dgvControl = control as DataGridView;
                        if (dgvControl.SelectedRows.Count > 0)
                            System.Windows.Forms.Clipboard.SetDataObject(dgvControl.SelectedRows[0].Cells[2].Value);
                        break;
                }

            }
        }

        /// <summary>
        /// Only text boxes and rich text boxes accept a paste; any other focused control is
        /// ignored.
        /// </summary>
        public static void Paste()
        {
            IntPtr hControl = Application.GetFocus();
            Control control = GetFrameworkControl(hControl);
            if (control == null)
                return;

            if (control.GetType().BaseType == typeof(TextBox))
            {
                (control as TextBox).Paste();

            }
            else
            {
                switch (control.GetType().Name)
                {
                    case "TextBox":
                        (control as TextBox).Paste();
                        break;
                    case "RichTextBox":
                        (control as RichTextBox).Paste();
                        break;
                }
            }
        }

        /// <summary>
        /// Needs an open document. When the form returns OK, the chosen entry becomes active; a
        /// null entry is ignored by the ActiveEntry setter.
        /// </summary>
        public static void ShowSearch()
        {
            if (_instance._document == null)
                return;
            WriteToLog("Program 'Search' information viewed", EntryType.Info);
            SearchForm frm = new SearchForm();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                ActiveEntry = frm.Entry;
            }

        }

        /// <summary>
        /// Settings reach the registry only when the form returns OK. New timer times take effect
        /// at the next idle pass after input.
        /// </summary>
        public static void ShowPreferences()
        {
            WriteToLog("Program 'Preferences' information viewed", EntryType.Info);
            PreferencesForm frm = new PreferencesForm();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                SaveSettings();
                WriteToLog("Application properties changed", EntryType.Info);
            }

        }

        public static void ShowExportWizard()
        {
            if (_instance._document == null)
                return;

            ExportForm frm = new ExportForm();
            frm.ShowDialog();

        }

        /// <summary>
        /// Compares versions as integers made by removing the dots. Example: "2.1.0" becomes 210,
        /// which beats 201 from "2.0.1" and opens the website. Any failure, including text that is
        /// not a number, lands in the catch, which shows and logs the error.
        /// </summary>
        public static void CheckVersion()
        {
            try
            {
                localhost.Service client = new localhost.Service();
                string version = client.GetLastVersion();
                if (Convert.ToInt32(version.Replace(".", "")) > Convert.ToInt32(Version.Replace(".", "")))
                {
                    MessageBox.Show("In our site you can download new version " + version, "Data Recall", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    Application.VisitDataRecallWebsite();
                }
                else
                {
                    MessageBox.Show("No new available version", "Data Recall", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Can't get version information from internet. Error: " + ex.Message, "Data Recall", MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                WriteToLog("Can't get version information from internet. Error: " + ex.Message, EntryType.Info);
            }

        }

        public static void VisitDataRecallWebsite()
        {
            // Mono cannot open an address itself on Unix; the desktop's opener can.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", "http://www.welvevio.com");
            else
                Process.Start("http://www.welvevio.com");
        }

        public static void ShowAbout()
        {
            WriteToLog("Program 'About' information viewed", EntryType.Info);
            AboutForm frm = new AboutForm();
            frm.ShowDialog();
        }

        /// <summary>
        /// SaveSettings runs whatever the dialog returns, so the registration flag is written back
        /// even when the dialog is cancelled.
        /// </summary>
        public static void Registration()
        {
            RegisterForm frm = new RegisterForm();
            frm.ShowDialog();
            SaveSettings();
        }

        #endregion

        /// <summary>
        /// A document must be open, since SaveState is called on it. SaveState runs before the
        /// entry is added, and nothing happens when the form is cancelled.
        /// </summary>
        public static void AddEntry(Category category)
        {
            AddEntryForm frm = new AddEntryForm(category);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                Document.SaveState();
                category.Entries.Add(frm.Entry);
            }

        }

        /// <summary>
        /// Unlike the ActiveCategory setter, this accepts null, leaves the active entry as it is,
        /// and raises the event only when asked.
        /// </summary>
        public static void SetActiveCategory(Category category, bool raiseEvent)
        {
            _instance._activeCategory = category;
            if (raiseEvent)
            {
                _instance.OnActiveCategoryChanged(category);
            }
        }

        /// <summary>
        /// Needs an open document and registration, and checks that sync is installed before
        /// showing the form. A DllNotFoundException from anything inside is reported as sync not
        /// being installed.
        /// </summary>
        public static void ShowActiveSyncSinchronizationForm()
        {
            try
            {


                if (_instance._document == null)
                    return;

                if (Registered)
                {
                    Version syncVersion;
                    if (Application.IsActiveSyncInstalled(out syncVersion))
                    {
                        ActiveSyncForm frm = new ActiveSyncForm();
                        frm.ShowDialog();
                        // After the sync dialog, close and open are raised for the same document
                        // so that views rebuild from any data the sync changed.
                        _instance.OnDocumentClosed();
                        _instance.OnDocumentOpened();
                    }
                    else
                    {
                        MessageBox.Show("You cannot use direct synchronization with your device. Please install Active Sync or Windows Mobile Device Center.", "Data Recall",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }
                else
                {
                    MessageBox.Show("Application is not registered. You cannot synchronize it with your device.", "Data Recall",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (System.DllNotFoundException)
            {
                MessageBox.Show("You cannot use direct synchronization with your device. Please install Active Sync or Windows Mobile Device Center.", "Data Recall",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
        }

        /// <summary>
        /// Sync counts as installed whenever the key exists under HKEY_LOCAL_MACHINE. Missing
        /// version values read as 0, and a value that is not a DWORD makes the cast throw. Example:
        /// MajorVersion 4, MinorVersion 1 and no BuildNumber give 4.1.0.
        /// </summary>
        public static bool IsActiveSyncInstalled(out Version syncVersion)
        {

            using (RegistryKey syncKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows CE Services"))
            {

                if (syncKey == null)
                {

                    // Sync is not installed

                    syncVersion = null;

                    return false;

                }


                //		Read the version. v4.1, for example, would be...
                //		MajorVersion = 0x4
                //		MinorVersion = 0x1

                int majorVersion = (int)syncKey.GetValue("MajorVersion", (int)0);

                int minorVersion = (int)syncKey.GetValue("MinorVersion", (int)0);

                int buildNumber = (int)syncKey.GetValue("BuildNumber", (int)0);

                syncVersion = new Version(majorVersion, minorVersion, buildNumber);
            }
            return true;
        }


        #endregion


    }
}
