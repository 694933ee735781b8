/*
 * Implements a modal form for recharging stored-value member cards. The operator looks up a card
 * by typing its number or reading it from an IC reader; the lookup fills the member panel and
 * caches the record in _model. Leaving the amount box, or pressing Enter in it, previews the gift
 * amount, gift points and number of gift periods. The recharge button checks the inputs again,
 * recomputes those values, saves through VipInfoBLL and then clears the form, so a new search is
 * needed before the next recharge. Which extra steps run depends on RetailGlobal.ProductType and
 * Config.isXnProduct.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using fendeVel.EVipManager.BLL;
using fendeVel.Infrastructure;
using fendeVel.EVipManager.MOD;
using fendeVel.Infrastructure.Com;

namespace fendeVel.EVipManager
{
    public partial class FrmStorage : FrmParent, IPlugin
    {
        /// <summary>
        /// Product type codes compared with RetailGlobal.ProductType. The three codes turn on the
        /// gift-period field and the typed point rule; dlPos and dlHOS share branches, and HOSPOS
        /// has separate branches with the same effect.
        /// </summary>
        private const int dlPos = 4;
        private const int HOSPOS = 8;
        private const int dlHOS = 9;

        /// <summary>
        /// Card record shared between SeachVipInfo, which replaces it on each search, and
        /// btnStorMoney_Click, which saves against it and adjusts its residual_amt. It is null
        /// after a lookup that finds nothing.
        /// </summary>
        private t_rm_vip_info _model = new t_rm_vip_info();
        private VipInfoBLL _vipInfoBll = new VipInfoBLL();
        public FrmStorage()
        {
            InitializeComponent();
        }


        #region form
        private void FrmStorage_Load(object sender, EventArgs e)
        {
            //付款方式（在 Load 中加载：构造时不访问后台，插件扫描只读 PluginName）
            cbPayName.Items.Clear();
            // Filter passed to GetPaymentInfo: enabled payment methods that are either the listed
            // codes or have a memo other than the system default, excluding WZF, sorted by pay_way
            // descending.
            string sel = " pay_flag = '0' and (pay_way in('RMB','ZFB','WXF','CRD') OR pay_memo<>'系统默认') and pay_way<>'WZF'  order by pay_way desc ";
            PosBLL pos = new PosBLL();
            List<t_bd_payment_info> pay = pos.GetPaymentInfo(sel);
            // A null result becomes an empty list, so the binding still succeeds and the selection
            // step below is skipped.
            if (pay == null)
            {
                pay = new List<t_bd_payment_info>();
            }
            this.cbPayName.DataSource = pay;
            this.cbPayName.DisplayMember = "pay_name";
            this.cbPayName.ValueMember = "pay_way";
            if (this.cbPayName.Items.Count > 0)
            {
                this.cbPayName.SelectedIndex = 0;
            } 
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
            txtSendCnt.Text = "1";
            txtCardNo.Focus();
            // For any other product type, the gift-period box and its label are hidden, and the
            // gift-points field is moved into their slot.
            if (RetailGlobal.ProductType !=dlPos && RetailGlobal.ProductType != dlHOS && RetailGlobal.ProductType != HOSPOS)
            {
                txtSendCnt.Visible = false;
                label19.Visible = false;
                label18.Location = new System.Drawing.Point(211, 78);
                txtSendIntegral.Location = new System.Drawing.Point(286, 77);
            }
            LResidualIntegral.Text = string.Empty;
            LAccumulativeIntegral.Text = string.Empty;
            LUsedIntegral.Text = string.Empty;
            // With pos_key_input_sav missing or "0", the card box cannot be typed into. btnRead
            // can still fill it, because setting Text from code ignores ReadOnly.
            string temhead = ComFunc.GetSysParm("pos_key_input_sav", "0");
            if (temhead.Equals("0"))
            {
                txtCardNo.ReadOnly = true; //表示禁用输入新
            }
        }
        #endregion

        #region button
        /// <summary>
        /// Also called with null arguments by btnRead_Click and by Enter in the card box. It passes
        /// an empty search type, so the use-count check in SeachVipInfo does not run.
        /// </summary>
        private void btnSearch_Click(object sender, System.EventArgs e)
        {
            string errMsg = string.Empty;
            if (!SeachVipInfo(out errMsg, ""))
            {
                MessageBox.Show(errMsg, RetailGlobal.AppName);
                return;
            }
            txtStorMoney.Focus();
        }

        private void btnStorMoney_Click(object sender, EventArgs e)
        {
            // The counter is increased on every click, including clicks that fail validation
            // below.
            RetailGlobal.PayCardNum++;
            // The button stays disabled while the recharge runs, and every exit path below enables
            // it again.
            this.btnStorMoney.Enabled = false;
            string payMoney = txtStorMoney.Text;
            string flowNo = "";
            decimal sumMoney = 0;
            decimal trueMoney = 0;
            try
            {
                if (txtCardNo.Text.Trim().Equals(""))
                {
                    MessageBox.Show("请输入需要充值的卡号！", RetailGlobal.AppName);
                    this.btnStorMoney.Enabled = true;
                    return;
                }
                // Requires a successful search first: lbCardNo is set only by SeachVipInfo and is
                // cleared after each recharge. If the last lookup returned null, the _model access
                // throws and the outer catch reports it.
                if (lbCardNo.Text.Trim().Equals("") || String.IsNullOrEmpty(_model.card_id) || String.IsNullOrEmpty(_model.card_no))
                {
                    MessageBox.Show("请重新查询会员信息后再试！", RetailGlobal.AppName);
                    this.btnStorMoney.Enabled = true;
                    return;
                }
                if (!decimal.TryParse(payMoney, out sumMoney))
                {
                    MessageBox.Show("请输入正确的充值金额！", RetailGlobal.AppName);
                    this.btnStorMoney.Enabled = true;
                    return;
                }
                if (!decimal.TryParse(txtSj.Text.Trim(), out trueMoney))
                {
                    MessageBox.Show("请输入正确的实收金额！", RetailGlobal.AppName);
                    this.btnStorMoney.Enabled = true;
                    return;
                }
                // Only when pos_sav_plus is "1" are negative (refund-like) amounts allowed; zero
                // is rejected in every case.
                string temhead = ComFunc.GetSysParm("pos_sav_plus", "");
                if (!temhead.Equals("1"))
                {
                    if (sumMoney < 0)
                    {
                        MessageBox.Show("输入充值金额不能为负！", RetailGlobal.AppName);
                        this.btnStorMoney.Enabled = true;
                        return;
                    }
                }
                if (sumMoney == 0)
                {
                    MessageBox.Show("输入充值金额不能为零！", RetailGlobal.AppName);
                    this.btnStorMoney.Enabled = true;
                    return;
                }
                string errMsg = string.Empty;
                // Stops a recharge against a card number edited after the search, because _model
                // still holds the searched card.
                if (!string.IsNullOrEmpty(lbCardNo.Text.Trim()) && txtCardNo.Text.Trim() != lbCardNo.Text.Trim())
                {
                    MessageBox.Show("当前输入卡ID与查询卡ID不一致，请重新输入查询！", RetailGlobal.AppName);
                    this.btnStorMoney.Enabled = true;
                    return;
                }
                //取赠送金额
                txtSj.Text = trueMoney.ToString("#0.00");
                // Gift values are recomputed here rather than taken from the preview, because the
                // amount may have changed without the Leave handler running. Parsing cannot fail,
                // because this is the same text that TryParse accepted above.
                txtSendAmt.Text = _vipInfoBll.getSendAmt(decimal.Parse(txtStorMoney.Text),
                    RetailGlobal.BranchNo, txtCardNo.Text.Trim()).ToString("#0.00");
                //取赠送积分
                if (RetailGlobal.ProductType == dlPos ||RetailGlobal.ProductType == HOSPOS || RetailGlobal.ProductType == dlHOS  )
                {
                    txtSendIntegral.Text = _vipInfoBll.GetRechargeSentAccType(decimal.Parse(txtStorMoney.Text),
                                                                         decimal.Parse(txtSendAmt.Text),
                                                                         RetailGlobal.BranchNo).ToString("#0.00");
                }
                else
                {
                    txtSendIntegral.Text = _vipInfoBll.GetRechargeSentAcc(decimal.Parse(txtStorMoney.Text),
                                                                      decimal.Parse(txtSendAmt.Text),
                                                                      RetailGlobal.BranchNo).ToString("#0.00");
                }
                // The total now includes the gift: recharge 100 with gift 20 gives sumMoney 120.
                sumMoney += decimal.Parse(txtSendAmt.Text);  
                _model.memo = txtMemo.Text.Trim();
                // Stays 1 for product types without gift periods; both save calls receive it.
                decimal sendCnt = 1;
                //多送期数
                if (RetailGlobal.ProductType == dlPos || RetailGlobal.ProductType == dlHOS)
                {
                    // When more than one period is returned, the gift is taken back out of the
                    // total. In the example, sumMoney returns to 100, and the gift is passed
                    // separately as the per-unit amount together with sendCnt.
                    sendCnt = _vipInfoBll.GetRechargeSendCnt(decimal.Parse(txtStorMoney.Text),
                                                                      decimal.Parse(txtSendAmt.Text),
                                                                      RetailGlobal.BranchNo);
                    if (sendCnt > 1 )
                    {
                        sumMoney -= decimal.Parse(txtSendAmt.Text);  //此处期数多送，总额需要减去单位赠送金额，再加上期数总额
                    }
                }
                //多送期数         
                if (RetailGlobal.ProductType == HOSPOS)
                {
                    sendCnt = _vipInfoBll.GetRechargeSendCnt(decimal.Parse(txtStorMoney.Text),
                                                                      decimal.Parse(txtSendAmt.Text),
                                                                      RetailGlobal.BranchNo);
                    if (sendCnt > 1)
                    {
                        sumMoney -= decimal.Parse(txtSendAmt.Text);  //此处期数多送，总额需要减去单位赠送金额，再加上期数总额
                    }
                }
                errMsg = string.Empty;
                // Throws if the payment list is empty and nothing is selected; the outer catch
                // shows the error.
                string payWay = cbPayName.SelectedValue.ToString();//付款方式
                bool succ = false;
                //充值赠送积分规则处理
                if (Config.isXnProduct())
                {
                    //充值金额+赠送*期数
                    succ = _vipInfoBll.SaveMoneyIfXN(_model, sumMoney, trueMoney, payWay,
                                                    decimal.Parse(txtSendIntegral.Text.Trim()), out errMsg, out flowNo, sendCnt, decimal.Parse(txtSendAmt.Text));
                }
                else
                {
                    //充值金额+赠送*期数
                    succ = _vipInfoBll.SaveMoney(_model, sumMoney, trueMoney, payWay,
                                                  decimal.Parse(txtSendIntegral.Text.Trim()), out errMsg, out flowNo, sendCnt, decimal.Parse(txtSendAmt.Text));
                }
                if (!succ)
                {
                    MessageBox.Show(errMsg, RetailGlobal.AppName);
                    this.btnStorMoney.Enabled = true;
                    return;
                }
                decimal sendAmt = 0;
                decimal yuqsendAmt = 0;
                //充值后刷新余额
                if (RetailGlobal.ProductType == dlPos  || RetailGlobal.ProductType == dlHOS)
                {
                    if (sendCnt > 1)
                    {
                        // Share of the gift for one period, truncated to cents. For example, gift
                        // 20 over 3 periods: 20/3*100 = 666.66…, cast to 666, then /100 gives
                        // 6.66, which is added to the cached balance.
                        sendAmt = (int)(decimal.Parse(txtSendAmt.Text) / sendCnt * 100) / 100m;
                        _model.residual_amt = (decimal.Parse(_model.residual_amt) + sendAmt).ToString();
                    }
                }
                if (RetailGlobal.ProductType == HOSPOS)
                {
                    if (sendCnt > 1)
                    {
                        yuqsendAmt = (int)(decimal.Parse(txtSendAmt.Text) / sendCnt * 100) / 100m;
                        _model.residual_amt = (decimal.Parse(_model.residual_amt) + yuqsendAmt).ToString();
                    }
                }
                // The labels set here are visible only while the success message is open; all of
                // them are cleared right after it closes.
                lbLeftMoney.Text = _model.residual_amt;
                lbMoney.Text = sumMoney.ToString("#0.00");
                lbTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                lbMemo.Text = txtMemo.Text;
                // Adds the gift points to the point totals shown by the last search. This relies
                // on the labels holding numbers, which SeachVipInfo sets.
                LResidualIntegral.Text = (decimal.Parse(txtSendIntegral.Text) + decimal.Parse(LResidualIntegral.Text)).ToString("#0.00");
                LAccumulativeIntegral.Text = (decimal.Parse(txtSendIntegral.Text) + decimal.Parse(LAccumulativeIntegral.Text)).ToString("#0.00");
                MessageBox.Show("充值成功！", RetailGlobal.AppName);

                lbFlowNo.Text = flowNo;
                txtSj.Text = "";
                txtStorMoney.Text = "";
                txtSendAmt.Text = "";
                txtMemo.Text = "";
                txtCardNo.Focus();
                txtSendCnt.Text = "1";
                this.btnStorMoney.Enabled = true;
                txtSendIntegral.Text = string.Empty;
                // Clearing the card fields empties lbCardNo, so the check at the top forces a new
                // search before the next recharge.
                txtCardNo.Text = "";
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
                LResidualIntegral.Text = string.Empty;
                LAccumulativeIntegral.Text = string.Empty;
                LUsedIntegral.Text = string.Empty;
            }
            catch (Exception er)
            {
                // Any parse or service exception ends up here; the button is enabled again so the
                // operator can retry.
                MessageBox.Show("错误:" + er.Message, RetailGlobal.AppName);
                this.btnStorMoney.Enabled = true;
            }
        }

        /// <summary>
        /// Preview only: parse failures and disallowed negatives return silently, and nothing is
        /// saved. It runs on focus loss and through TxtStorMoney_KeyDown on Enter.
        /// </summary>
        private void txtStorMoney_Leave(object sender, EventArgs e)
        {
            string payMoney = txtStorMoney.Text;
            decimal sumMoney = 0;
            decimal trueMoney = 0;
            try
            {
                if (!decimal.TryParse(payMoney, out sumMoney))
                {
                    return;
                }
                string temhead = ComFunc.GetSysParm("pos_sav_plus", "");
                if (!temhead.Equals("1"))
                {
                    if (sumMoney < 0)
                    {
                        return;
                    }
                }
                if (txtCardNo.Text.Trim().Equals(""))
                {
                    MessageBox.Show("请输入需要充值的卡号！", RetailGlobal.AppName);
                    return;
                }
                decimal shiP = 0;

                // trueMoney is still zero here, so the received amount defaults to the recharge
                // amount, floored at zero. For example, "-5" with negatives allowed shows 0.00.
                shiP = sumMoney - trueMoney;
                if (shiP < 0)
                {
                    shiP = 0;
                }
                txtSj.Text = shiP.ToString("#0.00");
                //取赠送金额                
                txtSendAmt.Text = _vipInfoBll.getSendAmt(decimal.Parse(txtStorMoney.Text),
                    RetailGlobal.BranchNo, txtCardNo.Text.Trim()).ToString("#0.00");
                //取赠送积分
                if (RetailGlobal.ProductType == dlPos || RetailGlobal.ProductType == dlHOS || RetailGlobal.ProductType == HOSPOS )
                {
                    txtSendIntegral.Text = _vipInfoBll.GetRechargeSentAccType(decimal.Parse(txtStorMoney.Text),
                                                                         decimal.Parse(txtSendAmt.Text),
                                                                         RetailGlobal.BranchNo).ToString("#0.00");
                }
                else
                {
                    txtSendIntegral.Text = _vipInfoBll.GetRechargeSentAcc(decimal.Parse(txtStorMoney.Text),
                                                                      decimal.Parse(txtSendAmt.Text),
                                                                      RetailGlobal.BranchNo).ToString("#0.00");
                }
                //多送期数
                if (RetailGlobal.ProductType == dlPos || RetailGlobal.ProductType == dlHOS)
                {
                    decimal sendCnt = _vipInfoBll.GetRechargeSendCnt(decimal.Parse(txtStorMoney.Text),
                                                                      decimal.Parse(txtSendAmt.Text),
                                                                      RetailGlobal.BranchNo);
                    // A count below 1 leaves the previously shown count unchanged.
                    if (sendCnt >= 1)
                    {
                        txtSendCnt.Text = sendCnt.ToString();
                    }
                }
                //多送期数
                if (RetailGlobal.ProductType == HOSPOS)
                {
                    decimal sendCnt = _vipInfoBll.GetRechargeSendCnt(decimal.Parse(txtStorMoney.Text),
                                                                      decimal.Parse(txtSendAmt.Text),
                                                                      RetailGlobal.BranchNo);
                    if (sendCnt >= 1)
                    {
                        txtSendCnt.Text = sendCnt.ToString();
                    }
                }
                _model.memo = txtMemo.Text.Trim();
            }
            catch (Exception er)
            {
                MessageBox.Show("错误:" + er.Message, RetailGlobal.AppName);
            }
        }
        #endregion

        #region func
        /// <summary>
        /// Looks up the card and fills the member panel. It returns false with a message in errMsg
        /// when the card number is empty, when the lookup returns null, or when seachType is
        /// "StorMoney" and use_num is below 1.
        /// </summary>
        bool SeachVipInfo(out string errMsg, string seachType)
        {
            errMsg = string.Empty;            
            if (txtCardNo.Text.Trim().Equals(""))
            {
                errMsg = "请输入需要充值的卡号！";
                return false;
            }
            // Replaces the shared record even on failure, so a failed lookup leaves _model null.
            _model = _vipInfoBll.GetVipInfoByCardNo(txtCardNo.Text.Trim());
            //后台验证不会返回对象，为了容错，这里继续加了为空判断
            if (_model != null)
            {
                if (_model.use_num < 1 && seachType == "StorMoney" )
                {
                    errMsg = "会员卡限用次数小于或等于零，不允许充值！";
                    return false;                    
                }
                lbCardNo.Text = _model.card_id;
                lbFlowNo.Text = "";
                lbMemo.Text = "";
                lbMoney.Text = "";
                lbSfz.Text = _model.social_id;
                lbStatus.Text = _model.cardStatusTextEshop;
                lbTel.Text = _model.vip_add;
                lbTime.Text = "";
                lbVipName.Text = _model.vip_name;
                lbLeftMoney.Text = _model.residual_amt;

                this.LAccumulativeIntegral.Text = _model.acc_num.ToString();
                // Remaining points are accumulated minus used; for example, 500 accumulated and
                // 120 used shows 380.
                this.LResidualIntegral.Text = (_model.acc_num - _model.dec_num).ToString();
                this.LUsedIntegral.Text = _model.dec_num.ToString();

                return true;
            }
            errMsg = "储值卡查询失败，可能原因：\r\n1.卡ID不存在；\r\n2.卡状态不正常；\r\n3.此卡非储值卡。";
            return false;
        }

        public void GetVipInfo(string cardNo)
        { }
        #endregion

        #region me
        /// <summary>
        /// 读卡卡号
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            string errMsg = string.Empty;
            string pwd = string.Empty;
            string js1 = string.Empty;
            ComFunc.GetCardPwd(ref js1, ref errMsg);
            // On success, the card number read from the reader comes back in pwd. On failure, the
            // reader's error is shown and the card box is left unchanged.
            if (!ComFunc.GetCardNoFromIC(ref pwd, ref errMsg,"", "Red"))
            {
                MessageBox.Show(errMsg, RetailGlobal.AppName);
                return;
            }
            txtCardNo.Text = pwd;
            // Runs the same search as the button, so reading a card immediately fills the member
            // panel.
            this.btnSearch_Click(null, null);
        }

        #region IPlugin
        /// <summary>
        /// Entry point used by the plugin host; the form runs as a modal dialog.
        /// </summary>
        public void LoadPlugin()
        {
            this.ShowDialog();
        }
        public string PluginName
        {
            get { return "储值卡充值"; }
        }
        #endregion
        #endregion

        /// <summary>
        /// Escape asks before closing. The message box has only an OK button, so dismissing it
        /// returns OK and the form closes.
        /// </summary>
        private void FrmStorage_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (MessageBox.Show("确认关闭当前窗口吗？", RetailGlobal.AppName) == DialogResult.OK)
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Selects the whole text when focus enters, so typing replaces the old value; the click
        /// handler below does the same after a mouse click.
        /// </summary>
        private void TextBox_GetFocus(object sender, EventArgs e)
        {
            TextBox currFocus = sender as TextBox;
            if (currFocus != null)
            {
                currFocus.Select(0, currFocus.Text.Length);
            }
        }

        private void TextBox_Clicked(object sender, EventArgs e)
        {
            TextBox currFocus = sender as TextBox;
            if (currFocus != null)
            {
                currFocus.Select(0, currFocus.Text.Length);
            }
        }

        /// <summary>
        /// Enter in the amount box runs the gift preview without moving focus.
        /// </summary>
        private void TxtStorMoney_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.txtStorMoney_Leave(null, null);
            }
        }

        /// <summary>
        /// Opens the card-reader settings dialog modally; nothing on this form is refreshed
        /// afterwards.
        /// </summary>
        private void btnReadC_Click(object sender, EventArgs e)
        {
            FrmCardSetup dlgx = new FrmCardSetup();
            dlgx.ShowDialog();
        }

        private void txtCardNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                this.btnSearch_Click(null, null);
            }
        }

        /// <summary>
        /// The helper's result is assigned to Handled, and a true result suppresses the typed
        /// character; txtSj shares this handler.
        /// </summary>
        private void txtStorMoney_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = KeyPressHelper.NumberDotTextbox_KeyPress(sender, e);
        }

        /// <summary>
        /// Same pattern for the card box, using the helper that accepts only numbers and letters.
        /// </summary>
        private void txtCardNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = KeyPressHelper.OnlyInputNumberAndLetter_KeyPress(sender, e);
        }
    }
}
