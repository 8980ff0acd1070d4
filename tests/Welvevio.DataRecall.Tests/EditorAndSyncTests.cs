using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer;
using Welvevio.DataRecall.BusinessLayer.Categories;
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
        /// <summary>Saves the document as a password-less file named name in a new folder under the
        /// test's home and opens it.</summary>
        private static Document Open(Document document, string name)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Documents", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            document.FileName = Path.Combine(folder, name);
            document.Save();
            App.CloseDocument();
            App.OpenDocument(document.FileName);
            return App.Document;
        }

        private static Document WithEntries(Category category, params string[] titles)
        {
            foreach (string title in titles)
            {
                Entry entry = new Entry(title);
                foreach (Field field in category.Fields)
                    entry.Values.Add(new Value(field.Name, field.Type));
                category.Entries.Add(entry);
            }
            Document document = new Document();
            document.Categories.Add(category);
            return document;
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)Ui.All(form).First(c => c.Name == name);
        }

        [Fact]
        public void CategoryEditorIsRefusedInAnUnregisteredCopy()
        {
            string seen = null;
            Ui.Run(() =>
            {
                Open(WithEntries(new Login()), "refused.drc");
                Ui.ExpectMessageBox("OK", text => seen = text);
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
                Open(WithEntries(new Login()), "refused.drc");
                Ui.ExpectMessageBox("OK", text => seen = text);
                App.ShowActiveSyncSinchronizationForm();
            });
            Assert.Contains("not registered", seen);
        }

        [Fact]
        public void CategoryEditorEditsFieldsAndCategoriesAndMarksTheDocumentChanged()
        {
            Document document = null;
            Func<string, FieldType?[]> types = name => document.Categories[0].Entries
                .Select(en => en.Values.Where(v => v.Name == name).Select(v => (FieldType?)v.Type).SingleOrDefault()).ToArray();
            string petsDescription = null;
            bool petsLeft = true;
            FieldType?[] added = null, retyped = null, deleted = null;
            int changes = 0, changesBeforeOK = -1;
            // Stands in for the main window, whose DocumentOpened handler makes Application pass
            // the document's changes on.
            EventHandler opened = (s, e) => { };
            EventHandler changed = (s, e) => changes++;
            App.DocumentOpened += opened;
            App.DocumentChanged += changed;
            try
            {
                Ui.Run(() =>
                {
                    document = Open(WithEntries(new Login(), "Mail", "Bank"), "editor.drc");
                    // Posted, so that the timer answering the message boxes can run meanwhile.
                    Ui.Expect<CategoryEditorForm>(f => f.BeginInvoke(new Action(() =>
                    {
                        Find<TextBox>(f, "txtCategoryName").Text = "Pets";
                        Find<TextBox>(f, "txtCategoryDescription").Text = "Vets";
                        Ui.Click(f, "Add Category");
                        petsDescription = document.Categories.Single(c => c.Name == "Pets").Description;
                        Ui.Click(f, "Delete Category");
                        petsLeft = document.Categories.Any(c => c.Name == "Pets");

                        // Field edits in a template category raise nothing by themselves.
                        changes = 0;
                        Find<ListBox>(f, "lstCategories").SelectedIndex = 0;
                        ComboBox type = Find<ComboBox>(f, "cboFieldType");
                        ListView fields = Find<ListView>(f, "lvFields");
                        Find<TextBox>(f, "txtFieldName").Text = "Expires";
                        type.SelectedItem = FieldType.Date;
                        Ui.Click(f, "Add Field");
                        added = types("Expires");
                        fields.Items.Cast<ListViewItem>().Single(i => i.Text == "Expires").Selected = true;
                        type.SelectedItem = FieldType.Password;
                        Ui.Click(f, "Change Type");
                        retyped = types("Expires");
                        fields.Items.Cast<ListViewItem>().Single(i => i.Text == "Expires").Selected = true;
                        Ui.Click(f, "Delete Field");
                        deleted = types("Expires");
                        changesBeforeOK = changes;
                        Ui.Click(f, "OK");
                    })));
                    Ui.ExpectMessageBox("Yes");
                    Ui.ExpectMessageBox("Yes");
                    using (CategoryEditorForm form = new CategoryEditorForm(false))
                        Assert.Equal(DialogResult.OK, form.ShowDialog());
                });
            }
            finally
            {
                App.DocumentOpened -= opened;
                App.DocumentChanged -= changed;
            }
            Assert.Equal("Vets", petsDescription);
            Assert.False(petsLeft);
            Assert.Equal(new FieldType?[] { FieldType.Date, FieldType.Date }, added);
            Assert.Equal(new FieldType?[] { FieldType.Password, FieldType.Password }, retyped);
            Assert.Equal(new FieldType?[] { null, null }, deleted);
            Assert.DoesNotContain(document.Categories[0].Fields, fd => fd.Name == "Expires");
            Assert.Equal(0, changesBeforeOK);
            Assert.True(changes > 0);
            Assert.True(document.IsDitry);
        }

        [Fact]
        public void ActiveSyncSendsAndReceivesThroughTheDevice()
        {
            string name = Guid.NewGuid().ToString("N") + ".drc";
            Document first = null;
            Ui.Run(() =>
            {
                first = Open(WithEntries(new Login(), "Mail"), name);
                Sync("Send");

                // A second copy of the same file elsewhere takes the device's copy, gains an
                // entry and sends it back.
                Document second = Open(new Document(), name);
                Sync("Receive");
                second.Categories.Single().Entries.Add(new Entry("Bank"));
                Sync("Send");

                App.CloseDocument();
                App.OpenDocument(first.FileName);
                first = App.Document;
                Sync("Receive");
            });
            Assert.Equal(new[] { "Mail", "Bank" }, first.Categories.Single().Entries.Select(e => e.Title));
            Assert.True(first.IsDitry);
        }

        [Fact]
        public void ReceiveWithoutACopyOnTheDeviceWarnsAndLeavesTheDocument()
        {
            string seen = null;
            Document document = null;
            Ui.Run(() =>
            {
                document = Open(WithEntries(new Login(), "Mail"), Guid.NewGuid().ToString("N") + ".drc");
                Sync("Receive", () => Ui.ExpectMessageBox("OK", text => seen = text));
            });
            Assert.Contains("Cannot open \\My Documents\\", seen);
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
            if (expectMore != null)
                expectMore();
            using (ActiveSyncForm form = new ActiveSyncForm())
                form.ShowDialog();
        }
    }
}
