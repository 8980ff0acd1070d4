/*
 * Defines the Stock category. Its constructor builds a fresh list of six named, typed fields for
 * one holding, then sets the icon name, display name and description held by the base Category.
 */
using System.ComponentModel;

namespace Welvevio.DataRecall.BusinessLayer.Categories
{
    /// <summary>
    /// Represents a category containing Stocks
    /// </summary>
    public class Stock : Category
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of the Stock category
        /// </summary>
        public Stock()
        {
            _fields = new BindingList<Field>();

            _fields.Add(new Field("Stock Name", FieldType.Plaintext));
            _fields.Add(new Field("Symbol", FieldType.Plaintext));
            // Share count and price are Plaintext, so they are kept as text.
            _fields.Add(new Field("Number of Shares", FieldType.Plaintext));
            _fields.Add(new Field("Price Paid", FieldType.Plaintext));
            // Date Purchased is the only Date field in this category.
            _fields.Add(new Field("Date Purchased", FieldType.Date));
            _fields.Add(new Field("Brokerage", FieldType.Plaintext));

            _iconName = "ico.economics.ico";
            _name = "Stocks";
            _description = "Store information about stocks";
        }
        #endregion
    }
}
