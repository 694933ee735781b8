/*
 * Checks that RepeaterPrint, given a two-item label template and a DataTable, draws each row's
 * barcode with the right bars and lays labels out across columns, then rows, then pages. Template
 * and Place build the Repeater, and Rows builds the data. Page renders one page onto a white 700 x
 * 300 bitmap through printPagebyPage and reports whether more pages remain. ReadBars and AnyInk
 * then inspect pixels through Dark. The layout test calls Page twice on the same RepeaterPrint and
 * expects the second call to draw the fifth row, so the printer object advances between calls.
 */
using System.Data;
using System.Drawing;
using System.Text;
using BarcodeLib;
using fendeVel.Printe;
using Xunit;

namespace fendeVel.Tests.Print
{
    /// <summary>
    /// 012's page renderer RepeaterPrint drawing a label template (a text and a barcode item) on a bitmap
    /// at 96 dpi, as MainForm's PrintPage handler calls it.
    /// </summary>
    public class RepeaterPrintTests
    {
        /// <summary>
        /// The barcode item's rectangle in label pixels. The tests read bars on the row BarTop +
        /// 10, inside this box, and derive the module width from BarWidth.
        /// </summary>
        private const int BarLeft = 5, BarTop = 40, BarWidth = 250, BarHeight = 60;

        /// <summary>80 mm wide (303 px pitch) and 120 px high labels, cols x rows per page.</summary>
        private static Repeater Template(TYPE barcodeType, int cols, int rows)
        {
            // PrintColNums and PrintRowNums set how many labels one page holds. Page passes them
            // back to printPagebyPage as the row and column counts.
            Repeater r = new Repeater { PrintColNums = cols, PrintRowNums = rows };
            r.Body.PrintWidth = 80;
            // Width 303 is the horizontal pitch between label columns and Height 120 the vertical
            // pitch between rows, matching the 303 * (i % 2) and 120 * (i / 2) offsets in the
            // layout test.
            r.Body.Width = 303;
            r.Body.Height = 120;
            // The text after the prefix in Value matches a column that Rows creates (item_name
            // here, item_barcode for the barcode item).
            RepeatItem name = new RepeatItem { repeatItemType = RepeatItemType.Text, Value = "Filed!item_name" };
            Place(name, 5, 5, 150, 20);
            RepeatItem bar = new RepeatItem { repeatItemType = RepeatItemType.BarCode, Value = "Filed!item_barcode" };
            Place(bar, BarLeft, BarTop, BarWidth, BarHeight);
            bar.Style.BarcodeType = barcodeType;
            r.Body.ReapteHeadItems.Add(name);
            r.Body.ReapteHeadItems.Add(bar);
            return r;
        }

        /// <summary>
        /// Puts one item at a rectangle in label pixels and gives it a 9 pt black Arial font, so
        /// its text draws dark enough for Dark to detect.
        /// </summary>
        private static void Place(RepeatItem item, float left, float top, float width, float height)
        {
            item.Style.Left = left;
            item.Style.Top = top;
            item.Style.Width = width;
            item.Style.Height = height;
            item.Style.FontName = "Arial";
            item.Style.FontSize = 9;
            item.Style.FontColorName = "Black";
        }

        private static DataTable Rows(params string[] barcodes)
        {
            // Only the barcode column follows the argument; item_no and item_name are made up per
            // row, so every label has non-empty text.
            DataTable dt = new DataTable();
            dt.Columns.Add("item_no");
            dt.Columns.Add("item_name");
            dt.Columns.Add("item_barcode");
            for (int i = 0; i < barcodes.Length; i++)
            {
                // For i = 0 this adds ("10000", "T恤0", barcodes[0]); for i = 1, ("10001", "T恤1",
                // barcodes[1]).
                dt.Rows.Add("1000" + i, "T恤" + i, barcodes[i]);
            }
            return dt;
        }

        private static bool Dark(Bitmap bmp, int x, int y)
        {
            // Only the red channel is tested. Black ink counts as dark and the white background as
            // light, while ink with a high red value would not count.
            return bmp.GetPixel(x, y).R < 128;
        }

        /// <summary>The modules of the bars drawn at x0, y: one sample in the middle of each module.</summary>
        private static string ReadBars(Bitmap bmp, int x0, int y, int moduleWidth, int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int k = 0; k < count; k++)
            {
                // Samples the centre of each module rather than its edge. With moduleWidth 2,
                // module k is read at x0 + 2k + 1; for example, module 3 is read at x0 + 7.
                sb.Append(Dark(bmp, x0 + k * moduleWidth + moduleWidth / 2, y) ? '1' : '0');
            }
            return sb.ToString();
        }

        private static bool AnyInk(Bitmap bmp, int x0, int y0, int w, int h)
        {
            // Scans the w x h box column by column and returns on the first dark pixel, so a blank
            // box costs a full scan and yields false.
            for (int x = x0; x < x0 + w; x++)
            {
                for (int y = y0; y < y0 + h; y++)
                {
                    if (Dark(bmp, x, y))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static Bitmap Page(RepeaterPrint printer, Repeater r, out bool more)
        {
            // 700 x 300 fits two 303 px columns (606) and two 120 px rows (240).
            Bitmap bmp = new Bitmap(700, 300);
            // The resolution is fixed at 96 dpi so the pixel positions asserted below do not
            // depend on the host's screen resolution.
            bmp.SetResolution(96, 96);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // A new Bitmap starts as transparent black, whose red is 0 and would read as dark.
                // Clearing to white makes Dark false wherever nothing was drawn.
                g.Clear(Color.White);
                // Both calls pass 0 as the first argument, so the second page's different content
                // comes from state held by the RepeaterPrint.
                more = printer.printPagebyPage(g, 0, r.PrintRowNums, r.PrintColNums);
            }
            return bmp;
        }

        // EAN-13 6901234567892 (ISO/IEC 15420): guard 101, leading 6 gives parity A B B B A A for 901234,
        // centre 01010, 567892 in set C, guard 101.
        private const string Ean13Bars = "101"
            + "0001011" + "0100111" + "0110011" + "0011011" + "0111101" + "0100011"
            + "01010"
            + "1001110" + "1010000" + "1000100" + "1001000" + "1110100" + "1101100"
            + "101";

        // Code 128 of 6901234567892 (ISO/IEC 15417, Annex E): Start C, 69 01 23 45 67 89, Code B, "2",
        // check (105+1*69+2*1+3*23+4*45+5*67+6*89+7*100+8*18) mod 103 = 78, Stop.
        private const string Code128Bars =
            "11010011100" + "10110010000" + "11001101100" + "11101101110" + "10111011000" + "10000101100"
            + "11011011110" + "10111101110" + "11001110010" + "11000010100" + "1100011101011";

        /// <summary>
        /// EAN-13 is given only 12 digits, yet Ean13Bars encodes a final 2, so the barcode library
        /// supplies the check digit. Code 128 is given all 13 digits.
        /// </summary>
        [Theory]
        [InlineData(TYPE.EAN13, "690123456789", Ean13Bars)]
        [InlineData(TYPE.CODE128, "6901234567892", Code128Bars)]
        public void BarcodeItemIsDrawnWithTheSymbologyBars(TYPE type, string value, string expected)
        {
            Repeater r = Template(type, 1, 1);
            // A page of 120 x 303 px holds exactly one label, in one column and one row.
            RepeaterPrint printer = new RepeaterPrint(r, 120, 303, Rows(value), 1, 1);
            bool more;
            using (Bitmap bmp = Page(printer, r, out more))
            {
                // Whole modules fill the item width: 250 / 95 = 2 px for EAN-13, 250 / 123 = 2 px for Code 128.
                int moduleWidth = BarWidth / expected.Length;
                // The read row sits 10 px below the item's top edge, so it crosses the bars inside
                // the item.
                Assert.Equal(expected, ReadBars(bmp, BarLeft, BarTop + 10, moduleWidth, expected.Length));
                // The pixel just past the last module must be light, so the symbol is no wider
                // than expected. For EAN-13 that pixel is x = 5 + 2 * 95 + 1 = 196.
                Assert.False(Dark(bmp, BarLeft + moduleWidth * expected.Length + 1, BarTop + 10));
                // One data row on a one-label page leaves nothing for a second page.
                Assert.False(more);
            }
        }

        [Fact]
        public void LabelsFillColumnsThenRowsAndSpillToTheNextPage()
        {
            // The 2 x 2 grid and five codes mean four labels fill page one and the fifth spills
            // onto page two.
            Repeater r = Template(TYPE.EAN13, 2, 2);
            string[] codes = { "690123456789", "400638133393", "500000000001", "690000000002", "123456789012" };
            // A page of 240 = 2 x 120 px by 606 = 2 x 303 px holds the 2 x 2 grid exactly.
            RepeaterPrint printer = new RepeaterPrint(r, 240, 606, Rows(codes), 2, 2);

            bool more;
            using (Bitmap page1 = Page(printer, r, out more))
            {
                Assert.True(more);
                // Cell i sits at column i % 2 (303 px pitch) and row i / 2 (120 px pitch) and shows row i.
                for (int i = 0; i < 4; i++)
                {
                    int x = 303 * (i % 2), y = 120 * (i / 2);
                    Assert.True(AnyInk(page1, x + 5, y + 5, 150, 20), "name of label " + i);
                    // A module width of 2 px and a count of 95 modules are the EAN-13 figures from
                    // the theory above.
                    string bars = ReadBars(page1, x + BarLeft, y + BarTop + 10, 2, 95);
                    // The expected bars come from the barcode library's own encoding of codes[i],
                    // so this checks which row lands in which cell rather than the symbology.
                    Barcode expected = new Barcode();
                    expected.Encode(TYPE.EAN13, codes[i], BarWidth, BarHeight);
                    Assert.Equal(expected.EncodedValue, bars);
                }
            }
            using (Bitmap page2 = Page(printer, r, out more))
            {
                Assert.False(more);
                // The fifth row's label lands in the first cell, so its barcode area has ink.
                Assert.True(AnyInk(page2, BarLeft, BarTop, BarWidth, 20));
                // The whole right column stays blank, and the next line checks the bottom-left
                // cell, so page two holds only one label.
                Assert.False(AnyInk(page2, 303, 0, 303, 240));
                Assert.False(AnyInk(page2, 0, 120, 303, 120));
            }
        }
    }
}
