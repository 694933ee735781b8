/*
 * Describes a repeating region: its position and size as floats, the paper size as decimals, a
 * hide flag and the items it contains. The item list is created on first read, and assigning null
 * through the setter makes the next read return a new empty list. RepeatItemLines reads the
 * region's bounds to decide which items fall inside it.
 */
using System;
using System.Collections.Generic;

namespace fendeVel.Printe
{
    /// <summary>
    /// 重复部分对象
    /// </summary>
    public class RepeatPart
    {
        /// <summary>
        /// Backing list for ReapteHeadItems; it stays null until first read or until the setter
        /// assigns a list.
        /// </summary>
        private List<RepeatItem> mRepeatItems;
        private float mTop;
        private float mLeft;
        private float mHeight;
        private float mWidth;
        /// <summary>
        /// Paper sizes are decimal while layout values are float; C# has no implicit conversion
        /// between the two, so mixed arithmetic needs an explicit cast.
        /// </summary>
        private decimal mPrintHeight;
        private decimal mPrintWidth;
        private Boolean mHide;
        /// <summary>
        /// 表头子项集合
        /// </summary>
        public List<RepeatItem> ReapteHeadItems
        {
            get
            {
                if (mRepeatItems == null)
                {
                    mRepeatItems = new List<RepeatItem>();
                }
                return mRepeatItems;
            }
            set
            {
                mRepeatItems = value;
            }
        }
        /// <summary>
        /// 重复头开始区域距离上部
        /// </summary>
        public float Top
        {
            get
            {
                return mTop;
            }
            set
            {
                mTop = value;
            }
        }
        /// <summary>
        /// 重复区域左间隔
        /// </summary>
        public float Left
        {
            get
            {
                return mLeft;
            }
            set
            {
                mLeft = value;
            }
        }
        /// <summary>
        /// 高度
        /// </summary>
        public float Height
        {
            get
            {
                return mHeight;
            }
            set
            {
                mHeight = value;
            }

        }
        /// <summary>
        /// 宽度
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
        /// 打印纸张高度
        /// </summary>
        public decimal PrintHeight
        {
            get
            {
                return mPrintHeight;
            }
            set
            {
                mPrintHeight = value;
            }
        }
        /// <summary>
        /// 打印纸张宽度
        /// </summary>
        public decimal PrintWidth
        {
            get
            {
                return mPrintWidth;
            }
            set
            {
                mPrintWidth = value;
            }
        }
        /// <summary>
        /// Only stored here; nothing in this class acts on it.
        /// </summary>
        public Boolean Hide
        {
            get
            {
                return mHide;
            }
            set
            {
                mHide = value;
            }
        }
    }
}
