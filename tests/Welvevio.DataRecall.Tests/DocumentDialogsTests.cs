/*
 * Drives the document dialogs through Application as menu commands would. Each test queues a
 * handler with Ui.Expect or Ui.ExpectMessageBox and then calls the Application method that shows
 * the dialog; the handler fills in the dialog and clicks its buttons. Ui.Run hosts the calls, and
 * the assertions on files, messages and App.Document come after it returns. Application holds its
 * document statically, so each test begins with CloseDocument. Files go into ApplicationDataFolder
 * under GUID names.
 */
using System;
using System.Drawing;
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
    /// File > New, Open with the login form and its virtual keyboard, and Add Entry, each driven
    /// through Application as the program calls it.
    /// </summary>
    public class DocumentDialogsTests
    {
        private static string NewFileName()
        {
            // The folder path is concatenated as it stands, so it must end with a directory
            // separator for the file to land inside the folder.
            return App.ApplicationDataFolder + Guid.NewGuid().ToString("N") + ".drc";
        }

        /// <summary>Answers File > New: the file, a description, a password unless null, the templates to tick.</summary>
        private static void ExpectCreate(string fileName, string password, params string[] templates)
        {
            Ui.Expect<CreateDocumentForm>(f =>
            {
                // Boxes are taken in the form's control order: file name, description, then
                // password.
                TextBox[] boxes = Ui.All(f).OfType<TextBox>().ToArray();
                boxes[0].Text = fileName;
                boxes[1].Text = "My records";
                if (password != null)
                {
                    // Ticking the only check box turns on the password before the password is
                    // typed.
                    Ui.All(f).OfType<CheckBox>().Single().Checked = true;
                    boxes[2].Text = password;
                }
                CheckedListBox list = Ui.All(f).OfType<CheckedListBox>().Single();
                foreach (string name in templates)
                    list.SetItemChecked(list.Items.Cast<Category>().ToList().FindIndex(c => c.Name == name), true);
                Ui.Click(f, "OK");
            });
        }

        /// <summary>How many dark pixels the button draws inside its border: its caption.</summary>
        private static int Ink(Button button)
        {
            // A 4-pixel band on every side is skipped so the border is not counted, and a pixel
            // counts when its brightness is under 0.4. For a 40 by 24 button this scans 32 by 16,
            // or 512 pixels.
            int dark = 0;
            using (Bitmap image = new Bitmap(button.Width, button.Height))
            {
                button.DrawToBitmap(image, new Rectangle(Point.Empty, button.Size));
                for (int x = 4; x < button.Width - 4; x++)
                    for (int y = 4; y < button.Height - 4; y++)
                        if (image.GetPixel(x, y).GetBrightness() < 0.4f)
                            dark++;
            }
            return dark;
        }

        [Fact]
        public void CreateDocument_SavesTheNamedFileWithItsPasswordAndTickedTemplates()
        {
            string file = NewFileName();
            Ui.Run(() =>
            {
                App.CloseDocument();
                ExpectCreate(file, "pw 1", "Logins", "Bank Accounts");
                App.CreateDocument();
            });

            Assert.Equal(file, App.Document.FileName);
            // A password document does not open without its password.
            Assert.Null(Document.Open(file));
            Document reopened = Document.Open(file, "pw 1");
            Assert.Equal("My records", reopened.FileDescription);
            // The categories come back as Bank Accounts then Logins, not in the order the names
            // were passed.
            Assert.Equal(new[] { "Bank Accounts", "Logins" }, reopened.Categories.Select(c => c.Name));
            Category logins = reopened.Categories[1];
            // The template is saved as a plain Category, yet it keeps the Login template's fields,
            // types and icon.
            Assert.Equal(typeof(Category), logins.GetType());
            Assert.Equal(new Login().Fields.Select(f => f.Name + f.Type), logins.Fields.Select(f => f.Name + f.Type));
            Assert.Equal(new Login().IconName, logins.IconName);
        }

        [Fact]
        public void AddEntry_ToANewDocument_BuildsTheEntryInFieldOrder_AndExitOffersToSave()
        {
            string file = NewFileName();
            char[] masks = null;
            bool changed = false;
            string question = null;
            Ui.Run(() =>
            {
                App.CloseDocument();
                // With no password, the file reopens later through Open(file).
                ExpectCreate(file, null, "Logins");
                App.CreateDocument();
                // Subscribed after creation, so only the entry added below can set the flag.
                App.Document.DocumentChanged += (s, e) => changed = true;

                Ui.Expect<AddEntryForm>(f =>
                {
                    // Title, note, then Description, User Name and Password.
                    TextBox[] boxes = Ui.All(f).OfType<TextBox>().ToArray();
                    // The masks are read before typing, and only the Password value box uses '*'.
                    masks = boxes.Select(b => b.PasswordChar).ToArray();
                    string[] typed = { "Mail", "work", "webmail", "bob", "s3cret" };
                    for (int i = 0; i < typed.Length; i++)
                        boxes[i].Text = typed[i];
                    Ui.Click(f, "OK");
                });
                // The expectation is queued first because AddEntry shows the form modally and
                // returns only after OK.
                App.AddEntry(App.Document.Categories[0]);

                // Exit asks whether to save the changed document; Yes writes the entry to the
                // file, and the question names the file without its extension.
                Ui.ExpectMessageBox("Yes", text => question = text);
                App.Exit();
            });

            Assert.Equal(new[] { '\0', '\0', '\0', '\0', '*' }, masks);
            Assert.True(changed);
            Assert.Contains(Path.GetFileNameWithoutExtension(file), question);
            Entry entry = Document.Open(file).Categories[0].Entries.Single();
            Assert.Equal("Mail", entry.Title);
            Assert.Equal("work", entry.Note);
            Assert.Equal(new[] { "Description", "User Name", "Password" }, entry.Values.Select(v => v.Name));
            Assert.Equal(new[] { "webmail", "bob", "s3cret" }, entry.Values.Select(v => v.FieldValue));
            Assert.Equal(FieldType.Password, entry.Values[2].Type);
        }

        [Fact]
        public void OpenDocument_TakesThePasswordTypedPartlyOnTheVirtualKeyboard()
        {
            // Saves the sample with the password abC d1.
            string file = Ui.SaveFile("abC d1");
            Point expectedAt = Point.Empty, keyboardAt = Point.Empty;
            int captionInk = 0;
            VirtualKeyboardForm keyboard = null;
            Ui.Run(() =>
            {
                App.CloseDocument();
                LoginForm login = null;
                Ui.Expect<LoginForm>(f =>
                {
                    login = f;
                    // Only ab is typed into the box; the rest comes from the keyboard form.
                    Ui.All(f).OfType<TextBox>().Single().Text = "ab";
                    Ui.Click(f, "Keyboard");
                });
                Ui.Expect<VirtualKeyboardForm>(k =>
                {
                    keyboard = k;
                    keyboardAt = k.Location;
                    captionInk = Ink(Ui.All(k).OfType<Button>().Single(b => b.Text == "q"));
                    // The keyboard is expected at the login form's bottom-left corner.
                    expectedAt = new Point(login.Left, login.Bottom);
                    // Shift affects only the next key: c becomes C, Space adds a blank and d stays
                    // lower case, so ab followed by C d1 gives the saved password.
                    Ui.All(k).OfType<CheckBox>().Single(c => c.Text == "Shift").Checked = true;
                    foreach (string key in new[] { "c", "Space", "d", "1" })
                        Ui.Click(k, key);
                    // OK is clicked on the login form while the keyboard is still open, and the
                    // keyboard is hidden afterwards.
                    Ui.Click(login, "OK");
                });
                App.OpenDocument(file);
            });

            Assert.Equal(expectedAt, keyboardAt);
            Assert.True(captionInk > 0, "the key's caption is not drawn");
            Assert.False(keyboard.Visible);
            Assert.Equal(file, App.Document.FileName);
            Assert.Equal("Mail", App.Document.Categories[0].Entries.Single().Title);
        }

        [Fact]
        public void OpenDocument_WithAWrongPassword_SaysItCannotOpenAndLogsIt()
        {
            string file = Ui.SaveFile("right");
            string message = null;
            Ui.Run(() =>
            {
                App.CloseDocument();
                Ui.Expect<LoginForm>(f =>
                {
                    Ui.All(f).OfType<TextBox>().Single().Text = "wrong";
                    Ui.Click(f, "OK");
                });
                // The message box is queued after the login handler, matching the order in which
                // the two appear.
                Ui.ExpectMessageBox("OK", text => message = text);
                App.OpenDocument(file);
            });

            Assert.Equal("Cannot open file: " + file, message);
            Assert.Null(App.Document);
            // The same message is also written to the application log file.
            Assert.Contains("Cannot open file: " + file, File.ReadAllText(App.LogFileName));
        }

        [Fact]
        public void OpenDocument_WithoutAPassword_OpensWithoutAsking()
        {
            // A file saved without a password opens with no login form, so no handler is queued.
            string file = Ui.SaveFile(null);
            Ui.Run(() =>
            {
                App.CloseDocument();
                App.OpenDocument(file);
            });

            Assert.Equal("Mail", App.Document.Categories[0].Entries.Single().Title);
        }
    }
}
