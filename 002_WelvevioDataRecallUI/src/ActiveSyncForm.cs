/*
 * A dialog whose life spans one RAPI session. The constructor calls CeRapiInit, and _connected
 * records the result; that flag both enables the two transfer buttons and decides whether Dispose
 * calls CeRapiUninit. Send and Receive both locate the device file through DeviceFileName, which
 * is built from Application.Document's file name on each use. Every failure is shown through
 * ShowWarning and ends the click with the open document untouched, and Receive works through a
 * temporary local file that is always deleted.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Moves the open document between this computer and the Windows Mobile device through RAPI:
    /// Send copies the document's file to the device's My Documents folder under the same name,
    /// Receive reads that file back and merges it into the open document. The connection is made
    /// in the constructor, so a missing rapi.dll surfaces as DllNotFoundException to the caller.
    /// </summary>
    public class ActiveSyncForm : Form
    {
        #region Private Member Variables

        private Label lblDeviceFile;
        private Label lblStatus;
        private Button btnSend;
        private Button btnReceive;
        private Button btnClose;

        /// <summary>
        /// True only between a CeRapiInit that returned 0 and the CeRapiUninit in Dispose, so
        /// Uninit is never called after a failed Init and never twice.
        /// </summary>
        private bool _connected;

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        #endregion

        #region RAPI

        /// <summary>
        /// Win32 file API values passed to CeCreateFile: the handle it returns on failure, the
        /// access rights, the creation dispositions and the plain file attribute.
        /// </summary>
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint CREATE_ALWAYS = 2;
        private const uint OPEN_EXISTING = 3;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        /// <summary>
        /// Except for CeRapiInit, whose 0 the constructor treats as success, these int results are
        /// Win32 BOOLs: nonzero means the call worked.
        /// </summary>
        [DllImport("rapi.dll")]
        private static extern int CeRapiInit();

        [DllImport("rapi.dll")]
        private static extern int CeRapiUninit();

        [DllImport("rapi.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr CeCreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode,
            IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("rapi.dll")]
        private static extern int CeReadFile(IntPtr hFile, byte[] lpBuffer, int nNumberOfBytesToRead,
            out int lpNumberOfBytesRead, IntPtr lpOverlapped);

        [DllImport("rapi.dll")]
        private static extern int CeWriteFile(IntPtr hFile, byte[] lpBuffer, int nNumberOfBytesToWrite,
            out int lpNumberOfBytesWritten, IntPtr lpOverlapped);

        [DllImport("rapi.dll")]
        private static extern int CeCloseHandle(IntPtr hObject);

        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Connects to the device for the document open in <see cref="Application"/>.
        /// </summary>
        public ActiveSyncForm()
        {
            InitializeComponent();

            lblDeviceFile.Text = "Device file: " + DeviceFileName;
            // When the connection fails both transfer buttons stay disabled, so Close is the only
            // action left.
            _connected = CeRapiInit() == 0;
            lblStatus.Text = _connected ? "Connected to the device." : "Cannot connect to the device.";
            btnSend.Enabled = _connected;
            btnReceive.Enabled = _connected;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, because the session is native state that no
            // managed object releases.
            if (_connected)
            {
                CeRapiUninit();
                _connected = false;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region IWindowForm Designer generated code

        private void InitializeComponent()
        {
            this.lblDeviceFile = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnReceive = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDeviceFile
            // 
            this.lblDeviceFile.Location = new System.Drawing.Point(12, 12);
            this.lblDeviceFile.Name = "lblDeviceFile";
            this.lblDeviceFile.Size = new System.Drawing.Size(336, 32);
            this.lblDeviceFile.TabIndex = 0;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 48);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(336, 32);
            this.lblStatus.TabIndex = 1;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(12, 92);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(100, 24);
            this.btnSend.TabIndex = 2;
            this.btnSend.Text = "&Send";
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnReceive
            // 
            this.btnReceive.Location = new System.Drawing.Point(124, 92);
            this.btnReceive.Name = "btnReceive";
            this.btnReceive.Size = new System.Drawing.Size(100, 24);
            this.btnReceive.TabIndex = 3;
            this.btnReceive.Text = "&Receive";
            this.btnReceive.Click += new System.EventHandler(this.btnReceive_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(248, 92);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 24);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            // 
            // ActiveSyncForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(360, 128);
            this.Controls.Add(this.lblDeviceFile);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnReceive);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActiveSyncForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ActiveSync";
            this.ResumeLayout(false);

        }
        #endregion

        #region UI Code

        /// <summary>
        /// The open document's file on the device: "\My Documents\" and the file's name.
        /// </summary>
        private static string DeviceFileName
        {
            // Read on each use, so it follows the document's current file; D:\Backup\notes.dat
            // gives \My Documents\notes.dat.
            get { return "\\My Documents\\" + Path.GetFileName(Application.Document.FileName); }
        }

        /// <summary>
        /// Saves the document so that its file holds the latest edits, then writes the file to the
        /// device, replacing the copy there.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            // Saving comes first because the bytes sent are read from the file on disk, not from
            // the document in memory.
            Application.SaveDocument();
            byte[] content = File.ReadAllBytes(Application.Document.FileName);

            // CREATE_ALWAYS replaces any device file of that name; share mode 0 keeps other
            // handles out while it is written.
            IntPtr file = CeCreateFile(DeviceFileName, GENERIC_WRITE, 0, IntPtr.Zero, CREATE_ALWAYS, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            if (file == INVALID_HANDLE_VALUE)
            {
                ShowWarning("Cannot create " + DeviceFileName + " on the device.");
                return;
            }

            int written;
            // The write counts only if the call succeeds and every byte went through; writing 4000
            // of 5000 bytes is reported as a failure.
            bool sent = CeWriteFile(file, content, content.Length, out written, IntPtr.Zero) != 0 && written == content.Length;
            // Closed before the result is checked, so the handle is released on both the success
            // and the failure path.
            CeCloseHandle(file);

            if (!sent)
            {
                ShowWarning("Cannot write " + DeviceFileName + " on the device.");
                return;
            }
            lblStatus.Text = "Sent to the device.";
        }

        /// <summary>
        /// Reads the device's copy into a temporary local file, opens it as a document (with the
        /// open document's password when it has one) and combines it into the open document.
        /// </summary>
        private void btnReceive_Click(object sender, EventArgs e)
        {
            // OPEN_EXISTING fails when the device has no such file; that ends the click before any
            // temporary file is made.
            IntPtr file = CeCreateFile(DeviceFileName, GENERIC_READ, 0, IntPtr.Zero, OPEN_EXISTING, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            if (file == INVALID_HANDLE_VALUE)
            {
                ShowWarning("Cannot open " + DeviceFileName + " on the device.");
                return;
            }

            // GetTempFileName creates an empty file; the finally below deletes it on every path,
            // including the early returns.
            string localCopy = Path.GetTempFileName();
            try
            {
                bool received = true;
                using (FileStream copy = File.Create(localCopy))
                {
                    byte[] buffer = new byte[8192];
                    int read;
                    // Reads 8 KB chunks until a call fails or returns 0 bytes at end of file.
                    // received holds the last call's result, so a failure part way through ends
                    // the loop with received false. A 20000-byte file takes reads of 8192, 8192
                    // and 3616 bytes, then one of 0.
                    while ((received = CeReadFile(file, buffer, buffer.Length, out read, IntPtr.Zero) != 0) && read > 0)
                        copy.Write(buffer, 0, read);
                }
                CeCloseHandle(file);

                if (!received)
                {
                    ShowWarning("Cannot read " + DeviceFileName + " from the device.");
                    return;
                }

                // A password-protected open document passes its own password to open the device
                // copy. A null result is reported, and the open document is left unchanged.
                Document document = Application.Document;
                Document deviceDocument = document.IsPasswordRequired
                    ? Document.Open(localCopy, document.Password)
                    : Document.Open(localCopy);
                if (deviceDocument == null)
                {
                    ShowWarning("The device's copy of " + Path.GetFileName(document.FileName) + " cannot be opened.");
                    return;
                }

                document.Combine(deviceDocument);
                lblStatus.Text = "Received from the device and merged.";
            }
            finally
            {
                File.Delete(localCopy);
            }
        }

        private void ShowWarning(string text)
        {
            MessageBox.Show(text, "Data Recall", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion
    }
}
