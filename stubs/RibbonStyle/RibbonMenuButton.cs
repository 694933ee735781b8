// Stand-in for RibbonStyle.RibbonMenuButton, an outside ribbon-look button that can't be had: a plain Button
// keeping the look settings MainForm assigns, with the image above the text when ImageLocation is Top and,
// for a SplitDropDown button, its ContextMenuStrip opened by a click below SplitDistance.
// Only the members 010's MainForm uses.
using System.Drawing;
using System.Windows.Forms;

namespace RibbonStyle
{
    public class RibbonMenuButton : Button
    {
        public enum e_arrow { None, Down }
        public enum e_groupPos { None, Left, Center, Right, Top, Bottom }
        public enum e_imagelocation { None, Top, Bottom, Left, Right }
        public enum e_showbase { Yes, No, Always }
        public enum e_splitbutton { None, SplitDropDown }

        private e_imagelocation imageLocation = e_imagelocation.Left;

        public e_arrow Arrow { get; set; }
        public e_groupPos GroupPos { get; set; }
        public e_showbase ShowBase { get; set; }
        public e_splitbutton SplitButton { get; set; }
        public Color ColorBase { get; set; }
        public Color ColorBaseStroke { get; set; }
        public Color ColorOn { get; set; }
        public Color ColorOnStroke { get; set; }
        public Color ColorPress { get; set; }
        public Color ColorPressStroke { get; set; }
        public int FadingSpeed { get; set; }
        public int ImageOffset { get; set; }
        public int Radius { get; set; }
        public int SplitDistance { get; set; }
        public bool IsPressed { get; set; }
        public bool KeepPress { get; set; }
        public Point MaxImageSize { get; set; }
        public Point MenuPos { get; set; }
        public string Title { get; set; }

        public e_imagelocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                switch (value)
                {
                    case e_imagelocation.Top: TextImageRelation = TextImageRelation.ImageAboveText; break;
                    case e_imagelocation.Bottom: TextImageRelation = TextImageRelation.TextAboveImage; break;
                    case e_imagelocation.Right: TextImageRelation = TextImageRelation.TextBeforeImage; break;
                    case e_imagelocation.Left: TextImageRelation = TextImageRelation.ImageBeforeText; break;
                    default: TextImageRelation = TextImageRelation.Overlay; break;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            if (SplitButton == e_splitbutton.SplitDropDown && ContextMenuStrip != null
                && mevent.Button == MouseButtons.Left && mevent.Y > SplitDistance)
            {
                ContextMenuStrip.Show(this, new Point(MenuPos.X, Height + MenuPos.Y));
            }
        }
    }
}
