using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Welvevio.DataRecall.BusinessLayer.Export
{
    /// <summary>
    /// This class represents export functionality for CSV files. 
    /// </summary>
    public class CSVExport: IExport

    {
        string _targetFile;

        #region IExport Members

        /// <summary>
        /// Gets/Sets the target file that will be exported.
        /// </summary>
        /// <value>The target file.</value>
        public string TargetFile
        {
            get { return _targetFile; }
            set { _targetFile = value; }
        }

        /// <summary>
        /// Gets the name of the export format.
        /// </summary>
        /// <value>The name of the export.</value>
        public string Name
        {
            get { return "Export to a CSV file"; }
        }

        /// <summary>
        /// Gets the description of the format.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return "Export documents information to a CSV file"; }
        }

        /// <summary>
        /// Gets the default extension for the export file.
        /// </summary>
        /// <value>The default extension.</value>
        public string DefaultExtension
        {
            get { return "csv"; }
        }

        /// <summary>
        /// Exports the specified list of categories.
        /// </summary>
        /// <param name="categories">The categories to export.</param>
        public void Export(List<Category> categories)
        {
            // The separator follows the current culture, for example "," in en-US or ";" in many
            // European cultures, so the same data can give different files.
            string sep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

            //open the file.
            using (StreamWriter writer = new StreamWriter(_targetFile))
            {
                string row;
                foreach (Category cate in categories)
                {
                    foreach (Entry entry in cate.Entries)
                    {
                        // Each row starts again from an empty string.
                        row = "";
                        row += Cell(cate.Name, sep);
                        row += sep;
                        row += Cell(cate.Description, sep);
                        row += sep;
                        row += Cell(entry.Title, sep);
                        row += sep;

                        foreach (Value val in entry.Values)
                        {
                            // Every cell, including the last, is followed by the separator. For
                            // example: Logins,desc,Site,User:bob,
                            row += Cell(val.Name + ":" + val.FieldValue, sep) + sep;
                        }

                        // Cutting one character removes that trailing separator. This assumes the
                        // separator is one character long. A row always contains at least two
                        // separators, so its length is never zero here.
                        writer.WriteLine(row.Substring(0, row.Length-1));

                    }
                }
            }
        }

        /// <summary>
        /// Quotes a cell that holds the separator, a quote or a line break, doubling its quotes,
        /// so that it stays one cell.
        /// </summary>
        private static string Cell(string text, string sep)
        {
            if (text == null || (text.IndexOf(sep) < 0 && text.IndexOfAny(new char[] { '"', '\r', '\n' }) < 0))
                return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }
        #endregion
    }
}
