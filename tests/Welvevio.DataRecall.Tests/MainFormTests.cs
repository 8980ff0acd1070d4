using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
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
        /// <summary>Saves the document under the data folder as name.drc and opens it in the program.</summary>
        internal static string OpenThroughProgram(Document document, string name)
        {
            App.CloseDocument();
            string file = App.ApplicationDataFolder + name + ".drc";
            document.Save(file);
            App.OpenDocument(file);
            return file;
        }

        private static string OpenSample(string name)
        {
            return OpenThroughProgram(BusinessLayerTests.Sample(), name);
        }

        private static MainForm ShowMain()
        {
            MainForm form = new MainForm();
            form.Show();
            System.Windows.Forms.Application.DoEvents();
            return form;
        }

        private static T Find<T>(Control form) where T : Control
        {
            return Ui.All(form).OfType<T>().First();
        }

        [Fact]
        public void TreeAndGridShowTheDocument()
        {
            Ui.Run(() =>
            {
                MainForm form = ShowMain();
                OpenSample("main");
                UltraTree tree = Find<UltraTree>(form);
                DataGridView grid = Find<DataGridView>(form);

                Assert.Equal(new[] { "Logins", "Home Loans" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                tree.SelectedNode = tree.Nodes[0].Nodes[0];
                Assert.Equal("Mail", App.ActiveEntry.Title);
                Assert.Equal("Logins", App.ActiveCategory.Name);
                Assert.Equal("s3cret", grid.Rows[2].Cells[2].Value);
                Assert.Equal("******", grid.Rows[2].Cells[2].FormattedValue);
                App.ShowPassword = true;
                Assert.Equal("s3cret", grid.Rows[2].Cells[2].FormattedValue);
                App.ShowPassword = false;

                App.ActiveCategory.Entries.Add(new Entry("Added"));
                Assert.Equal("Added", tree.Nodes[0].Nodes[1].Text);

                Assert.True(tree.ForeColor.IsKnownColor);
                App.FontSize = 12;
                Assert.Equal(12, (int)tree.Font.Size);
                App.FontSize = 8;

                Clipboard.SetText("secret");
                App.NeedToClearClipboard = true;
                App.NeedToCloseDocument = true;
                form.Invalidate();
                System.Windows.Forms.Application.DoEvents();
                Assert.False(App.NeedToClearClipboard);
                Assert.False(Clipboard.ContainsText());
                Assert.Null(App.Document);
                Assert.Empty(tree.Nodes);
            });
        }

        [Fact]
        public void PreferencesHideTheActionPanel()
        {
            Ui.Run(() =>
            {
                MainForm form = ShowMain();
                Control actions = Ui.All(form).First(c => c.Name == "pnlActions");
                Assert.True(actions.Visible);
                Ui.Expect<PreferencesForm>(f =>
                {
                    Ui.All(f).OfType<CheckBox>().First(c => c.Name == "chkShowActionPanel").Checked = false;
                    Ui.Click(f, "OK");
                });
                Find<MenuStrip>(form).Items.Cast<ToolStripMenuItem>().First(i => i.Text == "&Tools").DropDownItems
                    .Cast<ToolStripItem>().First(i => i.Text == "&Preferences...").PerformClick();

                Assert.False(actions.Visible);
                App.ShowActionPanel = true;
            });
        }

        [Fact]
        public void PrintPreviewsTheActiveCategory()
        {
            Ui.Run(() =>
            {
                MainForm form = ShowMain();
                OpenSample("print");
                App.ActiveCategory = App.Document.Categories[0];
                Ui.Expect<PrintPreviewDialog>(d => d.Close());
                Find<MenuStrip>(form).Items.Cast<ToolStripMenuItem>().First().DropDownItems
                    .Cast<ToolStripItem>().First(i => i.Text == "&Print...").PerformClick();

                MainForm.PrintRow row = UI.Printing.Printing.Instance.Data.Cast<MainForm.PrintRow>().Single();
                Assert.Equal("Mail", row.Title);
                Assert.Equal("Description: mail\r\nUser Name: bob\r\nPassword: ******", row.Values.Replace(Environment.NewLine, "\r\n"));
                App.CloseDocument();
            });
        }

        [Fact]
        public void ClosingOffersToSaveAndStartReopensTheLastDocument()
        {
            string file = null;
            Ui.Run(() =>
            {
                MainForm form = ShowMain();
                file = OpenSample("last");
                App.Document.Categories.RemoveAt(1);
                Ui.ExpectMessageBox("Yes");
                form.Close();
            });
            Assert.Single(Document.Open(file).Categories);

            App.CloseDocument();
            Ui.Run(() =>
            {
                Ui.Expect<MainForm>(f =>
                {
                    Assert.Equal(file, App.Document.FileName);
                    Assert.Single(Find<UltraTree>(f).Nodes);
                    f.Close();
                });
                MethodInfo main = typeof(MainForm).Assembly.EntryPoint;
                main.Invoke(null, new object[] { new string[0] });
            });
            App.CloseDocument();
        }
    }
}
