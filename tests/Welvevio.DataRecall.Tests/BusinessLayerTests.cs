/*
 * Exercises the business layer without any window: documents are built from Ui.Sample, then saved
 * to files or strings and opened again, combined, undone, and edited through their categories'
 * fields. Each test instance gets its own temporary folder, created in the constructor and removed
 * with its contents in Dispose, which keeps the tests' files apart. AssertSample checks the shape
 * of the sample document and is the shared yardstick for every round trip. Logging, the dirty flag
 * with its change events, and CryptoHelper's empty and wrong-key results are also tested directly.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Welvevio.DataRecall.BusinessLayer;
using Welvevio.DataRecall.BusinessLayer.Logging;
using Welvevio.DataRecall.BusinessLayer.Security;
using Xunit;

namespace Welvevio.DataRecall.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets a fresh folder and Dispose runs
    /// after it.
    /// </summary>
    public class BusinessLayerTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps repeated or parallel runs from sharing a folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "drtests-" + Guid.NewGuid().ToString("N"));

        public BusinessLayerTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the Logs subfolder that the log test creates.
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Checks the sample: its description, the two categories in order, three fields in Logins,
        /// the single Mail entry and the first value of the Home Loans entry. A null from Open
        /// fails at the first assert.
        /// </summary>
        private static void AssertSample(Document doc)
        {
            Assert.NotNull(doc);
            Assert.Equal("mine", doc.FileDescription);
            Assert.Equal(new[] { "Logins", "Home Loans" }, doc.Categories.Select(c => c.Name));
            Assert.Equal(3, doc.Categories[0].Fields.Count);
            Entry mail = doc.Categories[0].Entries.Single();
            Assert.Equal("Mail", mail.Title);
            // Skip(1) passes over the Description value, which leaves User Name and Password in
            // field order.
            Assert.Equal(new[] { "bob", "s3cret" }, mail.Values.Skip(1).Select(v => v.FieldValue));
            Assert.Equal("First Bank", doc.Categories[1].Entries.Single().Values[0].FieldValue);
        }

        [Fact]
        public void SavedDocumentOpensWithItsCategoriesAndEntries()
        {
            string file = Path.Combine(_folder, "plain.drc");
            Document doc = Ui.Sample();
            doc.Password = "unused pw";
            doc.Save(file);

            // The raw file must not show a password value, so entries are not written as plain
            // text.
            Assert.DoesNotContain("s3cret", File.ReadAllText(file));
            // The file decrypts with the default key, and the document password is absent from it
            // because IsPasswordRequired is false.
            Assert.DoesNotContain("unused pw", CryptoHelper.Decrypt(File.ReadAllText(file)));
            AssertSample(Document.Open(file));
        }

        [Fact]
        public void PasswordDocumentOpensOnlyWithItsPassword()
        {
            string file = Path.Combine(_folder, "secret.drc");
            Document doc = Ui.Sample();
            doc.IsPasswordRequired = true;
            doc.Password = "pw";
            doc.Save(file);

            // Opening without a password and opening with a wrong one both give null rather than
            // throwing.
            Assert.Null(Document.Open(file));
            Assert.Null(Document.Open(file, "wrong"));
            AssertSample(Document.Open(file, "pw"));
            // The opened document keeps the password it was opened with.
            Assert.Equal("pw", Document.Open(file, "pw").Password);
        }

        [Fact]
        public void DocumentRoundTripsThroughString()
        {
            Document doc = Ui.Sample();
            doc.Password = "pw";

            // SaveToString and OpenFromString give the same round trip as files, without touching
            // the disk.
            AssertSample(Document.OpenFromString(doc.SaveToString(), "pw"));
        }

        [Fact]
        public void CombineAddsNewCategoriesAndEntriesAndSkipsSameTitles()
        {
            Document mine = Ui.Sample();
            Document other = Ui.Sample();
            Category login = other.Categories[0];
            // The changed value in the other copy must not reach mine: the later assert on bob
            // shows that Combine keeps mine's entry when the titles match.
            login.Entries[0].Values[1].FieldValue = "changed";
            login.Entries.Add(Ui.MakeEntry(login, "Bank", "bank", "alice"));
            other.Categories.Add(Ui.MakeCategory("Stocks", "Symbol"));

            mine.Combine(other);

            Assert.Equal(3, mine.Categories.Count);
            // Assert.Same shows that the new category is taken over by reference, not copied.
            Assert.Same(other.Categories[2], mine.Categories[2]);
            Assert.Equal(new[] { "Mail", "Bank" }, mine.Categories[0].Entries.Select(e => e.Title));
            Assert.Equal("bob", mine.Categories[0].Entries[0].Values[1].FieldValue);
            // Home Loans gains nothing, because its only entry has the same title in both
            // documents.
            Assert.Single(mine.Categories[1].Entries);
        }

        [Fact]
        public void UndoGoesBackToTheSavedState()
        {
            Document doc = Ui.Sample();
            // SaveState marks the point that Undo returns to, and both the added entry and the
            // removed category come after it.
            doc.SaveState();
            doc.Categories[0].Entries.Add(new Entry("Later"));
            doc.Categories.RemoveAt(1);

            doc.Undo();

            Assert.Equal(2, doc.Categories.Count);
            Assert.Equal(new[] { "Mail" }, doc.Categories[0].Entries.Select(e => e.Title));
            // The restored entry still holds its values, not just its title.
            Assert.Equal("s3cret", doc.Categories[0].Entries[0].Values[2].FieldValue);
        }

        [Fact]
        public void FieldEditsFollowIntoEntries()
        {
            Category login = Ui.Sample().Categories[0];
            Entry entry = login.Entries[0];

            // AddField also appends a value of the same name to the existing entry.
            Field pin = login.AddField("Pin", FieldType.Plaintext);
            Assert.Equal("Pin", entry.Values.Last().Name);

            // ChangeFieldType and DeleteField act on the entry's values too, so fields and values
            // stay in the same order.
            login.ChangeFieldType(pin, FieldType.Password);
            Assert.Equal(FieldType.Password, entry.Values.Last().Type);

            login.DeleteField(login.Fields.First(f => f.Name == "User Name"));
            Assert.Equal(new[] { "Description", "Password", "Pin" }, login.Fields.Select(f => f.Name));
            Assert.Equal(new[] { "Description", "Password", "Pin" }, entry.Values.Select(v => v.Name));
        }

        [Fact]
        public void LogWritesHeaderOnceAndEachEntry()
        {
            string file = Path.Combine(_folder, "Logs", "test.log");
            LogToFileAttribute log = new LogToFileAttribute(file);

            log.Log("first", EntryType.Info);
            log.Log("second", EntryType.Warning);

            string text = File.ReadAllText(file);
            // Splitting on the header marker gives one more piece than there are occurrences: one
            // header gives two pieces, so 1.
            Assert.Equal(1, text.Split(new[] { "Platform : " }, StringSplitOptions.None).Length - 1);
            Assert.Contains("Info entry : ", text);
            Assert.Contains("\tfirst", text);
            Assert.Contains("Warning entry : ", text);
            Assert.Contains("\tsecond", text);

            // A bare file name resolves against the current directory, so the file is deleted
            // afterwards.
            string name = "drtest-" + Guid.NewGuid().ToString("N") + ".log";
            new LogToFileAttribute(name).Log("here", EntryType.Info);
            Assert.Contains("\there", File.ReadAllText(name));
            File.Delete(name);
        }

        [Fact]
        public void ChangesMarkDirtyAndSaveOrOpenClearsIt()
        {
            string file = Path.Combine(_folder, "dirty.drc");
            Document doc = Ui.Sample();
            doc.Save(file);
            Assert.False(doc.IsDitry);

            doc.Categories[0].Entries.Add(new Entry("New"));
            Assert.True(doc.IsDitry);

            Document opened = Document.Open(file);
            Assert.False(opened.IsDitry);
            opened.Categories.RemoveAt(0);
            Assert.True(opened.IsDitry);

            // After the Entries list is replaced and the flag is cleared by hand, an add to the
            // new list must still mark the document as changed.
            opened.Categories[0].Entries = new BindingList<Entry>();
            opened.IsDitry = false;
            opened.Categories[0].Entries.Add(new Entry("Later"));
            Assert.True(opened.IsDitry);

            Entry entry = doc.Categories[0].Entries[0];
            int changes = 0;
            entry.EntryChanged += (s, e) => changes++;
            // Adding a value counts as a change, so the counter is reset and only the next edit is
            // measured.
            entry.Values.Add(new Value("Pin", FieldType.Password));
            changes = 0;
            entry.Values[0].FieldValue = "other";
            // One value edit raises EntryChanged exactly once.
            Assert.Equal(1, changes);
            // A new Values list is watched too: its first add takes the count from 1 to 2.
            entry.Values = new BindingList<Value>();
            entry.Values.Add(new Value("Pin", FieldType.Password));
            Assert.Equal(2, changes);
        }

        [Fact]
        public void DecryptGivesEmptyForNothingAndNoPlainTextForAWrongKey()
        {
            // Null, empty and non-cipher input all give an empty string instead of an exception.
            Assert.Equal("", CryptoHelper.Decrypt(null));
            Assert.Equal("", CryptoHelper.Decrypt(""));
            Assert.Equal("", CryptoHelper.Decrypt("not cipher text"));
            // Text encrypted with a null key comes back only with a null key; the one-argument
            // Decrypt does not return the plain text.
            string cipher = CryptoHelper.Encrypt("true", null);
            Assert.Equal("true", CryptoHelper.Decrypt(cipher, null));
            Assert.NotEqual("true", CryptoHelper.Decrypt(cipher));
        }
    }
}
