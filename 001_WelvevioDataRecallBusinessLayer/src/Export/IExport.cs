using System.Collections.Generic;

namespace Welvevio.DataRecall.BusinessLayer.Export
{
    /// <summary>
    /// An export format that writes a list of categories to a target file.
    /// </summary>
    public interface IExport
    {
        /// <summary>
        /// Gets the name of the export format.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the description of the format.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the default extension for the export file, without a leading dot.
        /// </summary>
        string DefaultExtension { get; }

        /// <summary>
        /// Gets/Sets the target file that will be exported.
        /// </summary>
        string TargetFile { get; set; }

        /// <summary>
        /// Exports the specified list of categories.
        /// </summary>
        /// <param name="categories">The categories to export.</param>
        void Export(List<Category> categories);
    }
}
