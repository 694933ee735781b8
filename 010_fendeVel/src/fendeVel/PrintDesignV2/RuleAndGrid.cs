/*
 * Windows Forms user control that paints a dotted grid and holds ruler-drawing code. Its
 * properties set the unit, the scale, the ruler start values and the control's position and size
 * in print units. OnLoad sets the pixel step pxwidth, and each paint goes through InitializeGraph
 * to DrawGrid, which spaces its dots and lines five steps apart. SetXAxis and SetYAxis draw ruler
 * ticks and labels along the edges from the same step, multiplied by Coefficient and by 2.54 in
 * inch mode. Every display property setter calls Refresh, so a change repaints at once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using fendeVel.PrintDesign;
using System.ComponentModel;

namespace fendeVel.PrintDesignV2
{
    public partial class RuleAndGrid : UserControl
    {
        public Control useControl;
        /// <summary>
        /// Black pen for the horizontal-axis ticks; penL, which is gray, is used for the
        /// vertical-axis ticks.
        /// </summary>
        private Pen penG = new Pen(Color.Black);
        private Pen penL = new Pen(Color.Gray);
        /// <summary>
        /// Pixel distance between adjacent ruler ticks before scaling; it stays 0 until OnLoad
        /// calls Calcsale.
        /// </summary>
        private float pxwidth;
        private Font font = new Font("宋体", 8);
        private scaletype usescale = scaletype.centimeter;
        private GridUnitValue useGirdUnit = GridUnitValue.Five;
        /// <summary>
        /// Display scale multiplied into every tick position: 1 draws ticks at their base spacing,
        /// and 2 spaces them twice as far apart.
        /// </summary>
        private float c=1;
        /// <summary>
        /// Start value for the horizontal ruler labels, exposed as StartX; the first long tick
        /// shows this value plus 10.
        /// </summary>
        private double checkPaperWidth=0;//校有的绝对纸张
        private double checkPaperHeight=0;//校有的绝对纸张
        private Brush currentRedBrush = new SolidBrush(Color.Red);
        public delegate void PaperChangeHandle();
        /// <summary>
        /// Backing delegate for OnPaperChanged; subscribers are added and removed through that
        /// event's accessors.
        /// </summary>
        private PaperChangeHandle PaperChanged;
        public RuleAndGrid()
        {
            InitializeComponent();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
           
            Graphics g = e.Graphics;
            InitializeGraph(g);
        }
        /// <summary>
        /// Calcsale must run before any grid or ruler drawing, because both step by pxwidth.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Calcsale();
        }
        #region 用户定义的属性
        /// <summary>
        /// Changing the unit switches the ruler tick spacing between pxwidth and 2.54 times
        /// pxwidth, then repaints.
        /// </summary>
        [Browsable(true), Category("用户属性"), Description("设置显示单位，厘米或英寸")]
        public scaletype Unit
        {
            get
            {
                return usescale;
            }
            set
            {
                usescale = value;
                this.Refresh();
            }
        }
        [Browsable(true), Category("用户属性"), Description("设置每格网格所占的刻度数")]
        public GridUnitValue GridUnit
        {
            get
            {
                return useGirdUnit;
            }
            set 
            {
                useGirdUnit = value;
                this.Refresh();
            }
        }
        /// <summary>
        /// Sets c, which multiplies every ruler tick position; the new value takes effect on the
        /// repaint the setter triggers.
        /// </summary>
        [Browsable(true), Category("用户属性"), Description("设置显示比例")]
        public float Coefficient
        {
            get
            {
                return c;
            }
            set
            {
                c = value;
                this.Refresh();
            }
        }
        private void Calcsale()
        {
            pxwidth = 3.7f;
        }
        [Browsable(true), Category("用户属性"), Description("设置刻度尺横轴刻度的起始值")]
        public double StartX
        {
            get
            {
                return checkPaperWidth;
            }
            set
            {
                checkPaperWidth = value;
                this.Refresh();
            }
        }
        [Browsable(true), Category("用户属性"), Description("设置刻度尺纵轴刻度的起始值")]
        public double StartY
        {
            get
            {
                return checkPaperHeight;
            }
            set
            {
                checkPaperHeight = value;
                this.Refresh();
            }
        }
        [Browsable(true), Category("用户事件"), Description("当控件内部图形发生变化的时候触发")]
        public event PaperChangeHandle OnPaperChanged
        {
            add { PaperChanged += value; }
            remove { PaperChanged -= value; }
        }
        #endregion


        #region 用户定义的枚举
        public enum scaletype
        {
            centimeter = 0,
            inch = 1
        }
        public enum GridUnitValue
        {
            One = 1,
            Two = 2,
            Three = 3,
            Four = 4,
            Five = 5
        }
        #endregion
        /// <summary>
        /// 网格绘制主要函数
        /// </summary>
        /// <param name="Gph"></param>
        private void InitializeGraph(Graphics Gph)
        {
            DrawGrid(Gph);
        }
        /// <summary>
        /// 刻度尺横轴绘制函数
        /// </summary>
        /// <param name="objGraphics"></param>
        private void SetXAxis(Graphics objGraphics)
        {
            int curLeft = 0;
            int curTop = 0;
            int YOffset = 0;
            float useCoordinate = 0;
            float orgokCoordinate = useCoordinate;
            int i = 0;
            double countPage = checkPaperWidth;
            int crunt = 0;
            // Walks left to right, one tick per step, until the scaled position passes the
            // control's width; i counts the steps since the last long tick.
            while (orgokCoordinate <= this.Width)
            {
                // Every tenth step draws a 15-pixel tick at both the top and bottom edges and
                // labels it with a running value that grows by 10 each time. With StartX 0, c 1
                // and centimeters, the tick at 37 pixels is labeled 10 and the tick at 74 pixels
                // is labeled 20.
                if (i == 10)
                {
                    objGraphics.DrawLine(penG, curLeft + orgokCoordinate, curTop, YOffset + orgokCoordinate, curTop + 15);
                    objGraphics.DrawLine(penG, curLeft + orgokCoordinate, this.Height, YOffset + orgokCoordinate, this.Height - 15);

                    // Resetting i to 0 before the i++ below places the next long tick ten steps
                    // later, the same spacing as the first one.
                    i = 0;
                    countPage += 10;
                    objGraphics.DrawString(countPage.ToString(), font, this.currentRedBrush, curLeft + orgokCoordinate, 6);
                    objGraphics.DrawString(countPage.ToString(), font, this.currentRedBrush, curLeft + orgokCoordinate, this.Height - 16);

                }
                else
                    if (i == 5)
                    {
                        // The fifth step after each long tick gets a 9-pixel middle tick; all
                        // other steps get 6-pixel ticks.
                        objGraphics.DrawLine(penG, curLeft + orgokCoordinate, curTop, YOffset + orgokCoordinate, curTop + 9);
                        objGraphics.DrawLine(penG, curLeft + orgokCoordinate, this.Height, YOffset + orgokCoordinate, this.Height - 9);
                    }
                    else
                    {
                        objGraphics.DrawLine(penG, curLeft + orgokCoordinate, curTop, YOffset + orgokCoordinate, curTop + 6);
                        objGraphics.DrawLine(penG, curLeft + orgokCoordinate, this.Height, YOffset + orgokCoordinate, this.Height - 6);

                    }
                i++;
                // The position is added up unscaled and then multiplied by c, so scaling never
                // builds up across steps. An inch step is 2.54 × 3.7 ≈ 9.4 pixels before scaling.
                if (usescale == scaletype.centimeter)
                {
                    useCoordinate += pxwidth;
                    orgokCoordinate = useCoordinate * c;
                }
                else
                {
                    useCoordinate += 2.54f * pxwidth;
                    orgokCoordinate = useCoordinate * c;
                }
                crunt++;
            }
        }
        /// <summary>
        /// 刻度尺纵轴绘制函数
        /// </summary>
        /// <param name="objGraphics"></param>
        private void SetYAxis(Graphics objGraphics)
        {
            int curleft = 0;
            int curTop = 0;
            int YOffset = 0;
            int j = 0;
            float useCoordinate = 0;
            float orgokCoordinate = useCoordinate;
            double countPage = checkPaperHeight;
            // The vertical text direction makes the left and right ruler labels run along the
            // axis.
            StringFormat strformat = new StringFormat() { FormatFlags = StringFormatFlags.DirectionVertical };
            int crunt = 0;
            // Same tick pattern as SetXAxis, running top to bottom against the control's height
            // with the gray pen. Labels start from StartY and sit 6 pixels from the left edge and
            // 21 pixels from the right edge.
            while (orgokCoordinate <= this.Height)
            {
                if (j == 10)
                {
                    objGraphics.DrawLine(penL, curleft, YOffset + orgokCoordinate, curleft + 15, curTop + orgokCoordinate);
                    objGraphics.DrawLine(penL, this.Width, YOffset + orgokCoordinate, this.Width - 15, curTop + orgokCoordinate);
                    j = 0;
                    countPage += 10;
                    objGraphics.DrawString(countPage.ToString(), font, this.currentRedBrush, 6, orgokCoordinate, strformat);
                    objGraphics.DrawString(countPage.ToString(), font, this.currentRedBrush, this.Width - 21, orgokCoordinate, strformat);
                }
                else
                    if (j == 5)
                    {
                        objGraphics.DrawLine(penL, curleft, YOffset + orgokCoordinate, curleft + 9, curTop + orgokCoordinate);
                        objGraphics.DrawLine(penL, this.Width, YOffset + orgokCoordinate, this.Width - 9, curTop + orgokCoordinate);
                    }
                    else
                    {
                        objGraphics.DrawLine(penL, curleft, YOffset + orgokCoordinate, curleft + 6, curTop + orgokCoordinate);
                        objGraphics.DrawLine(penL, this.Width, YOffset + orgokCoordinate, this.Width - 6, curTop + orgokCoordinate);


                    }
                j++;
                if (usescale == scaletype.centimeter)
                {
                    useCoordinate += pxwidth;
                    orgokCoordinate = useCoordinate * c;
                }
                else
                {
                    useCoordinate += 2.54f * pxwidth;
                    orgokCoordinate = useCoordinate * c;
                }
                crunt++;
            }
        }
        /// <summary>
        /// 网格主图形绘制函数
        /// </summary>
        /// <param name="gg"></param>
        private void DrawGrid(Graphics gg)
        {
            Pen myPen = new Pen(Color.Gray, 1f);
            myPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            // With pxwidth 3.7 the dash pattern is {1, 17.5}, so each line shows a dot every 18.5
            // pixels, or five tick steps. Every line starts at x = −1, so the dots line up in
            // columns.
            myPen.DashPattern = new float[] { 1, pxwidth * 5 - 1 };
            
            // Horizontal lines are drawn at y = 18.5i − 1, that is −1, 17.5, 36 and so on. The
            // count comes from Width / pxwidth, so lines below the bottom edge land outside the
            // control and are clipped.
            for (int i = 0; i < this.Width / pxwidth; i++)
            {
                gg.DrawLine(myPen, -1, pxwidth * i * 5 - 1, this.Width, pxwidth * i * 5 - 1);
            }
        }

        /// <summary>
        /// Static, so one control is shared by every RuleAndGrid; it can be set from outside but
        /// read only inside the class.
        /// </summary>
        public static Control MainControl
        {
            private get { return mMainControl; }
            set { mMainControl = value; }
        }

        private static Control mMainControl;

        /// <summary>
        /// Left edge converted through ShareConver at 96 dpi. Reading floors the converted value
        /// and writing rounds the pixel result up, so a value written and then read back need not
        /// match exactly.
        /// </summary>
        public int PrintX
        {
            get { return (int)Math.Floor(ShareConver.pxTomm(this.Left, 96)); }
            set { this.Left = (int)Math.Ceiling(ShareConver.mmTopx((float)value, 96)); }
        }

        /// <summary>
        /// Same conversion and rounding as PrintX, applied to Top.
        /// </summary>
        public int PrintY
        {
            get { return (int)Math.Floor(ShareConver.pxTomm(this.Top, 96)); }
            set { this.Top = (int)Math.Ceiling(ShareConver.mmTopx((float)value, 96)); }
        }

        /// <summary>
        /// Same conversion and rounding as PrintX, applied to Width.
        /// </summary>
        public int PrintW
        {
            get { return (int)Math.Floor(ShareConver.pxTomm(this.Width, 96)); }
            set { this.Width = (int)Math.Ceiling(ShareConver.mmTopx((float)value, 96)); }
        }

        /// <summary>
        /// Same conversion and rounding as PrintX, applied to Height.
        /// </summary>
        public int PrintH
        {
            get { return (int)Math.Floor(ShareConver.pxTomm(this.Height, 96)); }
            set { this.Height = (int)Math.Ceiling(ShareConver.mmTopx((float)value, 96)); }
        }

        private decimal mPrintY;
        private decimal mPrintW;
        private decimal mPrintH;
    }

    public partial class RuleAndGrid
    {
        /// <summary>
        /// 必要的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are disposed only on an explicit dispose, not during finalization;
            // the base call always runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RuleAndGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RuleAndGrid";
            this.Size = new System.Drawing.Size(353, 206);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
