/*
 * Lets an operator pick VIP members and write their member IDs onto IC cards. On load the type
 * tree is filled from VipTypeBLL. Choosing a type loads its members on a worker thread, while the
 * search button loads them directly; both paths set ListVipInfo as the grid's data source. The
 * IsChoose flag on each t_rm_vip_info, bound to the choose column, drives batch writing, which
 * walks ListVipInfo in order and calls WriteCard for each chosen member. The Set* helpers send
 * control changes back to the UI thread, so worker code can call them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using fendeVel.Infrastructure;
using fendeVel.VipManager.BLL;
using fendeVel.VipManager.MOD;

namespace fendeVel.VipManager
{
    public partial class FrmWrite : Form, IPlugin
    {             
        #region 成员变量

        /// <summary>
        /// Members currently shown in the grid, set by both LoadGirdView and btnSearch_Click. Batch
        /// writing and the select-all box index into this list by row position, so it must stay in
        /// the same order as the grid rows.
        /// </summary>
        private List<t_rm_vip_info> _listVipInfo;
   
        VipTypeBLL _vipTypeBll = new VipTypeBLL();
        VipInfoBLL _vipInfoBll = new VipInfoBLL();

        #endregion

        #region 属性

        /// <summary>
        /// The grid's DataSource is this same list object, so changes to IsChoose here and in the
        /// grid's check column act on the same records.
        /// </summary>
        public List<t_rm_vip_info> ListVipInfo
        {
            get { return _listVipInfo; }
            set { _listVipInfo = value; }
        }

        #endregion
    

        #region 构造函数
        public FrmWrite()
        {
            InitializeComponent();
        }
        #endregion

        #region 窗体事件

        #region 窗体加载事件
        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmWrite_Load(object sender, EventArgs e)
        {           
            // Fills the type tree only; no members are loaded until a tree node is selected after
            // load or a search is run.
            initData();                       
            // Pressing Enter in the keyword box runs the same search as the button.
            txtKeyWord.KeyUp += new KeyEventHandler(txtKeyWord_KeyUp);
        }
        #endregion

        private void txtKeyWord_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnSearch_Click(sender, e);
            }
        }

        #endregion

        #region 私有方法

        #region 查看卡管理中是否是IC卡
        /// <summary>
        /// 查看卡管理中是否是IC卡
        /// </summary>
        private bool TestWrite()
        {
            // The card type is a system parameter; a missing value falls back to an empty string,
            // which fails the comparison and blocks writing.
            string cardType = ComFunc.GetSysParm("pos_save_card_type", "");
            if (!cardType.Equals("IC卡"))
            {
                MessageBox.Show("非IC卡类型不能写卡，请至[卡类设置]中设置！", AppInfo.AppName);
                return false;
            }

            return true;

        }
        #endregion
        #endregion

        #region 公开方法

        #region 初始化数据

        #region 数据初始化

        /// <summary>
        /// Single entry point for loading the form's data; currently it only builds the type tree.
        /// </summary>
        public void initData()
        {
            InitVipTypeTree();
        }
        #endregion

        #region 初始化树状结构
        /// <summary>
        /// 初始化树状结构
        /// </summary>
        public void InitVipTypeTree()
        {
            // Clearing first keeps repeated calls from stacking duplicate roots.
            tvVipType.Nodes.Clear();
            //默认值
            TreeNode root = new TreeNode("会员卡类别");
            // The root's key "%%" is passed to GetVipInfoByType like any type id when the root is
            // selected.
            root.Name = "%%";
            DataTable dtVipType = _vipTypeBll.GetVipTypeList();
            foreach (DataRow rowVipType in dtVipType.Rows)
            {
                TreeNode node = new TreeNode(rowVipType["type_name"].ToString().Trim());
                // Each child node's Name holds the type_id, which AfterSelect passes on as the
                // query key, while Text shows the trimmed type_name.
                node.Name = rowVipType["type_id"].ToString().Trim();
                root.Nodes.Add(node);
            }

            tvVipType.Nodes.Add(root);
            tvVipType.ExpandAll();
        }
        #endregion

        #region 树节点改变，重新加载查询结果


        /// <summary>
        /// Stays 0 until the first AfterSelect and is 1 from then on, so the first selection event
        /// is skipped and only later selections load members.
        /// </summary>
        private int count = 0;

        private void tvVipType_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (count > 0)
            {
                TreeNode node = e.Node;

                // Nodes with no selection or a Name of "-1" load nothing.
                if (node == null || node.Name.Equals("-1"))
                {
                    return;
                }

                // Loading runs off the UI thread so the form stays responsive; the node's Name is
                // the thread argument that LoadGirdView receives as vipType.
                System.Threading.Thread thread = new System.Threading.Thread(LoadGirdView);
                thread.Name = "LoadGirdView";
                thread.Start(node.Name);
            }
            count = 1;
        }
        #endregion

        #region 加载结果

        /// <summary>
        /// Runs on a worker thread. lock(this) makes overlapping loads from fast tree clicks run
        /// one after another instead of interleaving. Inputs are disabled and the tip panel is
        /// shown during the query, then restored, all through the marshalling helpers.
        /// </summary>
        private void LoadGirdView(object vipType)
        {         
            lock (this)
            {
                SetControlVisible(true);
                SetControlEnable("pnCondition", false);
                SetControlEnable("pnOperater", false);
                SetControlEnable("dgvVipInfo", false);
                SetTipText("正在加载会员信息......");

                // The query runs on the worker thread; only the binding below is sent back to the
                // UI thread.
                ListVipInfo = _vipInfoBll.GetVipInfoByType(vipType.ToString());
                BindGridView();

                SetTipText("");
                SetControlVisible(false);
                SetControlEnable("pnCondition", true);
                SetControlEnable("pnOperater", true);
                SetControlEnable("dgvVipInfo", true);
            }
        }


        #endregion

        #region BindGridView

        /// <summary>
        /// 绑定会员列表
        /// </summary>
        private void BindGridView()
        {
            // When called from the worker thread, the method re-enters itself on the UI thread
            // through Invoke, which blocks until binding finishes.
            if (dgvVipInfo.InvokeRequired)
            {
                BindGridViewDelegate bindGrid = new BindGridViewDelegate(BindGridView);
                this.Invoke(bindGrid);
            }
            else
            {
                // Columns come from the designer's DataPropertyName mapping, so auto-generation is
                // turned off to avoid extra columns.
                dgvVipInfo.AutoGenerateColumns = false;
                dgvVipInfo.DataSource = ListVipInfo;
                // A new list starts with the select-all box cleared.
                chkAll.Checked = false;
            }
        }

        #endregion

        #endregion

        #region 发卡

        #region 单一会员写卡


        /// <summary>
        /// 写卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteSingle_Click(object sender, EventArgs e)
        {

            #region 查看卡管理中是否是IC卡
            if (!TestWrite())
            {
                return;
            }
            #endregion

            string cardId = "";
            string cardNo = "";

            // Takes only the first row whose choose cell holds "1"; any later chosen rows are
            // ignored.
            for (int i = 0; i < dgvVipInfo.RowCount;i++ )
            {
                if (dgvVipInfo.Rows[i].Cells["colChoose"].Value.ToString() == "1")
                {
                    cardId = dgvVipInfo.Rows[i].Cells["colCardId"].Value.ToString();
                    cardNo = dgvVipInfo.Rows[i].Cells["colCardFlowno"].Value.ToString();
                    break;
                }
            }

            if (cardId == "")
            {
                MessageBox.Show("请选择需要写卡的会员信息！");
                return;
            }            

            if (cardId == null || cardId == "")
            {
                return;
            }

            // Confirmation names the card number, while the write itself uses the member ID.
            if (MessageBox.Show("您确认需要写会员卡" + cardNo + "吗？", AppInfo.AppName, MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            string errorMessage = string.Empty;
            // WriteCard fills errorMessage on failure, and that text is shown to the user as is.
            if (WriteCard(this, cardId, cardNo, ref errorMessage))
            {
                MessageBox.Show("写卡成功！", AppInfo.AppName);
            }
            else
            {
                MessageBox.Show(errorMessage, AppInfo.AppName);
            }
         
        }

        #endregion

        #region 批量会员写卡


        /// <summary>
        /// 检查是否有会员被选中
        /// </summary>
        /// <returns></returns>
        private bool CheckHasWriteCard()
        {
            // An empty list falls through the loop and also returns false.
            if (ListVipInfo == null || ListVipInfo.Count < 0)
            {
                return false;
            }

            for (int i = 0; i < ListVipInfo.Count; i++)
            {
                t_rm_vip_info member = ListVipInfo[i];
                // IsChoose is a string flag where "1" means chosen, matching the column's
                // TrueValue.
                if (member.IsChoose.Equals("1"))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 批量发卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteMuch_Click(object sender, EventArgs e)
        {

            #region 查看卡管理中是否是IC卡
            if (!TestWrite())
            {
                return;
            }
            #endregion

            if (!CheckHasWriteCard())
            {
                MessageBox.Show("请选择需要写卡的卡号。", AppInfo.AppName);
                return;
            }
            // The button handler only starts this thread; the thread's entry point immediately
            // hands the work back to the UI thread through DoWirteMuchCard.
            System.Threading.Thread wirteMuchThread = new System.Threading.Thread(this.fun);
            wirteMuchThread.Name = "writemuch";
            wirteMuchThread.Start();

            
        }
        private void fun()
        {
            this.DoWirteMuchCard(this);
        }


        /// <summary>
        /// Signature used to send DoWirteMuchCard to the UI thread with its owner window.
        /// </summary>
        private delegate void Myinvoke(IWin32Window win);

        /// <summary>
        /// After the Invoke below, the loop, its message boxes and every card write run on the UI
        /// thread, while the calling worker thread waits in Invoke. win is the owner window for
        /// every prompt shown during the batch.
        /// </summary>
        private void DoWirteMuchCard(IWin32Window win)
        {
            if (this.InvokeRequired)
            {
                Myinvoke my= this.DoWirteMuchCard;
                this.Invoke(my, new object[] { win });
            }
            else
            {
                SetControlVisible(true);
                SetControlEnable("tvVipType", false);
                SetControlEnable("pnCondition", false);
                SetControlEnable("pnOperater", false);
                SetControlEnable("dgvVipInfo", false);
                // Walks ListVipInfo by index, so row i in the grid is assumed to be member i when
                // highlighting.
                for (int i = 0; i < ListVipInfo.Count; i++)
                {
                    t_rm_vip_info member = ListVipInfo[i];
                    if (member.IsChoose.Equals("1"))
                    {
                        SetGidViewSlected(i);

                        #region 是否重新写卡

                        // An already issued card (comflag "1") asks before writing again; No skips
                        // to the next member.
                        string isWrited = _vipInfoBll.GetOneVipComflag(member.card_id);
                        if (isWrited == "1")
                        {
                            string message = string.Format("当前卡号{0}已经发过卡，是否继续发卡！", member.card_no);
                            DialogResult result = MessageBox.Show(win, message, AppInfo.AppName, MessageBoxButtons.YesNo);
                            if (result == DialogResult.No)
                            {
                                continue;
                            }
                        }
                        #endregion

                        SetTipText("正在写卡" + member.card_no + "......");
                        string errorMessage = string.Empty;
                        bool cancelWrite = false;
                        // Repeats the write until it succeeds or the user stops. Yes retries the
                        // same card, No moves to the next member, and Cancel sets cancelWrite to
                        // end the whole batch.
                        while (!WriteCard(win, member.card_id, member.card_no, ref errorMessage))
                        {
                            string message = string.Format("{0}是否重写{1}？\n是：重写； 否： 继续下一张； 取消：退出写卡", errorMessage,
                                member.card_no);
                            var result = MessageBox.Show(win, message, AppInfo.AppName, MessageBoxButtons.YesNoCancel);
                            if (result == DialogResult.No)
                            {
                                break;
                            }
                            else if (result == DialogResult.Cancel)
                            {
                                cancelWrite = true;
                                break;
                            }
                        }
                        if (cancelWrite)
                        {
                            // Leaves the member loop; the controls below are still re-enabled.
                            break;
                        }
                        // WriteCard sets exactly this text on success, so an error text left over
                        // from a skipped card shows no success box.
                        if (errorMessage == "写卡成功！")
                        {
                            MessageBox.Show("卡号：" + member.card_no + "写卡成功！", AppInfo.AppName);
                        }
                    }
                }

                // Restores the tip panel and inputs after the loop finishes or is cancelled.
                SetControlVisible(false);
                SetControlEnable("tvVipType", true);
                SetControlEnable("pnCondition", true);
                SetControlEnable("pnOperater", true);
                SetControlEnable("dgvVipInfo", true);
            }
        }

        #region 设置状态

        /// <summary>
        /// Sends the call to the UI thread when needed, so worker threads can update the tip label.
        /// </summary>
        private void SetTipText(string text)
        {
            if (lbTipText.InvokeRequired)
            {
                SetControlTextDelegate setTipText = new SetControlTextDelegate(SetTipText);
                this.Invoke(setTipText, new object[] { text });
            }
            else
            {
                lbTipText.Text = text;
            }
        }

        /// <summary>
        /// Shows or hides the "writing" tip panel from any thread.
        /// </summary>
        private void SetControlVisible(bool value)
        {
            if (pnShowTip.InvokeRequired)
            {
                SetControlVisibleDelegate delegateVisible = new SetControlVisibleDelegate(SetControlVisible);
                this.Invoke(delegateVisible, new object[] { value });
            }
            else
            {
                pnShowTip.Visible = value;
            }
        }


        /// <summary>
        /// Maps a control name to one of four known controls; an unknown name returns without doing
        /// anything. The name, not the control, is passed again when the call is sent to the UI
        /// thread.
        /// </summary>
        private void SetControlEnable(string controlName, bool value)
        {
            Control control = null;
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
            if (control == null)
            {
                return;
            }

            if (control.InvokeRequired)
            {
                SetControlEnableDelegate delegateVisible = new SetControlEnableDelegate(SetControlEnable);
                this.Invoke(delegateVisible, new object[] { controlName, value });
            }
            else
            {
                control.Enabled = value;
            }
        }

        /// <summary>
        /// Highlights the member being written and scrolls so up to three rows above it stay
        /// visible.
        /// </summary>
        private void SetGidViewSlected(int index)
        {
            if (dgvVipInfo.InvokeRequired)
            {
                SetGidViewSlectedDelegate setgidview = new SetGidViewSlectedDelegate(SetGidViewSlected);
                this.Invoke(setgidview, new object[] { index });
            }
            else
            {
                dgvVipInfo.Rows[index].Selected = true;


                int scrollPos = index;
                // Picks the largest step of 3, 2 or 1 that keeps the top row above 0. For index 10
                // the top row is 7; for index 2 it is 1; for index 1 no step fits, so it stays 1;
                // for index 0 it stays 0.
                for (int i = 3; i > 0; i--)
                {
                    if (index - i > 0)
                    {
                        scrollPos = index - i;
                        break;
                    }
                }
                dgvVipInfo.FirstDisplayedScrollingRowIndex = scrollPos;
            }
        }

        #endregion

        #region 写卡

        #region 写卡
        /// <summary>
        /// 写卡（发卡）
        /// </summary>
        /// <param name="cardId">会员ID</param>
        /// <param name="cardNo">会员卡号</param>
        /// <param name="errMsg">错误信息</param>
        /// <returns></returns>
        private bool WriteCard(IWin32Window win, string cardId, string cardNo, ref string errMsg)
        {
            // errMsg is reset on every call, so the batch loop's retry never sees the text from an
            // earlier attempt.
            errMsg = string.Empty;
            String oldCardId = string.Empty;

            //会员ID为空返回失败
            if (string.IsNullOrEmpty(cardId))
            {
                // An empty member ID fails with an empty errMsg.
                return false;
            }


            #region 判断卡是否已经被使用过

            //获取当前卡号是否为空
            if (!ComFunc.GetCardNoFromIC(ref oldCardId, ref errMsg,"Write"))
            {
                // A failed card read stops here with errMsg as set by ComFunc.GetCardNoFromIC.
                return false;
            }

            //如果卡号不为空，则提示是否继续
            if (!String.IsNullOrEmpty(oldCardId))
            {
                // A card that already holds a number needs confirmation before it is overwritten;
                // answering No returns false with an empty errMsg.
                if (MessageBox.Show(win, "当前卡已被使用，卡号是：" + cardNo.Trim() + "，是否覆盖当前信息？", AppInfo.AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                {
                    return false;
                }
            }
            #endregion

            //将会员ID写入IC卡中
            if (ComFunc.WriteCardNoToIC(ref cardId, ref errMsg))
            {
                //写卡成功，更新会员发卡状态 
                if (_vipInfoBll.UpdateComFlag(cardId))
                {
                    // This exact text is what DoWirteMuchCard checks to decide whether to report
                    // success.
                    errMsg = "写卡成功！";
                    return true;
                }
                else
                {
                    // The card was written, but the issued flag was not stored, so the call still
                    // counts as a failure.
                    errMsg = "更新发卡标示失败，请重新写卡！";
                }
            }
            else if (errMsg == string.Empty)
            {
                // Gives a generic message only when ComFunc left errMsg empty.
                errMsg = "写卡失败！";
            }
            // Every path that does not reach the success branch returns false.
            return false;
        }

        #endregion


        #endregion


        #endregion

        #region 全选

        /// <summary>
        /// Sets both the grid cell and the list's IsChoose for each row, so grid-based and
        /// list-based selection checks agree. Row i is assumed to be ListVipInfo[i].
        /// </summary>
        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            bool ischecked = chkAll.Checked;

            for (int i = 0; i < dgvVipInfo.Rows.Count; i++)
            {                
                dgvVipInfo["colChoose", i].Value = ischecked ? true : false;
                ListVipInfo[i].IsChoose = ischecked ? "1" : "0";
            }           
        }
        #endregion

        #endregion

        #endregion

       
        #region datagirdview中显示行号

        /// <summary>
        /// Draws a 1-based row number, right-aligned and vertically centred, in the row header. The
        /// text box is 4 pixels narrower than the header so it does not touch the edge.
        /// </summary>
        private void dgvVipInfo_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            Rectangle rectangle = e.RowBounds;

            Point location = rectangle.Location;

            Rectangle rectangle2 = new Rectangle(location.X, e.RowBounds.Location.Y,
              dgvVipInfo.RowHeadersWidth - 4, e.RowBounds.Height);

            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(),

            dgvVipInfo.RowHeadersDefaultCellStyle.Font, rectangle2,
              dgvVipInfo.RowHeadersDefaultCellStyle.ForeColor,
              TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
        }
        #endregion

        #region 查询

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The placeholder prompt counts as no keyword.
            string txtKey = txtKeyWord.Text.Trim();
            if (txtKey == "关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话进行查询")
            { 
                txtKey = "";
            }       
            // Needs a selected tree node, whose Name is the type key. The end ID is passed before
            // the start ID. Unlike LoadGirdView, this query runs on the UI thread.
            ListVipInfo = _vipInfoBll.GetVipInfoByType(tvVipType.SelectedNode.Name,
                txtCardIDEnd.Text.Trim(), txtCardIDStart.Text.Trim(), txtKey);
            dgvVipInfo.AutoGenerateColumns = false;
            dgvVipInfo.DataSource = ListVipInfo;
            chkAll.Checked = false;
        }

        #endregion

        #region 插件接口实现
        /// <summary>
        /// 启动插件
        /// </summary>

        public void LoadPlugin()
        {
            // The form opens modally, so the host waits until it is closed.
            ShowDialog();
        }

        /// <summary>
        /// 插件名称
        /// </summary>
        public string PluginName
        {
            get { return "会员发卡"; }
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsShow
        {
            // Reports whether the form is currently shown.
            get { return this.Visible; }
        }
        #endregion

        #region 清除IC卡


        private void btnClear_Click(object sender, EventArgs e)
        {
            // The grid allows a single selection, so at most one row is acted on.
            if (dgvVipInfo.SelectedRows.Count <= 0)
            {
                MessageBox.Show("请选择需要清除的会员信息！");
                return;
            }
            string cardId = dgvVipInfo.SelectedRows[0].Cells["colCardId"].Value.ToString();            
            if (cardId == null || cardId == "")
            {
                return;
            }

            if (MessageBox.Show("您确认需要清除会员卡" + cardId + "吗？", AppInfo.AppName, MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            string errorMessage = string.Empty;

            // errorMessage comes from ComFunc.BlankOut and is shown as is on failure.
            if (ComFunc.BlankOut(cardId, ref errorMessage))
            {
                MessageBox.Show("清除会员卡成功！", AppInfo.AppName);
            }
            else
            {
                MessageBox.Show(errorMessage, AppInfo.AppName);
            }
        }
        #endregion

        #region
        private void FrmWrite_KeyUp(object sender, KeyEventArgs e)
        {
            // Esc closes the form.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }
        #endregion

        #region 关键字文本框进入/离开事件
        /// <summary>
        /// 关键字文本框进入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtKeyWord_Enter(object sender, EventArgs e)
        {
            // Removes the placeholder on focus and switches to normal text colour, leaving real
            // input untouched.
            if(txtKeyWord.Text=="关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话进行查询") {
             txtKeyWord.Text="";
            }
            txtKeyWord.ForeColor = Color.Black;
            txtKeyWord.Select();
        }
        /// <summary>
        /// 关键字文本框离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtKeyWord_Leave(object sender, EventArgs e)
        {
            // Puts the grey placeholder back when the box is left empty, so the search treats it
            // as no keyword.
            if (txtKeyWord.Text == "")
            {
                txtKeyWord.Text = "关键字可输入会员ID、会员卡号、姓名、身份证号、联系电话进行查询";
                txtKeyWord.ForeColor = Color.Silver;
            }
     
        }
        #endregion

        #region 读写硬件设置
        /// <summary>
        /// 读写硬件设置
        /// </summary> 
        private void btnCardSetup_Click(object sender, EventArgs e)
        {
            // Opens the card reader settings modally; this form waits until the settings window is
            // closed.
            FrmCardSetup frmCardSetup = new FrmCardSetup();
            frmCardSetup.ShowDialog();
        }
        #endregion


        /// <summary>
        /// Clears the chip for the single selected member after confirmation. It does the same
        /// steps as btnClear_Click, which is hidden in the designer.
        /// </summary>
        private void btn_ICBlankOut_Click(object sender, EventArgs e)
        {
            if (dgvVipInfo.SelectedRows.Count <= 0)
            {
                MessageBox.Show("请选择需要清除的会员信息！");
                return;
            }
            string cardId = dgvVipInfo.SelectedRows[0].Cells["colCardId"].Value.ToString();
            if (cardId == null || cardId == "")
            {
                return;
            }

            if (MessageBox.Show("您确认需要清除会员卡" + cardId + "吗？", AppInfo.AppName, MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            string errorMessage = string.Empty;
            if (ComFunc.BlankOut(cardId, ref errorMessage))
            {
                MessageBox.Show("清除会员卡成功！", AppInfo.AppName);
            }
            else
            {
                MessageBox.Show(errorMessage, AppInfo.AppName);
            }
        }

        
    }
}
