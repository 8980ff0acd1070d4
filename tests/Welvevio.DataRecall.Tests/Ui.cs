using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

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

        /// <summary>The text shown by a message box form.</summary>
        public static string MessageText(Form messageBox)
        {
            var field = messageBox.GetType().GetField("msgbox_text",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return field != null ? (string)field.GetValue(messageBox) : messageBox.Text;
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
