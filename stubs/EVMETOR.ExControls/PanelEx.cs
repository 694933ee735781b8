// Stand-in for EVMETOR.ExControls.UControl.PanelEx, an outside panel control that can't be had: a Panel that
// draws a one-pixel border in BorderColor on the side named by BorderType (Fill: all four sides, None: none).
// Only the members 010's MainForm uses.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EVMETOR.ExControls.UControl
{
    public class PanelEx : Panel
    {
        private Color borderColor = SystemColors.ControlDark;
        private DockStyle borderType = DockStyle.None;

        public PanelEx()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public PanelEx(IContainer container) : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; Invalidate(); }
        }

        public DockStyle BorderType
        {
            get { return borderType; }
            set { borderType = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int right = ClientSize.Width - 1;
            int bottom = ClientSize.Height - 1;
            using (Pen pen = new Pen(borderColor))
            {
                switch (borderType)
                {
                    case DockStyle.Top:
                        e.Graphics.DrawLine(pen, 0, 0, right, 0);
                        break;
                    case DockStyle.Bottom:
                        e.Graphics.DrawLine(pen, 0, bottom, right, bottom);
                        break;
                    case DockStyle.Left:
                        e.Graphics.DrawLine(pen, 0, 0, 0, bottom);
                        break;
                    case DockStyle.Right:
                        e.Graphics.DrawLine(pen, right, 0, right, bottom);
                        break;
                    case DockStyle.Fill:
                        e.Graphics.DrawRectangle(pen, 0, 0, right, bottom);
                        break;
                }
            }
        }
    }
}
