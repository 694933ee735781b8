using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using fendeVel.Infrastructure;
using fendeVel.VipManager.MOD;
using fendeVel.VipManager.BLL;


namespace fendeVel.VipManager
{
    public partial class FrmStorage : FrmParent , IPlugin
    {
        t_rm_vip_info _model = new t_rm_vip_info();
        VipInfoBLL _vipInfoBll = new VipInfoBLL();
        public FrmStorage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 功能：启动加载
        /// </summary>
        private void FrmStorage_Load(object sender, EventArgs e)
        {
            lbCardNo.Text = "";
            lbFlowNo.Text = "";
            lbMemo.Text = "";
            lbMoney.Text = "";
            lbSfz.Text = "";
            lbStatus.Text = "";
            lbTel.Text = "";
            lbTime.Text = "";
            lbVipName.Text = "";
            lbLeftMoney.Text = "";
            txtCardNo.Focus();
            string LoginInput = ComFunc.GetSysParm("pos_key_input_sav", "0");
            if (LoginInput.Equals("0"))
            {
                txtCardNo.ReadOnly = true;
            }
            bool isFavTo = ComFunc.GetSysParm("vip_sav_favouramt", "1").Equals("0") ? false : true;
            if (isFavTo)
            {
                txtYh.Enabled = false;
            }
            else
            {
                txtYh.Enabled = true;
            }
        }

        /// <summary>
        /// 功能：查询储值卡按钮事件
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            string errMsg = string.Empty;
            if (!SeachVipInfo(out errMsg))
            {
                MessageBox.Show(errMsg, AppInfo.AppName);
                return;
            }
            txtStorMoney.Focus();
        }

        /// <summary>
        /// 功能：存储
        /// </summary>
        /// <remarks>
        /// 接受查询结果
        /// 检查充值金额是否正确、优惠金额是否正确
        /// 写表t_fa_viptrjnl
        /// 改VIP的表余额t_rm_vip_info
        /// </remarks>
        private void btnStorMoney_Click(object sender, EventArgs e)
        {
            txtSj.Enabled = false;
            string strSj = txtSj.Text;
            string flowno = "";
            Decimal decSj = 0;
            try
            {
                if (txtCardNo.Text.Trim().Equals(""))
                {
                    MessageBox.Show("请输入需要充值的卡号！", AppInfo.AppName);
                    txtSj.Enabled = true;
                    return;
                }
                if (!Decimal.TryParse(strSj, out decSj))
                {
                    MessageBox.Show("请输入正确的实收金额！", AppInfo.AppName);
                    txtSj.Enabled = true;
                    return;
                }
                string isSavePlus = ComFunc.GetSysParm("pos_sav_plus", "");//等于1正数卡充值
                if (!isSavePlus.Equals("1") && decSj < 0)
                {
                    MessageBox.Show("输入充值金额不能为负！", AppInfo.AppName);
                    txtSj.Enabled = true;
                    return;
                }
                Decimal decJfFavMoney = 0;//本次充值获取的优惠金额，计算实收金额使用
                Decimal decStorMoney = 0;//用于赋值给充值金额
                bool isFavTo = ComFunc.GetSysParm("vip_sav_favouramt", "1").Equals("0") ? false : true;
                if (!isFavTo)//不允许更改优惠金额
                {
                    Decimal.TryParse(txtYh.Text.Trim(), out decJfFavMoney);
                    txtStorMoney.Text = (decSj + decJfFavMoney).ToString("#0.00");//充值金额需要用户输入,保证充值金额大于0
                    Decimal.TryParse(txtStorMoney.Text.Trim(), out decStorMoney);
                }
                else
                {
                    if (decSj > 0)//计算应得优惠金额
                    {
                        _vipInfoBll.GetFavMoney(decSj, ref decJfFavMoney);
                        decStorMoney = decSj + decJfFavMoney;
                        if (decStorMoney < 0) decStorMoney = 0;
                    }
                }
                string errMsg = string.Empty;
                if (!SeachVipInfo(out errMsg))
                {
                    MessageBox.Show(errMsg, AppInfo.AppName);
                    txtSj.Enabled = true;
                    return;
                }
                txtYh.Text = decJfFavMoney.ToString("#0.00");
                txtStorMoney.Text = decStorMoney.ToString("#0.00");
                _model.FavMoney = decJfFavMoney;//充值优惠金额
                _model.RealMoney = decSj;//充值金额
                _model.memo = txtMemo.Text.Trim();//充值备注
                errMsg = string.Empty;
                bool isStorOk = _vipInfoBll.SaveMoney(_model, decStorMoney, out errMsg, out flowno);
                if (!isStorOk)
                {
                    MessageBox.Show(errMsg, AppInfo.AppName);
                    txtSj.Enabled = true;
                    return;
                }
                lbLeftMoney.Text = _model.residual_amt.ToString();
                lbMoney.Text = decSj.ToString("#0.00");
                lbTime.Text = _model.DtMakeTime.ToString("yyyy-MM-dd HH:mm:ss");
                lbMemo.Text = txtMemo.Text;
                MessageBox.Show("充值成功！", AppInfo.AppName);
                lbFlowNo.Text = flowno;
                txtSj.Text = "";
                txtStorMoney.Text = "";
                txtYh.Text = "";
                txtMemo.Text = "";
                txtCardNo.Focus();
                txtSj.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误:" + ex.Message, AppInfo.AppName);
                txtSj.Enabled = true;
            }
        }

        /// <summary>
        /// 功能：充值金额离开获取优惠金额
        /// </summary>
        private void txtStorMoney_Leave(object sender, EventArgs e)
        {
            string strSj = txtStorMoney.Text;
            Decimal decSj = 0, decFav = 0;
            try
            {
                if (!Decimal.TryParse(strSj, out decSj))
                {
                    return;
                }
                string issaveplus = ComFunc.GetSysParm("pos_sav_plus", "");//等于1正数卡充值
                if (!issaveplus.Equals("1") && decSj < 0)
                {
                    return;
                }
                if (decSj > 0)
                {
                    _vipInfoBll.GetFavMoney(decSj, ref decFav);
                }
                Decimal decMoney = 0;
                decMoney = decSj - decFav;
                if (decMoney < 0) decMoney = 0;
                txtYh.Text = decFav.ToString("#0.00");
                txtSj.Text = decMoney.ToString("#0.00");
                _model.FavMoney = decFav;//充值优惠金额
                _model.RealMoney = decMoney;//充值金额
                _model.memo = txtMemo.Text.Trim();//充值备注
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误:" + ex.Message, AppInfo.AppName);
            }
        }

        /// <summary>
        /// 描述：检查储值卡是否合法，状态是否异常
        /// </summary>
        private bool SeachVipInfo(out string errMsg)
        {
            errMsg = string.Empty;
            if (txtCardNo.Text.Trim().Equals(""))
            {
                errMsg = "请输入需要充值的卡号！";
                return false;
            }
            _model = _vipInfoBll.GetVipInfoByCardNo(txtCardNo.Text.Trim());
            if (_model != null)
            {
                lbCardNo.Text = _model.card_id;
                lbFlowNo.Text = "";
                lbMemo.Text = "";
                lbMoney.Text = "";
                lbSfz.Text = _model.social_id;
                lbStatus.Text = _model.cardStatusText;
                lbTel.Text = _model.vip_add;
                lbTime.Text = "";
                lbVipName.Text = _model.vip_name;
                lbLeftMoney.Text = _model.residual_amt;
                return true;
            }
            else
            {
                errMsg = "储值卡查询失败，可能原因：\r\n1.卡ID不存在；\r\n2.卡状态不正常；\r\n3.此卡非储值卡。";
                return false;
            }
        }

        /// <summary>
        /// 功能：从IC卡中读取卡
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            string errMsg = string.Empty;
            string cardNo = string.Empty;
            if (!ComFunc.GetCardNoFromIC(ref cardNo, ref errMsg, "Red"))
            {
                MessageBox.Show(errMsg, AppInfo.AppName);
                return;
            }
            txtCardNo.Text = cardNo;
            this.btnSearch_Click(null, null);
        }

        public void LoadPlugin()
        {
            this.ShowDialog();
        }

        public string PluginName
        {
            get { return "储值卡充值"; }
        }

        private void FrmStorage_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (MessageBox.Show("确认关闭当前窗口吗？", AppInfo.AppName) == DialogResult.OK)
                {
                    this.Close();
                }
            }
        }

        private void TextBox_GetFocus(object sender, EventArgs e)
        {
            TextBox txtbox = sender as TextBox;
            if (txtbox != null) //选中
            {
                txtbox.Select(0, txtbox.Text.Length);
            }
        }

        private void TextBox_Clicked(object sender, EventArgs e)
        {
            TextBox txtbox = sender as TextBox;
            if (txtbox != null) //选中
            {
                txtbox.Select(0, txtbox.Text.Length);
            }
        }

        private void TxtStorMoney_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.txtStorMoney_Leave(null, null);
            }
        }

        private void btnCardSetup_Click(object sender, EventArgs e)
        {
            FrmCardSetup frm = new FrmCardSetup();
            frm.ShowDialog();
        }

        private void txtCardNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.btnSearch_Click(null, null);
                if (txtSj.Enabled)
                {
                    txtSj.Focus();
                }
            }
        }

        private void txtSj_Leave(object sender, EventArgs e)
        {
            string strSj = txtSj.Text;
            Decimal decSj = 0, decFav = 0;
            try
            {
                if (!Decimal.TryParse(strSj, out decSj))
                {
                    return;
                }
                string issaveplus = ComFunc.GetSysParm("pos_sav_plus", "");//等于1正数卡充值
                if (!issaveplus.Equals("1") && decSj < 0)
                {
                    return;
                }
                bool isFavTo = ComFunc.GetSysParm("vip_sav_favouramt", "1").Equals("0") ? false : true;
                if (!isFavTo)//不允许更改优惠金额
                {
                    Decimal.TryParse(txtYh.Text.Trim(), out decFav);
                    txtStorMoney.Text = (decSj + decFav).ToString("#0.00");//充值金额需要用户输入,保证充值金额大于0
                    return;
                }
                if (decSj > 0)
                {
                    _vipInfoBll.GetFavMoney(decSj, ref decFav);
                }
                Decimal decMoney = 0;
                decMoney = decSj + decFav;
                if (decMoney < 0) decMoney = 0;
                txtYh.Text = decFav.ToString("#0.00");
                txtStorMoney.Text = decMoney.ToString("#0.00");
                _model.FavMoney = decFav;//充值优惠金额
                _model.RealMoney = decSj;//充值金额
                _model.memo = txtMemo.Text.Trim();//充值备注
            }
            catch (Exception ex)
            {
                MessageBox.Show("错误:" + ex.Message, AppInfo.AppName);
            }
        }

        private void txtSj_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.txtSj_Leave(null, null);
                if (txtYh.Enabled)
                {
                    txtYh.Focus();
                }
            }
        }

        private void txtYh_Leave(object sender, EventArgs e)
        {
            this.txtSj_Leave(null, null);
        }

        private void txtYh_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.txtSj_Leave(null, null);
            }
        }
    }
}
