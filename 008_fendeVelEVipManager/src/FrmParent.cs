using System.Windows.Forms;

namespace fendeVel.EVipManager
{
    /// <summary>
    /// 窗体基类：窗体先收到按键（子窗体的 KeyUp 处理 Esc 关闭）
    /// </summary>
    public class FrmParent : Form
    {
        public FrmParent()
        {
            this.KeyPreview = true;
        }
    }
}
