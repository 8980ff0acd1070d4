/*
 * Tests the main window: its tree and grid views of the document, menu commands, preferences, idle
 * closing, undo, printing and start-up. ShowMain creates and shows a MainForm and pumps pending
 * messages before a test reads it. Documents are loaded through Ui.OpenThroughProgram so that
 * App.Document and the views change together. Preferences, password display and the open document
 * live in static Application state, so tests restore them in finally blocks or close the document.
 * The printing tests drive UI.Printing.Printing.Instance directly, reaching its private
 * PrintDocument by reflection and counting pages through a preview controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Welvevio.DataRecall.BusinessLayer;
using Welvevio.DataRecall.UI;
using Xunit;
using App = Welvevio.DataRecall.UI.Application;

namespace Welvevio.DataRecall.Tests
{
    public class MainFormTests
    {
        internal static MainForm ShowMain()
        {
            MainForm form = new MainForm();
            form.Show();
            // DoEvents handles pending messages so the controls are created and laid out before
            // the test reads them.
            System.Windows.Forms.Application.DoEvents();
            return form;
        }

        internal static T Find<T>(Control form) where T : Control
        {
            // Returns the first control of the type in the order Ui.All yields them.
            return Ui.All(form).OfType<T>().First();
        }

        /// <summary>Answers the Add Entry dialog with a title.</summary>
        private static void ExpectAddEntry(string title)
        {
            Ui.Expect<AddEntryForm>(f =>
            {
                Ui.All(f).OfType<TextBox>().First().Text = title;
                Ui.Click(f, "OK");
            });
        }

        [Fact]
        public void TreeAndGridShowTheDocument()
        {
            Ui.Run(() =>
            {
                MainForm form = ShowMain();
                Ui.OpenThroughProgram(Ui.Sample(), "main");
                UltraTree tree = Find<UltraTree>(form);
                DataGridView grid = Find<DataGridView>(form);

                // The top-level tree nodes are the categories, in document order.
                Assert.Equal(App.Document.Categories.Select(c => c.Name), tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                // Selecting an entry node makes it App.ActiveEntry and fills the grid with its
                // values.
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Entry mail = App.Document.Categories[0].Entries[0];
                Assert.Same(mail, App.ActiveEntry);
                Assert.Equal(mail.Values.Select(v => v.FieldValue), grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value));
                // The Password row shows one asterisk per character, six for s3cret, while the
                // cell value keeps the text.
                Assert.Equal(new string('*', mail.Values[2].FieldValue.Length), grid.Rows[2].Cells[2].FormattedValue);
            });
        }

        [Fact]
        public void ShowPasswordsShowsThemInTheGrid()
        {
            Ui.Run(() =>
            {
                MainForm form = ShowMain();
                Ui.OpenThroughProgram(Ui.Sample(), "passwords");
                App.ActiveEntry = App.Document.Categories[0].Entries[0];
                DataGridView grid = Find<DataGridView>(form);
                try
                {
                    // ShowPassword is static, so it is reset afterwards to keep it from carrying
                    // into other tests.
                    Ui.ClickMenu(form, "&Edit", "Show Pass&words");
                    Assert.Equal(App.ActiveEntry.Values[2].FieldValue, grid.Rows[2].Cells[2].FormattedValue);
                }
                finally { App.ShowPassword = false; }
            });
        }

        [Fact]
        public void PreferencesRestyleTheWindowHideTheActionPanelAndTakeOnlyListedColours()
        {
            // The preferences are saved so the finally block can restore them for later tests.
            string fontColor = App.FontColor;
            int fontSize = App.FontSize;
            Ui.Run(() =>
            {
                MainForm form = ShowMain();
                Control actions = Ui.Find<Control>(form, "pnlActions");
                UltraTree tree = Find<UltraTree>(form);
                try
                {
                    Ui.Expect<PreferencesForm>(f =>
                    {
                        // Typed as into a text box: not one of the colours listed.
                        Ui.Find<ComboBox>(f, "cbFontColor").Text = "Bleu";
                        Ui.Find<NumericUpDown>(f, "nudFontSize").Value = fontSize + 4;
                        Ui.Find<CheckBox>(f, "chkShowActionPanel").Checked = false;
                        Ui.Click(f, "OK");
                    });
                    Ui.ClickMenu(form, "&Tools", "&Preferences...");

                    Assert.False(actions.Visible);
                    // The new font size reaches the tree.
                    Assert.Equal(fontSize + 4, (int)tree.Font.Size);
                    Assert.Equal(Color.FromName(fontColor).ToArgb(), tree.ForeColor.ToArgb());
                }
                finally
                {
                    App.ShowActionPanel = true;
                    App.FontColor = fontColor;
                    App.FontSize = fontSize;
                }
            });
        }

        [Fact]
        public void IdleCloseClosesTheDocumentWhenTheWindowIsWoken()
        {
            Ui.Run(() =>
            {
                MainForm form = ShowMain();
                Ui.OpenThroughProgram(Ui.Sample(), "idle");
                // NeedToCloseDocument is acted on when the window repaints, so Invalidate followed
                // by DoEvents triggers it.
                App.NeedToCloseDocument = true;
                form.Invalidate();
                System.Windows.Forms.Application.DoEvents();

                Assert.Null(App.Document);
                // Closing the document also empties the tree.
                Assert.Empty(Find<UltraTree>(form).Nodes);
            });
        }

        [Fact]
        public void AddEntryGoesOnlyIntoACategoryOfTheOpenDocument()
        {
            Document second = null;
            Ui.Run(() =>
            {
                MainForm form = ShowMain();
                UltraTree tree = Find<UltraTree>(form);
                Ui.OpenThroughProgram(Ui.Sample(), "first");
                // A category of the first document is selected; opening the second document leaves
                // that category active although it belongs to the closed document.
                tree.SelectedNode = tree.Nodes[0];
                Ui.OpenThroughProgram(Ui.Sample(), "second");
                second = App.Document;
                // No dialog is expected: the active category belongs to the closed document.
                Ui.Click(form, "Add Entry");

                // Home Loans of the second document, whose House entry is followed by the new
                // Flat.
                tree.SelectedNode = tree.Nodes[1];
                ExpectAddEntry("Flat");
                Ui.Click(form, "Add Entry");
                Assert.Equal("Flat", tree.Nodes[1].Nodes[1].Text);
            });
            Assert.Equal(new[] { "House", "Flat" }, second.Categories[1].Entries.Select(e => e.Title));
        }

        [Fact]
        public void UndoTakesBackTheAddedEntryAndNothingBeforeIt()
        {
            Ui.Run(() =>
            {
                MainForm form = ShowMain();
                UltraTree tree = Find<UltraTree>(form);
                Ui.OpenThroughProgram(Ui.Sample(), "undo");
                // Undo with nothing saved since opening leaves both categories in place.
                Ui.ClickMenu(form, "&Edit", "&Undo");
                Assert.Equal(new[] { "Logins", "Home Loans" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));

                tree.SelectedNode = tree.Nodes[0];
                ExpectAddEntry("Bank");
                Ui.ClickMenu(form, "&Edit", "&Add Entry...");
                Assert.Equal(2, App.Document.Categories[0].Entries.Count);
                // Undo takes back only the added entry; Mail and both categories remain.
                Ui.ClickMenu(form, "&Edit", "&Undo");

                Assert.Equal(new[] { "Mail" }, App.Document.Categories[0].Entries.Select(e => e.Title));
                Assert.Equal(new[] { "Mail" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(2, App.Document.Categories.Count);
            });
        }

        [Fact]
        public void PrintPreviewsTheActiveCategoryEachTime()
        {
            int[] pages = new int[2];
            Ui.Run(() =>
            {
                MainForm form = ShowMain();
                Ui.OpenThroughProgram(Ui.Sample(), "print");
                App.ActiveCategory = App.Document.Categories[0];
                // Printing twice checks that the preview is built afresh each time, with one page
                // both times.
                for (int i = 0; i < 2; i++)
                {
                    // Copied so that each handler writes its own slot.
                    int run = i;
                    Ui.Expect<PrintPreviewDialog>(d =>
                    {
                        PrintPreviewControl preview = Ui.All(d).OfType<PrintPreviewControl>().Single();
                        preview.Refresh();
                        // The preview's non-public page_infos array is read by reflection, and its
                        // length is taken as the page count.
                        FieldInfo pageInfos = typeof(PrintPreviewControl).GetField("page_infos", BindingFlags.Instance | BindingFlags.NonPublic);
                        pages[run] = ((Array)pageInfos.GetValue(preview)).Length;
                        d.Close();
                    });
                    Ui.ClickMenu(form, "&File", "&Print...");
                }

                // After printing, the data holds a single PrintRow, because the active Logins
                // category has only Mail.
                MainForm.PrintRow row = UI.Printing.Printing.Instance.Data.Cast<MainForm.PrintRow>().Single();
                Assert.Equal("Mail", row.Title);
                // Values are joined line by line as Name: value, with the password masked to six
                // asterisks; newlines are normalized before the comparison.
                Assert.Equal("Description: mail\r\nUser Name: bob\r\nPassword: ******", row.Values.Replace(Environment.NewLine, "\r\n"));
                // Sums the Print attribute widths of every PrintRow property, and the total must
                // fit between the default page's left and right margins.
                int width = typeof(MainForm.PrintRow).GetProperties()
                    .Sum(p => ((UI.Printing.PrintAttribute)p.GetCustomAttributes(typeof(UI.Printing.PrintAttribute), false).Single()).Width);
                System.Drawing.Printing.PageSettings page = new System.Drawing.Printing.PrintDocument().DefaultPageSettings;
                Assert.InRange(width, 0, page.PaperSize.Width - page.Margins.Left - page.Margins.Right);
                App.CloseDocument();
            });
            Assert.Equal(new[] { 1, 1 }, pages);
        }

        /// <summary>A cell of a fixed height, drawn by BlockPrinter.</summary>
        public class Block
        {
            /// <summary>
            /// GetHeight returns this as the cell's height.
            /// </summary>
            public int Height;
        }

        /// <summary>Prints Block cells and keeps where each was drawn.</summary>
        public class BlockPrinter : UI.Printing.IPrintCell
        {
            /// <summary>
            /// Bounds of each drawn cell, in print order.
            /// </summary>
            public readonly List<RectangleF> Drawn = new List<RectangleF>();

            public float GetHeight(Graphics g, object item, Font font, int width)
            {
                // The height is fixed by the block and ignores the font and column width.
                return ((Block)item).Height;
            }

            public void PrintCell(object item, RectangleF bounds, Graphics g, Font font, Color back, Color front, UI.Printing.PrintingItem column)
            {
                Drawn.Add(bounds);
            }
        }

        public class BlockRow
        {
            [UI.Printing.Print("Block", 100)]
            public Block Cell { get; set; }
        }

        public class PictureRow
        {
            [UI.Printing.Print("Picture", 100)]
            public Image Picture { get; set; }
        }

        public class FailingRow
        {
            [UI.Printing.Print("Fails", 100)]
            public string Text { get { throw new InvalidOperationException(); } }
        }

        /// <summary>
        /// Yielded lazily, so Printing is handed a sequence that is not a list.
        /// </summary>
        private static IEnumerable<BlockRow> Blocks(int count, int height)
        {
            for (int i = 0; i < count; i++)
                yield return new BlockRow { Cell = new Block { Height = height } };
        }

        /// <summary>Prints the data to a preview, stopping at 10 pages; gives the number of pages
        /// and the bottom margin.</summary>
        private static int Preview(IEnumerable data, string[] headerLines, out int bottom)
        {
            UI.Printing.Printing printing = UI.Printing.Printing.Instance;
            printing.HeaderLines = headerLines;
            printing.Data = data;
            // Reaches the private printDocument of Printing by reflection so a page counter can be
            // attached.
            PrintDocument document = (PrintDocument)typeof(UI.Printing.Printing)
                .GetField("printDocument", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(printing);
            int pages = 0, margin = 0;
            // Counts pages and records the margin bottom; on the tenth page it sets HasMorePages
            // false, so a print that would keep going stops there.
            PrintPageEventHandler count = (s, e) =>
            {
                margin = e.MarginBounds.Bottom;
                if (++pages == 10)
                    e.HasMorePages = false;
            };
            document.PrintPage += count;
            // PreviewPrintController renders the pages to images, so no printer is needed.
            document.PrintController = new PreviewPrintController();
            try { document.Print(); }
            finally { document.PrintPage -= count; }
            bottom = margin;
            return pages;
        }

        [Fact]
        public void PrintingKeepsRowsAboveTheFooterAndEndsWhateverTheData()
        {
            Ui.Run(() =>
            {
                BlockPrinter printer = new BlockPrinter();
                // Registering for Block sends every Block cell to this printer.
                UI.Printing.Printing.Instance.RegisterPrinter(printer, typeof(Block));
                int bottom;
                // Five 300-unit blocks are printed, and each one is drawn once.
                Preview(Blocks(5, 300), null, out bottom);
                Assert.Equal(5, printer.Drawn.Count);
                // Each cell ends at least 30 units above the margin bottom, keeping the footer
                // area clear.
                Assert.All(printer.Drawn, cell => Assert.InRange(cell.Bottom, 0, bottom - 30));

                // Under an 80-line header, three 10-unit rows take three pages.
                Assert.Equal(3, Preview(Blocks(3, 10).ToList(), Enumerable.Repeat("header", 80).ToArray(), out bottom));
                // Empty data still prints one page.
                Assert.Equal(1, Preview(new BlockRow[0], null, out bottom));
                // A row whose picture is null prints one page.
                Assert.Equal(1, Preview(new[] { new PictureRow() }, null, out bottom));
                // The failing getter brings up a message box, answered OK, and printing ends after
                // one page.
                Ui.ExpectMessageBox("OK");
                Assert.Equal(1, Preview(new[] { new FailingRow() }, null, out bottom));
            });
        }

        [Fact]
        public void VisitWebsiteHandsTheAddressToTheDesktop()
        {
            // WithOpener gives back the address that the menu click hands to the desktop.
            string opened = Ui.WithOpener(() =>
            {
                Ui.Run(() => Ui.ClickMenu(ShowMain(), "&Help", "Visit &Website"));
            });
            Assert.Equal("http://www.welvevio.com", opened);
        }

        [Fact]
        public void ClosingOffersToSaveAndStartReopensTheLastDocument()
        {
            string file = null;
            Ui.Run(() =>
            {
                MainForm form = ShowMain();
                // A change after opening: closing the window asks whether to save, and Yes writes
                // the change.
                file = Ui.OpenThroughProgram(Ui.Sample(), "last");
                App.Document.Categories.RemoveAt(1);
                Ui.ExpectMessageBox("Yes");
                form.Close();
            });
            Assert.Single(Document.Open(file).Categories);

            // The document is cleared before the restart, so the document seen at start-up comes
            // from reopening the last file.
            App.CloseDocument();
            Ui.Run(() =>
            {
                Ui.Expect<MainForm>(f =>
                {
                    Assert.Equal(file, App.Document.FileName);
                    Assert.Single(Find<UltraTree>(f).Nodes);
                    f.Close();
                });
                // Runs the program's entry point with no arguments; the queued handler checks the
                // reopened document and closes the window, which ends the run.
                MethodInfo main = typeof(MainForm).Assembly.EntryPoint;
                main.Invoke(null, new object[] { new string[0] });
            });
            // Leaves no document open for later tests.
            App.CloseDocument();
        }
    }
}
