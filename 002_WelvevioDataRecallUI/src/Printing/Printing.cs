using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Welvevio.DataRecall.UI.Printing
{
    #region Main printing class
    /// <summary>
    /// main printing class, used through its singleton instance.
    /// </summary>
    public class Printing
    {
        private Font printFont = new Font("Arial", 10);
        private string footerText = "";
        private PrintDocument printDocument = new PrintDocument();
        private Color headerFontColor = Color.Black;
        private Color headerBackColor = Color.White;
        private Color rowsFontColor = Color.Black;
        private Color rowsBackColor = Color.White;
        private Pen linePen = new Pen(Color.Black, 1);
        private int horizontalDistanceBetweenCells = 1;
        private bool bPrintPageNum = true;
        /// <summary>
        /// The instance is created eagerly, and it owns one PrintDocument whose page state is
        /// shared by every caller.
        /// </summary>
        private static Printing s_PrintingInstance = new Printing();


        /// <summary>
        /// singelton instance
        /// </summary>
        public static Printing Instance
        {
            get { return s_PrintingInstance; }
        }


        protected Printing()
        {
            InitDocument();
        }

        /// <summary>
        /// init printDocument with events
        /// </summary>
        private void InitDocument()
        {
            printDocument.BeginPrint += new PrintEventHandler(OnBeginPrint);
            printDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);
        }

        private void OnPrintPage(object sender,PrintPageEventArgs e)
        {
            // The page number is raised before the headers are drawn, so the first page shows 1.
            curPrintedPageNum++;
            int Position = PrintPageHeaders(e);
            DrawDataGrid(e,Position);
            PrintPageFooter(e);
            // to print more than one page
            e.HasMorePages = !bDone;
        }

        private void OnBeginPrint(object sender,System.Drawing.Printing.PrintEventArgs e)
        {
            // These counters are reset on every BeginPrint, so each preview render or print run
            // starts again at row 0 and page 1.
            bDone = false;
            printDocument.DefaultPageSettings.Landscape = LandScape;
            curPrintedPageNum = 0;
            curPrintedRow = 0;
            // Sorting again here picks up Order changes made through PrintingCol after the
            // collection was built.
            PrintingCol.SortByOrder();
        }


        /// <summary>
        /// Drawing the table header.Actually draw the column names with the background and font color
        /// </summary>
        /// <param name="StartOfTable">the vertical start location of the table</param>
        /// <param name="e">PrintPageEventArgs</param>
        /// <returns>the vertical location of the table header bottom</returns>
        private int DrawTableHeader(int StartOfTable,PrintPageEventArgs e)
        {
            //print headers with BackColor & FontColor
            RectangleF CellRect = new RectangleF(0,0,0,0);
            CellRect.X = e.MarginBounds.Left;
            CellRect.Y = StartOfTable;
            CellRect.Height = FindHeaderHeight(e);
            CellRect.Width = tableRight - CellRect.X;
            SolidBrush HeaderBrush = new SolidBrush(HeaderBackColor);
            e.Graphics.FillRectangle(HeaderBrush,CellRect);
            
            DrawHorizontalGridLine(linePen,CellRect.Y,e);
            float currentXLocation = CellRect.X;
            // The titles start one gap below the top line that was just drawn.
            float currentYLocation = CellRect.Top+horizontalDistanceBetweenCells;
            SolidBrush headerTextBrush = new SolidBrush(HeaderFontColor);
            StringFormat cellStringFormat = new StringFormat();
            cellStringFormat.Trimming = StringTrimming.EllipsisCharacter;
            // This assignment replaces the one above, so titles trim at word boundaries.
            cellStringFormat.Trimming = StringTrimming.EllipsisWord;
            foreach (PrintingItem printingItem in PrintingCol)
            {
                if (printingItem.Visible)
                {
                    RectangleF headerBounds = new RectangleF(currentXLocation,currentYLocation,printingItem.Width,CellRect.Height);
                    // A title whose cell would end past the right margin is not drawn, but the x
                    // position still moves on. Row cells are not clipped like this.
                    if (headerBounds.Right <= tableRight)
                    {
                        e.Graphics.DrawString(printingItem.TitleText,HeaderFont,headerTextBrush,headerBounds,cellStringFormat);
                    }
                    currentXLocation += headerBounds.Width;
                }
            }

            DrawHorizontalGridLine(linePen,CellRect.Bottom+horizontalDistanceBetweenCells,e);
            DrawVerticalGridLines(linePen,CellRect,e,true);
            // The result is the header bottom plus two gaps: one for the line drawn below the
            // header and one space before the first row.
            return (int)(CellRect.Bottom + horizontalDistanceBetweenCells + horizontalDistanceBetweenCells);
        }

        private void DrawRows(int StartOfRows,PrintPageEventArgs e)
        {
            // StartOfRows : the vertical start of the rows.after the header
            // draw the rows as long as it fits into the page 
            float currentRowOffset = StartOfRows;
            int CurrentRow = 0;
            foreach(object dataItem in Data)
            {
                CurrentRow++;
                // Rows are counted again from the first one on every page, and rows already
                // printed on earlier pages are skipped. Page n therefore walks over all earlier
                // rows once more.
                if (CurrentRow <= curPrintedRow)
                    continue;
                // last height in bottom page: a row that would reach into the footer band goes to
                // the next page, unless it is the first row on this page, which is drawn whatever
                // its height so that every page prints at least one row.
                if (currentRowOffset > StartOfRows && currentRowOffset + FindDataHeight(dataItem,e) > e.MarginBounds.Bottom - 30)
                    // to break
                {
                    return;
                }
                
                currentRowOffset = DrawRow(dataItem,e,currentRowOffset);
                // curPrintedRow is the only state kept between pages. It must be raised once for
                // each row that is drawn, or rows will be repeated or skipped.
                curPrintedRow++;
                currentRowOffset += horizontalDistanceBetweenCells;
            }
            // This is reached only when the loop ends without returning, which means every row has
            // been printed.
            bDone = true;
        }

        /// <summary>
        /// Draw a single row of a datarTable
        /// </summary>
        /// <param name="DataItem">the datatable</param>
        /// <param name="e">PrintPageEventArgs</param>
        /// <param name="YLoc">the vertical bounds where the current row
        /// should be begin.
        /// </param>
         
        private float DrawRow(object DataItem,PrintPageEventArgs e,float YLoc)
        {
            System.Drawing.RectangleF CellRect = new RectangleF(0,0,0,0);;
            float left = e.MarginBounds.Left;
            float CurXLoc = left;
            CellRect.X = CurXLoc;
            CellRect.Y = YLoc;
            int RowHeight = FindDataHeight(DataItem,e);
            CellRect.Height = RowHeight;
            CellRect.Width = tableRight - CellRect.X;
            using (SolidBrush CellRectBrush = new SolidBrush(RowsBackColor))
                e.Graphics.FillRectangle(CellRectBrush,CellRect);

            // print only columns marked Visible
            bool LeftDone = true;
            foreach (PrintingItem printItem in PrintingCol)
            {
                if (printItem.Visible == false)
                {
                    continue;
                }
                RectangleF itemBounds = new RectangleF(left,YLoc,printItem.Width,RowHeight);
                object item = printItem.propertyInfo.GetValue(DataItem);
                printItem.CellPrinter.PrintCell(item,itemBounds,e.Graphics,PrintFont,
                                                RowsBackColor,RowsFontColor,printItem);
                
                // Draw current cell borders
                DrawVerticalGridLines(linePen, itemBounds, e,LeftDone);
                
                
                // advance to next column
                left = itemBounds.Right;
                // After the first visible column, cells draw only their right edge.
                LeftDone = false;
            }
            
            // Draw horizontal lines
            DrawHorizontalGridLine(linePen,CellRect.Bottom,e);
            return CellRect.Bottom;

        }


        /// <summary>
        /// Calc the minimum row height
        /// </summary>
        /// <param name="DataItem"> Datatable to process</param>
        /// <param name="e">PrintPageEventArgs</param>
        /// <returns>The height of the row</returns>
        private int FindDataHeight(object DataItem,PrintPageEventArgs e)
        {
            float maxHeight = 0;
            foreach(PrintingItem item in PrintingCol)
            {
                if (!(item.Visible))
                {
                    continue;
                }
                object cellValue = item.propertyInfo.GetValue(DataItem);
                float curCellHeight = item.CellPrinter.GetHeight(e.Graphics,cellValue,PrintFont,item.Width);
                if (curCellHeight > maxHeight)
                {
                    maxHeight = curCellHeight;
                }
            }
            // The row height is the tallest visible cell, rounded up. If no column is visible, it
            // is 0.
            return (int)Math.Ceiling(maxHeight);
        }

        /// <summary>
        /// Calc the minimum header height for all of the headers
        /// </summary>
        /// <param name="e">PrintPageEvent</param>
        /// <returns>the height of the header row</returns>
        private int FindHeaderHeight(PrintPageEventArgs e)
        {
            float maxHeight = 0;
            foreach(PrintingItem item in PrintingCol)
            {
                if (!(item.Visible))
                {
                    continue;
                }
                float curCellHeight = e.Graphics.MeasureString(item.TitleText,HeaderFont,item.Width,new StringFormat()).Height; 
                if (curCellHeight > maxHeight)
                {
                    maxHeight = curCellHeight;
                }
            }
            return (int)Math.Ceiling(maxHeight);
        }

        /// <summary>
        /// Draw a horizontal line
        /// </summary>
        /// <param name="linePen"></param>
        /// <param name="y">Vertical location of the line</param>
        /// <param name="e">PrintPageEventArgs</param>
        private void DrawHorizontalGridLine(Pen linePen,float y,PrintPageEventArgs e)
        {
            e.Graphics.DrawLine(linePen,e.MarginBounds.Left,y,tableRight,y);
        }

        /// <summary>
        /// Draw vertical lines
        /// </summary>
        /// <param name="linePen"></param>
        /// <param name="CurrentCell">the current cell</param>
        /// <param name="e">PrintPageEventArgs</param>
        private void DrawVerticalGridLines(Pen linePen,RectangleF CurrentCell,PrintPageEventArgs e,bool bDrawLeft)
        {
            if (bDrawLeft)
            {
                // Only the first cell draws its left edge, one pixel longer so it meets the bottom
                // line. Every other cell reuses the right edge of the cell before it.
                e.Graphics.DrawLine(linePen,CurrentCell.Left,CurrentCell.Top,CurrentCell.Left,CurrentCell.Bottom + 1);
            }
            e.Graphics.DrawLine(linePen,CurrentCell.Right,CurrentCell.Top,CurrentCell.Right,CurrentCell.Bottom );
        }

        /// <summary>
        /// Draws the entire contents of the datagrid. Draw the header and all the rows
        /// </summary>
        /// <param name="e">PrintPageEvent</param>
        /// <param name="Pos">position from the top of the page</param>
        private void DrawDataGrid(PrintPageEventArgs e,int Pos)
        {
            try
            {
                // tableRight has to be set before the header and rows are drawn, because they use
                // it for their fill width and grid lines.
                CalcTableWidth(e);
                Pos = DrawTableHeader(Pos,e);
                DrawRows(Pos,e);
            }
            catch(Exception ex)
            {
                // A failure while drawing is shown in a message box and the page still goes out
                // as the last one. No exception reaches the print job.
                MessageBox.Show(ex.Message.ToString());
                bDone = true;
            }
        }

        /// <summary>
        /// Prints the page title , the page number and the column names
        /// </summary>
        /// <param name="ev">PrintPage EventArgs</param>
        /// <returns>Position after the page headers,needed to draw the grid after that position</returns>
        private int PrintPageHeaders(PrintPageEventArgs ev)
        {

            int totalLinesInHeader = 0;

            if( HeaderLines == null)
                totalLinesInHeader = 0;
            else
                totalLinesInHeader = HeaderLines.GetLength(0);

            if (PrintPageNum)
            {
                totalLinesInHeader++;
            }

            // With no header lines and no page number, the table starts right at the top margin.
            if(totalLinesInHeader == 0)
            {
                return ev.MarginBounds.Top;
            }

            float lineHeight = HeaderFont.GetHeight(ev.Graphics);
           
            Brush HeaderBrush = new SolidBrush(headerFontColor);
            
            // Page Number
            float currentHeight = DrawPageNum(ev, HeaderBrush);


            // Each header line
            for (int i = 0 ; HeaderLines != null && i < HeaderLines.GetLength(0) ; i++)
            {
               
                // The position moves down before each line is drawn, so the first header line sits
                // one line below the page number row.
                currentHeight += lineHeight;

                string s;

                // Header lines are cut to 80 characters and "..." is added. For example, a
                // 100-character line prints as its first 80 characters followed by "...".
                if (HeaderLines[i].Length > 80)
                {

                    s = HeaderLines[i].Substring(0, 80) + "...";
                }
                else
                    s = HeaderLines[i];

                ev.Graphics.DrawString(s, PrintFont, HeaderBrush, ev.MarginBounds.Left, currentHeight, new StringFormat());

            }

            ev.Graphics.DrawLine(Pens.Black,ev.MarginBounds.Left, currentHeight + lineHeight + 2, ev.MarginBounds.Right,
                                 currentHeight + lineHeight + 2);

            // The space below the header is two line heights: one for the last line and one for
            // the rule drawn at lineHeight + 2.
            return (int)(currentHeight + lineHeight*2);
        }


        private void PrintPageFooter(PrintPageEventArgs ev)
        {
            // A null or empty footer draws nothing at all, not even the rule. Rows still keep the
            // 30-unit band free.
            if (string.IsNullOrEmpty(FooterText))
                return;
            ev.Graphics.DrawLine(Pens.Black, ev.MarginBounds.Left, ev.MarginBounds.Bottom - 30, ev.MarginBounds.Right
                                 , ev.MarginBounds.Bottom - 30);


           

            // The rectangle height is the Bottom coordinate itself and not the band height, so the
            // layout box reaches past the page. Footer text is still drawn starting 29 below the
            // rule's level.
            Rectangle br = new Rectangle(ev.MarginBounds.Left, ev.MarginBounds.Bottom -29,
                                          ev.MarginBounds.Right - ev.MarginBounds.Left,
                                          ev.MarginBounds.Bottom  );

            ev.Graphics.DrawString(FooterText, PrintFont, new SolidBrush(headerFontColor), br, new StringFormat());
        }

        /// <summary>
        /// Put the page number on the top right
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        float DrawPageNum(PrintPageEventArgs ev, Brush HeaderBrush)
        {

            if (PrintPageNum == false)
            {
                // With no page number, the header lines are measured from the top margin.
                return ev.MarginBounds.Top;
            }

            string pageNum = "Page - " + curPrintedPageNum;
            StringFormat br = new StringFormat();
            br.Alignment = StringAlignment.Far;
            br.LineAlignment = StringAlignment.Near;
            ev.Graphics.DrawString(pageNum, HeaderFont, HeaderBrush, ev.MarginBounds,br);
            // This GetHeight overload takes no Graphics, so the height is measured in screen
            // terms, while PrintPageHeaders measures with the printer Graphics.
            return ev.MarginBounds.Top + HeaderFont.GetHeight();


        }

        /// <summary>
        /// Calc the total rows width for all of those marked Visible
        /// </summary>
        /// <param name="e">PrintPageEvent</param>
        /// <returns></returns>
        private int CalcTableWidth(PrintPageEventArgs e)
        {

            int tableWidth;
            tableWidth = e.MarginBounds.Left;
            foreach (PrintingItem printItem in PrintingCol)
            {
                if (printItem.Visible == false)
                    continue;
                if (printItem.Visible)
                    tableWidth += printItem.Width;
            }
            
            // The table never reaches past the right margin. Columns that would pass it are still
            // drawn in rows.
            tableRight = Math.Min(e.MarginBounds.Right, tableWidth);

            return tableRight;
        }
        #region vars
        private PrintingCol printingCol;
        private IEnumerable data;
        private Font headerFont;
        private string[] headerLines;
        private int tableRight;
        private int curPrintedRow;
        private int curPrintedPageNum;
        #endregion vars

        /// <summary>
        /// The data to print,this data will be used to create the PrintingCol columns collection
        /// </summary>
        public IEnumerable Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
                var enu = data.GetEnumerator();
                // Only the first item is used to build the columns, so every item is read through
                // that item's type. An empty sequence has no item and gets no columns. The
                // collection is rebuilt each time Data is set, so any changes made to
                // PrintingCol before that are lost.
                printingCol = new PrintingCol(enu.MoveNext() ? enu.Current.GetType() : typeof(object));
            }
        }

        /// <summary>
        /// Gets or sets the printPage footer. 
        /// </summary>
        public string FooterText
        {
            get { return footerText; }
            set { footerText = value; }
        }

        /// <summary>
        /// Controls the font of the rows.
        /// </summary>
        public Font PrintFont
        {
            get
            {
                return printFont;
            }
            set
            {
                printFont = value;
            }
        }

        /// <summary>
        /// controls the font of the headers texts,BackColor color of the header row.
        /// if not set will be taken from the PrintFont
        /// </summary>
        public Font HeaderFont
        {
            get
            {
                // HeaderFont falls back to PrintFont, so a header font that was never set follows
                // later changes to PrintFont.
                if (headerFont != null)
                {
                    return headerFont;
                }
                return printFont;
            }
            set
            {
                headerFont = value;
            }
        }

        /// <summary>
        /// Controls the color of the HeaderRow
        /// </summary>
        public Color HeaderFontColor
        {
            get
            {
                return headerFontColor;
            }
            set
            {
                headerFontColor = value;
            }
        }

        /// <summary>
        /// controls the background color of the header row
        /// </summary>
        public Color HeaderBackColor
        {
            get
            {
                return headerBackColor;
            }
            set
            {
                headerBackColor = value;
            }
        }

        /// <summary>
        /// Controls the Foreclor of the rows
        /// </summary>
        public Color RowsFontColor
        {
            get
            {
                return rowsFontColor;
            }
            set
            {
                rowsFontColor = value;
            }
        }
        /// <summary>
        /// Controls the background color of the rows
        /// </summary>
        public Color RowsBackColor
        {
            get
            {
                return rowsBackColor;
            }
            set
            {
                rowsBackColor = value;
            }
        }
        bool bDone;

        /// <summary>
        /// Prints the document .Uses PrintPreviewDialog for preview
        /// </summary>
        /// <returns>a value indicating success</returns>

        public bool Print(bool showDialog)
        {
            if (showDialog)
            {
                PrintPreviewDialog printPreviewDlg = new PrintPreviewDialog();

                // Mono's preview keeps the controller that an earlier preview left on the
                // document and then draws nothing; without one, each preview sets its own.
                printDocument.PrintController = null;
                printPreviewDlg.Document = printDocument;

                try
                {
                    // Only an exception from the preview counts as failure. Closing the preview
                    // returns true.
                    printPreviewDlg.ShowDialog();
                }
                catch
                {
                    return false;
                }
                finally
                {
                    printPreviewDlg.Dispose();
                }
                return true;
            }
            // Printing directly shows no printer dialog and always returns true. Any exception
            // from Print goes to the caller.
            printDocument.Print();
            return true;
            
        }

        /// <summary>
        /// A string array representing the lines to draw on the top of a page
        /// </summary>
        public string[] HeaderLines
        {
            get
            {
                return headerLines;
            }
            set
            {
                headerLines = value;
            }
        }

        /// <summary>
        /// Provides the printing columns definition
        /// </summary>
        public PrintingCol PrintingCol
        {
            get { return printingCol;}
        }

        /// <summary>
        /// set or get whether to print the page number on the top
        /// </summary>
        public bool PrintPageNum
        {
            get
            {
                return bPrintPageNum;
            }
            set
            {
                bPrintPageNum = value;
            }
        }

        bool bLandScape;
        /// <summary>
        /// set or get whether the printing should be done in landscape
        /// </summary>
        public bool LandScape
        {
            get
            {
                return bLandScape;
            }
            set
            {
                bLandScape = value;
            }
        }

        #region CustomPrinters

        /// <summary>
        /// Registers a IPrintcell interface for a custom printing
        /// </summary>
        /// <param name="Printer">IPrintCell impl.</param>
        /// <param name="type">the type to print</param>
        public void RegisterPrinter(IPrintCell Printer,Type type)
        {
            // A second printer for the same type replaces the first.
            s_CustomPintersCol[type] = Printer;
        }

        #endregion

        internal static Hashtable s_CustomPintersCol = new Hashtable();
        #endregion
    }

    #region Printing item
    /// <summary>
    /// a description of a printing column ,this class also has the known values for every column,
    /// you can override the values in the printing class using the Print (PrintAttribute)
    /// attribute on any property.
    /// </summary>
    public class PrintingItem:object
    {
        string name;
        int width;
        int order;
        string titleText;
        bool bVisible = true;
        IPrintCell cellPrinter;
        internal System.Reflection.PropertyInfo propertyInfo;
        StringAlignment alignment;
        StringAlignment verticalAlignment;

        /// <summary>
        /// crates a PrintingItem
        /// </summary>
        /// <param name="cellPrinter">the IPrintCell impl. for this cell</param>
        /// <param name="propertyName">the name of the printed property</param>
        /// <param name="order"> the order of the column</param>
        public PrintingItem(IPrintCell cellPrinter, string propertyName,StringAlignment alignment
            ,StringAlignment verticalAlignment, int order
            ,System.Reflection.PropertyInfo PropertyInfo )
        {
            Order = order;
            CellPrinter = cellPrinter;
            name = propertyName;
            propertyInfo = PropertyInfo;
            Alignment = alignment;
            VerticalAlignment = verticalAlignment;
        }

        /// <summary>
        /// Gets or sets The title text for this column
        /// </summary>
        public string TitleText
        {
            get
            {
                return titleText;
            }
            set
            {
                titleText = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the column in pixels.
        /// </summary>
        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }


        /// <summary>
        /// Gets or sets whether this column visible , I.E. will be printed.
        /// </summary>
        public bool Visible
        {
            get
            {
                return bVisible;
            }
            set
            {
                bVisible = value;
            }
        }


        /// <summary>
        /// Gets or sets the printing order of the column
        /// </summary>
        public int Order
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
            }
        }

        /// <summary>
        /// Gets the property name of the printed object (the item binding path)
        /// </summary>
        public string PropertyName
        {
            get { return name; }
        }

        /// <summary>
        /// Gets or sets the cell content align(left,middle,right)
        /// </summary>
        public StringAlignment Alignment
        {
            get
            {
                return alignment;
            }
            set
            {
                alignment = value;
            }
        }

        /// <summary>
        /// Gets or sets the cell text vertical align
        /// </summary>
        public StringAlignment VerticalAlignment
        {
            get
            {
                return verticalAlignment;
            }
            set
            {
                verticalAlignment = value;
            }
        }


        /// <summary>
        /// Gets or sets the IPrintCell impl. to use when printing this type of column
        /// </summary>
        public IPrintCell CellPrinter
        {
            get
            {
                return cellPrinter;
            }
            set
            {
                cellPrinter = value;
            }
        }

    }
    #endregion

    #region simple cell printer classes
    /// <summary>
    /// Simple IPrintCell implementation. Prints strings
    /// to override ToString operations of the printed objects,inherit from one of the printers and 
    /// override the GetPrintString virtual function.
    /// </summary>
    public class TextCellPrinter : IPrintCell
    {
        private SolidBrush brush;
        /// <summary>
        /// gets the required height for the printed cell.
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="DataItem">the printed cell data</param>
        /// <param name="PrintFont">font to use for printing</param>
        /// <param name="Width">the width of the cell</param>
        /// <returns></returns>
        public float GetHeight(Graphics g,object DataItem,Font PrintFont,int Width)
        {
            string txt = DataItem == null ? string.Empty : DataItem.ToString();
            return g.MeasureString(txt, PrintFont, Width).Height;
        }

        /// <summary>
        /// print the cell
        /// </summary>
        /// <param name="DataSubItem">cell data</param>
        /// <param name="Bounds">cell bounds</param>
        /// <param name="g">Graphics</param>
        /// <param name="PrintFont">font to use for printing</param>
        /// <param name="BackColor">cell BackColor</param>
        /// <param name="FrontColor">cell text color</param>
        /// <param name="PrintItem">PrintingItem .</param>
        public void PrintCell(object DataSubItem, RectangleF Bounds, Graphics g, Font PrintFont,Color BackColor, Color FrontColor,PrintingItem PrintItem)
        {
            // The brush is cached for each printer instance and is replaced only when the color
            // changes. The one shared text printer therefore reuses it across cells.
            if (brush == null || brush.Color != FrontColor)
                brush = new SolidBrush(FrontColor);
            
            String text = GetPrintString(DataSubItem);
            StringFormat cellTextFormatting = new StringFormat();
            cellTextFormatting.Alignment = PrintItem.Alignment;
            cellTextFormatting.LineAlignment = PrintItem.VerticalAlignment;
            cellTextFormatting.Trimming = StringTrimming.EllipsisWord;
            g.DrawString(text, PrintFont, brush,Bounds, cellTextFormatting);

        }

        /// <summary>
        /// override this method to provide custom printing of a cell
        /// </summary>
        /// <param name="DataSubItem"></param>
        /// <returns></returns>
        virtual protected string GetPrintString(object DataSubItem)
        {
            return DataSubItem == null ? string.Empty : DataSubItem.ToString();
        }


    }

    public class ImageCellPrinter : IPrintCell
    {
        /// <summary>
        /// registers the ImageCellPrinter to print images (like binary columns from database)
        /// </summary>
        public ImageCellPrinter()
        {
            Printing.Instance.RegisterPrinter(this,typeof(Image));
            Printing.Instance.RegisterPrinter(this,typeof(Bitmap));

        }
        #region IPrintCell Members

        /// <summary>
        /// gets the image height
        /// </summary>
        /// <param name="g"></param>
        /// <param name="DataItem"></param>
        /// <param name="PrintFont"></param>
        /// <param name="Width"></param>
        /// <returns></returns>
        public float GetHeight(Graphics g, object DataItem, Font PrintFont,int Width)
        {
            Image img = (Image)DataItem;
            // The row height is the pixel height of the image, whatever the column width. A null
            // value takes no height.
            return img == null ? 0 : img.Height;
        }

        /// <summary>
        /// draw the image
        /// </summary>
        /// <param name="DataSubItem"></param>
        /// <param name="Bounds"></param>
        /// <param name="g"></param>
        /// <param name="PrintFont"></param>
        /// <param name="BackColor"></param>
        /// <param name="FrontColor"></param>
        /// <param name="PrintItem"></param>
        public void PrintCell(object DataSubItem, RectangleF Bounds, Graphics g, Font PrintFont, Color BackColor, Color FrontColor, PrintingItem PrintItem)
        {
            Image img = (Image)DataSubItem;
            // The image is shrunk by 1 on each side so it does not cover the grid lines, and it is
            // stretched to fill the cell.
            Bounds.Inflate(-1, -1);
            if (img != null)
                g.DrawImage(img, Bounds);
        }

        #endregion
    }
    #endregion

    [AttributeUsage(AttributeTargets.Property)]
    public class PrintAttribute : Attribute
    {
        public string TitleText;
        public int Width;
        private StringAlignment alignment;
        private StringAlignment verticalAlignment;
        private int order = -1;

        public PrintAttribute(string titleText, int width )
        {
            
            TitleText = titleText;
            Width = width;

        }

        public StringAlignment Alignment
        {
            get
            {
                return alignment;
            }
            set
            {
                alignment = value;
            }
        }

        public StringAlignment VerticalAlignment
        {
            get
            {
                return verticalAlignment;
            }
            set
            {
                verticalAlignment = value;
            }
        }

        public int Oreder
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
            }
        }
    }

    #region PrintCol
    /// <summary>
    /// A CollectionBase impl. for controling the printing columns.
    /// </summary>
    public class PrintingCol:CollectionBase
    {
        #region sortable by order PrintingItems
        class OrderComparer:IComparer
        {
            public int Compare(object x, object y)
            {
                var PrintX = (PrintingItem)x;
                var PrintY = (PrintingItem)y;
                // Subtraction works because orders are small. Two values far apart at the int
                // extremes would overflow and reverse the result.
                return PrintX.Order - PrintY.Order;
            }
        }
        #endregion

        private static TextCellPrinter s_defCellPrinter = new TextCellPrinter();
        /// <summary>
        /// Building this static instance runs the ImageCellPrinter constructor, which registers
        /// Image and Bitmap in s_CustomPintersCol. That happens before the first GetPrintCell call,
        /// so image properties get this printer.
        /// </summary>
        private static ImageCellPrinter s_defImageCellPrinter = new ImageCellPrinter();

        /// <summary>
        /// creating the PrintingCol from the type of the items that are collected in the table.
        /// </summary>
        /// <param name="itemType"></param>
        public PrintingCol(Type itemType)
        {
            // searching throug the item type properties and creating their rowdefinitions.
            int i = 0;
            foreach (System.Reflection.PropertyInfo propertyInfo in itemType.GetProperties())
            {
                // getting attributes
                object[] att = propertyInfo.GetCustomAttributes(typeof(PrintAttribute), false);
                if (att.Length > 0)
                {
                    var printInfo = (PrintAttribute) att[0];

                    // i counts every property, with or without the attribute, so the default order
                    // is the declaration order that GetProperties returns. An explicit Oreder may
                    // equal an index that another column already holds.
                    PrintingItem PrintingItem = new PrintingItem(GetPrintCell(propertyInfo.PropertyType), propertyInfo.Name, printInfo.Alignment, printInfo.VerticalAlignment, i++, propertyInfo);
                    PrintingItem.TitleText = printInfo.TitleText;
                    PrintingItem.Width = printInfo.Width;
                    // -1 is the attribute's default and means no order was given, so the index
                    // order is kept.
                    if(printInfo.Oreder != -1)
                    {
                        PrintingItem.Order = printInfo.Oreder;
                    }
                    List.Add(PrintingItem);
                }
                else
                {
                    var p = new PrintingItem(GetPrintCell(propertyInfo.PropertyType), propertyInfo.Name,
                                             StringAlignment.Near, StringAlignment.Center, i++, propertyInfo);
                    p.TitleText = propertyInfo.Name;
                    // Properties without a PrintAttribute split a fixed 640 among all properties
                    // of the type, attributed ones included. With 8 properties each such column
                    // gets 80 and the rest is lost to integer division: 7 properties give 91 each.
                    p.Width = 640 / itemType.GetProperties().Length;
                    List.Add(p);
                }

            }
            SortByOrder();
        }


        private IPrintCell GetPrintCell(Type type)
        {
            // The lookup is by exact type, so a derived type that was not registered falls back to
            // the text printer. A property declared as Image or Bitmap matches here.
            var p = (IPrintCell) Printing.s_CustomPintersCol[type];
            if (p == null)
            {
                return s_defCellPrinter;
            }
            return p;
        }
        /// <summary>
        /// Gets the PrintingItem at the specifed index.
        /// </summary>
        public PrintingItem this[int Index]
        {
            get { return (PrintingItem)List[Index]; }
        }

        /// <summary>
        /// gets the PrintingItem with the supplied property name
        /// </summary>
        /// <returns>null if not found</returns>
        public PrintingItem this[string PropName]
        {
            get
            {
                foreach(PrintingItem item in List)
                {
                    if (item.PropertyName == PropName)
                    {
                        return item;
                    }
                }
                return null;
            }
        }

        internal void SortByOrder()
        {
            // ArrayList.Sort is not stable, so columns with equal Order can come out in any
            // relative order.
            InnerList.Sort(new OrderComparer());
        }

    }
    #endregion
}
