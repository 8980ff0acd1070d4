/*
 * Tests the category editor and the ActiveSync transfer in two ways: as refusals from Application
 * in an unregistered copy, and as forms built directly over a document opened with Ui.OpenLogins.
 * Clicks are posted with BeginInvoke from inside the Ui.Expect handler, so the form's modal loop
 * keeps running while they execute and the queued message boxes are answered in turn. Sync wraps
 * one ActiveSyncForm session: it queues the clicks, queues any further expectations and then shows
 * the form. Results are captured into locals inside Ui.Run and asserted after it returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer;
using Welvevio.DataRecall.UI;
using Xunit;
using App = Welvevio.DataRecall.UI.Application;

namespace Welvevio.DataRecall.Tests
{
    /// <summary>
    /// The category editor and the ActiveSync transfer through the RAPI stand-in. The copy under
    /// test is unregistered, so the registered-only forms are built directly on an open document.
    /// </summary>
    public class EditorAndSyncTests
    {
        [Fact]
        public void CategoryEditorIsRefusedInAnUnregisteredCopy()
        {
            string seen = null;
            Ui.Run(() =>
            {
                Ui.OpenLogins("refused", null);
                Ui.ExpectMessageBox("OK", text => seen = text);
                // In an unregistered copy the editor is not shown; only the message saying so
                // appears.
                App.ShowCategoryEditor(false);
            });
            Assert.Contains("not registered", seen);
        }

        [Fact]
        public void ActiveSyncIsRefusedInAnUnregisteredCopy()
        {
            string seen = null;
            Ui.Run(() =>
            {
                Ui.OpenLogins("refused", null);
                Ui.ExpectMessageBox("OK", text => seen = text);
                App.ShowActiveSyncSinchronizationForm();
            });
            Assert.Contains("not registered", seen);
        }

        [Fact]
        public void CategoryEditorEditsFieldsAndCategoriesAndMarksTheDocumentChanged()
        {
            Document document = null;
            // For each entry of the first category, gives the type of its value with the given
            // name, or null when there is none; with the two entries opened below, the result has
            // two items.
            Func<string, FieldType?[]> types = name => document.Categories[0].Entries
                .Select(en => en.Values.Where(v => v.Name == name).Select(v => (FieldType?)v.Type).SingleOrDefault()).ToArray();
            string petsDescription = null;
            bool petsLeft = true;
            FieldType?[] added = null, retyped = null, deleted = null;
            string refused = null;
            int passwordsAfterRefusal = 0;
            Ui.Run(() =>
            {
                document = Ui.OpenLogins("editor", null, "Mail", "Bank");
                // Posted, so that the timer answering the message boxes can run meanwhile.
                Ui.Expect<CategoryEditorForm>(f => f.BeginInvoke(new Action(() =>
                {
                    Ui.Find<TextBox>(f, "txtCategoryName").Text = "Pets";
                    Ui.Find<TextBox>(f, "txtCategoryDescription").Text = "Vets";
                    Ui.Click(f, "Add Category");
                    // Add Category takes the typed name and description, and the description is
                    // read back before the category is deleted.
                    petsDescription = document.Categories.Single(c => c.Name == "Pets").Description;
                    Ui.Click(f, "Delete Category");
                    petsLeft = document.Categories.Any(c => c.Name == "Pets");

                    // Selecting the first category sends the field edits to it.
                    Ui.Find<ListBox>(f, "lstCategories").SelectedIndex = 0;
                    ComboBox type = Ui.Find<ComboBox>(f, "cboFieldType");
                    ListView fields = Ui.Find<ListView>(f, "lvFields");
                    Ui.Find<TextBox>(f, "txtFieldName").Text = "Expires";
                    type.SelectedItem = FieldType.Date;
                    Ui.Click(f, "Add Field");
                    added = types("Expires");
                    Ui.Find<TextBox>(f, "txtFieldName").Text = "Password";
                    // A second field named Password is refused with a message, and nothing is
                    // added.
                    Ui.Click(f, "Add Field");
                    // Counts the Password values across all entries plus the Password fields; when
                    // nothing is added this is the entry count plus one, 3 for the two entries.
                    passwordsAfterRefusal = document.Categories[0].Entries.Sum(en => en.Values.Count(v => v.Name == "Password"))
                        + document.Categories[0].Fields.Count(fd => fd.Name == "Password");
                    // The Expires item is found and selected anew before each action on it.
                    fields.Items.Cast<ListViewItem>().Single(i => i.Text == "Expires").Selected = true;
                    type.SelectedItem = FieldType.Password;
                    Ui.Click(f, "Change Type");
                    retyped = types("Expires");
                    fields.Items.Cast<ListViewItem>().Single(i => i.Text == "Expires").Selected = true;
                    Ui.Click(f, "Delete Field");
                    deleted = types("Expires");
                    Ui.Click(f, "OK");
                })));
                // The three boxes are answered in the order the clicks raise them: Yes, then OK
                // with the refusal text kept, then Yes.
                Ui.ExpectMessageBox("Yes");
                Ui.ExpectMessageBox("OK", text => refused = text);
                Ui.ExpectMessageBox("Yes");
                // ShowDialog returns OK because the handler's last click is OK.
                using (CategoryEditorForm form = new CategoryEditorForm(false))
                    Assert.Equal(DialogResult.OK, form.ShowDialog());
            });
            Assert.Equal("Vets", petsDescription);
            Assert.False(petsLeft);
            Assert.Equal(new FieldType?[] { FieldType.Date, FieldType.Date }, added);
            Assert.Equal(new FieldType?[] { FieldType.Password, FieldType.Password }, retyped);
            Assert.Equal(new FieldType?[] { null, null }, deleted);
            Assert.DoesNotContain(document.Categories[0].Fields, fd => fd.Name == "Expires");
            Assert.Contains("already has a field named Password", refused);
            Assert.Equal(document.Categories[0].Entries.Count + 1, passwordsAfterRefusal);
            // Editing through the form marks the document as changed.
            Assert.True(document.IsDitry);
        }

        [Fact]
        public void NewCategoryTakesItsNameAndThenAFieldWithEnter()
        {
            Category added = null;
            Ui.Run(() =>
            {
                Document document = Ui.OpenLogins("new", null);
                Ui.Expect<CategoryEditorForm>(f =>
                {
                    Ui.Find<TextBox>(f, "txtCategoryName").Text = "Pets";
                    // Enter in the category name adds the category, and Enter in the field name
                    // then adds a field to it.
                    PressEnter(Ui.Find<TextBox>(f, "txtCategoryName"));
                    Ui.Find<TextBox>(f, "txtFieldName").Text = "Vet";
                    PressEnter(Ui.Find<TextBox>(f, "txtFieldName"));
                    // The new category is the last one in the document.
                    added = document.Categories.Last();
                    f.Close();
                });
                using (CategoryEditorForm form = new CategoryEditorForm(true))
                    form.ShowDialog();
            });
            Assert.Equal("Pets", added.Name);
            Assert.Equal(new[] { "Vet" }, added.Fields.Select(fd => fd.Name));
        }

        /// <summary>Hands the control a key press of Enter, as the message loop does.</summary>
        private static void PressEnter(Control control)
        {
            // 0x100 is the Win32 WM_KEYDOWN message, with the key code in wParam.
            Message key = Message.Create(control.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
            control.PreProcessMessage(ref key);
        }

        [Fact]
        public void ActiveSyncSendsAndReceivesThroughTheDevice()
        {
            // A GUID name keeps this test's file on the device apart from the files of other runs.
            string name = Guid.NewGuid().ToString("N");
            Document first = null;
            Ui.Run(() =>
            {
                first = Ui.OpenLogins(name, null, "Mail");
                Sync("Send");

                // A second copy of the same file elsewhere takes the device's copy, gains an
                // entry and sends it back.
                Ui.OpenThroughProgram(new Document(), name, App.ApplicationDataFolder + "Copy" + Path.DirectorySeparatorChar);
                Document second = App.Document;
                Sync("Receive");
                second.Categories.Single().Entries.Add(new Entry("Bank"));
                Sync("Send");

                App.CloseDocument();
                // The first file is opened afresh and receives the copy that has Bank added.
                App.OpenDocument(first.FileName);
                first = App.Document;
                Sync("Receive");
            });
            Assert.Equal(new[] { "Mail", "Bank" }, first.Categories.Single().Entries.Select(e => e.Title));
            // After receiving, the document is marked changed.
            Assert.True(first.IsDitry);
        }

        [Fact]
        public void ReceiveWithoutACopyOnTheDeviceWarnsAndLeavesTheDocument()
        {
            string seen = null;
            Document document = null;
            Ui.Run(() =>
            {
                document = Ui.OpenLogins(Guid.NewGuid().ToString("N"), null, "Mail");
                // No file by this name was sent, so Receive shows a warning naming the device
                // path.
                Sync("Receive", () => Ui.ExpectMessageBox("OK", text => seen = text));
            });
            Assert.Contains("Cannot open \\My Documents\\", seen);
            // The failed receive leaves the document unchanged.
            Assert.False(document.IsDitry);
        }

        /// <summary>Clicks the button in a new ActiveSyncForm, then closes it; expectMore queues
        /// what that click opens. The clicks are posted, so that the timer answering the
        /// expectations can run meanwhile.</summary>
        private static void Sync(string button, Action expectMore = null)
        {
            Ui.Expect<ActiveSyncForm>(f => f.BeginInvoke(new Action(() =>
            {
                Ui.Click(f, button);
                Ui.Click(f, "Close");
            })));
            // Further expectations are queued after the form's own, matching the order in which
            // they appear.
            if (expectMore != null)
                expectMore();
            // ShowDialog returns after the posted Close click.
            using (ActiveSyncForm form = new ActiveSyncForm())
                form.ShowDialog();
        }
    }
}
