using System;
using Welvevio.DataRecall.BusinessLayer;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Carries the category that an event is about.
    /// </summary>
    public class CategoryEventArgs : EventArgs
    {
        private readonly Category _category;

        /// <summary>
        /// Creates a new instance of the <see cref="CategoryEventArgs"/> class.
        /// </summary>
        public CategoryEventArgs(Category category)
        {
            _category = category;
        }

        /// <summary>
        /// Gets the category.
        /// </summary>
        public Category Category
        {
            get { return _category; }
        }
    }
}
