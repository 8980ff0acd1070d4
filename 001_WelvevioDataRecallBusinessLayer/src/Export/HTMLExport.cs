using System.IO;
using System.Net;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Text;

namespace Welvevio.DataRecall.BusinessLayer.Export
{
    /// <summary>
    /// This class represents export functionality for HTML files. 
    /// </summary>
    public class HTMLExport : IExport
    {
        string _targetFile;

        #region IExport Members
        /// <summary>
        /// Gets the default extension for the export file.
        /// </summary>
        /// <value>The default extension.</value>
        public string DefaultExtension
        {
            get { return "html"; }
        }

        /// <summary>
        /// Gets the name of the export format.
        /// </summary>
        /// <value>The name of the export.</value>
        public string Name
        {
            get { return "Export to a HTML file"; }
        }

        /// <summary>
        /// Gets the description of the format.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return "Export documents information to a HTML file"; }
        }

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
        /// Exports the specified list of categories.
        /// </summary>
        /// <param name="categories">The categories to export.</param>
        public void Export(List<Category> categories)
        {
            // The whole document is built in memory as one string and written at the end.
            string exportString = @"<HTML><HEAD><TITLE>Data Recall</TITLE></HEAD>" +
                                  @"<BODY style=""margin: 0; font-family: Tahoma"">";


            exportString += @"<table width=""100%"" bgcolor=""#3A6AA9"" cellspacing=""0"" cellpadding=""0"" " +
          @"style=""font-size: 10pt"">" +
            @"<tr style=""color: White; font-size: 32pt"">" +
            @"<td>Data Recall</td></tr>" +
            @"<tr><td style=""background-color: #F5CA53; line-height: 5px"">" +
            @"&nbsp;</td></tr><tr><td><table border=1 width=""100%"" bgcolor=""#FFFFFF"" cellspacing=""0"" " +
            @"cellpadding=""0"" style=""font-size: 10pt"">";


            string row;
            // Each entry becomes one table row: category name, description, title, an empty cell,
            // then one "Name:Value" cell per value.
            foreach (Category cate in categories)
            {
                foreach (Entry entry in cate.Entries)
                {
                    // Categories with no entries add no rows.
                    row = "<tr><td>";
                    row += WebUtility.HtmlEncode(cate.Name);
                    row += "</td><td>";
                    row += WebUtility.HtmlEncode(cate.Description);
                    row += "</td><td>";
                    row += WebUtility.HtmlEncode(entry.Title);
                    // This closing tag, together with the one before each value, leaves an empty
                    // cell after the title.
                    row += "</td><td>";

                    foreach (Value val in entry.Values)
                    {
                        row += "</td><td>";
                        // Names and values are HTML encoded, so markup in them shows as text.
                        row += WebUtility.HtmlEncode(val.Name + ":" + val.FieldValue);
                    }

                    row += "</td></tr>";

                    exportString += row;

                }
            }

            exportString += "</table></td></tr></table></body></html>";

            // false means any existing file is overwritten. The file is written as UTF-8.
            using (StreamWriter writer = new StreamWriter(_targetFile, false, Encoding.UTF8))
            {
                writer.Write(exportString);
            }

        }
        #endregion
    }
}
