/*
 * A serializable settings holder for a repeated print layout: four float margins, a page-size
 * flag, three sections (Head, Body, Foot), a name and several print counts and options. Every
 * property except the three sections passes straight through to its backing field with no checks,
 * so zero, negative or any other values are stored as given.
 */
using System;

namespace fendeVel.Printe
{
    /// <summary>
    /// With binary serialization every private field is written, so a section never read before
    /// saving stays null and is created on first access after loading.
    /// </summary>
    [Serializable]
    public class Repeater
    {
        private bool mSizeAsPage;
        private float mTop;
        private float mLeft;
        private float mBottom;
        private float mRight;
        /// <summary>
        /// Stays null until the matching getter first runs; the same holds for mBody and mFoot.
        /// </summary>
        private RepeatPart mHead;
        private RepeatPart mBody;
        private RepeatPart mFoot;
        private int mPrintNums;
        private int mPrintColNums;
        private int mPrintRowNums;
        private int rotationAngles;
        private decimal mPrintMidNums;
        private int mIsShowBorder;

        public string RepeaterName { get; set; }

        public bool SizeAsPage
        {
            get { return mSizeAsPage; }
            set { mSizeAsPage = value; }
        }
        public float Top
        {
            get { return mTop; }
            set { mTop = value; }
        }
        public float Left
        {
            get { return mLeft; }
            set { mLeft = value; }
        }
        public float Bottom
        {
            get { return mBottom; }
            set { mBottom = value; }
        }
        public float Right
        {
            get { return mRight; }
            set { mRight = value; }
        }

        /// <summary>
        /// There is no setter, so callers configure the head by changing the returned object rather
        /// than replacing it.
        /// </summary>
        public RepeatPart Head
        {
            get
            {
                // Created on first read, so Head never returns null, and later reads return the
                // same instance, so changes made through it remain on this Repeater.
                if (mHead == null)
                {
                    mHead = new RepeatPart();
                }
                return mHead;
            }
        }

        public RepeatPart Body
        {
            get
            {
                // Same lazy creation as Head.
                if (mBody == null)
                {
                    mBody = new RepeatPart();
                }
                return mBody;
            }
        }

        public RepeatPart Foot
        {
            get
            {
                // Same lazy creation as Head.
                if (mFoot == null)
                {
                    mFoot = new RepeatPart();
                }
                return mFoot;
            }
        }

        public string PrintName { get; set; }

        /// <summary>
        /// 打印张数
        /// </summary>
        public int PrintNums
        {
            get { return mPrintNums; }
            set { mPrintNums = value; }
        }

        /// <summary>
        /// 打印列数
        /// </summary>
        public int PrintColNums
        {
            get { return mPrintColNums; }
            set { mPrintColNums = value; }
        }

        /// <summary>
        /// 打印行数
        /// </summary>
        public int PrintRowNums
        {
            get { return mPrintRowNums; }
            set { mPrintRowNums = value; }
        }

        /// <summary>
        /// 旋转角度
        /// </summary>
        public int RotationAngles
        {
            get { return rotationAngles; }
            set { rotationAngles = value; }
        }

        /// <summary>
        /// 打印四块所占比重
        /// </summary>
        public decimal PrintMidNums
        {
            // Unlike the other counts this is a decimal, so fractional values are kept.
            get { return mPrintMidNums; }
            set { mPrintMidNums = value; }
        }

        /// <summary>
        /// 是否显示打印框格
        /// </summary>
        public int IsShowBorder 
        {
            // Stored as an int rather than a bool, and nothing here limits which values are
            // allowed.
            get { return mIsShowBorder; } 
            set { mIsShowBorder = value; }
        }
    }
}
