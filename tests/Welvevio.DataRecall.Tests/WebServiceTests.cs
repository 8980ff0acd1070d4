/*
 * Drives the program's version check, registration and document transfer through its web service
 * proxies against a Server started in this process on a loopback port. StartService picks a port
 * and rewrites the URL setting before each test. The helper methods run the program's dialogs
 * through Ui, queue an OK answer for the message box they expect, and return that box's text for
 * the facts to assert. Facts that need an unreachable service start the server and stop it at
 * once. The others stop it in a finally block, so a failed assertion does not leave it listening.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;
using Welvevio.DataRecall.BusinessLayer;
using Welvevio.DataRecall.BusinessLayer.Security;
using Welvevio.DataRecall.UI;
using Welvevio.DataRecall.UI.Properties;
using Welvevio.DataRecall.WebService;
using Xunit;
using Application = Welvevio.DataRecall.UI.Application;

namespace Welvevio.DataRecall.Tests
{
    /// <summary>
    /// Update check, registration and web transfer against the stand-in web service, started
    /// here on a free port; the program finds it through its URL setting.
    /// </summary>
    public class WebServiceTests
    {
        /// <summary>Starts the stand-in on a free port and points the program's setting at it.</summary>
        private static Server StartService(string version)
        {
            // Binding to port 0 lets the operating system choose a free port; the listener is
            // stopped so that Server can bind the same number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // The setting every proxy the program makes reads; changed for this process only.
            Settings.Default["DataRecall_localhost_Service"] = "http://localhost:" + port + "/Service.asmx";

            // The version argument decides what the version check is told, which the facts below
            // compare with Application.Version.
            Server server = new Server(port, version);
            server.Start();
            return server;
        }

        /// <summary>
        /// Runs CheckVersion with an OK answer queued for a message box and returns that box's
        /// text, or null if no box was answered.
        /// </summary>
        private static string CheckVersionMessage()
        {
            string seen = null;
            Ui.Run(() =>
            {
                Ui.ExpectMessageBox("OK", text => seen = text);
                Application.CheckVersion();
            });
            return seen;
        }

        private static string Register()
        {
            string seen = null;
            Ui.Run(() =>
            {
                // When the registration form appears, its fields are filled and the message box
                // answer is queued before any click is posted.
                Ui.Expect<RegisterForm>(f =>
                {
                    Ui.Find<TextBox>(f, "txtUserName").Text = "tester";
                    Ui.Find<TextBox>(f, "txtKey").Text = "1234-5678";
                    Ui.ExpectMessageBox("OK", text => seen = text);
                    // Clicked later from the form's own loop: the answering timer does not tick
                    // again while this action runs.
                    f.BeginInvoke((MethodInvoker)(() =>
                    {
                        Ui.Click(f, "Register");
                        // Cancel follows Register so the form closes and Application.Registration
                        // can return after the result message has been answered.
                        Ui.Click(f, "Cancel");
                    }));
                });
                Application.Registration();
            });
            return seen;
        }

        /// <summary>Clicks the button on a WebSyncForm built directly; returns the message shown.</summary>
        private static string Transfer(string button)
        {
            string seen = null;
            Ui.Run(() =>
            {
                // The form is built before the handler is registered, and ShowDialog then runs it
                // modally so that the handler receives it.
                WebSyncForm form = new WebSyncForm();
                Ui.Expect<WebSyncForm>(f =>
                {
                    Ui.ExpectMessageBox("OK", text => seen = text);
                    f.BeginInvoke((MethodInvoker)(() =>
                    {
                        Ui.Click(f, button);
                        Ui.Click(f, "Close");
                    }));
                });
                form.ShowDialog();
            });
            return seen;
        }

        [Fact]
        public void CheckVersion_SameVersion_SaysNoNewVersion()
        {
            Server server = StartService(Application.Version);
            try
            {
                Assert.Equal("No new available version", CheckVersionMessage());
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void CheckVersion_NewerVersion_SaysSoAndOpensTheWebsite()
        {
            Version current = new Version(Application.Version);
            // Raising only the build number gives a strictly newer version, for example 2.1.3
            // becomes 2.1.4.
            string newer = new Version(current.Major, current.Minor, current.Build + 1).ToString();
            string seen = null;
            Server server = StartService(newer);
            try
            {
                // WithOpener returns the address the program tried to open; the message text goes
                // into seen and is checked once the server is stopped.
                Assert.Equal("http://www.welvevio.com", Ui.WithOpener(() => seen = CheckVersionMessage()));
            }
            finally { server.Stop(); }
            Assert.Equal("In our site you can download new version " + newer, seen);
        }

        [Fact]
        public void CheckVersion_ServiceStopped_ReportsAndLogsTheError()
        {
            // Starting and then stopping leaves the setting pointing at a closed port, so the
            // proxy call fails and the error path runs.
            StartService(Application.Version).Stop();

            Assert.StartsWith("Can't get version information from internet. Error: ", CheckVersionMessage());
            Assert.Contains("Can't get version information from internet", File.ReadAllText(Application.LogFileName));
        }

        [Fact]
        public void Registration_Refused_LeavesTheCopyUnregistered()
        {
            Server server = StartService(Application.Version);
            try
            {
                Assert.Equal("The registration key was refused.", Register());
            }
            finally { server.Stop(); }

            Assert.False(Application.Registered);
            Assert.NotEqual("tester", Application.UserName);
            // What the next start reads.
            object stored = Registry.GetValue("HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall", "AppData", null);
            // The registry value is stored encrypted; decrypting it must give the flag the next
            // start would read, here "False".
            Assert.Equal("False", CryptoHelper.Decrypt((string)stored));
        }

        [Fact]
        public void Registration_ServiceStopped_SaysItCannotBeReached()
        {
            StartService(Application.Version).Stop();

            Assert.StartsWith("Can't reach the registration service. Error: ", Register());
            Assert.False(Application.Registered);
        }

        [Fact]
        public void WebTransfer_Unregistered_SaysSo()
        {
            Ui.OpenLogins(Guid.NewGuid().ToString(), null, "Mail");
            string seen = null;
            Ui.Run(() =>
            {
                Ui.ExpectMessageBox("OK", text => seen = text);
                Application.ShowWebServiceTransferWizard();
            });

            Assert.StartsWith("Application is not registered.", seen);
        }

        [Fact]
        public void WebSync_SendFromOneDocumentReceiveIntoAnother_MergesTheEntries()
        {
            Server server = StartService(Application.Version);
            try
            {
                // Both documents share the running server, so the second Transfer receives what
                // the first one sent.
                Ui.OpenLogins(Guid.NewGuid().ToString(), null, "Mail");
                Assert.Equal("The document was sent.", Transfer("Send"));
                Ui.OpenLogins(Guid.NewGuid().ToString(), null, "Bank");
                Assert.Equal("The received document was merged into the open one.", Transfer("Receive"));
            }
            finally { server.Stop(); }

            // After the merge, the open document still has exactly one category holding both
            // entries; sorting the titles keeps the assertion independent of the order the merge
            // adds them in.
            Category logins = Application.Document.Categories.Single();
            Assert.Equal(new[] { "Bank", "Mail" }, logins.Entries.Select(e => e.Title).OrderBy(t => t));
        }

        [Fact]
        public void WebSync_ReceiveWithNothingStored_SaysSoAndLeavesTheDocument()
        {
            Server server = StartService(Application.Version);
            try
            {
                Ui.OpenLogins(Guid.NewGuid().ToString(), null, "Bank");
                Assert.Equal("There is no document to receive.", Transfer("Receive"));
            }
            finally { server.Stop(); }

            // A receive with nothing stored leaves the open document as it was, with its single
            // Bank entry.
            Assert.Equal("Bank", Application.Document.Categories.Single().Entries.Single().Title);
        }
    }
}
