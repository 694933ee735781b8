/*
 * Drives the card issue and stored-value top-up forms through VipDriver, and reaches the database
 * directly through VipDriver.Sql to prepare members and check what the forms wrote. Member,
 * ComFlag and Balance pick and read member rows. Search and WriteCards replay the grid and
 * write-card steps the issue tests share. The card on the reader is a file that PutCard fills and
 * CardId reads back, so each test lays its card down before opening a form. The top-up test
 * deletes and reinserts its own member, and the reader setup test restores the reader settings
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using fendeVel.EVipManager;
using fendeVel.EVipManager.MOD;
using fendeVel.Infrastructure;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace fendeVel.Tests.Vip
{
    /// <summary>会员发卡 and 储值卡充值 (008) as the host opens them, against the stand-ins and the card reader stand-in.</summary>
    [Collection("Global")]
    public class VipCardTests
    {
        /// <summary>The n-th seed member (by card_id) on a stored-value type with a normal card, marked not issued.</summary>
        static string Member(int n)
        {
            // Starting from the empty string, each pass takes the smallest qualifying card_id
            // above the previous one, so n passes plus one reach the n-th. For example, n = 1
            // first finds the lowest id A, then the lowest id above A.
            string id = "";
            for (int i = 0; i <= n; i++)
                id = VipDriver.Sql("select min(v.card_id) from t_rm_vip_info v join t_rm_vip_type t on t.type_id = v.card_type " +
                    "where t.saving_flag = '1' and v.card_status = '0' and v.card_id > @prev", "@prev", id).ToString().Trim();
            // Resets the chosen member to not issued, so a test can see the write mark it.
            VipDriver.Sql("update t_rm_vip_info set com_flag = '0' where card_id = @c", "@c", id);
            return id;
        }

        static string ComFlag(string id)
        {
            // The column comes back padded, hence the Trim before comparing with "0" or "1".
            return SIString.TryStr(VipDriver.Sql("select com_flag from t_rm_vip_info where card_id = @c", "@c", id)).Trim();
        }

        static decimal Balance(string id)
        {
            // residual_amt is stored in an encoded form; DecryptMoney turns it back into a
            // decimal.
            return Gfunc.DecryptMoney(SIString.TryStr(VipDriver.Sql("select residual_amt from t_rm_vip_info where card_id = @c", "@c", id)));
        }

        /// <summary>查询 with the keyword (the tree's root, all types, as the form starts), then a click on the 选择 box
        /// of each member given and on its 会员ID cell (leaving the box commits the tick).</summary>
        static List<t_rm_vip_info> Search(VipDriver d, string key, params string[] tick)
        {
            // An empty keyword lists every member of the types under the tree's selected node.
            d.Get<TextBox>("txtKeyWord").Text = key;
            d.Click("btnSearch_Click");
            List<t_rm_vip_info> list = d.Get<List<t_rm_vip_info>>("_listVipInfo");
            // A null list means the search failed; the collected message texts explain why.
            Assert.True(list != null, string.Join(" | ", d.Messages));
            DataGridView grid = d.Get<DataGridView>("dgvVipInfo");
            foreach (string id in tick)
            {
                // card_id is padded in the list, so the trimmed value is matched against the plain
                // id.
                int row = list.FindIndex(v => v.card_id.Trim() == id);
                GridMouse.Click(grid, grid.Columns["colChoose"].Index, row);
                GridMouse.Click(grid, grid.Columns["colCardId"].Index, row);
            }
            return list;
        }

        static void WriteCards(VipDriver d)
        {
            // The count is taken before the click, so Until waits for a message this write
            // produced, not an older one.
            int before = d.Messages.Count;
            d.Click("btnWriteMuch_Click");
            // The write runs on the form's own thread; the operator panel being enabled again
            // marks its end.
            d.Until(() => d.Messages.Count > before && d.Get<Control>("pnOperater").Enabled);
        }

        /// <summary>Two ticked members are written in turn on the card on the reader (the second asks to overwrite
        /// the first) and both are marked issued; 全选 ticks every row, and with nothing ticked 写卡 says so.</summary>
        [Fact]
        public void IssueCard_TickedRowsAreWrittenAndMarkedIssued_SelectAllTicksEveryRow()
        {
            string first = Member(0), second = Member(1);
            VipDriver.PutCard(null);
            using (var d = new VipDriver("会员发卡"))
            {
                Search(d, "", first, second);
                WriteCards(d);
                // Both writes must report "写卡成功" before the checks below run.
                d.Until(() => d.Messages.Count(m => m.Contains("写卡成功")) == 2 && d.Get<Control>("pnOperater").Enabled);
                // Exactly one in-use prompt appears, raised while the card already holds the first
                // member's id, and its text contains the second member's id.
                Assert.StartsWith("当前卡已被使用，卡号是：" + second, d.Messages.Single(m => m.StartsWith("当前卡已被使用")));

                CheckBox all = d.Get<CheckBox>("chkAll");
                // Setting the checkbox ticks every row's IsChoose. Unticking it clears them again,
                // so the next click has nothing to write.
                all.Checked = true;
                Assert.All(d.Get<List<t_rm_vip_info>>("_listVipInfo"), v => Assert.True(v.IsChoose));
                all.Checked = false;
                d.Messages.Clear();
                d.Click("btnWriteMuch_Click");
                Assert.Equal(new[] { "请选择需要写卡的卡号。" }, d.Messages);
            }
            // The card ends up holding the id written last.
            Assert.Equal(second, VipDriver.CardId());
            Assert.Equal("1", ComFlag(first));
            Assert.Equal("1", ComFlag(second));
        }

        /// <summary>A card type chosen in the tree lists its members (loaded on the form's worker thread).</summary>
        [Fact]
        public void CardTypeChosenInTheTreeListsItsMembers()
        {
            using (var d = new VipDriver("会员发卡"))
            {
                TreeView tree = d.Get<TreeView>("tvVipType");
                // The first root's child node whose text is "储值卡"; its Name is the type id that
                // members' card_type must match.
                TreeNode type = tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "储值卡");
                tree.SelectedNode = type;
                // the load ends by enabling the grid (it holds the form's lock until then)
                d.Until(() => d.Get<List<t_rm_vip_info>>("_listVipInfo") != null && d.Get<Control>("dgvVipInfo").Enabled);
                List<t_rm_vip_info> list = d.Get<List<t_rm_vip_info>>("_listVipInfo");
                Assert.NotEmpty(list);
                Assert.All(list, v => Assert.Equal(type.Name, v.card_type.Trim()));
                // Every listed member gets exactly one grid row.
                Assert.Equal(list.Count, d.Get<DataGridView>("dgvVipInfo").Rows.Count);
            }
        }

        [Fact]
        public void IssueCard_OnCardHoldingAnId_AsksFirst_NoKeepsIt_YesOverwrites()
        {
            // The second seed member, so this test does not collide with the first member another
            // test writes.
            string id = Member(1);
            VipDriver.PutCard("OTHER001");
            using (var d = new VipDriver("会员发卡"))
            {
                Search(d, id, id);
                d.Answers.Enqueue("No");     // 当前卡已被使用，是否覆盖？
                d.Answers.Enqueue("Cancel"); // 是否重写？取消：退出写卡
                WriteCards(d);
                // Declining the overwrite and then cancelling the retry ends the write with the
                // card and the issue flag untouched.
                d.Until(() => d.Messages.Count >= 2 && d.Get<Control>("pnOperater").Enabled);
                Assert.StartsWith("当前卡已被使用", d.Messages[0]);
                Assert.Equal("OTHER001", VipDriver.CardId());
                Assert.Equal("0", ComFlag(id));

                d.Messages.Clear();
                // No answers are queued now, so the timer clicks Yes and the card is overwritten.
                WriteCards(d);
                d.Until(() => d.Messages.Any(m => m.Contains("写卡成功")));
            }
            Assert.Equal(id, VipDriver.CardId());
            Assert.Equal("1", ComFlag(id));
        }

        /// <summary>
        /// A stored-value card with no balance yet, written with the member's id: 读卡 reads it, two top-ups each show
        /// 充值成功 and are recorded once, with their bonus and payment, under the logged-in operator's branch.
        /// </summary>
        [Fact]
        public void TopUp_ReadsCard_TwoTopUpsAreEachRecordedOnceForTheOperatorsBranch()
        {
            // The member is rebuilt from scratch: earlier top-ups and the old row are deleted, and
            // a fresh issued row is inserted with zero amounts, so the balance checks start from
            // nothing.
            const string id = "88000077";
            VipDriver.Sql("delete from t_rm_vip_savelist where card_id = @c", "@c", id);
            VipDriver.Sql("delete from t_rm_vip_info where card_id = @c", "@c", id);
            VipDriver.Sql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, card_status, vip_start_date, vip_end_date, save_amt, " +
                "acc_num, dec_num, consum_amt, consum_count, use_num, com_flag, branch_no, bth_flag) values (@c, @c, '02', '测试储值', '0', getdate(), " +
                "dateadd(day, 365, getdate()), 0, 0, 0, 0, 0, 0, '1', '000101', '0')", "@c", id);
            VipDriver.PutCard(id);
            using (var d = new VipDriver("储值卡充值"))
            {
                // Top-ups are recorded with the logged-in operator's id and branch, which the
                // savelist count below checks.
                TestConfig.LogIn("1002");
                foreach (string amount in new[] { "100", "50" })
                {
                    d.Click("btnRead_Click");
                    Assert.True(id == d.Get<Label>("lbCardNo").Text.Trim(), string.Join(" | ", d.Messages));
                    d.Get<TextBox>("txtStorMoney").Text = amount;
                    // The Leave handler is called by hand because setting Text does not raise the
                    // event.
                    d.Click("txtStorMoney_Leave");
                    d.Get<ComboBox>("cbPayName").SelectedValue = "RMB";
                    d.Messages.Clear();
                    d.Click("btnStorMoney_Click");
                    Assert.Equal(new[] { "充值成功！" }, d.Messages);
                    // After a successful top-up the card number is cleared, so each pass must read
                    // the card again.
                    Assert.Equal("", d.Get<Label>("lbCardNo").Text);   // reset for the next card
                }
            }
            // The seed's bonus bands (none when vip_sav_favouramt is "0") are added to the balance.
            bool favour = SIString.TryStr(VipDriver.Sql("select sys_var_value from t_sys_system where sys_var_id = 'vip_sav_favouramt'")).Trim() != "0";
            // Finds the bonus band containing the amount. If favours are on and the band for 100
            // gives 10 while 50 falls in no band, the expected balance is 150 + 10 + 0 = 160.
            Func<int, decimal> bonus = amt => favour ? SIString.TryDec(VipDriver.Sql("select favourable_amt from t_rm_vip_amt_set where low_amt <= @a and high_amt >= @a", "@a", amt)) : 0;
            Assert.Equal(150 + bonus(100) + bonus(50), Balance(id));
            Assert.Equal(2, Convert.ToInt32(VipDriver.Sql("select count(*) from t_rm_vip_savelist where card_id = @c and branch_no = '000101' and oper_id = '1002'", "@c", id)));
            // The smallest flow number is taken as the first top-up; the checks that follow expect
            // its amount of 100 and its bonus.
            string flow = VipDriver.Sql("select min(flow_no) from t_rm_vip_savelist where card_id = @c", "@c", id).ToString();
            Assert.Equal(bonus(100), SIString.TryDec(VipDriver.Sql("select fav_amt from t_rm_vip_savelist where flow_no = @f", "@f", flow)));
            Assert.Equal("RMB", VipDriver.Sql("select pay_way from t_rm_payflow where flow_no = @f", "@f", flow).ToString().Trim());
            Assert.Equal(100m, SIString.TryDec(VipDriver.Sql("select pay_amount from t_rm_payflow where flow_no = @f", "@f", flow)));
        }

        [Fact]
        public void TopUp_CardOfNoMemberOrNoCard_IsRefused()
        {
            // An id that matches no member: the read fails and the card label stays empty.
            VipDriver.PutCard("NOSUCH99");
            using (var d = new VipDriver("储值卡充值"))
            {
                d.Click("btnRead_Click");
                Assert.StartsWith("储值卡查询失败", d.Messages.Last());
                Assert.Equal("", d.Get<Label>("lbCardNo").Text);

                // Deleting the card file leaves no card on the reader, so the read fails one step
                // earlier.
                File.Delete(VipDriver.CardFile);
                d.Click("btnRead_Click");
                Assert.StartsWith("寻卡失败", d.Messages.Last());
            }
        }

        [Fact]
        public void Export_WritesTheGridRowsToTheChosenXls()
        {
            string file = Path.Combine(Path.GetTempPath(), "vip_export.xls");
            File.Delete(file);
            using (var d = new VipDriver("会员发卡"))
            {
                Search(d, "");
                DataGridView grid = d.Get<DataGridView>("dgvVipInfo");
                Assert.True(grid.Rows.Count > 0);
                // The timer types this path into the Save As dialog and clicks Save.
                d.SaveAs = file;
                d.Click("btnExport_Click");
                Assert.Contains("导出到Excel成功", d.Messages);
                using (FileStream fs = File.OpenRead(file))
                {
                    ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                    // LastRowNum is zero-based, so it equals the grid's row count when a header
                    // row sits above one row per grid row.
                    Assert.Equal(grid.Rows.Count, sheet.LastRowNum);
                    for (int j = 0; j < grid.Columns.Count; j++)
                    {
                        Assert.Equal(grid.Columns[j].HeaderText, sheet.GetRow(0).GetCell(j).StringCellValue);
                        for (int i = 0; i < grid.Rows.Count; i++)
                            Assert.Equal(SIString.TryStr(grid.Rows[i].Cells[j].Value), sheet.GetRow(i + 1).GetCell(j).StringCellValue);
                    }
                }
            }
        }

        [Fact]
        public void ReaderSetup_SavedInExeConfig_IsWhatTheReaderJobsRead()
        {
            // No plug-in name is given; the setup form is opened directly with the same reader
            // settings in place.
            using (var d = new VipDriver(null, new FrmCardSetup()))
            {
                Assert.Equal("M1", d.Get<ComboBox>("cbIcType").Text);
                d.Get<ComboBox>("cbReadType").Text = "明华RF-EYE-U010-WH";
                d.Get<ComboBox>("cbBaud").Text = "19200";
                d.Get<ComboBox>("cbPort").Text = "COM2";
                d.Click("btnSave_Click");
                Assert.Contains("读卡器设置已保存！", d.Messages);
            }
            try
            {
                string icType = "", rdType = "", rdCom = "", msg = "";
                int baud = 0;
                // CheckICParm reads the settings back the way the card jobs do, and fills msg when
                // it fails.
                Assert.True(ComFunc.CheckICParm(ref icType, ref rdType, ref baud, ref rdCom, ref msg), msg);
                Assert.Equal(new object[] { "M1", "明华RF-EYE-U010-WH", 19200, "COM2" }, new object[] { icType, rdType, baud, rdCom });
            }
            finally
            {
                // Puts back the reader settings VipDriver sets on first use, so later tests see
                // the default reader.
                TestConfig.Set("pos_save_Read_type", "明华RF35LT");
                TestConfig.Set("pos_save_Read_s", "9600");
                TestConfig.Set("pos_save_Read_Coe", "USB");
            }
        }
    }
}
