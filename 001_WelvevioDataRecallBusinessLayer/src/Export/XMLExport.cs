using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Welvevio.DataRecall.BusinessLayer.Export
{
    /// <summary>
    /// This class represents export functionality for XML files. 
    /// </summary>
    public class XMLExport: IExport
    {
        string _targetFile;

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
            get { return "Export to a XML file"; }
        }

        /// <summary>
        /// Gets the description of the format.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return "Export documents information to a XML file"; }
        }

        /// <summary>
        /// Exports the specified list of categories.
        /// </summary>
        /// <param name="categories">The categories to export.</param>
        public void Export(List<Category> categories)
        {
            //open the file.
            using (FileStream xmlStream = new FileStream(_targetFile, FileMode.Create))
            {
                // The serializer writes the public read/write members of each category, such as
                // Name, Description, IconName, Fields and Entries.
                XmlSerializer xs = new XmlSerializer(typeof(List<Category>));
                xs.Serialize(xmlStream, categories); 
            }

        }

        /// <summary>
        /// Gets the default extension for the export file.
        /// </summary>
        /// <value>The default extension.</value>
        public string DefaultExtension
        {
            // The extension is given without a leading dot.
            get { return "xml"; }
        }
    }
}
