/*
 * Main window that lists module names and opens the chosen one through PluginPresenter. On Load
 * the presenter fills the list, which ShowModules copies into the list box. A double-click or the
 * Open button sends the selected text back to the presenter, and errors are logged and shown.
 */
using fendeVel.Infrastructure;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace fendeVel.Main
{
    /// <summary>
    /// 主窗体：列出 plugins 目录中的功能模块，双击或点"打开"运行所选模块.
    /// </summary>
    public partial class FrmMain : Form, IPluginView
    {
        private PluginPresenter presenter;
        private List<string> moduleNames = new List<string>();

        public FrmMain()
        {
            InitializeComponent();
            this.Text = RetailGlobal.AppName;
            presenter = new PluginPresenter(this);
        }

        public void SetModules(List<string> moduleNames)
        {
            // Keeps the caller's list itself rather than a copy, so the list box only changes when
            // ShowModules runs again.
            this.moduleNames = moduleNames;
        }

        public void ShowModules()
        {
            lstModules.Items.Clear();
            foreach (string name in moduleNames)
            {
                lstModules.Items.Add(name);
            }
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            // Must come before ShowModules; until the presenter supplies a list, the empty one
            // made with the field is shown.
            presenter.InitModules();
            ShowModules();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // The list box's DoubleClick also runs this handler, so a double-click on empty space
            // lands here too.
            if (lstModules.SelectedItem == null)
            {
                MessageBox.Show("请选择功能模块", "提示");
                return;
            }
            try
            {
                // The selected item is the name string added in ShowModules.
                presenter.LoadModuleByName(lstModules.SelectedItem.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.GetLogger("Main").Error(ex);
                MessageBox.Show(ex.Message, "提示");
            }
        }
    }
}
