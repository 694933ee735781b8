namespace fendeVel.PricePrint.Properties
{
    /// <summary>
    /// 强类型资源类：读取 Properties/Resources.resx 中的图片（清单资源名 fendeVel.PricePrint.Properties.Resources.resources）
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.CompilerServices.CompilerGenerated()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("fendeVel.PricePrint.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap add_ct_item
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("add_ct_item", resourceCulture); }
        }

        internal static System.Drawing.Bitmap delete_ct_item
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("delete_ct_item", resourceCulture); }
        }

        internal static System.Drawing.Bitmap document_open
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("document_open", resourceCulture); }
        }

        internal static System.Drawing.Bitmap exit
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("exit", resourceCulture); }
        }

        internal static System.Drawing.Bitmap finish
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("finish", resourceCulture); }
        }

        internal static System.Drawing.Bitmap get_item
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("get_item", resourceCulture); }
        }

        internal static System.Drawing.Bitmap graph
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("graph", resourceCulture); }
        }

        internal static System.Drawing.Bitmap gtk_remove
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("gtk_remove", resourceCulture); }
        }

        internal static System.Drawing.Bitmap preview
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("preview", resourceCulture); }
        }

        internal static System.Drawing.Bitmap print
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("print", resourceCulture); }
        }

        internal static System.Drawing.Bitmap printsetup
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("printsetup", resourceCulture); }
        }

        internal static System.Drawing.Bitmap refresh
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("refresh", resourceCulture); }
        }
    }
}
