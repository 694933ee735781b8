/*
 * Holds one printable item of a repeating layout: its value, formatting options, visibility and
 * border flags, a RepeatStyle carrying position and font, and a list of child items of the same
 * type. RepeatItem and RepeatStyle are both marked [Serializable], so an item, its style and its
 * children serialize through their fields. The child list and the style are both created on first
 * read, so those getters never return null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using fendeVel.Infrastructure;

namespace fendeVel.Printe
{
    /// <summary>
    /// 重复对象
    /// </summary>
    [Serializable]  
    public class RepeatItem
    {
        /// <summary>
        /// 打印内容List
        /// </summary>
        private List<RepeatItem> mRepeatPrintItems;
        private RepeatSourceType mrepeatType;
        private RepeatItemType mrepeatItemType;
        private RepeatStyle mStyle;
        private string mValue;
        private string mFormatString;
        private Boolean mHide;
        private Boolean mPrintBoder;
        private System.Drawing.Rectangle mBoderStyle;
        private String mShowTitle;
        private string mPointDigit;//小数点保留

        /// <summary>
        /// 打印内容List
        /// </summary>
        public List<RepeatItem> ReaptePrintItems
        {
            get
            {
                // A null assigned through the setter is replaced by a new empty list on the next
                // read, so callers can add to the result without checking for null.
                if (mRepeatPrintItems == null)
                {
                    mRepeatPrintItems = new List<RepeatItem>();
                }
                return mRepeatPrintItems;
            }
            set
            {
                mRepeatPrintItems = value;
            }
        }
        /// <summary>
        /// 重复对象类型
        /// </summary>
        public RepeatSourceType repeatType
        {
            get
            {
                return mrepeatType;
            }
            set
            {
                mrepeatType = value;
            }
        }
        /// <summary>
        /// 重复使用类型
        /// </summary>
        public RepeatItemType repeatItemType
        {
            get
            {
                return mrepeatItemType;
            }
            set
            {
                mrepeatItemType = value;
            }

        }
        /// <summary>
        /// 当前子项属性
        /// </summary>
        public ItemProperty itemProperty
        {
            get;
            set;
        }
        /// <summary>
        /// 打印样式
        /// </summary>
        public RepeatStyle Style
        {
            get
            {
                // Style has no setter: callers change the returned instance in place, or copy
                // another style into it with RepeatStyle.SetNewValue.
                if (mStyle == null)
                {
                    mStyle = new RepeatStyle();
                }
                return mStyle;
            }
        }
        /// <summary>
        /// 打印值
        /// </summary>
        public string Value
        {
            get
            {
                // Stored as given; this class applies neither FormatString nor PointDigit to it.
                return mValue;
            }
            set
            {
                mValue = value;
            }
        }
        /// <summary>
        /// 时间类型打印时，格式化字符串
        /// </summary>
        public string FormatString
        {
            get
            {
                return mFormatString;
            }
            set
            {
                mFormatString = value;
            }
        }
        /// <summary>
        /// 是否隐藏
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
        /// <summary>
        /// 打印是否有边框
        /// </summary>
        public Boolean PrintBoder
        {
            get
            {
                return mPrintBoder;
            }
            set
            {
                mPrintBoder = value;
            }
        }
        /// <summary>
        /// 打印边框样式
        /// </summary>
        public System.Drawing.Rectangle BoderStyle
        {
            get
            {
                // Rectangle is a struct, so this returns a copy; changing a field of the result
                // has no effect on the item until it is assigned back.
                return mBoderStyle;
            }
            set
            {
                mBoderStyle = value;
            }
        }
        /// <summary>
        /// 是否在前面打印标题即表头
        /// </summary>
        public String ShowTitle
        {
            get
            {
                return mShowTitle;
            }
            set
            {
                mShowTitle = value;
            }
        }

        /// <summary>
        /// 数字类型打印时，是否截取小数点后几位
        /// </summary>
        public string PointDigit
        {
            get
            {
                // Kept as text rather than a number; no parsing happens in this class.
                return mPointDigit;
            }
            set
            {
                mPointDigit = value;
            }
        }
    }
}
