/*
 * Draws one element of a print layout as a WinForms control: a barcode, image, text, box, QR code
 * or filled block, chosen by the element's RepeatItem type. The RepeatItem in mEditValue is the
 * model. SetNewValue copies another item into it, ResetValue applies its font, color, position and
 * size to the control, and every read of the EditValue getter copies the control's current font,
 * color, bounds and print values back into it. Position and size are held twice, as pixel
 * Left/Top/Width/Height and as float print values, and the property setters and the
 * LocationChanged and Resize handlers keep each pair in step. The bitmap cached in newImage is
 * dropped on resize and on reset, so the next paint rebuilds it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using fendeVel.Printe;
using System.ComponentModel;
using System.IO;
using BarcodeLib;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace fendeVel.PrintDesign
{
    public class UserEdit : UserControl
    {
        //值
        private string mFontName;
        /// <summary>
        /// Backing field for the value property; nothing else in this class reads it.
        /// </summary>
        private string mvalue;
        private float mFontSize;
        /// <summary>
        /// Holds a color name, later turned back into a Color with Color.FromName.
        /// </summary>
        private string mFontColor;
        
        /// <summary>
        /// Created on the first barcode paint and reused on every later barcode paint.
        /// </summary>
        private Barcode b;
        /// <summary>
        /// Cached bitmap shared by the barcode and image branches of OnPaint; it is rebuilt only
        /// while it is null.
        /// </summary>
        private Bitmap newImage;
        private IContainer components;

        public UserEdit()
        {
            InitializeComponent();
            // AutoSize is off so the control's size comes only from Width/Height, which the PrintW
            // and PrintH setters assign.
            this.AutoSize = false;
        }
        public string Title
        {
            // Reading EditValue here also runs its sync of control state into the model.
            get { return EditValue.ShowTitle ?? ""; }
        }
        public string value
        {
            get { return mvalue; }
            set { mvalue = value; }
        }
        /// <summary>
        /// OnPaint clears the surface to white itself, so the base background fill is skipped.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
            // Each branch compares against a fresh read of EditValue, and each read also refreshes
            // mFontName, mFontSize and mFontColor from the control before they are used below.
            if (EditValue.repeatItemType
                == RepeatItemType.BarCode)
            {
                Font barcodeFont = new Font(mFontName, mFontSize);
                // The height of one measured character is reserved at the bottom for the digits,
                // so the bars get the control height minus that amount.
                SizeF size = e.Graphics.MeasureString("1", barcodeFont);
                // A fixed sample string is encoded, so the designer shows a layout preview rather
                // than the element's own value.
                string barcodeText = "6921234567890";
                if (b == null)
                {
                    b = new Barcode();
                    b.RotateFlipType = RotateFlipType.RotateNoneFlipNone;
                    b.Alignment = AlignmentPositions.LEFT;
                }
                if (newImage == null && b != null)
                {
                    // The first Encode result is disposed at once; the call is made so that
                    // b.EncodedValue is filled before its Length is used as the pixel width of the
                    // second encode.
                    using (Image probe = b.Encode(TYPE.CODE128, barcodeText))
                    {
                    }
                    newImage = (Bitmap)b.Encode(TYPE.CODE128, barcodeText, b.EncodedValue.Length, this.Height - (int)size.Height);
                }
                if (newImage != null)
                {
                    // A barcode wider than the control is squeezed into a control-sized bitmap
                    // above the digit row; a narrower one is drawn at its natural size from the
                    // top-left corner.
                    if (newImage.Width > this.Width)
                    {
                        using (Bitmap scaled = new Bitmap(this.Width, this.Height))
                        using (Graphics scaledGraphics = Graphics.FromImage(scaled))
                        {
                            // Matching the source resolution to the target graphics keeps
                            // DrawImage from rescaling the bitmap for DPI on top of the explicit
                            // rectangle scaling.
                            newImage.SetResolution(scaledGraphics.DpiX, scaledGraphics.DpiY);
                            scaledGraphics.DrawImage(newImage,
                                new Rectangle(0, 0, this.Width, this.Height - (int)size.Height),
                                new Rectangle(0, 0, newImage.Width, newImage.Height),
                                GraphicsUnit.Pixel);
                            e.Graphics.DrawImage(scaled, 0, 0);
                        }
                    }
                    else
                    {
                        e.Graphics.DrawImage(newImage, 0, 0);
                    }
                }
                using (StringFormat textFormat = new StringFormat())
                {
                    textFormat.Alignment = StringAlignment.Center;
                    float totalWidth = ShareConver.pxTopx(e.Graphics.DpiX, this.Width);
                    // Each character gets a cell of width charWidth, and character i is placed at
                    // charWidth * i, so with the 13-character sample the cells span the control
                    // width in 13 centered columns.
                    float charWidth = totalWidth / ShareConver.pxTopx(e.Graphics.DpiX, barcodeText.Length);
                    using (Brush textBrush = new SolidBrush(Color.Black))
                    {
                        for (int i = 0; i < barcodeText.Length; i++)
                        {
                            e.Graphics.DrawString(barcodeText.ToCharArray()[i].ToString(),
                                barcodeFont,
                                textBrush,
                                new RectangleF(ShareConver.pxTopx(e.Graphics.DpiX, charWidth * i),
                                    (int)(ShareConver.pxTopx(e.Graphics.DpiY, this.Height - (int)size.Height) + 2f),
                                    ShareConver.pxTopx(e.Graphics.DpiX, charWidth),
                                    ShareConver.pxTopx(e.Graphics.DpiY, EditValue.Style.Height)),
                                textFormat);
                        }
                    }
                }
            }
            if (EditValue.repeatItemType
                == RepeatItemType.Image)
            {
                if (newImage == null)
                {
                    // The element's Value, passed through ShareConver.PrintContent, is used as a
                    // file path; an empty result or a path that does not exist draws nothing.
                    if (ShareConver.PrintContent(EditValue.Value??"").Trim().Length > 0)
                    {
                        if (File.Exists(ShareConver.PrintContent(EditValue.Value??"")))
                        {
                            using (Bitmap im = (Bitmap)Bitmap.FromFile(ShareConver.PrintContent(EditValue.Value)))
                            {
                                // The loaded file is resized to the control's current size and
                                // copied, so the file handle is released by the using block while
                                // the copy stays cached.
                                newImage = new Bitmap(im,this.Width, this.Height);
                            }
                        }
                    }
                }
                if (newImage != null)
                {
                    e.Graphics.DrawImage(newImage, 0, 0);
                }
            }
            if (EditValue.repeatItemType
                == RepeatItemType.Text)
            {
                // A non-positive size would make the Font constructor throw, so 9 is used instead.
                if (mFontSize <= 0)
                {
                    mFontSize = 9f;
                }
                bool ifExit = false;
                // If the requested family is not among the installed fonts, the literal fallback
                // name below is used instead.
                System.Drawing.Text.InstalledFontCollection myFont = new System.Drawing.Text.InstalledFontCollection();
                FontFamily[] ffs = myFont.Families;
                foreach (FontFamily ff in ffs)
                {
                    if (ff.Name == mFontName)
                    {
                        ifExit = true;
                        break;
                    }
                }
                if (!ifExit)
                {
                    mFontName = "宋体";

                }
                using (Font font = new Font(mFontName, mFontSize))
                {
                    Color foreColor=Color.FromName(mFontColor);
                    using (Brush brush = new SolidBrush(foreColor))
                    using (StringFormat sf=new StringFormat())
                    {
                        // The three named FontLocation values map to Near, Center and Far; any
                        // other value falls back to Near.
                        switch (EditValue.Style.FontLocation)
                        {
                            case RepeatStyle.EFontLocation.左对齐 :
                                sf.Alignment = StringAlignment.Near;
                                break;
                            case RepeatStyle.EFontLocation.居中对齐:
                                sf.Alignment = StringAlignment.Center;
                                break;
                            case RepeatStyle.EFontLocation.右对齐:
                                sf.Alignment = StringAlignment.Far;
                                break;
                            default:
                                sf.Alignment = StringAlignment.Near;
                                break;
                         }
                        // Text mode draws ShowTitle rather than Value, clipped to the stored style
                        // width and height.
                        e.Graphics.DrawString(ShareConver.PrintContent(EditValue.ShowTitle ?? ""),
                            //显示值
                            font, 
                            brush,
                            new RectangleF(0, 0, EditValue.Style.Width, EditValue.Style.Height),//显示区域
                            sf);
                    }
                }
            }
            if (EditValue.repeatItemType
                == RepeatItemType.Div)
            {
                e.Graphics.DrawRectangle(blackPen, this.ClientRectangle);
            }
            if (EditValue.repeatItemType
                == RepeatItemType.QRCode)
            {
                // The QR bitmap is rebuilt at the control's size on every paint, and nothing is
                // drawn when Value is null or empty.
                ZXing.BarcodeWriter writer = new ZXing.BarcodeWriter();
                writer.Format = ZXing.BarcodeFormat.QR_CODE;
                QrCodeEncodingOptions options = new QrCodeEncodingOptions();
                options.DisableECI = true;
                options.CharacterSet = "UTF-8";
                options.Width = this.Width;//这些数据参考本机情况
                options.Height = this.Height;//这些数据参考本机情况
                options.Margin = 1;
                writer.Options = options;
                if (!string.IsNullOrEmpty(EditValue.Value))
                {
                    using (Bitmap bitmap = writer.Write(EditValue.Value))
                    {
                        e.Graphics.DrawImage(bitmap, 0, 0);
                    }
                }

            }
            if (EditValue.repeatItemType == RepeatItemType.Line)
            {
                using (Pen black = new Pen(Color.Black))
                {
                    // The Line type fills the whole client area with black, so the control's own
                    // height and width set the line's thickness and length.
                    e.Graphics.FillRectangle(Brushes.Black, new Rectangle(0, 0, Width, Height));
                }
            }
        }
        //属性
        private RepeatItem mEditValue;
        /// <summary>
        /// Every read copies the control's color name, font, bounds and print values into the model
        /// and into the paint fields, so callers always get the current on-screen state.
        /// </summary>
        public RepeatItem EditValue
        {
            get {
                if (mEditValue == null)
                {
                    mEditValue = new RepeatItem();
                }
                // The chained assignment updates both the model and mFontColor, which the text
                // branch of OnPaint uses.
                mEditValue.Style.FontColorName =mFontColor=this.ForeColor.Name;
                mEditValue.Style.FontName = mFontName = this.Font.Name;
                mEditValue.Style.FontSize = mFontSize = this.Font.Size;
                mEditValue.Style.Left = this.Left;
                mEditValue.Style.Height = this.Height;
                mEditValue.Style.Width = this.Width;
                mEditValue.Style.Top = this.Top;
                mEditValue.Style.PrintLeft = PrintX;
                mEditValue.Style.PrintTop = PrintY;
                mEditValue.Style.PrintWidth = PrintW;
                mEditValue.Style.PrintHeight = PrintH;

                mEditValue.PointDigit = PointDigit;
                 return mEditValue; 
                }
        }
        /// <summary>
        /// Only the model is updated here; the control's font, color and bounds change when
        /// ResetValue runs afterwards. Reading EditValue between the two calls would overwrite the
        /// copied font, size and bounds with the control's current values.
        /// </summary>
        public void SetNewValue(RepeatItem newEditValue)
        {
            if (mEditValue == null)
            {
                mEditValue = new RepeatItem();
            }
            mEditValue.Value = newEditValue.Value;
            mEditValue.ShowTitle = newEditValue.ShowTitle;
            mEditValue.repeatItemType = newEditValue.repeatItemType;
            mEditValue.repeatType = newEditValue.repeatType;
            mEditValue.itemProperty = newEditValue.itemProperty;
            
            mEditValue.Style.FontName = newEditValue.Style.FontName;
            // A non-positive size is replaced with 9 on the argument itself, so the caller's item
            // is changed too.
            if (newEditValue.Style.FontSize <= 0)
            {
                newEditValue.Style.FontSize = 9f;
            }
            mEditValue.Style.FontSize = newEditValue.Style.FontSize;
            mEditValue.Style.FontLocation = newEditValue.Style.FontLocation;
            mEditValue.Style.FontColorName = newEditValue.Style.FontColorName;
            mEditValue.Style.BarcodeType = newEditValue.Style.BarcodeType;
            mEditValue.PointDigit = newEditValue.PointDigit;
            mEditValue.Style.ShowBorder = newEditValue.Style.ShowBorder;
            mEditValue.Style.ShowBold = newEditValue.Style.ShowBold;
            mEditValue.Style.Width = newEditValue.Style.Width;
            mEditValue.Style.Height = newEditValue.Style.Height;
            mEditValue.Style.Left = newEditValue.Style.Left;
            mEditValue.Style.Top = newEditValue.Style.Top;
            mEditValue.Style.PrintWidth = newEditValue.Style.PrintWidth;
            mEditValue.Style.PrintHeight = newEditValue.Style.PrintHeight;
            mEditValue.Style.PrintLeft = newEditValue.Style.PrintLeft;
            mEditValue.Style.PrintTop = newEditValue.Style.PrintTop;

        }
        /// <summary>
        /// Does nothing until a model exists. Afterwards it applies the model's font, color, print
        /// bounds and PointDigit to the control, clears the cached bitmap and requests a repaint.
        /// </summary>
        public void ResetValue()
        {
            if (mEditValue == null)
            {
                return;
            }
            mFontColor = mEditValue.Style.FontColorName;
            mFontName = mEditValue.Style.FontName;
            mFontSize = mEditValue.Style.FontSize;
            bool ifExit = false;
            System.Drawing.Text.InstalledFontCollection myFont = new System.Drawing.Text.InstalledFontCollection();
            FontFamily[] ffs = myFont.Families;
            foreach (FontFamily ff in ffs)
            {
                if (ff.Name == mFontName)
                {
                    ifExit = true;
                    break;
                }
            }
            if (!ifExit)
            {
                mFontName = "宋体";

            }
            // The font check mirrors the one in OnPaint, so an uninstalled font name is replaced
            // before a Font is built.
            this.Font =new Font(mFontName, mFontSize);
            if (newImage != null)
            {
                newImage = null;
            }
            this.ForeColor = Color.FromName(mFontColor);

            //打印量
            PrintX = mEditValue.Style.PrintLeft;
            PrintY = mEditValue.Style.PrintTop;
            PrintH = mEditValue.Style.PrintHeight;
            PrintW = mEditValue.Style.PrintWidth;

            PointDigit = mEditValue.PointDigit;
            this.Invalidate();
        }

        Pen blackPen = new Pen(Color.Black, 1);


        /// <summary>
        /// Any size change invalidates the cached bitmap, because it was built for the old size.
        /// </summary>
        private void UserEdit_Resize(object sender, EventArgs e)
        {
            if (newImage != null)
            {
                newImage = null;
            }

            // The print size is recomputed from pixels here, but when the resize comes from the
            // PrintW or PrintH setter, that setter then overwrites it with the exact value it was
            // given.
            mPrintW = ShareConver.pxTomm(this.Width, 96f);
            mPrintH = ShareConver.pxTomm(this.Height, 96f);
            this.Invalidate();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Capture = true;
            
            // With Shift held, a click toggles selection; without it, a click always selects.
            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                Selected = !Selected;
            }
            else
            {
                Selected = true;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            Capture = false;

            base.OnMouseUp(e);
        }

        protected bool m_selected;

        public bool Selected
        {
            get
            {
                return m_selected;
            }
            set
            {
                // The early return skips Focus and repaint when the value does not change.
                if (m_selected == value)
                    return;

                if (value)
                    this.Focus();

                m_selected = value;
                this.Cursor = m_selected ? Cursors.SizeAll : Cursors.Default;
                this.Invalidate(false);
                
            }
        }
        protected bool m_mainselected;

        public bool MainSelected
        {
            get
            {
                return m_mainselected;
            }
            set
            {
                if (m_mainselected == value)
                    return;

                if (value)
                    this.Focus();

                m_mainselected = value;
                this.Cursor = m_selected ? Cursors.SizeAll : Cursors.Default;
                this.Invalidate(false);

            }
        }

        float mPrintX;
        int pxX;
        float mPrintY;
        int pxY;
        float mPrintW;
        float mPrintH;
        /// <summary>
        /// Static, so one control is shared by every UserEdit instance; only its setter is public.
        /// </summary>
        static Control mMainControl;
        /// <summary>
        /// Default PointDigit value, copied into the model by the EditValue getter.
        /// </summary>
        string mPointDigit="2";

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }
        public static Control MainControl
        {
            private get { return UserEdit.mMainControl; }
            set { UserEdit.mMainControl = value; }
        }
        public float PrintX
        {
            get { return mPrintX; }
            set
            {
                // The print value is converted with ShareConver.mmTopx at 96f and rounded up, so
                // the pixel position never falls short of it.
                Left = (int)Math.Ceiling(ShareConver.mmTopx(value, 96f));
                // pxX records the pixel position this setter produced, so UserEdit_LocationChanged
                // can tell a move it caused from an outside move.
                pxX = this.Left;
                mPrintX = value;
            }
        }
        public float PrintY
        {
            get { return mPrintY; }
            set
            {
                Top = (int)Math.Ceiling(ShareConver.mmTopx(value, 96f));
                pxY = this.Top;
                mPrintY = value;
            }
        }
        public float PrintW
        {
            get { return mPrintW; }
            set
            {
                Width = (int)Math.Ceiling(ShareConver.mmTopx(value, 96f));
                mPrintW = value;
            }
        }
        public float PrintH
        {
            get { return mPrintH; }
            set
            {
                Height = (int)Math.Ceiling(ShareConver.mmTopx(value, 96f));
                mPrintH = value;
            }
        }
        public string PointDigit
        {
            get { return mPointDigit; }
            set { mPointDigit = value; }
        }
      

        /// <summary>
        /// Only a pixel position that differs from the cached one is converted back with pxTomm, so
        /// positions set through PrintX/PrintY keep their exact float values, while drags and other
        /// outside moves update them.
        /// </summary>
        private void UserEdit_LocationChanged(object sender, EventArgs e)
        {
            if (pxX != this.Left)
            {
                mPrintX = ShareConver.pxTomm(this.Left, 96f);
                pxX = this.Left;
            }
            if (pxY != this.Top)
            {
                mPrintY = ShareConver.pxTomm(this.Top, 96f);
                pxY = this.Top;
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Name = "UserEdit";
            this.LocationChanged += new EventHandler(this.UserEdit_LocationChanged);
            this.Resize += new EventHandler(this.UserEdit_Resize);
            this.ResumeLayout(false);
        }
    }
}
