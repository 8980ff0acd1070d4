using System.Drawing;

namespace Welvevio.DataRecall.UI.Printing
{
    /// <summary>
    /// Measures and draws one printed cell.
    /// </summary>
    public interface IPrintCell
    {
        /// <summary>
        /// gets the required height for the printed cell.
        /// </summary>
        float GetHeight(Graphics g, object DataItem, Font PrintFont, int Width);

        /// <summary>
        /// print the cell
        /// </summary>
        void PrintCell(object DataSubItem, RectangleF Bounds, Graphics g, Font PrintFont, Color BackColor, Color FrontColor, PrintingItem PrintItem);
    }
}
