/*
 * Drives the commercial item-entry plug-in through ItemInputDriver. Each test gets a freshly
 * loaded form with operator 1002 logged in and fills fields by name. It then presses save and
 * checks both the last message captured and the rows written to SQL Server. Clean runs in the
 * constructor and in Dispose, removing items numbered 0200… and the category 02 counter. Automatic
 * numbering therefore starts from its first value every time.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace fendeVel.Tests.ItemInput
{
    /// <summary>007 商品录入 (commercial): automatic numbers, online lookup, refusals.</summary>
    [Collection("Global")]
    public class ESpeedInputTests : IDisposable
    {
        readonly ItemInputDriver d;

        public ESpeedInputTests()
        {
            // InitHost loads the system parameters into RetailGlobal before the plug-in form is
            // created.
            ItemInputDriver.InitHost();
            TestConfig.LogIn("1002");
            // Cleaning before as well as after means a run that died before Dispose can't leave
            // 02000001 already taken.
            Clean();
            d = new ItemInputDriver("fendeVel.ESpeedInput");
        }

        static void Clean()
        {
            ItemInputDriver.Sql("delete from t_bd_item_info where item_no like '0200%'");
            ItemInputDriver.Sql("delete from t_bd_auto_subno where item_clsno = '02'");
        }

        public void Dispose() { d.Dispose(); Clean(); }

        void FillItem(string name)
        {
            d.Text("txtItemName", name);
            // The suffix is the tick count modulo 100000000, so each fill gets a different subno
            // of at most eight digits after ZS.
            d.Text("txtSubNo", "ZS" + DateTime.Now.Ticks % 100000000);
            d.Search("ucItemCls", "0201");
            d.Search("ucItemBrand", "B02");
            d.Search("ucSupNo", "S001");
        }

        [Fact]
        public void NewItem_AutomaticNumber_Saved_AndNextNumberFollows()
        {
            // item number = first 2 characters of the category + a 6-digit counter (t_bd_auto_subno)
            ItemInputDriver.SetSysParm("bi_auto_itemno_set", "cls/2/0/1/8");
            // With chkAutoClear off, the test expects the form to keep the saved number in
            // txtItemNo for the check below.
            d.Get<CheckBox>("chkAutoClear").Checked = false;
            FillItem("测试饮料");
            // Supplier S001 fills the supplier flag text, which the save stores as A.
            Assert.Equal("购销", d.Get<TextBox>("txtSupFlg").Text);
            d.Text("txtPurchaseTax", "0.13");
            d.Text("txtItemMeao", "备注一");
            Assert.Equal("保存成功！", d.Save());
            // Category 0201 gives the prefix 02 and the counter's first value gives 000001,
            // together 02000001.
            Assert.Equal("02000001", d.Get<TextBox>("txtItemNo").Text);
            Assert.Equal("测试饮料", ItemInputDriver.Sql("select item_name from t_bd_item_info where item_no = '02000001'"));
            Assert.Equal("A", ItemInputDriver.Sql("select item_sup_flag from t_bd_item_info where item_no = '02000001'"));
            Assert.Equal(0.13m, Convert.ToDecimal(ItemInputDriver.Sql("select purchase_tax from t_bd_item_info where item_no = '02000001'")));
            Assert.Equal("备注一", ItemInputDriver.Sql("select memo from t_bd_item_info where item_no = '02000001'"));
            Assert.Equal("1002", ItemInputDriver.Sql("select new_oper_id from t_bd_item_info where item_no = '02000001'"));   // the logged-in operator

            // btnNew_Click resets the same form for a second item, so the counter continues to
            // 02000002.
            d.Click(d.Form, "btnNew_Click");
            FillItem("测试饮料二");
            Assert.Equal("保存成功！", d.Save());
            Assert.Equal("02000002", d.Get<TextBox>("txtItemNo").Text);
            // num1 holds the last number handed out: 2 after two saves.
            Assert.Equal(2, Convert.ToInt32(ItemInputDriver.Sql("select num1 from t_bd_auto_subno where item_clsno = '02' and auto_num = 1")));
        }

        [Fact]
        public void OnlineLookup_FillsNameAndCodeFromSeedBarcode()
        {
            // Points the goods-info lookup at a local HTTP endpoint for this test only.
            TestConfig.Set("GoodsInfoUrl", "http://127.0.0.1:8088/GetGoodsInfo.ashx?model=nossl");
            // The expected answer comes from the database itself: the lowest seed barcode that
            // belongs to an item, and that item's name.
            string barcode = ItemInputDriver.Sql("select top 1 b.item_barcode from t_bd_item_barcode b, t_bd_item_info i where i.item_no = b.item_no order by b.item_barcode").ToString().Trim();
            string name = ItemInputDriver.Sql("select top 1 i.item_name from t_bd_item_barcode b, t_bd_item_info i where i.item_no = b.item_no and b.item_barcode = @b", "@b", barcode).ToString().Trim();
            d.Get<CheckBox>("cbxCheckItem").Checked = true;
            d.Text("txtItemNo", barcode);
            // Leaving txtItemNo with cbxCheckItem ticked runs the online lookup.
            d.Click(d.Form, "txtItemNo_Leave");
            Assert.Equal(name, d.Get<TextBox>("txtItemName").Text);
            Assert.Equal(barcode, d.Get<TextBox>("txtSubNo").Text);
            // The help code is compared with what dbo.f_get_zjm returns for the name, so the test
            // does not hard-code it.
            Assert.Equal(ItemInputDriver.Sql("select dbo.f_get_zjm(@n)", "@n", name), d.Get<TextBox>("txtHelpCode").Text);
        }

        [Fact]
        public void DuplicateItemNo_Refused()
        {
            FillItem("重复商品");
            // Reuses the lowest existing item number, so the clash does not depend on items this
            // class creates.
            d.Text("txtItemNo", ItemInputDriver.Sql("select top 1 item_no from t_bd_item_info order by item_no").ToString().Trim());
            Assert.Equal("该款号已经存在,请重新输入！", d.Save());
        }

        [Fact]
        public void EmptyName_Refused()
        {
            FillItem("");
            d.Text("txtItemNo", "02009999");
            Assert.Equal("商品名称不能为空，请输入！", d.Save());
            // A refused save must write nothing; Sql maps both no row and DBNull to null.
            Assert.Null(ItemInputDriver.Sql("select item_no from t_bd_item_info where item_no = '02009999'"));
        }

        [Fact]
        public void Choosers_ShowTheirHeads_AndTheChosenRowFillsTheField()
        {
            // Choose returns the chooser's column heads after picking the row whose first cell is
            // 0201; the category's name then shows in txtName.
            Assert.Equal(new[] { "类别编码", "类别名称" }, d.Choose("ucItemCls", "0201"));
            Assert.Equal("饮料", ItemInputDriver.Field<TextBox>(d.Get<object>("ucItemCls"), "txtName").Text);
            Assert.Equal(new[] { "供应商编码", "供应商名称", "地址" }, d.Choose("ucSupNo", "S002"));
            Assert.Equal("S002", ItemInputDriver.Field<TextBox>(d.Get<object>("ucSupNo"), "txtID").Text);
        }
    }
}
