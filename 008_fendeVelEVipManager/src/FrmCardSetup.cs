/*
 * Edits four card-reader settings in one dialog. On load, each combo box shows the local config
 * value, or the system parameter when the config has none. Save writes all four back to the local
 * config only, then closes the dialog with OK.
 */
using System;
using System.Windows.Forms;
using fendeVel.Infrastructure;

namespace fendeVel.EVipManager
{
    /// <summary>
    /// 读卡器设置：卡类型、读卡器型号、波特率、接口，保存到本机配置文件（读卡时先读配置，再读系统参数）
    /// </summary>
    public partial class FrmCardSetup : Form
    {
        public FrmCardSetup()
        {
            InitializeComponent();
        }

        private void FrmCardSetup_Load(object sender, EventArgs e)
        {
            cbIcType.Text = GetParm("pos_save_ictype");
            cbReadType.Text = GetParm("pos_save_Read_type");
            cbBaud.Text = GetParm("pos_save_Read_s");
            cbPort.Text = GetParm("pos_save_Read_Coe");
        }

        /// <summary>
        /// 取当前设置：配置文件优先，没有时取系统参数
        /// </summary>
        private static string GetParm(string key)
        {
            string value = Gfunc.GetConfigValue(key, "").Trim();
            // Blank config values fall back, so saving an empty box makes the next load show the
            // system parameter again.
            if (value.Length > 0)
            {
                return value;
            }
            return ComFunc.GetSysParm(key, "").Trim();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Gfunc.SaveConfigValue("pos_save_ictype", cbIcType.Text.Trim());
            Gfunc.SaveConfigValue("pos_save_Read_type", cbReadType.Text.Trim());
            Gfunc.SaveConfigValue("pos_save_Read_s", cbBaud.Text.Trim());
            Gfunc.SaveConfigValue("pos_save_Read_Coe", cbPort.Text.Trim());
            MessageBox.Show("读卡器设置已保存！", RetailGlobal.AppName);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing this way returns Cancel, because the button's DialogResult is Cancel.
            this.Close();
        }
    }
}
