using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer;
using App = Welvevio.DataRecall.UI.Application;

namespace Welvevio.DataRecall.Tests
{
    /// <summary>
    /// Runs WinForms code on its own STA thread and answers the modal dialogs it opens: each
    /// Expect queues an action for the next dialog of that type, run when it is shown.
    /// </summary>
    public static class Ui
    {
        private class Pending
        {
            public Func<Form, bool> Match;
            public Action<Form> Act;
        }

        private static readonly Queue<Pending> _pending = new Queue<Pending>();

        /// <summary>Runs the body on an STA thread and rethrows what it throws.</summary>
        public static void Run(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => Service();
                timer.Start();
                try { body(); }
                catch (Exception ex) { error = ex; }
                finally
                {
                    timer.Dispose();
                    foreach (Form f in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
                        f.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            _pending.Clear();
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(60)))
                throw new TimeoutException("UI body did not finish");
            int left = _pending.Count;
            _pending.Clear();
            if (error != null)
                throw new Exception("UI body failed", error);
            if (left > 0)
                throw new Exception(left + " expected dialog(s) never shown");
        }

        /// <summary>Queues an action for the next open form of type T.</summary>
        public static void Expect<T>(Action<T> act) where T : Form
        {
            _pending.Enqueue(new Pending { Match = f => f is T, Act = f => act((T)f) });
        }

        /// <summary>Queues a click on the button with this text in the next message box.</summary>
        public static void ExpectMessageBox(string buttonText, Action<string> seeText = null)
        {
            _pending.Enqueue(new Pending
            {
                Match = f => f.GetType().Name == "MessageBoxForm",
                Act = f =>
                {
                    if (seeText != null)
                        seeText(MessageText(f));
                    Click(f, buttonText);
                }
            });
        }

        /// <summary>Clicks the button (at any depth) whose text, without '&amp;', is the one given.</summary>
        public static void Click(Control parent, string text)
        {
            Button button = All(parent).OfType<Button>().First(b => b.Text.Replace("&", "") == text);
            button.PerformClick();
        }

        /// <summary>Every control under the parent.</summary>
        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in All(c))
                    yield return child;
            }
        }

        /// <summary>The control (at any depth) with this name.</summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)All(parent).First(c => c.Name == name);
        }

        /// <summary>Clicks the item of the form's menu, e.g. ClickMenu(form, "&amp;Edit", "&amp;Undo").</summary>
        public static void ClickMenu(Form form, string menu, string item)
        {
            All(form).OfType<MenuStrip>().First().Items.Cast<ToolStripMenuItem>().First(i => i.Text == menu)
                .DropDownItems.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
        }

        /// <summary>The text shown by a message box form.</summary>
        public static string MessageText(Form messageBox)
        {
            var field = messageBox.GetType().GetField("msgbox_text",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return field != null ? (string)field.GetValue(messageBox) : messageBox.Text;
        }

        /// <summary>A plain category with these fields; a field named "Password" has the Password type.</summary>
        public static Category MakeCategory(string name, params string[] fields)
        {
            Category category = new Category();
            category.Name = name;
            foreach (string field in fields)
                category.AddField(field, field == "Password" ? FieldType.Password : FieldType.Plaintext);
            return category;
        }

        /// <summary>An entry with one value per field of the category, filled in order from values.</summary>
        public static Entry MakeEntry(Category category, string title, params string[] values)
        {
            Entry entry = new Entry(title);
            for (int i = 0; i < category.Fields.Count; i++)
            {
                Value value = new Value(category.Fields[i].Name, category.Fields[i].Type);
                value.FieldValue = i < values.Length ? values[i] : "";
                entry.Values.Add(value);
            }
            return entry;
        }

        /// <summary>A document with a Logins and a Home Loans category, two entries in all.</summary>
        public static Document Sample()
        {
            Document document = new Document();
            document.FileDescription = "mine";
            Category logins = MakeCategory("Logins", "Description", "User Name", "Password");
            logins.Entries.Add(MakeEntry(logins, "Mail", "mail", "bob", "s3cret"));
            Category loans = MakeCategory("Home Loans", "Lending Institution");
            loans.Entries.Add(MakeEntry(loans, "House", "First Bank"));
            document.Categories.Add(logins);
            document.Categories.Add(loans);
            return document;
        }

        /// <summary>Saves a new file under the data folder holding one Logins entry titled "Mail",
        /// protected by the password unless it is null.</summary>
        public static string SaveFile(string password)
        {
            Document document = new Document();
            document.FileName = App.ApplicationDataFolder + Guid.NewGuid().ToString("N") + ".drc";
            document.IsPasswordRequired = password != null;
            document.Password = password;
            Category logins = MakeCategory("Logins", "Description", "User Name", "Password");
            logins.Entries.Add(MakeEntry(logins, "Mail"));
            document.Categories.Add(logins);
            document.Save();
            return document.FileName;
        }

        /// <summary>Saves the document as name.drc in the folder (the data folder unless given; it
        /// ends with a separator) and opens it in the program, closing the open one; returns the file.</summary>
        public static string OpenThroughProgram(Document document, string name, string folder = null)
        {
            App.CloseDocument();
            folder = folder ?? App.ApplicationDataFolder;
            Directory.CreateDirectory(folder);
            string file = folder + name + ".drc";
            document.Save(file);
            App.OpenDocument(file);
            return file;
        }

        /// <summary>Runs the action with an xdg-open of its own first on the PATH, which records
        /// the address it is handed; returns that address, or null when none came in 10 seconds.</summary>
        public static string WithOpener(Action action)
        {
            string folder = Path.Combine(Path.GetTempPath(), "opener-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string script = Path.Combine(folder, "xdg-open"), seen = Path.Combine(folder, "seen");
            File.WriteAllText(script, "#!/bin/sh\nprintf %s \"$1\" > \"" + seen + ".tmp\" && mv \"" + seen + ".tmp\" \"" + seen + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
            try
            {
                action();
                for (int i = 0; i < 100 && !File.Exists(seen); i++)
                    Thread.Sleep(100);
                return File.Exists(seen) ? File.ReadAllText(seen) : null;
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Opens, through the program, a document with a Logins category holding these
        /// entries, saved as name.drc in the folder (the data folder unless null).</summary>
        public static Document OpenLogins(string name, string folder, params string[] titles)
        {
            Category logins = MakeCategory("Logins", "Description", "User Name", "Password");
            foreach (string title in titles)
                logins.Entries.Add(MakeEntry(logins, title));
            Document document = new Document();
            document.Categories.Add(logins);
            OpenThroughProgram(document, name, folder);
            return App.Document;
        }

        private static void Service()
        {
            if (_pending.Count == 0)
                return;
            Form form = System.Windows.Forms.Application.OpenForms.Cast<Form>()
                .LastOrDefault(f => f.Visible && _pending.Peek().Match(f));
            if (form != null)
                _pending.Dequeue().Act(form);
        }
    }
}
