/*
 * Paints a print-layout preview onto a WinForms control, drawing each repeat item (text, barcode
 * or image) with values taken from a DataTable. OnPaint draws the white page, with a gray outline
 * when enabled, then walks the item grid line by line and column by column. It hands each item to
 * createPrintContent along with a running counter that picks the DataTable row. createPrintContent
 * gets the item's text from GetValue and sets every vertical position through newTop, which reads
 * the shared fixTop offset.
 */
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using fendeVel.Printe;
using fendeVel.Infrastructure;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Drawing.Printing;

namespace fendeVel.PrintDesign
{
    public partial class PrintDesignerView : UserControl
    {
        /// <summary>
        /// Built once from the Repeater; PrintLines are the rows, and each row's text list holds
        /// that row's items.
        /// </summary>
        RepeatItemLines newprintLines;
        Brush whiteBrush = new SolidBrush(Color.White);
        Size PageSize;
        int newRowIndex;
        DataTable DataSource;
        int dataSourceIndex = 0;
        int fixLeft = 0;
        /// <summary>
        /// Vertical offset read by newTop; only setNewTop assigns it, so it starts at 0.
        /// </summary>
        int fixTop = 0;
        /// <summary>
        /// Only the value 1 draws the gray outline; any other value fills the page edge to edge.
        /// </summary>
        int hasBorder = 0;
           /// <summary>
           /// One encoder shared by every barcode item, so its settings are reset before each use.
           /// </summary>
           BarcodeLib.Barcode b =new BarcodeLib.Barcode();
        bool newPrint = false;
        /// <summary>
        /// The control is sized to exactly the page, and datasource needs at least one row per
        /// top-level item because rows are indexed by item count.
        /// </summary>
        public PrintDesignerView(Repeater Datas, int PageHeight, int PageWidth, DataTable datasource)
        {
            InitializeComponent();
            newprintLines = new RepeatItemLines(Datas);
            PageSize = new Size( PageWidth, PageHeight);
            this.Width = PageWidth;
            this.Height = PageHeight;
            hasBorder = Datas.IsShowBorder;
            DataSource = datasource;
        }

        /// <summary>
        /// Left empty so no default erase runs; OnPaint clears and repaints the whole surface
        /// itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int x = 0;
            int y = 0;

            g.Clear(Color.FromArgb(191, 219, 255));
            // Counts top-level items across all lines and is used as the DataTable row index: with
            // two lines of three items, the first item of line two reads row 3.
            int pointer = 0;
            if (hasBorder == 1)
            {
                using (Pen pen = new Pen(Color.Gray))
                {
                    // The white fill that follows is inset one pixel on each side so this outline
                    // stays visible.
                    e.Graphics.DrawRectangle(pen, new Rectangle(x, y, PageSize.Width, PageSize.Height));
                    //填充边框的空白部分，为什么-2，请仔细想想
                    e.Graphics.FillRectangle(whiteBrush, x + 1, y + 1, PageSize.Width - 2, PageSize.Height - 2);
                }
            }
            else
            {
                e.Graphics.FillRectangle(whiteBrush, x, y, PageSize.Width, PageSize.Height);
            }
            for (int i = 0; i < this.newprintLines.PrintLines.Count; i++)//每一行
            {
                for (int j = 0; j < this.newprintLines.PrintLines[i].text.Count; j++)//每一列
                {
                    RepeatItem item = this.newprintLines.PrintLines[i].text[j];
                    // Each Div child is painted with the container's row and with its Left and Top
                    // as x and y; only image items use x, and no case uses y.
                    if (item.repeatItemType==RepeatItemType.Div)
                    {
                        foreach (RepeatItem dItem in item.ReaptePrintItems)
                        {
                            createPrintContent(g, i, pointer, dItem, item.Style.Left,item.Style.Top);
                    }   }
                    else
                    {
                        createPrintContent(g, i, pointer, item, item.Style.Left, item.Style.Top);
                    }
                    // Advanced once per top-level item, so all children of a Div share one data
                    // row.
                    pointer++;
                }
            }
        }
        /// <summary>
        /// rowIndex only feeds newTop, and mdataIndex selects the row the value is read from; an
        /// item type with no case draws nothing.
        /// </summary>
        private void createPrintContent(Graphics eGraphics, int rowIndex, int mdataIndex, RepeatItem item, float x, float y)
        {
            switch (item.repeatItemType)
            {
                case RepeatItemType.Text:
                    {
                        // When Value is one of the two fixed labels and ShowTitle is not empty,
                        // ShowTitle is used as the key instead.
                        string s = GetValue(DataSource.Rows[mdataIndex], ((item.Value == "自定义信息" || item.Value == "自定义") && item.ShowTitle != string.Empty) ? item.ShowTitle : item.Value);
                        // A 14-character value prints only its first 10 characters.
                        if (s.Length > 10)
                        {
                            s = s.Substring(0, 10);
                        }
                        using (Font font = new Font(item.Style.FontName, item.Style.FontSize))
                        using (Brush brush = new SolidBrush(Color.FromName(item.Style.FontColorName)))
                        {
                            using (StringFormat format = new StringFormat())
                            {
                                // The three alignment values map to Near, Center and Far; any
                                // other value falls back to Near.
                                switch (item.Style.FontLocation)
                                {
                                    case RepeatStyle.EFontLocation.左对齐: format.Alignment = StringAlignment.Near; break;
                                    case RepeatStyle.EFontLocation.居中对齐: format.Alignment = StringAlignment.Center; break;
                                    case RepeatStyle.EFontLocation.右对齐: format.Alignment = StringAlignment.Far; break;
                                    default: format.Alignment = StringAlignment.Near; break;

                                }
                                eGraphics.DrawString(s, font, brush, new RectangleF( item.Style.Left, newTop((int)item.Style.Top, rowIndex),item.Style.Width,item.Style.Height), format);
                            }
                        }
                    }
                    break;
                case RepeatItemType.BarCode:
                    {
                        b.RotateFlipType = System.Drawing.RotateFlipType.RotateNoneFlipNone;
                        b.Alignment = BarcodeLib.AlignmentPositions.LEFT;

                     
                        string s = GetValue(DataSource.Rows[mdataIndex], item.Value);
                       // This image is thrown away at once; the call fills b.EncodedValue, whose
                       // length sets the width of the next bitmap.
                       using (Image image = b.Encode(item.Style.BarcodeType, s))
                       {
                       }

                        using (Bitmap bitmap = (Bitmap)b.Encode(item.Style.BarcodeType, s, b.EncodedValue.Length, (int)item.Style.Height))
                        {
                            using (Font titleFont = new Font("宋体", item.Style.FontSize))
                            using (Brush brush = new SolidBrush(Color.Black))
                            {
                                // Height of one caption character; the bars are drawn that much
                                // shorter than Style.Height, leaving room for the caption below
                                // them.
                                var titleH = eGraphics.MeasureString("1", titleFont);
                                    float realWidth = ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width);
                                      
                                 // A bitmap wider than the item is first scaled into an item-sized
                                 // bitmap from a source that drops its bottom titleH.Height
                                 // pixels; a narrower one is stretched straight to the item width
                                 // and the reduced height.
                                 if (bitmap.Width > item.Style.Width)
                                {
                                    using (var bitMap2 = (new Bitmap((int)item.Style.Width, (int)item.Style.Height)))
                                    {
                                        using (var g2 = Graphics.FromImage(bitMap2))
                                        {
                                            bitmap.SetResolution(g2.DpiX, g2.DpiY);
                                            g2.DrawImage(bitmap, new Rectangle(0, 0, (int)item.Style.Width, (int)item.Style.Height), new Rectangle(0, 0, bitmap.Width, (int)bitmap.Height - (int)titleH.Height), GraphicsUnit.Pixel);

                                            eGraphics.DrawImage(bitMap2,
                                            item.Style.Left,
                                            newTop((int)item.Style.Top, rowIndex),
                                                 item.Style.Width,
                                            item.Style.Height - titleH.Height
                                            );
                                        }
                                    }
                                }
                                else
                                 {
                                     eGraphics.DrawImage(bitmap,
                                         item.Style.Left,
                                         newTop((int)item.Style.Top, rowIndex),
                                         item.Style.Width,
                                         item.Style.Height - titleH.Height);
                                 }

                                using (StringFormat format = new StringFormat())
                                {
                                    
                                    format.Alignment = StringAlignment.Center;
                                    // Each caption character gets an equal slot: if realWidth is
                                    // 120 and the converted length is 12, slots are 10 wide and
                                    // character 3 starts at Left + 30 + fixLeft before conversion.
                                    var itemWidth = realWidth / ShareConver.pxTopx(eGraphics.DpiX, s.Length);
                                    for (int xx = 0; xx < s.Length; xx++)
                                    {
                                        // Each character is centred in its slot, one caption line
                                        // above the item's bottom edge plus 2.
                                        eGraphics.DrawString(s.ToCharArray()[xx].ToString(), titleFont, brush,
                                            new RectangleF(
                                                ShareConver.pxTopx(eGraphics.DpiX, item.Style.Left + itemWidth * xx + fixLeft),
                                                 (int)(ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top + item.Style.Height) - titleH.Height + 2),
                                                ShareConver.pxTopx(eGraphics.DpiX,itemWidth),
                                                ShareConver.pxTopx(eGraphics.DpiY,item.Style.Height))
                                        ,
                                            format);
                                    }

                                }
                            }
                        }
                    }
                    break;
                case RepeatItemType.Image:
                    {
                        // Only an existing file is loaded; otherwise the item draws nothing.
                        if (File.Exists(item.Value ?? ""))
                        {
                            using (Image image = Image.FromFile(item.Value))
                            {
                                // The left edge is the passed x, which for a Div child is the
                                // container's Left.
                                eGraphics.DrawImage(image, new RectangleF(x, newTop((int)item.Style.Top, rowIndex), item.Style.Width, item.Style.Height));
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Keys without the ShareConver.Fildpix prefix are returned unchanged as literal text;
        /// prefixed keys lose the prefix and are resolved against the row.
        /// </summary>
        private string GetValue(DataRow onerow, string datakey)
        {
            string fieldKey = string.Empty;
            if (datakey.IndexOf(ShareConver.Fildpix) == 0)
            {
                fieldKey = datakey.Substring(ShareConver.Fildpix.Length);
            }
            // pifajz_price_integer, for example, becomes vip_price_integer and then reaches the
            // _integer branch.
            if (fieldKey.StartsWith("pifajz_price"))
            {
                fieldKey = fieldKey.Replace("pifajz_price", "vip_price");
            }
            // Reads the item_no column, and throws if the row has no such column.
            if (fieldKey == "weight_barcode")
            {
                string result = onerow["item_no"].ToString();
                return result;
            }
            
            else if (fieldKey.StartsWith("sale_amt"))
            {
                // The amount is sale_price times pick_qty, so a price of 3.5 and a quantity of 2
                // give 7.0; a value that fails to parse counts as 0, and a missing column falls
                // through to the empty result.
                if (onerow.Table.Columns.Contains("sale_price") && onerow.Table.Columns.Contains("pick_qty"))
                {
                    decimal dRetailPrice;
                    decimal.TryParse(onerow["sale_price"].ToString(), out dRetailPrice);
                    decimal dSaleQty;
                    decimal.TryParse(onerow["pick_qty"].ToString(), out dSaleQty);
                    decimal dSrcValue = dRetailPrice * dSaleQty;
                    if (fieldKey.EndsWith("_integer"))
                    {
                        //整数部分
                        return ((int)dSrcValue).ToString();
                    }
                    else if (fieldKey.EndsWith("_decimal"))
                    {
                        //小数部分
                        decimal tempV = dSrcValue - ((int)dSrcValue);
                        // With 2 digits the format is "#.00", so 7.25 prints ".25" with no leading
                        // zero.
                        return tempV.ToString("#.".PadRight(2 + RetailGlobal.AmtDecDigts, '0'));
                    }
                    else
                    {
                        // 1234.5 with 2 digits prints 1,234.50, with separators set by the current
                        // culture.
                        return dSrcValue.ToString("N" + RetailGlobal.AmtDecDigts);
                    }
                }
            }
            else if (fieldKey.EndsWith("_integer"))
            {
                // Every occurrence of _integer is removed, so qty_integer reads the qty column.
                fieldKey = fieldKey.Replace("_integer", "");
                if (onerow.Table.Columns.Contains(fieldKey))
                {
                    decimal dSrcValue;
                    decimal.TryParse(onerow[fieldKey].ToString(), out dSrcValue);
                    // The cast truncates toward zero (-2.7 gives -2) and throws OverflowException
                    // outside the int range.
                    return ((int)dSrcValue).ToString();
                }
            }
            else if (fieldKey.EndsWith("_decimal"))
            {
                fieldKey = fieldKey.Replace("_decimal", "");
                if (onerow.Table.Columns.Contains(fieldKey))
                {
                    decimal dSrcValue;
                    decimal.TryParse(onerow[fieldKey].ToString(), out dSrcValue);
                    decimal tempV = dSrcValue - ((int)dSrcValue);
                    // Same fraction format as sale_amt but with WetDct places: with 3 places, 1.25
                    // gives ".250".
                    return tempV.ToString("#.".PadRight(2 + RetailGlobal.WetDct, '0'));
                }
            }
            else if (datakey.IndexOf(ShareConver.Fildpix) == 0 && onerow.Table.Columns.Contains(fieldKey))
            {
                object val = onerow[fieldKey];
                if (val == DBNull.Value) return "";
                return val.ToString();
            }
            // Reached when no branch returned, including suffix and sale_amt keys whose columns
            // are missing.
            if (datakey.IndexOf(ShareConver.Fildpix) == 0)
            {
                return "";
            }
            else
            {
                return datakey;
            }
        }


        void setNewTop(int currentHeigt, int printTop)
        {
            this.fixTop = currentHeigt + printTop;
        }
        /// <summary>
        /// With fixTop 100, a top of 30 becomes 130 and a top of 150 stays 150; lineTop only
        /// decides the early return and never enters the result.
        /// </summary>
        int newTop(int currentTop, int lineTop)
        {
            if (fixTop == 0 && lineTop == 0) return currentTop;
            else if (fixTop > currentTop)
            {
                return fixTop + currentTop;
            }
            else return currentTop;
        }
    }
}
