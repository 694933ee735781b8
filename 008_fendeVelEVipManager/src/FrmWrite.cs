/*
 * Runs the membership card issuing screen. A tree of VIP types is filled from VipTypeBLL. Picking
 * a type loads its members on a worker thread, while Search runs a filtered query on the UI
 * thread; either way the result goes into ListVipInfo, which the grid binds to. The user ticks
 * rows, which sets IsChoose on the list items. The write loop then writes each ticked card number
 * to a magnetic or IC card through ComFunc and, when that succeeds, marks the member as issued
 * through VipInfoBLL. Worker-thread UI updates go through small helpers that marshal to the UI
 * thread, and Export copies the grid into an Excel sheet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Linq;

using fendeVel.EVipManager.BLL;
using fendeVel.EVipManager.MOD;
using fendeVel.Infrastructure;

namespace fendeVel.EVipManager
{
    public partial class FrmWrite : Form, IPlugin
    {
        /// <summary>
        /// Supplies the rows of the type tree; it is used only when the tree is built.
        /// </summary>
        VipTypeBLL _vipTypeBll = new VipTypeBLL();
        /// <summary>
        /// A single instance is shared by the load thread, Search and the write loop. Its progress
        /// events are subscribed only for the length of each query.
        /// </summary>
        VipInfoBLL _vipInfoBll = new VipInfoBLL();

        /// <summary>
        /// Holds the list the grid is bound to. Row i of the grid is taken to show item i, and
        /// chkAll, CheckHasWriteCard and the write loop all rely on that.
        /// </summary>
        private List<t_rm_vip_info> _listVipInfo = null;

        public List<t_rm_vip_info> ListVipInfo
        {
            get { return _listVipInfo; }
            set { _listVipInfo = value; }
        }

        /// <summary>
        /// Starts at 0 and becomes 1 after the first AfterSelect, so the selection made while the
        /// tree is built does not start a load.
        /// </summary>
        int count = 0;

        public FrmWrite()
        {
            InitializeComponent();
        }
        private void FrmWrite_Load(object sender, EventArgs e)
        {
            // Wires the keyword box's Enter key here rather than in the designer, so Enter in that
            // box runs the same search as the button.
            initData();
            txtKeyWord.KeyUp += new KeyEventHandler(txtKeyWord_KeyUp);
        }
        private void txtKeyWord_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btnSearch_Click(sender, e);
            }
        }
        /// <summary>
        /// 写卡检测方法，当不允许写卡时弹出提示框
        /// </summary>
        /// <returns></returns>
        private bool TestWrite()
        {
            //获取卡类型
            string icOrMag = ComFunc.GetSysParm("pos_save_card_type", "");
            // Only these two setting values pass. Any other value, including an empty one, stops
            // both write buttons before a card is touched.
            if (!icOrMag.Equals("IC卡") && !icOrMag.Equals("磁卡或条码卡"))
            {
                MessageBox.Show("非[IC卡][磁卡或条码卡]类型不能写卡，请至[卡类设置]中设置！", RetailGlobal.AppName);
                return false;
            }
            return true;
        }
        public void initData()
        {
            // Product types 4, 5 and 9 get the Export button and the issued/not-issued filter. For
            // other types these stay hidden, rbAll keeps its designer default of checked, and so
            // every query runs with the flag "ALL".
            if (RetailGlobal.ProductType==4 || RetailGlobal.ProductType==5 || RetailGlobal.ProductType==9)
            {
                btnExport.Visible = true;
                label4.Visible = true;
                rbAll.Visible = true;
                rbComFlag1.Visible = true;
                rbComFlag0.Visible = true;
            }
            else
            {
                btnExport.Visible = false;
                label4.Visible = false;
                rbAll.Visible = false;
                rbComFlag1.Visible = false;
                rbComFlag0.Visible = false;
            }

            //加载会员类型
            InitVipTypeTree();
        }

        /// <summary>
        /// 初始化会员类型树
        /// </summary>
        public void InitVipTypeTree()
        {
            //先清空节点
            tvVipType.Nodes.Clear();

            //先增加根节点
            TreeNode rootNode = new TreeNode("会员卡类别");
            // The root's key "%%" is what gets passed as the type when the root is selected, both
            // for loading and for Search.
            rootNode.Name = "%%";
            DataTable dt = _vipTypeBll.GetVipTypeList();
            foreach (DataRow item in dt.Rows)
            {
                // Each child node shows type_name and uses the trimmed type_id as its Name.
                // AfterSelect and Search pass that Name on as the type key.
                TreeNode node = new TreeNode(item["type_name"].ToString().Trim());
                node.Name = item["type_id"].ToString().Trim();
                rootNode.Nodes.Add(node);
            }

            tvVipType.Nodes.Add(rootNode);

            tvVipType.ExpandAll();
            // As the Windows tree does on its own, the root starts selected (its AfterSelect only sets count).
            tvVipType.SelectedNode = rootNode;
        }

        private void tvVipType_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (count > 0)
            {
                TreeNode selectNode = e.Node;
                // A node whose Name is "-1" never triggers a load.
                if (selectNode == null || selectNode.Name.Equals("-1")) return;
                // The query runs on its own thread so the form stays responsive. Every UI change
                // it makes goes through the marshalling helpers below.
                Thread thr = new Thread(new ParameterizedThreadStart(LoadGirdView));
                thr.Name = "LoadGirdView";
                thr.Start(selectNode.Name);
            }
            count = 1;
        }
        private void LoadGirdView(object vipType)
        {
            // Serialises loads, so quick clicks through the tree run their queries one after
            // another instead of overlapping on the shared BLL and list.
            lock (this)
            {
                try
                {
                    // The tip panel is shown and input is locked before the query, so nothing can
                    // start a write or another search mid-load.
                    SetControlVisible(true);
                    SetControlEnable("pnCondition", false);
                    SetControlEnable("pnOperater", false);
                    SetControlEnable("dgvVipInfo", false);

                    // These handlers are added for this call only and removed in finally. Without
                    // the removal, repeated loads would stack handlers and each progress event
                    // would update the label several times.
                    _vipInfoBll.ShowVipInfoCountHandle += new VipInfoBLL.ShowVipInfoCount(_vipInfoBll_ShowVipInfoCountHandle);
                    _vipInfoBll.ListByTableViewHandle += new VipInfoBLL.DelegateListByTableView(_vipInfoBll_ListByTableViewHandle);

                    // The flag goes to the BLL, and the list is then filtered again here by
                    // com_flag. "1" counts as issued, and any other value, null included, counts
                    // as not issued.
                    string flag="ALL";
                    if (rbAll.Checked==true)
                    {
                         flag="ALL";
                    }
                    else if (rbComFlag1.Checked==true)
                    {
                        flag = "1";
                    }
                    else if (rbComFlag0.Checked == true)
                    {
                        flag = "0";
                    }

                    SetTipText("正在加载会员信息......");
                    // ToString gives the node Name handed to the thread, for example "%%" for the
                    // root.
                    ListVipInfo = _vipInfoBll.GetVipInfoByType(vipType.ToString(), flag);

                    if (rbComFlag1.Checked == true)
                    {
                        ListVipInfo = ListVipInfo.Where(a => a.com_flag == "1").ToList();
                    }
                    else if (rbComFlag0.Checked == true)
                    {
                        ListVipInfo = ListVipInfo.Where(a => a.com_flag != "1").ToList();
                    }

                    BindGridView();


                    // These recovery steps appear in both the success path and the catch, so the
                    // form is never left locked after a failed query.
                    SetControlVisible(false);
                    SetControlEnable("pnCondition", true);
                    SetControlEnable("pnOperater", true);
                    SetControlEnable("dgvVipInfo", true);
                }
                catch (Exception exc)
                {
                    LogHelper.GetLogger("Vip").Error(exc);
                    SetControlVisible(false);
                    SetControlEnable("pnCondition", true);
                    SetControlEnable("pnOperater", true);
                    SetControlEnable("dgvVipInfo", true);
                    MessageBox.Show(exc.Message);
                }
                finally
                {
                    _vipInfoBll.ShowVipInfoCountHandle -= new VipInfoBLL.ShowVipInfoCount(_vipInfoBll_ShowVipInfoCountHandle);
                    _vipInfoBll.ListByTableViewHandle -= new VipInfoBLL.DelegateListByTableView(_vipInfoBll_ListByTableViewHandle);
                }
            }
        }

        private void _vipInfoBll_ShowVipInfoCountHandle(DataTable dt)
        {
            // The BLL raises this event on the loading thread, so the handler calls itself again
            // on the UI thread and returns.
            if (this.InvokeRequired)
            {
                VipInfoBLL.ShowVipInfoCount scount = new VipInfoBLL.ShowVipInfoCount(_vipInfoBll_ShowVipInfoCountHandle);
                this.Invoke(scount, new object[] { dt });
                return;
            }
            // This local count hides the form's count field, so the tree's first-select switch is
            // not touched here. A null table is shown as 0.
            int count = 0;
            if (dt != null)
            {
                count = dt.Rows.Count;
            }
            SetTipText(string.Format("将加载会员信息数：{0}",count));
        }

        private void _vipInfoBll_ListByTableViewHandle(int count, int idx)
        {
            if (this.InvokeRequired)
            {
                VipInfoBLL.DelegateListByTableView handle = new VipInfoBLL.DelegateListByTableView(_vipInfoBll_ListByTableViewHandle);
                this.Invoke(handle, new object[] { count, idx });
                return;
            }

            // The message shows the total count and the number processed so far, for example 120
            // and 40.
            SetTipText(string.Format("会员信息总数：{0}，已处理：{1}", count, idx));
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindGridView()
        {
            if (dgvVipInfo.InvokeRequired)
            {
                BindGridViewDelegate mydelegate = new BindGridViewDelegate(BindGridView);
                this.Invoke(mydelegate);
                return;
            }
            // Turning auto-generation off keeps only the designer columns, which bind to list
            // properties through DataPropertyName.
            dgvVipInfo.AutoGenerateColumns = false;
            dgvVipInfo.DataSource = ListVipInfo;
            // Setting this to false raises CheckedChanged only if it was true, and that handler
            // then clears IsChoose on every item of the new list.
            chkAll.Checked = false;
            SetTipText("已加载会员信息...");
        }
        /// <summary>
        /// 写IC卡核心代码
        /// </summary>
        private void btnWriteSingle_Click(object sender, EventArgs e)
        {

            if (!TestWrite())
            {
                return;
            }
            string cardId = "";
            string cardNo = "";
            for (int i = 0; i < dgvVipInfo.RowCount; i++)
            {
                // Only the first ticked row is written. Its cell must hold true, which is the check
                // column's TrueValue.
                if (dgvVipInfo.Rows[i].Cells["colChoose"].Value.Equals(true))
                {
                    cardId = dgvVipInfo.Rows[i].Cells["colCardId"].Value.ToString();
                    cardNo = dgvVipInfo.Rows[i].Cells["colCardFlowno"].Value.ToString();
                    break;
                }
            }
            // A blank cardId means no row was ticked.
            if (cardId == "")
            {
                MessageBox.Show("请选择需要写卡的会员信息！");
                return;
            }
            if (string.IsNullOrEmpty(cardId))
                return;


            // The user must answer Yes before the reader is used.
            if (MessageBox.Show("您确认需要写会员卡" + cardNo + "吗？", RetailGlobal.AppName, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            string errMsg = string.Empty;
            // WriteCard returns errMsg already filled, either with a failure reason or with its
            // success text.
            if (WriteCard(this, cardId, cardNo, ref errMsg))
            {
                MessageBox.Show("写卡成功！", RetailGlobal.AppName);
                return;
            }
            MessageBox.Show(errMsg, RetailGlobal.AppName);
        }

        /// <summary>
        /// 检测列表中是否有选中的卡
        /// </summary>
        private bool CheckHasWriteCard()
        {
            if (ListVipInfo == null || ListVipInfo.Count < 0)
                return false;
            // Reads IsChoose from the list rather than from the grid cells, so ticks only count
            // once they have reached the bound items.
            for (int i = 0; i < ListVipInfo.Count; i++)
            {
                t_rm_vip_info vipInfo = ListVipInfo[i];
                if (vipInfo.IsChoose)
                    return true;

            }
            return false;
        }

        /// <summary>
        /// 写IC卡核心代码
        /// </summary>
        private void btnWriteMuch_Click(object sender, EventArgs e)
        {
            if (!TestWrite())
            {
                return;
            }

            if (!CheckHasWriteCard())
            {
                MessageBox.Show("请选择需要写卡的卡号。", RetailGlobal.AppName);
                return;
            }

            // The thread only starts DoWirteMuchCard, which immediately marshals itself back to
            // the UI thread.
            Thread thr = new Thread(new ThreadStart(fun));
            thr.Name = "writemuch";
            thr.Start();
        }
        private void fun()
        {
            DoWirteMuchCard(this);
        }
        private delegate void Myinvoke(IWin32Window win);

        private void DoWirteMuchCard(IWin32Window win)
        {
            // Because of this Invoke, the whole write loop and its message boxes run on the UI
            // thread while the starting thread waits.
            if (this.InvokeRequired)
            {
                Myinvoke fun = new Myinvoke(DoWirteMuchCard);
                this.Invoke(fun, new object[] { win }); ;
                return;
            }

            // The tree is disabled here as well as the panels, so the list cannot be replaced
            // while it is being walked.
            SetControlVisible(true);
            SetControlEnable("tvVipType", false);
            SetControlEnable("pnCondition", false);
            SetControlEnable("pnOperater", false);
            SetControlEnable("dgvVipInfo", false);

            for (int i = 0; i < ListVipInfo.Count; i++)
            {
                t_rm_vip_info vipInfo = ListVipInfo[i];
                if (vipInfo.IsChoose)
                {
                    // Selects and scrolls to the row for this item. This assumes row i still shows
                    // item i.
                    SetGidViewSlected(i);

                    // The flag is fetched per card from the BLL instead of read from the list's
                    // com_flag. If the user answers No, only this card is skipped.
                    string strComFlag = _vipInfoBll.GetOneVipComflag(vipInfo.card_id);
                    if (strComFlag == "1")
                    {
                        string message = string.Format("当前卡号{0}已经发过卡，是否继续发卡！", vipInfo.card_no);
                        DialogResult result = MessageBox.Show(win, message, RetailGlobal.AppName, MessageBoxButtons.YesNo);
                        if (result == DialogResult.No)
                            continue;//要跳过，循环 
                    }                   

                    SetTipText("正在写卡" + vipInfo.card_no + "......");
                    string errMsg = string.Empty;
                    bool cancel = false;
                    // Each failure asks the user what to do. Yes retries the same card, No leaves
                    // errMsg holding the failure and moves to the next card, and Cancel sets
                    // cancel so the outer loop ends.
                    while (!WriteCard(win, vipInfo.card_id, vipInfo.card_no, ref errMsg))
                    {
                        string message = string.Format("{0}是否重写{1}？\n是：重写； 否： 继续下一张； 取消：退出写卡",
                            errMsg, vipInfo.card_no);
                        DialogResult result = MessageBox.Show(win, message, RetailGlobal.AppName, MessageBoxButtons.YesNoCancel);
                        if (result == DialogResult.Yes)
                            continue;

                        if (result == DialogResult.No)
                            break;

                        cancel = true;
                        break;
                    }

                    if (cancel)
                        break;

                    // Matches the exact text WriteCard sets on success, so a card the user skipped
                    // after a failure gets no success message.
                    if (errMsg == "写卡成功！")
                    {
                        MessageBox.Show("卡号：" + vipInfo.card_no + "写卡成功！", RetailGlobal.AppName);
                    }
                }
            }

            // These steps run after the loop ends normally or after Cancel, so the form is always
            // unlocked again.
            SetControlVisible(false);
            SetControlEnable("tvVipType", true);
            SetControlEnable("pnCondition", true);
            SetControlEnable("pnOperater", true);
            SetControlEnable("dgvVipInfo", true);
        }

        private void SetTipText(string text)
        {
            // The form's own handle decides: a hidden child's handle may first be made on the load thread.
            if (this.InvokeRequired)
            {
                SetControlTextDelegate delgate = new SetControlTextDelegate(SetTipText);
                this.Invoke(delgate,new object[]{text});
                return;

            }
            lbTipText.Text = text;
        }
        /// <summary>
        /// Shows or hides the panel that holds the red progress label.
        /// </summary>
        private void SetControlVisible(bool value)
        {
            if (this.InvokeRequired)
            {
                SetControlVisibleDelegate delgate = new SetControlVisibleDelegate(SetControlVisible);
                this.Invoke(delgate, new object[] { value });
                return;

            }
            pnShowTip.Visible = value;
        }
        /// <summary>
        /// Maps a fixed name to its control. An unknown name returns before any marshalling, and a
        /// known one is looked up again when the call re-runs on the UI thread.
        /// </summary>
        private void SetControlEnable(string controlName,bool value)
        {
            Control control=null;
            switch (controlName)
            {
                case "tvVipType":
                    control = tvVipType;
                    break;
                case "pnCondition":
                    control = pnCondition;
                    break;
                case "pnOperater":
                    control = pnOperater;
                    break;
                case "dgvVipInfo":
                    control = dgvVipInfo;
                    break;
            }
            if (control == null) return;
            if (this.InvokeRequired)
            {
                SetControlEnableDelegate delgate = new SetControlEnableDelegate(SetControlEnable);
                this.Invoke(delgate, new object[] { controlName,value });
                return;

            }
            control.Enabled = value;
        }
        /// <summary>
        /// Selects the row and scrolls so that up to three rows above it stay visible. For index 5
        /// the top row is 2, and for index 2 it is 1. For index 1 no offset gives a value above 0,
        /// so row 1 stays at the top.
        /// </summary>
        private void SetGidViewSlected(int index)
        {
            if (dgvVipInfo.InvokeRequired)
            {
                SetGidViewSlectedDelegate deltate = new SetGidViewSlectedDelegate(SetGidViewSlected);
                this.Invoke(deltate, new object[] { index });
                return;
            }
            dgvVipInfo.Rows[index].Selected = true;
            int showRow = index;
            for (int i = 3; i > 0; i--)
            {
                if (index - i > 0)
                {
                    showRow = index - i;
                    break;
                }
            }

            dgvVipInfo.FirstDisplayedScrollingRowIndex = showRow;

        }

        /// <summary>
        /// Writes one card, then records the issue. It returns true only when both the card write
        /// and UpdateComFlag succeed, and errMsg always carries the text for the caller to show.
        /// </summary>
        private bool WriteCard(IWin32Window win, string cardId, string cardNo, ref string errMsg)
        {
            errMsg = string.Empty;
            bool isOk = false;
            string strCardId = string.Empty;

            // An empty card id returns false with errMsg left empty.
            if (string.IsNullOrEmpty(cardId))
                return false;

            //获取卡类型（与 TestWrite 同一系统参数），CardType==1则为磁卡
            string cardType = ComFunc.GetSysParm("pos_save_card_type", "") == "磁卡或条码卡" ? "1" : "0";
            // The magnetic or barcode path writes the id directly. Every other setting value takes
            // the IC path, which first reads the card.
            if (cardType == "1")
            {
                // cardId is passed by ref, so whatever the write call leaves in it is what
                // UpdateComFlag receives below.
                isOk = ComFunc.WriteCardNoToMag(ref cardId, ref errMsg);
            }
            else
            {
                //从IC卡获取卡号
                isOk = ComFunc.GetCardNoFromIC(ref strCardId, ref errMsg, "", "Write");
                // If the IC read fails, the function returns at once, keeping the reader's own
                // errMsg.
                if (!isOk)
                {
                    return false;
                }

                // A non-empty number read from the card means it already holds data. Answering No
                // returns false with errMsg still holding whatever the read call left.
                if (!string.IsNullOrEmpty(strCardId))
                {
                    if (MessageBox.Show(win,
                        "当前卡已被使用，卡号是：" + cardNo.Trim() + "，是否覆盖当前信息？", RetailGlobal.AppName,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                    {
                        return false;
                    }
                }

                //写IC卡

                isOk = ComFunc.WriteCardNoToIC(ref cardId, ref errMsg);
            }
            if (isOk)
            {
                //写卡成功后，更新发卡标识
                if (_vipInfoBll.UpdateComFlag(cardId, ref errMsg))
                {
                    // The caller compares against this exact text, so changing it here means
                    // changing it in DoWirteMuchCard too.
                    errMsg = "写卡成功！";
                    return true;
                }
                else
                {
                    errMsg = "更新发卡标示失败，请重新写卡！";
                    return false;
                }
            }

            // Fallback text for a failed write that reported no reason.
            if (errMsg == string.Empty) errMsg = "写卡失败！";
            return false;
        }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            // Updates both the cell and the bound item, because the write loop reads IsChoose from
            // ListVipInfo. Indexing by grid row assumes the list and the rows line up one to one.
            bool value = chkAll.Checked;
            for (int i = 0; i < dgvVipInfo.Rows.Count; i++)
            {
                dgvVipInfo["colChoose", i].Value = value;
                ListVipInfo[i].IsChoose = value;
            }
        }
        /// <summary>
        /// 显示行号
        /// </summary>
        private void dgvVipInfo_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            // The rectangle spans the row header minus a 4-pixel right margin, so the number sits
            // just inside the header edge.
            System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(e.RowBounds.Location.X,
                e.RowBounds.Location.Y,
                dgvVipInfo.RowHeadersWidth - 4,
                e.RowBounds.Height);

            // Draws the row index plus one, so the first row (index 0) shows "1", right-aligned
            // and centred vertically in the header font and colour.
            TextRenderer.DrawText(e.Graphics,
                (e.RowIndex + 1).ToString(),
                dgvVipInfo.RowHeadersDefaultCellStyle.Font,
                rectangle,
                dgvVipInfo.RowHeadersDefaultCellStyle.ForeColor,
                TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }
        /// <summary>
        /// 查询
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The grey hint text is treated as no keyword, so the hint is never sent as a search
            // term.
            string vipId = txtKeyWord.Text.Trim();
            if (vipId == "关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话进行查询")
                vipId = "";

            try
            {

                // Unlike a tree selection, Search queries on the UI thread, so the form waits
                // until the BLL returns.
                SetTipText("正在加载会员信息......");
                _vipInfoBll.ShowVipInfoCountHandle += new VipInfoBLL.ShowVipInfoCount(_vipInfoBll_ShowVipInfoCountHandle);
                _vipInfoBll.ListByTableViewHandle += new VipInfoBLL.DelegateListByTableView(_vipInfoBll_ListByTableViewHandle);
                string flag = "ALL";
                if (rbAll.Checked == true)
                {
                    flag = "ALL";
                }
                else if (rbComFlag1.Checked == true)
                {
                    flag = "1";
                }
                else if (rbComFlag0.Checked == true)
                {
                    flag = "0";
                }

                // Passes the selected node's key, the issue flag, the end ID box, the start ID box
                // and the keyword, in that order.
                ListVipInfo = _vipInfoBll.GetVipInfoByType(tvVipType.SelectedNode.Name, flag, txtCardIDEnd.Text.Trim(),
                    txtCardIDStart.Text.Trim(), vipId);

                // Applies the same issued/not-issued filtering on com_flag as the type load does.
                if (rbComFlag1.Checked == true)
                {
                    ListVipInfo = ListVipInfo.Where(a => a.com_flag == "1").ToList();
                }
                else if (rbComFlag0.Checked == true)
                {
                    ListVipInfo = ListVipInfo.Where(a => a.com_flag != "1").ToList();
                }
            }
            catch (Exception exc)
            {
                LogHelper.GetLogger("Vip").Error(exc);
                MessageBox.Show(exc.Message);
            }
            finally
            {
                _vipInfoBll.ShowVipInfoCountHandle -= new VipInfoBLL.ShowVipInfoCount(_vipInfoBll_ShowVipInfoCountHandle);
                _vipInfoBll.ListByTableViewHandle -= new VipInfoBLL.DelegateListByTableView(_vipInfoBll_ListByTableViewHandle);
            }

            // The grid is rebound even when the query threw. In that case ListVipInfo still holds
            // the previous list, because the assignment never ran.
            dgvVipInfo.AutoGenerateColumns = false;
            dgvVipInfo.DataSource = ListVipInfo;
            chkAll.Checked = false;
        }

        #region IPlugin 成员

        /// <summary>
        /// The host opens the screen as a modal dialog, so this call returns only when the form
        /// closes.
        /// </summary>
        public void LoadPlugin()
        {
            ShowDialog();
        }

        public string PluginName
        {
            get { return "会员发卡"; }
        }

        public bool IsShow
        {
            // Reports whether the form is currently visible, which is true only while the dialog
            // is open.
            get { return this.Visible; }
        }

        #endregion

        //清空制卡密码
        private void btnClear_Click(object sender, EventArgs e)
        {
            // With MultiSelect off and full-row selection, at most one row is selected, and that
            // row's member ID is the one cleared.
            if (dgvVipInfo.SelectedRows.Count <=0 )
            {
                MessageBox.Show("请选择需要清除的会员信息！");
                return;
            }
            string cardIc = dgvVipInfo.SelectedRows[0].Cells["colCardId"].Value.ToString();

            if (string.IsNullOrEmpty(cardIc))
                return;


            if (MessageBox.Show("您确认需要清除会员卡" + cardIc + "吗？", RetailGlobal.AppName, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            string errMs = string.Empty;
            // Hands the member ID to ComFunc.BlankOut. On failure, that call's message is shown as
            // it is.
            if (ComFunc.BlankOut(cardIc,ref errMs))
            {
                MessageBox.Show("清除会员卡成功！", RetailGlobal.AppName);
                return;
            }
            MessageBox.Show(errMs, RetailGlobal.AppName);
        }

        private void FrmWrite_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape closes the form, which ends the modal ShowDialog started by LoadPlugin.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        private void txtKeyWord_Enter(object sender, EventArgs e)
        {
            // Enter, Leave and Search compare against the same hint text, so all three must stay
            // identical for the placeholder to work.
            if (txtKeyWord.Text == "关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话进行查询")
                txtKeyWord.Text = "";
            txtKeyWord.ForeColor = System.Drawing.Color.Black;
            txtKeyWord.Select();
        }

        private void txtKeyWord_Leave(object sender, EventArgs e)
        {
            // An empty box gets the grey hint back when focus leaves it.
            if (txtKeyWord.Text == "")
            {
                txtKeyWord.Text = "关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话进行查询";
                txtKeyWord.ForeColor = System.Drawing.Color.Silver;
            }
        }

        private void btnReadC_Click(object sender, EventArgs e)
        {
            // Opens the reader settings as a modal dialog. This screen waits until it is closed.
            FrmCardSetup frmcs= new FrmCardSetup();
            frmcs.ShowDialog();
        }

        private void txtCardIDStart_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with a non-empty start ID moves focus to the end ID box.
            if (e.KeyCode == Keys.Enter && this.txtCardIDStart.Focused && !string.IsNullOrEmpty(this.txtCardIDStart.Text.Trim()))
            {
                this.txtCardIDEnd.Focus();
            }
        }

        private void txtCardIDEnd_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter with a non-empty end ID runs the search at once.
            if (e.KeyCode == Keys.Enter && this.txtCardIDEnd.Focused && !string.IsNullOrEmpty(this.txtCardIDEnd.Text.Trim()))
            {
                this.btnSearch_Click(sender, e);
            }
        }

        //导出会员信息
        private void btnExport_Click(object sender, EventArgs e)
        {

            // Exports the grid as it is currently bound. Passing 1 puts one header row above the
            // data.
            ExportExcel("会员信息.xls", this.dgvVipInfo, 1);

        }

        /// <summary>
        /// Needs a local Excel installation, reached through COM interop. It copies every grid
        /// column, hidden ones and the tick column included, into the first sheet, then saves a
        /// copy to the chosen path.
        /// </summary>
        private void ExportExcel(string fileName, DataGridView dgv, int titleRowCount)
        {
            string A_dirStr = "";
            SaveFileDialog save =new SaveFileDialog();
            save.DefaultExt = "xls";
            save.Filter = "Excel文件|*.xls";
            save.FileName = fileName;
            save.ShowDialog();
            A_dirStr = save.FileName;

            // A chosen path is rooted. On cancel, FileName stays the bare default name.
            if (!System.IO.Path.IsPathRooted(A_dirStr)) return; //被点了取消 
            Microsoft.Office.Interop.Excel.Application xlApp;
            try
            {
                // If Excel cannot be created, the user sees a message and no file is written.
                xlApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
            }
            catch (Exception)
            {

                MessageBox.Show("无法创建Excel对象，可能您的机子未安装Excel");
                return;
            }

            Microsoft.Office.Interop.Excel.Workbooks workbooks = xlApp.Workbooks;
            Microsoft.Office.Interop.Excel.Workbook workbook = workbooks.Add(Microsoft.Office.Interop.Excel.XlWBATemplate.xlWBATWorksheet);
            Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)workbook.Worksheets[1];//取得sheet1

            for (int i = 0; i <= dgv.Columns.Count - 1; i++)
            {
                //写入标题
                worksheet.Cells[1, i + 1] = dgv.Columns[i].HeaderText;
            }
            for (int i = 0; i <= dgv.Rows.Count - 1; i++)
            {
                for (int j = 0; j <= dgv.Columns.Count - 1; j++)
                {
                    // With titleRowCount set to 1, grid row 0 goes to sheet row 2. The text format
                    // is applied to the cell before its value is written.
                    Microsoft.Office.Interop.Excel.Range range = worksheet.get_Range(worksheet.Cells[i + (1 + titleRowCount), j + 1],
                                                           worksheet.Cells[i + (1 + titleRowCount), j + 1]);
                    range.NumberFormatLocal = "@";//采用文本格式，以保证数字前面的0不被舍弃
                    //写入内容
                    worksheet.Cells[i + (1 + titleRowCount), j + 1] = SIString.TryStr(dgv.Rows[i].Cells[j].Value);

                }
                // Processes window messages after each row, so the form keeps painting during a
                // long export.
                System.Windows.Forms.Application.DoEvents();
            }
            worksheet.Columns.EntireColumn.AutoFit();//列宽自适应

            if (A_dirStr != "")
            {
                try
                {
                    // Marking the workbook as saved stops Excel from asking to save when Quit
                    // runs. SaveCopyAs still writes the file.
                    workbook.Saved = true;
                    workbook.SaveCopyAs(A_dirStr); //保存 
                }
                catch (Exception ex)
                {

                    MessageBox.Show("导出文件时出错,文件可能正被打开！n" + ex.Message);
                }
            }
            // Closes the Excel instance in every case, whether or not the save threw.
            xlApp.Quit();
            GC.Collect();//强行销毁 

            MessageBox.Show("导出到Excel成功", "提示", MessageBoxButtons.OK);
        }
    }
}
