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
            string id = "";
            for (int i = 0; i <= n; i++)
                id = VipDriver.Sql("select min(v.card_id) from t_rm_vip_info v join t_rm_vip_type t on t.type_id = v.card_type " +
                    "where t.saving_flag = '1' and v.card_status = '0' and v.card_id > @prev", "@prev", id).ToString().Trim();
            VipDriver.Sql("update t_rm_vip_info set com_flag = '0' where card_id = @c", "@c", id);
            return id;
        }

        static string ComFlag(string id)
        {
            return SIString.TryStr(VipDriver.Sql("select com_flag from t_rm_vip_info where card_id = @c", "@c", id)).Trim();
        }

        static decimal Balance(string id)
        {
            return Gfunc.DecryptMoney(SIString.TryStr(VipDriver.Sql("select residual_amt from t_rm_vip_info where card_id = @c", "@c", id)));
        }

        /// <summary>Lists the members found by the keyword (all types) and ticks the one with card_id id.</summary>
        static List<t_rm_vip_info> Search(VipDriver d, string key, string tick = null)
        {
            TreeView tree = d.Get<TreeView>("tvVipType");
            tree.SelectedNode = tree.Nodes[0];
            d.Get<TextBox>("txtKeyWord").Text = key;
            d.Click("btnSearch_Click");
            List<t_rm_vip_info> list = d.Get<List<t_rm_vip_info>>("_listVipInfo");
            Assert.True(list != null, string.Join(" | ", d.Messages));
            if (tick != null) list.Single(v => v.card_id.Trim() == tick).IsChoose = "1";
            return list;
        }

        static void WriteCards(VipDriver d)
        {
            int before = d.Messages.Count;
            d.Click("btnWriteMuch_Click");
            d.Until(() => d.Messages.Count > before && d.Get<Control>("pnOperater").Enabled);
        }

        [Fact]
        public void IssueCard_WritesMemberIdOnBlankCardAndMarksIssued()
        {
            string id = Member(0);
            VipDriver.PutCard(null);
            using (var d = new VipDriver("会员发卡"))
            {
                Search(d, id, id);
                WriteCards(d);
                Assert.Contains(d.Messages, m => m.Contains("写卡成功"));
            }
            Assert.Equal(id, VipDriver.CardId());
            Assert.Equal("1", ComFlag(id));
        }

        [Fact]
        public void IssueCard_OnCardHoldingAnId_AsksFirst_NoKeepsIt_YesOverwrites()
        {
            string id = Member(1);
            VipDriver.PutCard("OTHER001");
            using (var d = new VipDriver("会员发卡"))
            {
                Search(d, id, id);
                d.Answers.Enqueue("No");     // 当前卡已被使用，是否覆盖？
                d.Answers.Enqueue("Cancel"); // 是否重写？取消：退出写卡
                WriteCards(d);
                d.Until(() => d.Messages.Count >= 2 && d.Get<Control>("pnOperater").Enabled);
                Assert.StartsWith("当前卡已被使用", d.Messages[0]);
                Assert.Equal("OTHER001", VipDriver.CardId());
                Assert.Equal("0", ComFlag(id));

                d.Messages.Clear();
                WriteCards(d);
                d.Until(() => d.Messages.Any(m => m.Contains("写卡成功")));
            }
            Assert.Equal(id, VipDriver.CardId());
            Assert.Equal("1", ComFlag(id));
        }

        [Fact]
        public void TopUp_ReadsCardAndSavesAmountBonusAndPayment()
        {
            string id = Member(0);
            decimal before = Balance(id);
            VipDriver.PutCard(id);
            using (var d = new VipDriver("储值卡充值"))
            {
                d.Click("btnRead_Click");
                Assert.True(id == d.Get<Label>("lbCardNo").Text.Trim(), string.Join(" | ", d.Messages));
                d.Get<TextBox>("txtStorMoney").Text = "100";
                d.Click("txtStorMoney_Leave");
                d.Get<ComboBox>("cbPayName").SelectedValue = "RMB";
                d.Click("btnStorMoney_Click");
                Assert.Contains("充值成功！", d.Messages);
            }
            // The seed's bonus band for 100 (none when vip_sav_favouramt is "0") is added to the balance.
            bool favour = SIString.TryStr(VipDriver.Sql("select sys_var_value from t_sys_system where sys_var_id = 'vip_sav_favouramt'")).Trim() != "0";
            decimal bonus = favour ? SIString.TryDec(VipDriver.Sql("select favourable_amt from t_rm_vip_amt_set where low_amt <= 100 and high_amt >= 100")) : 0;
            Assert.Equal(before + 100 + bonus, Balance(id));
            string flow = VipDriver.Sql("select max(flow_no) from t_rm_vip_savelist where card_id = @c", "@c", id).ToString();
            Assert.Equal(bonus, SIString.TryDec(VipDriver.Sql("select fav_amt from t_rm_vip_savelist where flow_no = @f", "@f", flow)));
            Assert.Equal("RMB", VipDriver.Sql("select pay_way from t_rm_payflow where flow_no = @f", "@f", flow).ToString().Trim());
            Assert.Equal(100m, SIString.TryDec(VipDriver.Sql("select pay_amount from t_rm_payflow where flow_no = @f", "@f", flow)));
        }

        [Fact]
        public void TopUp_CardOfNoMemberOrNoCard_IsRefused()
        {
            VipDriver.PutCard("NOSUCH99");
            using (var d = new VipDriver("储值卡充值"))
            {
                d.Click("btnRead_Click");
                Assert.StartsWith("储值卡查询失败", d.Messages.Last());
                Assert.Equal("", d.Get<Label>("lbCardNo").Text);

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
                d.SaveAs = file;
                d.Click("btnExport_Click");
                Assert.Contains("导出到Excel成功", d.Messages);
                using (FileStream fs = File.OpenRead(file))
                {
                    ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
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
                Assert.True(ComFunc.CheckICParm(ref icType, ref rdType, ref baud, ref rdCom, ref msg), msg);
                Assert.Equal(new object[] { "M1", "明华RF-EYE-U010-WH", 19200, "COM2" }, new object[] { icType, rdType, baud, rdCom });
            }
            finally
            {
                TestConfig.Set("pos_save_Read_type", "明华RF35LT");
                TestConfig.Set("pos_save_Read_s", "9600");
                TestConfig.Set("pos_save_Read_Coe", "USB");
            }
        }
    }
}
