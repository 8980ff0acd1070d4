/*
 * Drives the program's search, export, preferences, log and about dialogs through the Ui harness
 * on its own STA thread. Each test queues a handler with Ui.Expect before calling the Application
 * method that shows the dialog modally, and the harness timer runs that handler once the form is
 * visible. Values read inside handlers go into locals and are asserted after Ui.Run joins the
 * thread. OpenSample closes any open document, then saves and opens the same Tools.drc for the
 * search, export and log tests. The preferences test changes static Application settings, checks
 * the registry, and resets the settings in its finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Welvevio.DataRecall.BusinessLayer;
using Welvevio.DataRecall.UI;
using Xunit;
using Application = Welvevio.DataRecall.UI.Application;

namespace Welvevio.DataRecall.Tests
{
    public class ToolDialogsTests
    {
        /// <summary>
        /// Registry root the preferences test reads back; font settings sit under FontAndColor and
        /// the action panel flag under View.
        /// </summary>
        private const string Key = "HKEY_CURRENT_USER\\SOFTWARE\\Welvevio\\DataRecall";

        /// <summary>
        /// Path OpenThroughProgram builds for the name "Tools" in the default data folder; the log
        /// test expects it in the "loaded" line.
        /// </summary>
        private static string SampleFile
        {
            get { return Application.ApplicationDataFolder + "Tools.drc"; }
        }

        /// <summary>Opens a document with two categories: "blue" is in a note, a value and a title.</summary>
        private static void OpenSample()
        {
            Category logins = Ui.MakeCategory("Logins", "Description", "User Name", "Password");
            Category banks = Ui.MakeCategory("Bank Accounts", "Bank Name", "Account Number");
            // MakeEntry fills fields in order and pads with "", so "Web mail" gets an empty
            // Description, User Name "bob" and an empty Password.
            logins.Entries.Add(Ui.MakeEntry(logins, "Web mail", "", "bob"));
            logins.Entries[0].Note = "kept in the blue folder";
            logins.Entries.Add(Ui.MakeEntry(logins, "Forum", "", "alice"));
            // Savings gets Bank Name "BlueBank" and Account Number "1234", so it matches "blue"
            // only through a value.
            banks.Entries.Add(Ui.MakeEntry(banks, "Savings", "BlueBank", "1234"));
            banks.Entries.Add(Ui.MakeEntry(banks, "Blue Card", "Red Bank"));
            Document document = new Document();
            document.Categories.Add(logins);
            document.Categories.Add(banks);
            Ui.OpenThroughProgram(document, "Tools");
        }

        private static string LogText()
        {
            // TrimEnd drops the trailing line break so EndsWith checks the last logged line.
            return File.ReadAllText(Application.LogFileName).TrimEnd();
        }

        [Fact]
        public void SearchListsMatchesOfEveryCategoryIgnoringCaseAndShowsTheChosenEntry()
        {
            // Set on the UI thread and read only after Ui.Run has joined it.
            string[] none = null, found = null;
            string noneStatus = null;
            Ui.Run(() =>
            {
                OpenSample();
                Ui.Expect<SearchForm>(f =>
                {
                    ListView list = Ui.Find<ListView>(f, "lvResults");
                    // "zzz" matches nothing, so the empty list and the status text are checked
                    // first.
                    Ui.Find<Control>(f, "txtFind").Text = "zzz";
                    Ui.Click(f, "Find");
                    none = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    noneStatus = Ui.Find<Control>(f, "lblStatus").Text;
                    // Mixed case checks that matching ignores case; Forum has no "blue" anywhere
                    // and must not appear.
                    Ui.Find<Control>(f, "txtFind").Text = "bLuE";
                    Ui.Click(f, "Find");
                    // SubItems[1] holds the category name, giving texts such as "Savings/Bank
                    // Accounts".
                    found = list.Items.Cast<ListViewItem>().Select(i => i.Text + "/" + i.SubItems[1].Text).ToArray();
                    // Row 1 is Savings, so after OK the active entry must be
                    // Categories[1].Entries[0].
                    list.Items[1].Selected = true;
                    Ui.Click(f, "OK");
                });
                Application.ShowSearch();
            });
            Assert.Empty(none);
            Assert.Equal("No entries found", noneStatus);
            Assert.Equal(new[] { "Web mail/Logins", "Savings/Bank Accounts", "Blue Card/Bank Accounts" }, found);
            Assert.Same(Application.Document.Categories[1].Entries[0], Application.ActiveEntry);
        }

        [Fact]
        public void ExportWritesEachFormatToTheExportsFolderWithTheEntriesAndLogsIt()
        {
            List<string> files = new List<string>(), logs = new List<string>();
            Ui.Run(() =>
            {
                OpenSample();
                Category logins = Application.Document.Categories[0];
                // This title has markup, a comma and quotes, and its Description has a newline,
                // which exercises CSV quoting and HTML encoding.
                logins.Entries.Add(Ui.MakeEntry(logins, "<b>Club</b>, \"gold\"", "line 1\nline 2"));
                for (int i = 0; i < 3; i++)
                {
                    // Each queued handler gets its own copy of the index instead of the shared
                    // loop variable.
                    int index = i;
                    Ui.Expect<ExportForm>(f =>
                    {
                        // Rows 0, 1 and 2 give csv, html and xml; txtFile is read after selecting,
                        // so it holds the suggested path in the Exports folder.
                        Ui.Find<ListView>(f, "lvFormats").Items[index].Selected = true;
                        files.Add(Ui.Find<Control>(f, "txtFile").Text);
                        Ui.Click(f, "Export");
                    });
                    Application.ShowExportWizard();
                    // The log is read after each export so each file's "exported to" line is
                    // checked separately.
                    logs.Add(LogText());
                }
            });
            Assert.Equal(new[] { "csv", "html", "xml" }.Select(e => Application.ApplicationExportsFolder + "Tools." + e), files);
            for (int i = 0; i < 3; i++)
            {
                string text = File.ReadAllText(files[i]);
                foreach (string expected in new[] { "Web mail", "Forum", "Savings", "Blue Card", "BlueBank", "alice" })
                    Assert.Contains(expected, text);
                Assert.EndsWith(" exported to " + files[i], logs[i]);
            }
            // The CSV uses the culture's list separator, for example "," under en-US, so the
            // expected row is built with it.
            string sep = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            // The quoted title doubles its inner quotes, e.g. "gold" becomes ""gold"", and empty
            // values still appear as "User Name:" and "Password:".
            Assert.Contains("Logins" + sep + sep + "\"<b>Club</b>, \"\"gold\"\"\"" + sep + "\"Description:line 1\nline 2\"" + sep +
                "User Name:" + sep + "Password:" + Environment.NewLine, File.ReadAllText(files[0]));
            // <, > and " are encoded as entities, while the newline in the value stays raw.
            Assert.Contains("<td>&lt;b&gt;Club&lt;/b&gt;, &quot;gold&quot;</td><td></td><td>Description:line 1\nline 2</td>", File.ReadAllText(files[1]));
        }

        [Fact]
        public void ExportToAFileThatCannotBeWrittenIsReportedAndLogged()
        {
            // The "missing" subfolder is never created, so writing there fails.
            string message = null, target = Application.ApplicationExportsFolder + "missing\\Tools.csv";
            Ui.Run(() =>
            {
                OpenSample();
                Ui.Expect<ExportForm>(f =>
                {
                    Ui.Find<Control>(f, "txtFile").Text = target;
                    // Clicked after this action returns, so the message box it opens gets answered.
                    f.BeginInvoke((Action)(() => { Ui.Click(f, "Export"); Ui.Click(f, "Cancel"); }));
                });
                // The queue is first in, first out, so this handler matches only after the
                // ExportForm handler has run.
                Ui.ExpectMessageBox("OK", text => message = text);
                Application.ShowExportWizard();
            });
            Assert.StartsWith("Cannot export to " + target, message);
            // The last log line starts with the level and holds the message after a tab.
            string logged = LogText().Split('\n').Last();
            Assert.StartsWith("Warning entry", logged);
            Assert.Contains("\tCannot export to " + target, logged);
            Assert.False(File.Exists(target));
        }

        [Fact]
        public void PreferencesSetTheApplicationRestyleTheWindowAndAreSaved()
        {
            int styleChanges = 0;
            // Starts at -2 so that reading 0 shows the dialog really set it.
            decimal shownClearTime = -2;
            EventHandler restyle = (s, e) => styleChanges++;
            // Application is static and shared by every test, so the originals are kept for the
            // finally block.
            string fontName = Application.FontName, fontColor = Application.FontColor;
            int fontSize = Application.FontSize;
            // With -1 the dialog shows 0 and saves 0, as the asserts below expect.
            Application.AutoClearClipboardTime = -1;
            Application.StyleChanged += restyle;
            try
            {
                Ui.Run(() =>
                {
                    Ui.Expect<PreferencesForm>(f =>
                    {
                        shownClearTime = Ui.Find<NumericUpDown>(f, "nudClearClipboard").Value;
                        Ui.Find<Control>(f, "cbFontName").Text = "Verdana";
                        Ui.Find<NumericUpDown>(f, "nudFontSize").Value = 12;
                        Ui.Find<Control>(f, "cbFontColor").Text = "Navy";
                        Ui.Find<CheckBox>(f, "chkShowActionPanel").Checked = false;
                        Ui.Find<NumericUpDown>(f, "nudCloseDocument").Value = 30;
                        Ui.Find<CheckBox>(f, "chkClearClipboardOnExit").Checked = true;
                        Ui.Click(f, "OK");
                    });
                    Application.ShowPreferences();
                });
                Assert.Equal(0, shownClearTime);
                Assert.True(styleChanges > 0);
                Assert.Equal(new object[] { "Verdana", 12, "Navy", false, 30, 0, true }, new object[] { Application.FontName,
                    Application.FontSize, Application.FontColor, Application.ShowActionPanel, Application.AutoCloseDocumentTime,
                    Application.AutoClearClipboardTime, Application.ClearClipboardOnExit });
                // The registry keeps the font size as the string "12" and the flags as 0 or 1.
                Assert.Equal(new object[] { "Verdana", "12", "Navy", 0, 30, 0, 1 }, new object[] {
                    Registry.GetValue(Key + "\\FontAndColor", "FontName", null), Registry.GetValue(Key + "\\FontAndColor", "FontSize", null),
                    Registry.GetValue(Key + "\\FontAndColor", "FontColor", null), Registry.GetValue(Key + "\\View", "ShowActionPanel", null),
                    Registry.GetValue(Key, "AutoCloseDocumentTime", null), Registry.GetValue(Key, "AutoClearClipboardTime", null),
                    Registry.GetValue(Key, "ClearClipboardOnExit", null) });
            }
            finally
            {
                Application.StyleChanged -= restyle;
                Application.FontName = fontName;
                Application.FontSize = fontSize;
                Application.FontColor = fontColor;
                // These three settings are set to fixed values rather than to captured ones.
                Application.ShowActionPanel = true;
                Application.AutoCloseDocumentTime = -1;
                Application.ClearClipboardOnExit = false;
            }
        }

        [Fact]
        public void LogViewShowsTheLinesTheActionsWroteReadOnly()
        {
            string text = null;
            bool readOnly = false;
            Ui.Run(() =>
            {
                OpenSample();
                Ui.Expect<FrmLogView>(f =>
                {
                    TextBox box = Ui.Find<TextBox>(f, "txtLog");
                    text = box.Text;
                    readOnly = box.ReadOnly;
                    Ui.Click(f, "Close");
                });
                Application.ShowLogForm();
            });
            Assert.True(readOnly);
            // OpenSample's load is the last action logged, so the view ends with that line.
            Assert.EndsWith("Information file " + SampleFile + " loaded", text.TrimEnd());
        }

        [Fact]
        public void LogViewOfALogNotWrittenYetIsEmpty()
        {
            string text = null;
            Ui.Run(() =>
            {
                // none.log is never written, so the view must show an empty box; the form is built
                // directly and opened with ShowDialog.
                FrmLogView view = new FrmLogView(Application.ApplicationLogsFolder + "none.log");
                Ui.Expect<FrmLogView>(f =>
                {
                    text = Ui.Find<Control>(f, "txtLog").Text;
                    Ui.Click(f, "Close");
                });
                view.ShowDialog();
            });
            Assert.Equal("", text);
        }

        [Fact]
        public void AboutShowsTheNameVersionAndLastUpdate()
        {
            string[] shown = null;
            Ui.Run(() =>
            {
                Ui.Expect<AboutForm>(f =>
                {
                    // Ui.All walks the controls depth first in Controls order, so the labels are
                    // compared in that order.
                    shown = Ui.All(f).OfType<Label>().Select(l => l.Text).ToArray();
                    Ui.Click(f, "OK");
                });
                Application.ShowAbout();
            });
            Assert.Equal(new[] { "Data Recall", "Version " + Application.Version, "Last update " + Application.LastUpdate }, shown);
        }
    }
}
