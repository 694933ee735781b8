/*
 * Stores the appearance and placement of one printable item: font name, size and colour, design
 * position and size, printed position and size, four margins, a column count, alignment, border
 * and bold choices, and a barcode symbology. The class is [Serializable], so its fields make up
 * its serialized form. Clone and SetNewValue handle the same thirteen values (font name and size,
 * CanGraw, the four design geometry values, font colour, the four margins and PrintCols) and leave
 * every other field out.
 */
using System;
using fendeVel.Infrastructure;
using BarcodeLib;

namespace fendeVel.Printe
{
    /// <summary>
    /// 打印样式对象 保存至模板文件
    /// </summary>
    [Serializable] 
    public class RepeatStyle
    {
        private string mFontName;
        private float mFontSize;
        private Boolean mCanGraw;
        private Boolean mNotPrint;
        private float mTop;
        private float mLeft;
        private float mHeight;
        private float mWidth;
        /// <summary>
        /// The Print* values are kept apart from Top, Left, Height and Width; nothing in this class
        /// derives one set from the other.
        /// </summary>
        private float mPrintTop;
        private float mPrintLeft;
        private float mPrintHeight;
        private float mPrintWidth;

        /// <summary>
        /// Margins are whole numbers while positions and sizes are floats.
        /// </summary>
        private int mMarginTop;
        private int mMarginLeft;
        private int mMarginRight;
        private int mMarginBottom;
        /// <summary>
        /// 仅对表头打印有效 打印列数
        /// </summary>
        private int mPrintCols;
        private string mFontColorName;
        /// <summary>
        /// 字体
        /// </summary>
        public string FontName
        {
            get
            {
                return mFontName;
            }
            set
            {
                mFontName = value;
            }
        }
        /// <summary>
        /// 字号
        /// </summary>
        public float FontSize
        {
            get
            {
                return mFontSize;
            }
            set
            {
                mFontSize = value;
            }

        }
        /// <summary>
        /// 是否允许绘图 经测试发现自绘文字或者划线效果不理想 打印机并不单纯对象图形也参与假排版
        /// </summary>
        public Boolean CanGraw
        {
            get
            {
                return mCanGraw;
            }
            set
            {
                mCanGraw = value;
            }
        }
        /// <summary>
        /// 表示此项不打印
        /// </summary>
        public Boolean NotPrint
        {
            get
            {
                // RepeatItemLines skips any item whose style has this set.
                return mNotPrint;
            }
            set
            {
                mNotPrint = value;
            }
        }
        /// <summary>
        /// 距离区域头部的上间距
        /// </summary>
        public float Top
        {
            get
            {
                // RepeatItemLine.IsCellInLine compares this against the line's Top, and
                // RepeatItemLines compares Left, Top, Width and Height against the body area.
                return mTop;
            }
            set
            {
                mTop = value;
            }
        }
        /// <summary>
        /// 距离区域头部的左间距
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
        /// 表示打印纸张需要的mm值 打印高度
        /// </summary>
        public float PrintTop
        {
            get
            {
                return mPrintTop;
            }
            set
            {
                mPrintTop = value;
            }
        }
        /// <summary>
        /// 打印左间距
        /// </summary>
        public float PrintLeft
        {
            get
            {
                return mPrintLeft;
            }
            set
            {
                mPrintLeft = value;
            }
        }
        /// <summary>
        /// 打印高度
        /// </summary>
        public float PrintHeight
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
        /// 打印宽度
        /// </summary>
        public float PrintWidth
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
        /// 上边距
        /// </summary>
        public int MarginTop
        {
            get
            {
                return mMarginTop;
            }
            set
            {
                mMarginTop = value;
            }
        }
        /// <summary>
        /// 左边距
        /// </summary>
        public int MarginLeft
        {
            get
            {
                return mMarginLeft;
            }
            set
            {
                mMarginLeft = value;
            }
        }
        /// <summary>
        /// 右边距
        /// </summary>
        public int MarginRight
        {
            get
            {
                return mMarginRight;
            }
            set
            {
                mMarginRight = value;
            }
        }
        /// <summary>
        /// 下边距
        /// </summary>
        public int MarginBotton
        {
            get
            {
                return mMarginBottom;
            }
            set
            {
                mMarginBottom = value;
            }
        }
        /// <summary>
        /// 仅对表头打印有效 打印列数
        /// </summary>
        public int PrintCols
        {
            get
            {
                return mPrintCols;
            }
            set
            {
                mPrintCols = value;
            }
        }
        /// <summary>
        /// 字体颜色
        /// </summary>
        public string FontColorName
        {
            get
            {
                return mFontColorName;
            }
            set
            {
                mFontColorName = value;
            }
        }
        /// <summary>
        /// 字体位置 居中 右对齐 左到齐
        /// </summary>
        private EFontLocation mFontLocation;
        public EFontLocation FontLocation
        {
            get
            {
                return mFontLocation;
            }
            set
            {
                mFontLocation = value;
            }
        }
        /// <summary>
        /// 实际打印内容时 是否打印边框
        /// </summary>
        private EShowBorder showBorder;
        public EShowBorder ShowBorder
        {
            get
            {
                return showBorder;
            }
            set
            {
                showBorder = value;
            }
        }
        /// <summary>
        /// 适用于实际打印内容的文字是否显示为粗体 
        /// </summary>
        private EShowBold showBold;
        public EShowBold ShowBold
        {
            get
            {
                return showBold;
            }
            set
            {
                showBold = value;
            }
        }
        /// <summary>
        /// The only field with a non-default initial value, so a new style, a clone included, uses
        /// CODE128 until changed.
        /// </summary>
        private BarcodeLib.TYPE mBarcodeType = BarcodeLib.TYPE.CODE128;
        /// <summary>
        /// 条形码打印类型
        /// </summary>
        public BarcodeLib.TYPE BarcodeType
        {
            get
            {
                return mBarcodeType;
            }
            set
            {
                mBarcodeType = value;
            }
        }
        /// <summary>
        /// 复制
        /// </summary>
        /// <returns></returns>
        public RepeatStyle Clone()
        {
            // The object initializer runs each setter on a fresh instance; every copied value is a
            // string or a value type, so the copy shares nothing mutable with the source. Fields
            // outside the copied set start at their defaults: false, 0, the first enum member, and
            // CODE128 for the barcode.
            return new RepeatStyle()
            {
                FontName = this.mFontName,
                FontSize = this.mFontSize,
                CanGraw = this.mCanGraw,
                Height = this.mHeight,
                Left = this.mLeft,
                Top = this.mTop,
                Width = this.mWidth,
                FontColorName = this.mFontColorName,
                MarginTop = this.mMarginTop,
                MarginLeft = this.mMarginLeft,
                MarginRight = this.mMarginRight,
                MarginBotton = this.mMarginBottom,
                PrintCols = this.mPrintCols
            };
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <returns></returns>
        public void SetNewValue(RepeatStyle newValue)
        {
            // Overwrites the values in place, so everything holding this instance sees the change;
            // fields outside the set keep their current values, and a null newValue throws before
            // anything is assigned.
            this.FontName = newValue.FontName;
            this.FontSize = newValue.FontSize;
            this.CanGraw = newValue.CanGraw;
            this.Height = newValue.Height;
            this.Left = newValue.Left;
            this.Top = newValue.Top;
            this.Width = newValue.Width;
            this.FontColorName = newValue.FontColorName;
            this.MarginTop = newValue.MarginTop;
            this.MarginLeft = newValue.MarginLeft;
            this.MarginRight = newValue.MarginRight;
            this.MarginBotton = newValue.MarginBotton;
            this.PrintCols = newValue.PrintCols;
        }
        /// <summary>
        /// 定义字体位置
        /// </summary>
        public enum EFontLocation
        {
            /// <summary>
            /// Member order sets the numeric values 0, 1 and 2, and the first member is the default
            /// for a new style; reordering changes what a stored number means.
            /// </summary>
            左对齐,
            居中对齐,
            右对齐,

        }
        /// <summary>
        /// 显示边框
        /// </summary>
        public enum EShowBorder
        {
            /// <summary>
            /// The first member is 0, so every new style starts with it.
            /// </summary>
            否,
            是,

        }
        /// <summary>
        /// 字体显示是否粗体
        /// </summary>
        public enum EShowBold
        {
            /// <summary>
            /// Same layout as EShowBorder: the first member, 0, is the default for every new style.
            /// </summary>
            否,
            是,

        }

    }
}
