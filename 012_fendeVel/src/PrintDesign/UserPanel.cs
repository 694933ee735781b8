/*
 * Wraps a WinForms Panel so a print-layout item can be placed and sized in millimetres, converting
 * to and from its pixel bounds with ShareConver at 96 dpi. EditValue packages the current pixel
 * bounds into a RepeatItem of type Div, and one static control reference is shared by every panel.
 */
using System;
using System.Windows.Forms;
using fendeVel.Printe;

namespace fendeVel.PrintDesign
{
    public class UserPanel: Panel
    {
        public UserPanel()
        {
        }

        private static Control mMainControl;
        /// <summary>
        /// Static, so one value serves every UserPanel; outside code can set it but only this class
        /// can read it back.
        /// </summary>
        public static Control MainControl
        {
            set
            {
                mMainControl = value;
            }
            private get
            {
                return mMainControl;
            }
        }
        /// <summary>
        /// Reading floors the millimetre result and writing ceils the pixel result, so a set
        /// followed by a get can differ by one unit; if a conversion yields 37.2 px, Left becomes
        /// 38. PrintY, PrintW and PrintH follow the same rule.
        /// </summary>
        public int PrintX
        {
            get
            {
                return (int)Math.Floor(ShareConver.pxTomm(Left, 96f));
            }

            set
            {
                Left = (int)Math.Ceiling(ShareConver.mmTopx(value, 96f));
            }
        }
        public int PrintY
        {
            get
            {
                return (int)Math.Floor(ShareConver.pxTomm(Top, 96f));
            }

            set
            {
                Top = (int)Math.Ceiling(ShareConver.mmTopx(value, 96f));
            }
        }
        public int PrintW
        {
            get
            {
                return (int)Math.Floor(ShareConver.pxTomm(Width, 96f));
            }

            set
            {
                Width = (int)Math.Ceiling(ShareConver.mmTopx(value, 96f));
            }
        }
        public int PrintH
        {
            get
            {
                return (int)Math.Floor(ShareConver.pxTomm(Height, 96f));
            }

            set
            {
                Height = (int)Math.Ceiling(ShareConver.mmTopx(value, 96f));
            }
        }

        private decimal mPrintY;
        private decimal mPrintW;
        private decimal mPrintH;


        private RepeatItem mEditValue;
        /// <summary>
        /// Creates the RepeatItem on first read and then reuses it; every read overwrites its Style
        /// with the current pixel bounds, not millimetres, and resets its type to Div, so earlier
        /// changes to those fields are lost.
        /// </summary>
        public RepeatItem EditValue
        {
            get
            {
                if (mEditValue == null)
                {
                    mEditValue = new RepeatItem();
                }
                mEditValue.Style.Left = this.Left;
                mEditValue.Style.Height = this.Height;
                mEditValue.Style.Width = this.Width;
                mEditValue.Style.Top = this.Top;
                mEditValue.repeatItemType = RepeatItemType.Div;

                return mEditValue;
            }
        }
    }
}
