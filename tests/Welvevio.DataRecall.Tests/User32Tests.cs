using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Welvevio.DataRecall.BusinessLayer;
using Welvevio.DataRecall.UI;
using Xunit;
using App = Welvevio.DataRecall.UI.Application;

namespace Welvevio.DataRecall.Tests
{
    /// <summary>
    /// The program's clipboard commands and idle timers, which reach the window system through
    /// user32 (the libuser32 stand-in under Mono).
    /// </summary>
    public class User32Tests
    {
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Presses and releases the left button in the middle of the area (client coordinates);
        /// the messages go through the message queue, as a user's click does.
        /// </summary>
        private static void Click(Control control, Rectangle area)
        {
            IntPtr at = (IntPtr)(((area.Y + area.Height / 2) << 16) | (area.X + area.Width / 2));
            SendMessage(control.Handle, 0x201, (IntPtr)1, at);
            SendMessage(control.Handle, 0x202, IntPtr.Zero, at);
            System.Windows.Forms.Application.DoEvents();
        }

        [Fact]
        public void CutCopyAndPasteWorkOnTheFocusedTextBox()
        {
            Ui.Run(() =>
            {
                Form form = new Form();
                TextBox source = new TextBox { Text = "card 4711" };
                TextBox target = new TextBox { Top = 30 };
                form.Controls.AddRange(new Control[] { source, target });
                form.Show();

                source.Focus();
                source.Select(5, 4);
                App.Copy();
                target.Focus();
                App.Paste();

                Assert.Equal("4711", target.Text);
                source.Focus();
                source.Select(0, 5);
                App.Cut();
                Assert.Equal("4711", source.Text);
                target.Focus();
                App.Paste();
                Assert.Equal("4711card ", target.Text);
            });
        }

        /// <summary>
        /// The main window runs the message loop, as in the program (Mono treats a loop's main form
        /// apart when a dialog closes); the dialog is opened from a posted call, so that the
        /// harness's timer is free to close it.
        /// </summary>
        [Fact]
        public void CopyAfterADialogCopiesTheClickedTreeNode()
        {
            Ui.Run(() =>
            {
                MainForm form = new MainForm();
                Ui.OpenThroughProgram(Ui.Sample(), "user32");
                TreeView tree = MainFormTests.Find<TreeView>(form);
                TreeNode node = tree.Nodes[1];
                Ui.Expect<MainForm>(f => f.BeginInvoke(new Action(() => Ui.ClickMenu(f, "&Edit", "&Search..."))));
                Ui.Expect<SearchForm>(f => f.Close());
                Ui.Expect<MainForm>(f =>
                {
                    Click(tree, node.Bounds);
                    Ui.ClickMenu(f, "&Edit", "&Copy");
                    Assert.Equal(node.Text, Clipboard.GetText());
                    f.Close();
                });
                System.Windows.Forms.Application.Run(form);
            });
        }

        [Theory]
        [InlineData("Cu&t")]
        [InlineData("&Copy")]
        public void CutAndCopyInTheValuesGridTakeTheClickedRowsValue(string command)
        {
            Ui.Run(() =>
            {
                MainForm form = MainFormTests.ShowMain();
                Ui.OpenThroughProgram(Ui.Sample(), "user32");
                Entry entry = App.Document.Categories[0].Entries[0];
                App.ActiveEntry = entry;
                DataGridView grid = MainFormTests.Find<DataGridView>(form);

                Click(grid, grid.GetRowDisplayRectangle(1, false));
                Ui.ClickMenu(form, "&Edit", command);

                Assert.Equal(entry.Values[1].FieldValue, Clipboard.GetText());
            });
        }

        /// <summary>
        /// After input, an idle pass arms a one-second clipboard timer; its pool thread finds the
        /// main window by caption and wakes it, and the main window clears the clipboard.
        /// </summary>
        [Fact]
        public void ClearClipboardTimerClearsTheClipboardThroughTheMainWindow()
        {
            Ui.Run(() =>
            {
                MainFormTests.ShowMain();
                int clearTime = App.AutoClearClipboardTime;
                Clipboard.SetText("s3cret");
                App.AutoClearClipboardTime = 1;
                try
                {
                    Message input = Message.Create(IntPtr.Zero, 0x200, IntPtr.Zero, IntPtr.Zero);
                    App.Instance.PreFilterMessage(ref input);
                    Stopwatch waited = Stopwatch.StartNew();
                    while (Clipboard.ContainsText() && waited.Elapsed < TimeSpan.FromSeconds(5))
                    {
                        System.Windows.Forms.Application.RaiseIdle(EventArgs.Empty);
                        System.Windows.Forms.Application.DoEvents();
                        Thread.Sleep(10);
                    }

                    Assert.False(Clipboard.ContainsText());
                }
                finally
                {
                    App.AutoClearClipboardTime = clearTime;
                    App.NeedToClearClipboard = false;
                }
            });
        }
    }
}
