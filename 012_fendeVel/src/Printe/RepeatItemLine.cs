/*
 * Collects the items that share one printed row and tracks the row's size: height is the tallest
 * item, width is the sum of item widths capped at the limit passed to the constructor. A caller
 * tests each item with IsCellInLine and, while it returns true, passes it to AddCellOneLine. Left,
 * Top and MidNum are set from outside.
 */
using System.Collections.Generic;
using System.Drawing;

namespace fendeVel.Printe
{
    /// <summary>
    /// 单行打印数据
    /// </summary>
    public class RepeatItemLine
    {
        private Graphics mg;
        private List<RepeatItem> moneItem;
        /// <summary>
        /// Width cap in pixels, fixed at construction and used only by SetMaxWidth.
        /// </summary>
        private int mMaxWidth;
        /// <summary>
        /// 每一行的宽
        /// </summary>
        private float mWidth;
        /// <summary>
        /// 每一行的高度 像素
        /// </summary>
        private float mHeight;

        private float mLeft;
        private float mTop;
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="maxWidth"></param>
        internal RepeatItemLine(int maxWidth)
        {
            mMaxWidth = maxWidth;
        }
        private float mMidNum;

        /// <summary>
        /// 判断当前项是否可以加入到当前行中
        /// </summary>
        /// <param name="oneItem"></param>
        /// <returns></returns>
        public bool IsCellInLine(RepeatItem oneItem)
        {
            // An item joins when its Style.Top is not greater than the line's Top, or whenever Top
            // is still 0; with Top at 37.8, an item at 30 joins and one at 50 does not.
            return (!(oneItem.Style.Top > mTop)) || mTop == 0;
        }
        /// <summary>
        /// 加入到当前行
        /// </summary>
        /// <param name="oneItem"></param>
        public void AddCellOneLine(RepeatItem oneItem)
        {
            // Height and width are updated before the item is stored, so both already include it
            // when the call returns.
            SetMaxHeight(oneItem);
            SetMaxWidth(oneItem);
            text.Add(oneItem);
        }
        /// <summary>
        /// 获取最大高度 实际中即是同一行中最高一项
        /// </summary>
        /// <param name="addItem"></param>
        private void SetMaxHeight(RepeatItem addItem)
        {
            if (addItem.Style.Height > mHeight)
            {
                mHeight = addItem.Style.Height;
            }
        }
        /// <summary>
        /// 获取最大宽度 实际中即是同一行中宽度累加
        /// </summary>
        /// <param name="addItem"></param>
        private void SetMaxWidth(RepeatItem addItem)
        {
            // With a 300 limit and items 120 wide, the width goes 120, then 240; a third would
            // make 360, so it stays at 300.
            if (mWidth + addItem.Style.Width > mMaxWidth)
            {
                mWidth = mMaxWidth;
            }
            else
            {
                mWidth += addItem.Style.Width;
            }
        }

        /// <summary>
        /// 每一行的宽
        /// </summary>
        public float Width
        {
            get
            {
                return mWidth;
            }
            set
            {
                mWidth = value;
            }
        }
        /// <summary>
        /// 每一行的高度 像素
        /// </summary>
        public float Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }
        /// <summary>
        /// 每一行的左坐标 像素
        /// </summary>
        public float Left
        {
            get { return mLeft; }
            set { mLeft = value; }
        }
        /// <summary>
        /// 每一行的上坐标 像素
        /// </summary>
        public float Top
        {
            get { return mTop; }
            set { mTop = value; }
        }
        /// <summary>
        /// 行中 ,试打印时说是需要再台式机上打印强制加间隔
        /// </summary>
        public float MidNum
        {
            get
            {
                return mMidNum;
            }
            set
            {
                mMidNum = value;
            }
        }

        /// <summary>
        /// 行中 子项集合
        /// </summary>
        public List<RepeatItem> text
        {
            get
            {
                // Created on first read, so text is never null even for an empty line.
                if (moneItem == null)
                {
                    moneItem = new List<RepeatItem>();
                }
                return moneItem;
            }
        }
    }
}
