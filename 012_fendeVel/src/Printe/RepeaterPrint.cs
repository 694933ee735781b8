/*
 * Prints a DataTable as a grid of labels, so that each printer page holds up to rows × columns
 * labels. The PrintPageEventArgs overload of printPagebyPage draws the page onto a 96-dpi bitmap
 * through the Graphics overload, then scales that bitmap onto the printer page. The Graphics
 * overload rotates the page if asked, gives each data row a grid cell, and calls
 * createPrintContent for every design item. createPrintContent gets text through GetValue and
 * draws text, BarcodeLib barcodes, ZXing QR codes, image files and filled lines. dataSourceIndex
 * lives across calls to carry paging from page to page, and one shared Barcode instance is
 * reconfigured for each barcode drawn.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using fendeVel.Infrastructure;
using System.Drawing.Printing;
using BarcodeLib;
using fendeVel.PrintDesign;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using Font = System.Drawing.Font;
using Brush = System.Drawing.Brush;
using Image = System.Drawing.Image;
namespace fendeVel.Printe
{
    /// <summary>
    /// 生成排版对象
    /// </summary>
    public class RepeaterPrint
    {
        /// <summary>
        /// Design of one label. The items of all its lines are printed; PrintLines[0] MaxWidth,
        /// MaxHeight, Width and MidNum set the grid pitch.
        /// </summary>
        private RepeatItemLines newprintLines;
        /// <summary>
        /// Page size in design units. When the label border is on, each label's gray frame is drawn
        /// at this full width and height.
        /// </summary>
        private Size PageSize;
        /// <summary>
        /// Grid size given to the constructor. The shown printing methods take their own rows and
        /// columns parameters, and those hide these fields.
        /// </summary>
        private int columns;
        private int rows;
        /// <summary>
        /// Copied from the design's IsShowBorder; only the value 1 turns on the gray frame in
        /// printPagebyPage.
        /// </summary>
        private int hasBorder;
        //打印类型
        private int mPrintType;
        private int newRowIndex;
        /// <summary>
        /// Rows to print, one label per row, taken in table order.
        /// </summary>
        private DataTable DataSource;
        /// <summary>
        /// Index of the next row to print. It keeps its value between printPagebyPage calls so each
        /// page continues where the last one stopped, and it goes back to 0 once the last page is
        /// done.
        /// </summary>
        private int dataSourceIndex;
        /// <summary>
        /// Design Left offset, added to every x position in the six-argument createPrintContent.
        /// </summary>
        private int fixLeft;

        //新增打印时有偏差，把设计时的left加上
        private int mfixTop;

        /// <summary>
        /// Row offset read by newTop. Only setNewTop assigns it, so it stays 0 until that is
        /// called.
        /// </summary>
        private int fixTop;
        /// <summary>
        /// Keeps the layout and the data; nothing is drawn until printPagebyPage is called.
        /// printType follows the rule given for mPrintType.
        /// </summary>
        public RepeaterPrint(Repeater Datas, int PageHeight, int PageWidth, DataTable Datasource,
            int Columns, int Rows, int printType = 0)
        {
            fixLeft = (int)Datas.Left;
            //新增微调打印，如果放在Repeaterprint模块，预览界面caption会有误差
            mfixTop = (int)Datas.Top;
            newprintLines = new RepeatItemLines(Datas);
            PageSize = new Size(PageWidth, PageHeight);
   
            DataSource = Datasource;

            mPrintType = printType;

            // b is built by its field initializer, which runs before this body, so it can be set
            // up here. The barcode's own text label is turned off because createPrintContent draws
            // the digits itself.
            b.IncludeLabel = false;
            b.Alignment = AlignmentPositions.LEFT;
            b.LabelPosition = LabelPositions.BOTTOMCENTER;
            columns = Columns;
            rows = Rows;
            hasBorder = Datas.IsShowBorder;
        }


        private int count = 0;
        private bool newPrint;
        /// <summary>
        /// One encoder for all barcodes. Each Encode call and the Width/Height changes after it
        /// reconfigure this shared object, so barcodes have to be drawn one after another.
        /// </summary>
        BarcodeLib.Barcode b = new BarcodeLib.Barcode();

       

        /// <summary>
        /// 打印机的一页: 标签先画在设计时96dpi的页面图上, 再把整页图画到打印页上.
        /// Mono's printer graphics places text in points but shapes in its 300-dpi pixels, so labels
        /// drawn on it directly lose their text; a page image keeps text and shapes together.
        /// </summary>
        public bool printPagebyPage(PrintPageEventArgs e, int angle, int rows, int columns)
        {
            // PageBounds is in hundredths of an inch, so ×96/100 gives pixels at 96 dpi. For
            // example, 850 × 1100 (US Letter) becomes an 816 × 1056 bitmap.
            using (Bitmap page = new Bitmap(e.PageBounds.Width * 96 / 100, e.PageBounds.Height * 96 / 100))
            {
                bool hasMorePages;
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    // Renders the whole page onto the white bitmap with the same layout code used
                    // for a Graphics target, and keeps its more-pages result.
                    hasMorePages = printPagebyPage(g, angle, rows, columns);
                }
                // Stretches the 96-dpi page image over the full printer page bounds, so everything
                // drawn on the bitmap is scaled together.
                e.Graphics.DrawImage(page, e.PageBounds);
                return hasMorePages;
            }
        }

        /// <summary>
        /// Draws one page of labels onto any Graphics and returns true while rows remain for
        /// another page. On the last page it resets the row cursor and returns false.
        /// </summary>
        public bool printPagebyPage(Graphics eGraphics,int angle,int rows,int columns)
        {

            //打印不需要使用设置的纸张，设置打印为像素模式
            eGraphics.PageUnit = GraphicsUnit.Pixel;
            // For a rotation, the origin is shifted first so the rotated grid lands back inside
            // the visible area. The shift is the full grid size (MaxHeight × rows or MaxWidth ×
            // columns) converted with ShareConver.pxTopx at the graphics DPI.
            if (angle == 90)
            {
                // After turning 90°, content would run into negative x, so the origin moves right
                // by the grid height.
                eGraphics.TranslateTransform(ShareConver.pxTopx(eGraphics.DpiX,newprintLines.MaxHeight)*rows,0);
                eGraphics.RotateTransform(angle);
            }
            else if(angle==270)
            {
                // After turning 270°, content would run into negative y, so the origin moves down
                // by the grid width.
                eGraphics.TranslateTransform(0, ShareConver.pxTopx(eGraphics.DpiX,newprintLines.MaxWidth) * columns);
                eGraphics.RotateTransform(angle);
            }
            else if (angle == 180)
            {
                // A 180° turn mirrors both axes, so the origin moves to the far corner of the
                // grid.
                eGraphics.TranslateTransform(ShareConver.pxTopx(eGraphics.DpiX, newprintLines.MaxWidth) * columns, ShareConver.pxTopx(eGraphics.DpiX, newprintLines.MaxHeight) * rows);
                eGraphics.RotateTransform(angle);
            }

            // Left edge of the current label in design units, recomputed for every item.
            float tmpWidth=0;
            for (int i = 0; i < columns*rows; i++)
            {
                // Stops when the table runs out partway through a page. Control then falls to the
                // reset below, so a short last page ends the job.
                if (dataSourceIndex >= DataSource.Rows.Count)
                {
                    break;
                } 

                    // Spacing values (Width, MidNum) come from the first line only; the MaxWidth
                    // and MaxHeight used elsewhere come from the whole design.
                    var lines = newprintLines.PrintLines[0];


                    // A row whose key column is DBNull gets no drawing, but it still uses up its
                    // grid cell because the index moves on below.
                    if (
                        //如果是标签打印并且条码不为空或者如果是卡打印并且卡号不为空
                        (mPrintType != 3 && DataSource.Rows[dataSourceIndex]["item_no"] != DBNull.Value)
                        || (mPrintType == 3 && DataSource.Rows[dataSourceIndex]["card_id"] != DBNull.Value)
                        )
                    {
                        float tmpHeight = 0;
                        if (rows > 1)
                        {
                            // Row band = slot index ÷ columns. For example, MaxHeight 100, MidNum
                            // 10, columns 2, i = 3 gives (100 + 10) × 1 = 110. With a single row
                            // every label stays at height 0.
                            tmpHeight = (newprintLines.MaxHeight + lines.MidNum) * (i / columns);
                        }

                        // Flattens the text items of every design line, so all items of the label
                        // are drawn at one cell origin.
                        foreach (var item in newprintLines.PrintLines.SelectMany(l => l.text))
                        {
                            //根据打印的行数和列数拼凑出数据的索引值
                            int m = dataSourceIndex % columns;
                            // Each page starts at a multiple of columns × rows, so dataSourceIndex
                            // % columns equals the slot's column. For example, Width 200, MidNum
                            // 10, column 1 gives 210.
                            tmpWidth = lines.Width * m + lines.MidNum;
                            // The frame is drawn inside the item loop, so it repeats once for each
                            // item of the label.
                            if (hasBorder == 1)
                            {

                                using (var p = new System.Drawing.Pen(Color.Gray))
                                {
                                    float x = ShareConver.pxTopx(eGraphics.DpiX, tmpWidth);
                                    float y = ShareConver.pxTopx(eGraphics.DpiY, tmpHeight);
                                    float width = ShareConver.pxTopx(eGraphics.DpiX, PageSize.Width);
                                    float height = ShareConver.pxTopx(eGraphics.DpiY, PageSize.Height);
                                    eGraphics.DrawRectangle(p, x,y , width, height);
                                }
                            }
                            // Item margins are added to the cell origin here. Each item's
                            // Style.Left and Style.Top are added inside createPrintContent.
                            createPrintContent(eGraphics, item, dataSourceIndex, tmpWidth + item.Style.MarginLeft, item.Style.MarginTop +tmpHeight);
                        }
                    }

                    // Advances for skipped rows as well as printed ones, so every row uses one
                    // slot.
                    dataSourceIndex++;

                    // A full page with rows still left asks for another page. Example with 10 rows
                    // and a 2 × 2 grid: it returns true at 4 and 8, then the third page prints
                    // rows 8–9, stops at 10 and returns false.
                    if (dataSourceIndex % (columns * rows) == 0 && dataSourceIndex < DataSource.Rows.Count)
                    {
                        return true;
                    }
                

            }
            // Resetting lets the same object print the whole table again from its first row.
            this.dataSourceIndex = 0;
            return false;
        }

        /// <summary>
        /// Looks up one item's online code. The result has zero or one row, and a null column value
        /// comes back as an empty string.
        /// </summary>
        public static DataTable GetOnlineCodeInfo(string item_no)
        {
            using (var cn = new SqlConnection(Database.eltaFenFsConnection))
            {
                cn.Open();
                using (var cmd = cn.CreateCommand())
                {
                    using (var adapter = new SqlDataAdapter(cmd))
                    {

                        cmd.CommandType = System.Data.CommandType.Text;
                        string commonText = "";

                        commonText = @"  SELECT top 1 isnull(online_code,'') online_code FROM t_bd_item_info where item_no =@item_no	";
                        // A null item number is sent as an empty string, because AddWithValue
                        // cannot infer a SQL type from null.
                        cmd.Parameters.AddWithValue("@item_no", item_no ?? "");
                        cmd.CommandText = commonText;
                        System.Data.DataTable dt = new System.Data.DataTable();
                        adapter.Fill(dt);
                        return dt;
                    }
                }
            }
        }
        /// <summary>
        /// 获取门店ID包含有常规门店，商超没有
        /// </summary>
        /// <returns></returns>
        public static DataTable GetShopIdInfo()
        {
            // Opens its own connection for every call; the using blocks close it when the table
            // has been filled.
            using (var cn = new SqlConnection(Database.eltaFenFsConnection))
            {
                cn.Open();
                using (var cmd = cn.CreateCommand())
                {
                    using (var adapter = new SqlDataAdapter(cmd))
                    {

                        cmd.CommandType = System.Data.CommandType.Text;
                        string commonText = "";

                        commonText = @"  SELECT top 1 isnull(shop_id,'') shop_id FROM dbo.t_bd_branch_info where left(branch_no,4)=@branch_prefix ";
                        // Matches branches by their first four characters. BranchNo must be at
                        // least four characters long, or Substring throws before the query runs.
                        cmd.Parameters.AddWithValue("@branch_prefix", RetailGlobal.BranchNo.Substring(0,4));
                        cmd.CommandText = commonText;
                        System.Data.DataTable dt = new System.Data.DataTable();
                        adapter.Fill(dt);
                        return dt;
                    }
                }
            }
        }
        /// <summary>
        /// 生成打印的值
        /// </summary>
        /// <param name="eGraphics"></param>
        /// <param name="item"></param>
        private void createPrintContent(Graphics eGraphics, int rowIndex, int mdataIndex, RepeatItem item, float x, float y)
        {

            // Draws one item at a grid cell, offset by the design Left/Top (fixLeft, mfixTop), and
            // passes vertical positions through newTop with rowIndex. Each item type gets its own
            // branch, and unknown types draw nothing.
            switch (item.repeatItemType)
            {
                case RepeatItemType.Text:

                    // For the custom-information placeholder, a non-empty ShowTitle is used as the
                    // data key instead of Value; either way GetValue decides whether it names a
                    // column or is literal text.
                    string Varchar = GetValue(DataSource.Rows[mdataIndex], item.Value == "自定义信息" && item.ShowTitle != string.Empty ? item.ShowTitle : item.Value);
                    //客户化二维码生成图片保存于固定路径并读取

              

                    if (item.ShowTitle == "客户化二维码")
                    {
                        // This QR code is built from the row's item number, the online code looked
                        // up for it, and the branch's shop id. A missing lookup row leaves each
                        // value empty.
                        string item_no = DataSource.Rows[mdataIndex]["item_no"].ToString();
                        string CustomQrcodeImageroot = Application.StartupPath + @"\CustomQrcodeImage";//目标文件保存路径
                        System.Data.DataTable dts = GetOnlineCodeInfo(item_no);
                        string online_code = "";
                        if (dts != null && dts.Rows.Count > 0)
                            online_code = dts.Rows[0][0].ToString();
                        //获取门店ID  判断是否是常规门店  上传的时候不含有6位ID
                        System.Data.DataTable dtshopid = GetShopIdInfo();
                        string shop_id = "";
                        if (dtshopid != null && dtshopid.Rows.Count > 0)
                            shop_id = dtshopid.Rows[0][0].ToString();
                        if (!Directory.Exists(CustomQrcodeImageroot))
                        {
                            Directory.CreateDirectory(CustomQrcodeImageroot);
                        }
                        string serverip = "https://shop.example/item-{0}.html?sign=SIGN_PLACEHOLDER&shopid={1}";
                        // The format string has two slots: {0} takes online_code and {1} takes
                        // shop_id.
                        string _value = string.Format(serverip, online_code, shop_id);
                        // 生成图片文件名
                        string ss = CustomQrcodeImageroot + @"\123.jpg";
                        // CreateQrCode writes PNG data whatever the file extension, and it
                        // overwrites the same file for every label.
                        CreateQrCode(_value, ss, 100, 100);

                        // Image.FromFile holds the file open until the image is disposed, so the
                        // delete below has to come after this using block.
                        using (Image image = Image.FromFile(ss))
                        {
                            using (StringFormat drawFormat = new StringFormat())
                            {
                                // QR images use item.Style.Top converted, passed through newTop,
                                // plus mfixTop. The cell offset y is not added on this path.
                                eGraphics.DrawImage(image, new RectangleF(ShareConver.pxTopx(eGraphics.DpiX, x + item.Style.Left + fixLeft), newTop((int)ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top), rowIndex) + mfixTop, ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height)));
                            }
                        }

                        // Removes the temporary image so the next label finds no stale file.
                        if (File.Exists(ss))
                        {
                            File.Delete(ss);
                        }
                        break;
                    }

              

                    if (item.ShowTitle == "备注二维码")
                    {
                        string memo = DataSource.Rows[mdataIndex]["memo"].ToString();
                        string CustomQrcodeImageroot = Application.StartupPath + @"\CustomQrcodeImage";//目标文件保存路径
                        if (!Directory.Exists(CustomQrcodeImageroot))
                        {
                            Directory.CreateDirectory(CustomQrcodeImageroot);
                        }
                        // CreateQrCode writes no file for empty content, and FromFile would then
                        // find nothing. The placeholder text makes sure a file always exists.
                        if (string.IsNullOrEmpty(memo))
                            memo = "暂无相关信息!";
                        string strtest = memo;
                        // 生成图片文件名  
                        // 生成二维码  
                        string ss2 = CustomQrcodeImageroot + @"\123.jpg";
                        CreateQrCode(strtest, ss2, 100, 100);

                        using (Image image = Image.FromFile(ss2))
                        {
                            using (StringFormat drawFormat = new StringFormat())
                            {
                                eGraphics.DrawImage(image, new RectangleF(ShareConver.pxTopx(eGraphics.DpiX, x + item.Style.Left + fixLeft), newTop((int)ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top), rowIndex) + mfixTop, ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height)));
                            }
                        }

                        if (File.Exists(ss2))
                        {
                            File.Delete(ss2);
                        }
                        break;
                    }


                    // The bold and regular branches are the same except for FontStyle.Bold. Both
                    // break out of the switch when they finish.
                    if (item.Style.ShowBold == RepeatStyle.EShowBold.是)
                    {
                        using (Font fontToUse = new Font(item.Style.FontName, item.Style.FontSize, FontStyle.Bold, GraphicsUnit.Point))
                        {
                            using (Brush brushToUse = new SolidBrush(Color.FromName(item.Style.FontColorName)))
                            {
                                using (StringFormat drawFormat = new StringFormat())
                                {
                                    // Maps the design's FontLocation to horizontal alignment
                                    // inside the item rectangle; any unlisted value falls back to
                                    // left alignment.
                                    switch (item.Style.FontLocation)
                                    {

                                        case RepeatStyle.EFontLocation.左对齐:
                                            drawFormat.Alignment = StringAlignment.Near;
                                            break;
                                        case RepeatStyle.EFontLocation.居中对齐:
                                            drawFormat.Alignment = StringAlignment.Center;
                                            break;
                                        case RepeatStyle.EFontLocation.右对齐:
                                            drawFormat.Alignment = StringAlignment.Far;
                                            break;
                                        default:
                                            drawFormat.Alignment = StringAlignment.Near;
                                            break;
                                    }
                                    // Text y is item.Style.Top + y converted, truncated to int,
                                    // passed through newTop, then mfixTop is added.
                                    eGraphics.DrawString(Varchar, fontToUse, brushToUse, new RectangleF(ShareConver.pxTopx(eGraphics.DpiX, x + item.Style.Left + fixLeft), newTop((int)ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top + y), rowIndex) + mfixTop, ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height)), drawFormat);

                                    // The optional item frame uses the text brush, so it matches
                                    // the font color.
                                    if (item.Style.ShowBorder == RepeatStyle.EShowBorder.是)
                                    {
                                        using (var p = new System.Drawing.Pen(brushToUse))
                                        {
                                            eGraphics.DrawRectangle(p, ShareConver.pxTopx(eGraphics.DpiX, x + item.Style.Left + fixLeft), newTop((int)ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top + y), rowIndex) + mfixTop, ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width), ShareConver.pxTopx(eGraphics.DpiX, item.Style.Height));
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    }
                    // Reached only when bold is off, because the bold branch breaks first.
                    using (Font fontToUse = new Font(item.Style.FontName, item.Style.FontSize, GraphicsUnit.Point))
                    {
                        using (Brush brushToUse = new SolidBrush(Color.FromName(item.Style.FontColorName)))
                        {
                            using (StringFormat drawFormat = new StringFormat())
                            {
                                switch (item.Style.FontLocation)
                                {

                                    case RepeatStyle.EFontLocation.左对齐:
                                        drawFormat.Alignment = StringAlignment.Near;
                                        break;
                                    case RepeatStyle.EFontLocation.居中对齐:
                                        drawFormat.Alignment = StringAlignment.Center;
                                        break;
                                    case RepeatStyle.EFontLocation.右对齐:
                                        drawFormat.Alignment = StringAlignment.Far;
                                        break;
                                    default:
                                        drawFormat.Alignment = StringAlignment.Near;
                                        break;
                                }
                                eGraphics.DrawString(Varchar, fontToUse, brushToUse, new RectangleF(ShareConver.pxTopx(eGraphics.DpiX, x + item.Style.Left + fixLeft), newTop((int)ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top + y), rowIndex) + mfixTop, ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height)), drawFormat);
                                if (item.Style.ShowBorder == RepeatStyle.EShowBorder.是)
                                {
                                    using (var p = new System.Drawing.Pen(brushToUse))
                                    {
                                        eGraphics.DrawRectangle(p, ShareConver.pxTopx(eGraphics.DpiX, x + item.Style.Left + fixLeft), newTop((int)ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top + y), rowIndex) + mfixTop, ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width), ShareConver.pxTopx(eGraphics.DpiX, item.Style.Height));
                                    }
                                }
                            }
                        }
                    }
                    break;
                case RepeatItemType.BarCode: //条形码打印

                    // A font size of 0 is replaced with 9 on the item itself, so the change stays
                    // for later labels.
                    if (item.Style.FontSize == 0)
                        item.Style.FontSize = 9;
                    string code = GetValue(DataSource.Rows[mdataIndex], item.Value);
                    using (Font fontToUse = new Font(item.Style.FontName, item.Style.FontSize, GraphicsUnit.Point))
                    {
                        // Encodes at a fixed width of 1000. Width and Height are changed on b
                        // afterwards, before it is drawn.
                        using (Bitmap image = (Bitmap)b.Encode(item.Style.BarcodeType, code, 1000, (int)ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height)))
                        {

                            // The height of the digit "1" is taken as the text line height. It is
                            // subtracted from the bar height so the digits fit under the bars.
                            SizeF wordSize = eGraphics.MeasureString("1", fontToUse);
                            // Integer pixels per encoded module. For example, a converted width of
                            // 300 and 95 modules gives (300 − 2) / 95 = 3, so b.Width becomes 3 ×
                            // 95 + 2 = 287.
                            int barWidth = (int)(ShareConver.pxTopx(eGraphics.DpiX, (float)item.Style.Width) - 2)/b.EncodedValue.Length;
                            b.Width  = barWidth * b.EncodedValue.Length + 2;

                            //条码高度-字所占高度=实际显示的条码高度
                            b.Height = (int)(b.Height - wordSize.Height);

                            using (Brush brushToUse = new SolidBrush(Color.Black))
                            {
                                float width = ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width);

                                float xTmp = ShareConver.pxTopx(eGraphics.DpiX, x + fixLeft + item.Style.Left);
                                // Unlike the text path, here the cell offset y is added after
                                // newTop and mfixTop, not before conversion.
                                float yTmp = newTop((int)ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top), rowIndex) + mfixTop + y;
                                b.Draw_Print(eGraphics, xTmp, yTmp);

                                using (StringFormat drawFormat = new StringFormat())
                                {
                                    drawFormat.Alignment = StringAlignment.Center;
                                    // Splits the item width into one cell per character, so each
                                    // digit is drawn centered under its share of the bars.
                                    float wordWidthInterval = width / ShareConver.pxTopx(eGraphics.DpiX, code.Length);
                                    for (int i = 0; i < code.Length; i++)
                                    {
                                        // Each digit is placed at the bottom of the item box, one
                                        // text line up from its bottom edge.
                                        eGraphics.DrawString(code.ToCharArray()[i] + "", fontToUse, brushToUse, new RectangleF(ShareConver.pxTopx(eGraphics.DpiX, x + item.Style.Left + (wordWidthInterval * i) + fixLeft), newTop((int)(ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top + item.Style.Height) - wordSize.Height), rowIndex) + mfixTop + y, ShareConver.pxTopx(eGraphics.DpiX, wordWidthInterval), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height)), drawFormat);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case RepeatItemType.Image:
                    // Value holds an image file path. A null or missing path draws nothing.
                    if (File.Exists((item.Value ?? "")))
                    {
                        using (Image image = Image.FromFile(item.Value))
                        {
                            eGraphics.DrawImage(image, new RectangleF(ShareConver.pxTopx(eGraphics.DpiX, x + item.Style.Left + fixLeft), newTop((int)ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top), rowIndex) + mfixTop, ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height)));
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 生成打印的值
        /// </summary>
        /// <param name="eGraphics"></param>
        /// <param name="item"></param>
        private void createPrintContent(Graphics eGraphics, RepeatItem item, int mdataIndex, float x, float y)
        {

            // Draws one item at the cell origin x, y given by printPagebyPage, with no fixLeft,
            // mfixTop or newTop adjustment. Each item type gets its own branch, and unknown types
            // draw nothing.
            switch (item.repeatItemType)
            {
                case RepeatItemType.Text:
                    // Both custom placeholders ("自定义信息" and "自定义") use a non-empty ShowTitle as
                    // the data key.
                    var Varchar = GetValue(DataSource.Rows[mdataIndex], (item.Value == "自定义信息" || item.Value == "自定义") && item.ShowTitle != string.Empty ? item.ShowTitle : item.Value);
                    // Items with this title draw nothing on this path, so no database lookup is
                    // made.
                    if (item.ShowTitle == "客户化二维码")
                    {
                        break;
                    }


                    if (item.ShowTitle == "备注二维码")
                    {
                        string memo = DataSource.Rows[mdataIndex]["memo"].ToString();
                        string CustomQrcodeImageroot = Application.StartupPath + @"\CustomQrcodeImage";//目标文件保存路径
                        if (!Directory.Exists(CustomQrcodeImageroot))
                        {
                            Directory.CreateDirectory(CustomQrcodeImageroot);
                        }
                        if (string.IsNullOrEmpty(memo))
                            memo = "暂无相关信息!";
                        string strtest = memo;
                        // 生成图片文件名  
                        // 生成二维码  
                        string ss2 = CustomQrcodeImageroot + @"\123.jpg";
                        CreateQrCode(strtest, ss2, 100, 100);

                        using (Image image = Image.FromFile(ss2))
                        {
                            using (StringFormat drawFormat = new StringFormat())
                            {
                                // Position is the item's Left/Top plus the cell origin, converted
                                // at the graphics DPI; the image is stretched to the item's width
                                // and height.
                                eGraphics.DrawImage(image, new RectangleF(ShareConver.pxTopx(eGraphics.DpiX, item.Style.Left + x), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top + y), ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height)));
                            }
                        }

                        if (File.Exists(ss2))
                        {
                            File.Delete(ss2);
                        }
                        break;
                    }


                    // On this path neither bold nor regular text draws the item frame.
                    if (item.Style.ShowBold == RepeatStyle.EShowBold.是)
                    {
                        using (Font fontToUse = new Font(item.Style.FontName, item.Style.FontSize, FontStyle.Bold, GraphicsUnit.Point))
                        {
                            using (Brush brushToUse = new SolidBrush(Color.FromName(item.Style.FontColorName)))
                            {
                                using (StringFormat drawFormat = new StringFormat())
                                {
                                    switch (item.Style.FontLocation)
                                    {

                                        case RepeatStyle.EFontLocation.左对齐:
                                            drawFormat.Alignment = StringAlignment.Near;
                                            break;
                                        case RepeatStyle.EFontLocation.居中对齐:
                                            drawFormat.Alignment = StringAlignment.Center;
                                            break;
                                        case RepeatStyle.EFontLocation.右对齐:
                                            drawFormat.Alignment = StringAlignment.Far;
                                            break;
                                        default:
                                            drawFormat.Alignment = StringAlignment.Near;
                                            break;
                                    }
                                    eGraphics.DrawString(Varchar, fontToUse, brushToUse, new RectangleF(ShareConver.pxTopx(eGraphics.DpiX, item.Style.Left + x), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top + y), ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height)), drawFormat);
                                }
                            }
                        }
                        break;
                    }
                    using (Font fontToUse = new Font(item.Style.FontName, item.Style.FontSize, GraphicsUnit.Point))
                    {
                        using (Brush brushToUse = new SolidBrush(Color.FromName(item.Style.FontColorName)))
                        {
                            using (StringFormat drawFormat = new StringFormat())
                            {
                                switch (item.Style.FontLocation)
                                {

                                    case RepeatStyle.EFontLocation.左对齐:
                                        drawFormat.Alignment = StringAlignment.Near;
                                        break;
                                    case RepeatStyle.EFontLocation.居中对齐:
                                        drawFormat.Alignment = StringAlignment.Center;
                                        break;
                                    case RepeatStyle.EFontLocation.右对齐:
                                        drawFormat.Alignment = StringAlignment.Far;
                                        break;
                                    default:
                                        drawFormat.Alignment = StringAlignment.Near;
                                        break;
                                }
                                eGraphics.DrawString(Varchar, fontToUse, brushToUse, new RectangleF(ShareConver.pxTopx(eGraphics.DpiX, item.Style.Left + x), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top + y), ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height)), drawFormat);
                            }
                        }
                    }
                    break;
                case RepeatItemType.BarCode: //条形码打印
                    if (item.Style.FontSize == 0)
                        item.Style.FontSize = 9;
                    string code = GetValue(DataSource.Rows[mdataIndex], item.Value);

                    // Rows with no barcode value leave the space empty instead of calling the
                    // encoder.
                    if (string.IsNullOrEmpty(code))
                    {
                        break;
                    }
                    // EAN-13 needs at least 12 data digits; shorter values are skipped so Encode
                    // is not called with them.
                    if (item.Style.BarcodeType == TYPE.EAN13)
                    {

                        if (code.Length < 12)
                        {
                            break;
                        }
                    }
                    using (Font fontToUse = new Font(item.Style.FontName, item.Style.FontSize, GraphicsUnit.Point))
                    {
                        // Encodes at the item's converted width and height, so b's size matches
                        // the box before the text line is taken off.
                        using (Bitmap image = (Bitmap)b.Encode(item.Style.BarcodeType, code, (int)ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width), (int)ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height)))
                        {
                            
                            SizeF wordSize = eGraphics.MeasureString("1", fontToUse);
                            //条码高度-字所占高度=实际显示的条码高度
                            b.Height = (int)(b.Height - wordSize.Height);
                            using (Brush brushToUse = new SolidBrush(Color.Black))
                            {
                                // Width and x are truncated to whole pixels before drawing.
                                float width = (int)ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width);
                                int xx = (int)ShareConver.pxTopx(eGraphics.DpiX,  item.Style.Left + x);
                                float yy = ShareConver.pxTopx(eGraphics.DpiY,item.Style.Top + y);

                                b.Draw_Print(eGraphics, xx, yy);

                                using (StringFormat drawFormat = new StringFormat())
                                {
                                    drawFormat.Alignment = StringAlignment.Center;
                                    // Per-character cell width, truncated to whole pixels.
                                    float wordWidthInterval = (int)(width / ShareConver.pxTopx(eGraphics.DpiX, code.Length));
                                    for (int i = 0; i < code.Length; i++)
                                    {
                                        // Digits sit at the bottom of the item box, one text line
                                        // high, in the strip freed by shortening the bars.
                                        eGraphics.DrawString(code.ToCharArray()[i] + "", fontToUse, brushToUse, new RectangleF(ShareConver.pxTopx(eGraphics.DpiX, x + item.Style.Left + wordWidthInterval * i), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top + item.Style.Height + y) - wordSize.Height, ShareConver.pxTopx(eGraphics.DpiX, wordWidthInterval), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height)), drawFormat);
                                    }
                                }

                            }
                        }
                    }
                    break;
                case RepeatItemType.Image:
                    if (File.Exists((item.Value ?? "")))
                    {
                        using (Image image = Image.FromFile(item.Value))
                        {
                            eGraphics.DrawImage(image, ShareConver.pxTopx(eGraphics.DpiX, item.Style.Left + x), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top + y), ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height));
                        }
                    }
                    break;
                case RepeatItemType.QRCode://生成二维码
                    // QR items are encoded in memory with UTF-8, ECI off and a one-module margin,
                    // sized by the item's unconverted Width and Height.
                    ZXing.BarcodeWriter _barcodeWriter = new ZXing.BarcodeWriter();
                    //使用ITF 格式，不能被现在常用扫描软件直接识别  
                    _barcodeWriter.Format = ZXing.BarcodeFormat.QR_CODE;
                    ZXing.Common.EncodingOptions options = new ZXing.QrCode.QrCodeEncodingOptions
                    {
                        DisableECI = true,
                        CharacterSet = "UTF-8",
                        Width = (int)item.Style.Width,
                        Height = (int)item.Style.Height,
                        Margin = 1
                    };
                    _barcodeWriter.Options = options;

                    //根据属性中的值取数据  如果没有就用默认的string filename
                    string filename = string.Empty;
                    // Custom properties 7–9 read the matching pro_code column of the row; any
                    // other property encodes item.Value literally.
                    switch (item.itemProperty)
                    {
                        case ItemProperty.自定义属性7:
                            filename = DataSource.Rows[mdataIndex]["pro_code7"].ToString();
                            break;
                        case ItemProperty.自定义属性8:
                            filename = DataSource.Rows[mdataIndex]["pro_code8"].ToString();
                            break;
                        case ItemProperty.自定义属性9:
                            filename = DataSource.Rows[mdataIndex]["pro_code9"].ToString();
                            break;
                        default:
                            filename = item.Value;
                            break;
                    }
                    // An empty source value draws nothing, since there is no content to encode.
                    if (string.IsNullOrEmpty(filename))
                        break;
                    var bmap2 = _barcodeWriter.Write(filename);

                    // No destination size is passed, so the bitmap is drawn at its own size.
                    eGraphics.DrawImage(bmap2, ShareConver.pxTopx(eGraphics.DpiX, item.Style.Left + x), ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top + y));

                    break;
                case RepeatItemType.Line://直线
                    using (Pen pen = new Pen(Color.Black))
                    {
                        // Draws the line as a filled black rectangle, so its thickness is the
                        // item's converted Height.
                        eGraphics.FillRectangle(Brushes.Black, new Rectangle((int)ShareConver.pxTopx(eGraphics.DpiX, item.Style.Left + x), (int)ShareConver.pxTopx(eGraphics.DpiY, item.Style.Top + y), (int)ShareConver.pxTopx(eGraphics.DpiX, item.Style.Width), (int)ShareConver.pxTopx(eGraphics.DpiY, item.Style.Height)));
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Turns a design key into printable text. A key starting with ShareConver.Fildpix names a
        /// column of the row, with some computed keys; any other key is returned unchanged as
        /// literal text.
        /// </summary>
        private string GetValue(DataRow onerow, string datakey)
        {
            var tmpKey = string.Empty;
            // tmpKey stays empty for literal keys, and an empty tmpKey fails every test below.
            if (datakey.IndexOf(ShareConver.Fildpix) == 0)
            {
                tmpKey = datakey.Substring(ShareConver.Fildpix.Length);
            }

            // Keys for the pifajz price are served from the vip_price column.
            if (tmpKey.StartsWith("pifajz_price"))
            {
                tmpKey = tmpKey.Replace("pifajz_price", "vip_price");
            }

            // Builds a 13-character scale barcode. Example: PluFreshNo "2", item_no "1234",
            // pick_qty 1.5, WetDct 3 gives 1500, so the result is "2" + "001234" + "01500" + "0" =
            // "2001234015000".
            if (tmpKey == "weight_barcode")
            {
                
                string itemno = onerow["item_no"].ToString();
                decimal pick_qty = 0;
                if (onerow.Table.Columns.Contains("pick_qty"))
                {
                    // Without a pick_qty column the quantity is 0, giving a "00000" weight field.
                    pick_qty = Convert.ToDecimal(onerow["pick_qty"].ToString());
                }
                //秤码需要转换
                pick_qty = pick_qty * Convert.ToDecimal(System.Math.Pow(10, Convert.ToDouble(RetailGlobal.WetDct)));
                var item_code = string.Empty;
                if (RetailGlobal.PluFreshNo.Length == 1)
                {
                    // A one-character prefix leaves six places for the item number. Padding then
                    // Substring keeps the first six characters, so longer numbers lose their tail.
                    // Quantities above 99999 keep only their first five digits.
                    item_code = RetailGlobal.PluFreshNo + itemno.PadLeft(6, '0').Substring(0, 6) + pick_qty.ToString("F0").PadLeft(5, '0').Substring(0, 5) + "0";
                }
                else if (RetailGlobal.PluFreshNo.Length == 2)
                {
                    // A two-character prefix leaves five places for the item number, so the total
                    // is still 13 characters.
                    item_code = RetailGlobal.PluFreshNo + itemno.PadLeft(5, '0').Substring(0, 5) + pick_qty.ToString("F0").PadLeft(5, '0').Substring(0, 5) + "0";
                }
                // A PluFreshNo of any other length returns an empty string.
                return item_code;


            }
            // Sale amount is price × quantity; a value that does not parse counts as 0. If either
            // column is missing, it falls to the final checks and returns "".
            if (tmpKey.StartsWith("sale_amt"))
            {
                if (onerow.Table.Columns.Contains("sale_price") && onerow.Table.Columns.Contains("pick_qty"))
                {
                    decimal SalePrice = 0;
                    decimal.TryParse(onerow["sale_price"].ToString(), out SalePrice);
                    decimal pick_qty = 0;
                    decimal.TryParse(onerow["pick_qty"].ToString(), out pick_qty);
                    decimal dsalamt = SalePrice * pick_qty;
                    if (tmpKey.EndsWith("_integer"))
                    {
                        // Casting to int cuts off the fraction: 12.3456 gives "12".
                        int dsalamt_int = (int)dsalamt;
                        return dsalamt_int.ToString();
                    }
                    else if (tmpKey.EndsWith("_decimal"))
                    {
                        decimal dsalamt_decimal = dsalamt - (int)dsalamt;
                        // Formats only the fraction. With AmtDecDigts 2 the format is "#.00", so
                        // 12.3456 gives 0.3456 and prints ".35", with no leading zero.
                        return dsalamt_decimal.ToString("#.".PadRight(2 + RetailGlobal.AmtDecDigts, '0'));

                    }
                    else
                    {
                        // Standard N format with AmtDecDigts places and current-culture group
                        // separators, for example "1,234.50".
                        return dsalamt.ToString("N" + RetailGlobal.AmtDecDigts);
                    }
                }
            }
            else if (tmpKey.EndsWith("_integer"))
            {
                // The suffix is removed to find the base column. A missing column falls to the
                // final checks and returns "".
                tmpKey = tmpKey.Replace("_integer", "");
                if (onerow.Table.Columns.Contains(tmpKey))
                {
                    decimal _value = 0;
                    decimal.TryParse(onerow[tmpKey].ToString(), out _value);
                    return ((int)_value).ToString();
                }
            }
            else if (tmpKey.EndsWith("_decimal"))
            {
                tmpKey = tmpKey.Replace("_decimal", "");
                if (onerow.Table.Columns.Contains(tmpKey))
                {
                    decimal _value = 0;
                    decimal.TryParse(onerow[tmpKey].ToString(), out _value);
                    // Fraction of any numeric column. The digit count here comes from WetDct, not
                    // AmtDecDigts.
                    return (_value - (int)_value).ToString("#.".PadRight(2 + RetailGlobal.WetDct, '0'));
                }
            }
            else if (datakey.IndexOf(ShareConver.Fildpix) == 0 && onerow.Table.Columns.Contains(tmpKey))
            {
                // Plain column lookup: DBNull prints as empty, and any other value uses its
                // ToString.
                var tmpValue = onerow[tmpKey];
                if (tmpValue == DBNull.Value)
                {
                    return "";
                }
                return tmpValue.ToString();
            }

            // A prefixed key that matched no column or computed key prints as empty instead of
            // showing the key.
            if (datakey.IndexOf(ShareConver.Fildpix) == 0)
            {
                return "";
            }
            return datakey;
        }
        /// <summary>
        /// Stores the offset that newTop adds to later rows; no call to it appears in the shown
        /// code.
        /// </summary>
        private void setNewTop(int currentHeigt, int printTop)
        {
            fixTop = currentHeigt + printTop;
        }
        /// <summary>
        /// Every path returns 0, so the result does not depend on its arguments.
        /// </summary>
        private int TopLocation(int currentTop, int index, int columns)
        {
            if (index / columns == 0)
            {
                return 0;
            }
            return 0;
        }
        /// <summary>
        /// Adjusts a converted top position by fixTop. While fixTop is 0 the position comes back
        /// unchanged. For example, with fixTop 50, currentTop 20 gives 70, but currentTop 60 stays
        /// 60.
        /// </summary>
        private int newTop(int currentTop, int lineTop)
        {
            if (fixTop == 0 && lineTop == 0)//如果每一行中的最大高度和该行的起始高度都为0 那么就表示为第一行
            {
                return currentTop;//直接返回目前已打印位置的高度就可以了
            }
            else
            {
                if (fixTop > currentTop)
                {
                    return fixTop + currentTop;
                }
                else
                {
                    return currentTop;
                }
            }
        }

        //生成二维码图片
        public static void CreateQrCode(string content, string filePath, int photoWidth, int photoHeight)
        {
            // Writes nothing for empty content or a non-positive size. Callers that open the file
            // afterwards must make sure the content is non-empty.
            if (string.IsNullOrEmpty(content))
                return;
            if (photoWidth <= 0 || photoHeight <= 0)
                return;

            ZXing.BarcodeWriter _barcodeWriter = new ZXing.BarcodeWriter();
            //使用ITf 格式，不能被现在常用扫描软件直接识别  
            _barcodeWriter.Format = ZXing.BarcodeFormat.QR_CODE;
            ZXing.Common.EncodingOptions options = new ZXing.QrCode.QrCodeEncodingOptions
            {
                DisableECI = true,
                CharacterSet = "UTF-8",
                Width = photoWidth,
                Height = photoHeight,
                Margin = 1
            };
            _barcodeWriter.Options = options;
            System.Drawing.Bitmap bitmap = _barcodeWriter.Write(content);

            // 生成图片文件名  
            string saveFile = filePath;
            // Saves PNG data to the given path whatever its extension, replacing any existing
            // file; the bitmap is disposed once saved.
            bitmap.Save(saveFile, ImageFormat.Png);
            bitmap.Dispose();
        }
    }
}
