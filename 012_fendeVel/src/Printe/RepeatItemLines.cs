/*
 * Turns a Repeater's body items into rows measured in pixels at 96 dpi. The constructor drops
 * items marked NotPrint or lying outside the body area, then walks the remaining items in list
 * order, starting a new RepeatItemLine whenever the current one rejects an item. The body's height
 * and width and the SizeAsPage flag are kept for later reads.
 */
using System;
using System.Collections.Generic;
using fendeVel.PrintDesign;

namespace fendeVel.Printe
{
    /// <summary>
    /// 打印行集合
    /// </summary>
    public class RepeatItemLines
    {
        /// <summary>
        /// 各行集合
        /// </summary>
        private List<RepeatItemLine> printLines;
        /// <summary>
        /// 最大允许高度
        /// </summary>
        private int mMaxHeight;
        private int mMaxWidth;
        private bool mSizePage;
        /// <summary>
        /// 实例化时需转换各行表示
        /// </summary>
        /// <param name="newRepeater"></param>
        public RepeatItemLines(Repeater newRepeater)
        {
            if (printLines == null)
            {
                printLines = new List<RepeatItemLine>();
            }
            RepeatItemLine oneLine = null;
            foreach (RepeatItem eachItem in newRepeater.Body.ReapteHeadItems)
            {
                if (eachItem.Style.NotPrint == true)
                {
                    continue;
                }
                //表格形式 需要进行判断重复项目是否与body相交  不一定是同行的或者同列
                if (newRepeater.PrintColNums == 1 && newRepeater.PrintRowNums == 1)
                {
                    if (eachItem.Style.Left + eachItem.Style.Width <= newRepeater.Body.Left || eachItem.Style.Left >= newRepeater.Body.Left + newRepeater.Body.Width)
                    {
                        continue;
                    }
                    if (eachItem.Style.Top + eachItem.Style.Height <= newRepeater.Body.Top)
                    {
                        continue;
                    }
                }
                else
                {
                    if (eachItem.Style.Left + eachItem.Style.Width <= newRepeater.Body.Left || eachItem.Style.Left >= newRepeater.Body.Left + newRepeater.Body.Width || eachItem.Style.Top + eachItem.Style.Height <= newRepeater.Body.Top || eachItem.Style.Top >= newRepeater.Body.Top + newRepeater.Body.Height)
                    {
                        continue;
                    }

                }
                // Items are grouped in list order, not sorted by position, so a new line starts
                // whenever IsCellInLine rejects the next item.
                if (oneLine == null || oneLine.IsCellInLine(eachItem) == false)
                {
                    // Millimetres converted at 96 dpi and rounded up: 80 + 2 mm gives 82 × 96 /
                    // 25.4 ≈ 309.9, so the cap is 310 px.
                    oneLine = new RepeatItemLine((int)Math.Ceiling(ShareConver.mmTopx2((float)(newRepeater.Body.PrintWidth + newRepeater.PrintMidNums), 96)));
                    oneLine.Left = ShareConver.mmTopx2((float)newRepeater.Left, 96);
                    oneLine.Top = ShareConver.mmTopx2((float)newRepeater.Top, 96);
                    oneLine.MidNum = ShareConver.mmTopx2((float)newRepeater.PrintMidNums, 96); //试打印时说是需要再台式机上打印强制加间隔
                    printLines.Add(oneLine);
                }
                oneLine.AddCellOneLine(eachItem);
            }
            // The int casts truncate toward zero, dropping any fraction of the body size.
            mMaxHeight = (int)newRepeater.Body.Height; //多行打印时候最大选择高度
            mMaxWidth = (int)newRepeater.Body.Width;
            mSizePage = newRepeater.SizeAsPage;
        }

        /// <summary>
        /// 获取各行集合
        /// </summary>
        /// <returns></returns>
        public List<RepeatItemLine> PrintLines
        {
            get { return printLines; }

        }
        /// <summary>
        /// 获取最大允许高度
        /// </summary>
        /// <returns></returns>
        public int MaxHeight
        {
            get
            {
                return mMaxHeight;
            }
        }

        public int MaxWidth
        {
            get
            {
                return mMaxWidth;
            }

        }
        public bool SizePage
        {
            get
            {
                return mSizePage;
            }
        }
    }
}
