/*
 * Drives the garment item-entry plug-in with ItemInputDriver, always for style ZT13A. Its item and
 * barcode rows are deleted before and after each test. FillItem picks the seed colour and size
 * groups and adds all their members, giving the 2×2 barcode grid the tests start from. Tests then
 * save, change rule, price or sizes and save again, or try invalid input and read the last message
 * the driver caught. Database checks use parameterized scalar queries on t_bd_item_info and
 * t_bd_item_barcode.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace fendeVel.Tests.ItemInput
{
    /// <summary>013 商品录入 (garment): colour/size matrix, barcodes by rule, save and modify, refusals.</summary>
    [Collection("Global")]
    public class SpeedInputTests : IDisposable
    {
        const string ItemNo = "ZT13A";
        readonly ItemInputDriver d;

        public SpeedInputTests()
        {
            ItemInputDriver.InitHost();
            TestConfig.LogIn("1002");
            Clean();
            d = new ItemInputDriver("fendeVel.SpeedInput");
        }

        static void Clean()
        {
            // Barcode rows are removed before the item row they belong to.
            ItemInputDriver.Sql("delete from t_bd_item_barcode where item_no = @no", "@no", ItemNo);
            ItemInputDriver.Sql("delete from t_bd_item_info where item_no = @no", "@no", ItemNo);
        }

        public void Dispose() { d.Dispose(); Clean(); }

        /// <summary>Fills the required fields and picks the seed colour group G1 (01, 02) and size group Z1 (01 M, 02 L).</summary>
        void FillItem(string itemNo, string name)
        {
            d.Text("txtItemNo", itemNo);
            d.Text("txtItemName", name);
            d.Text("txtSubNo", itemNo);
            d.Search("uiItemCls", "0101");
            d.Search("ucSupply", "S001");   // the seed requires a supplier (bd_need_supplier = 1)
            // SelectedValue takes only if G1 is a value in the combo's bound list; the chosen
            // groups feed the colour and size pickers below.
            d.Get<ComboBox>("cmbColorGroup").SelectedValue = "G1";
            d.Get<ComboBox>("cmbSizeGroup").SelectedValue = "Z1";
            // Add-all handlers live on the picker user controls, so they are called on those
            // controls rather than on the form.
            d.Click(d.Get<object>("ucdmColor"), "btnAddAll_Click");
            d.Click(d.Get<object>("ucdmSize"), "btnAddAll_Click");
        }

        [Fact]
        public void NewItem_TwoColoursTwoSizes_SavedWithFourBarcodes_ThenModified()
        {
            FillItem(ItemNo, "测试T恤");
            // The help code is already derived from the name by the time FillItem returns.
            Assert.Equal("CSTX", d.Get<TextBox>("txtHelpCode").Text);
            // Two colours times two sizes gives four barcode rows before any save.
            Assert.Equal(4, d.Get<DataGridView>("dgvBarCodes").Rows.Count);
            Assert.Equal("保存成功！", d.Save());

            Assert.Equal("测试T恤", ItemInputDriver.Sql("select item_name from t_bd_item_info where item_no = @no", "@no", ItemNo));
            Assert.Equal("0101", ItemInputDriver.Sql("select item_clsno from t_bd_item_info where item_no = @no", "@no", ItemNo));
            Assert.Equal("S001", ItemInputDriver.Sql("select main_supcust from t_bd_item_info where item_no = @no", "@no", ItemNo));
            Assert.Equal("1002", ItemInputDriver.Sql("select build_man from t_bd_item_info where item_no = @no", "@no", ItemNo));   // the logged-in operator
            // Each colour-size combination must be stored exactly once, as the style number
            // followed by two two-digit codes.
            foreach (string code in new[] { "ZT13A0101", "ZT13A0102", "ZT13A0201", "ZT13A0202" })
                Assert.Equal(1, Convert.ToInt32(ItemInputDriver.Sql("select count(*) from t_bd_item_barcode where item_no = @no and item_barcode = @code", "@no", ItemNo, "@code", code)));

            // Modify: now in Modify mode; a new sale price and one size less (rule 1 = item + size + colour).
            d.Text("txtSalePrice", "88.50");
            // The rule is changed before removing a size, so the barcodes kept on save follow item
            // + size + colour.
            d.Get<ComboBox>("cmbCodeType").SelectedValue = "1";
            var sizes = ItemInputDriver.Field<DataGridView>(d.Get<object>("ucdmSize"), "dgvSelected");
            sizes.Rows[0].Selected = true;   // M (01) out, L (02) stays
            // Removing a size drops its barcodes; the second save replaces the stored set.
            d.Click(d.Get<object>("ucdmSize"), "btnRemove_Click");
            Assert.Equal("保存成功！", d.Save());
            Assert.Equal(88.50m, Convert.ToDecimal(ItemInputDriver.Sql("select sale_price from t_bd_item_info where item_no = @no", "@no", ItemNo)));
            // code_order holds the chosen rule value as text.
            Assert.Equal("1", ItemInputDriver.Sql("select code_order from t_bd_item_info where item_no = @no", "@no", ItemNo));
            Assert.Equal(2, Convert.ToInt32(ItemInputDriver.Sql("select count(*) from t_bd_item_barcode where item_no = @no", "@no", ItemNo)));
            // Under rule 1 with size 02 kept: ZT13A + 02 + 01 for colour 01 and ZT13A + 02 + 02
            // for colour 02. Both match here, so the total of 2 leaves no other rows.
            Assert.Equal(2, Convert.ToInt32(ItemInputDriver.Sql("select count(*) from t_bd_item_barcode where item_no = @no and size_id = '02' and (item_barcode = 'ZT13A0201' and color_id = '01' or item_barcode = 'ZT13A0202' and color_id = '02')", "@no", ItemNo)));
        }

        [Fact]
        public void DuplicateItemNo_Refused()
        {
            // Any existing number will do; the lowest one is used so the clash does not depend on
            // this class's own rows.
            string existing = ItemInputDriver.Sql("select top 1 item_no from t_bd_item_info order by item_no").ToString().Trim();
            FillItem(existing, "重复款");
            Assert.Equal("该款号已经存在,请重新输入！", d.Save());
        }

        [Fact]
        public void MissingName_Refused()
        {
            FillItem(ItemNo, "");
            Assert.Equal("商品名称不能为空，请输入！", d.Save());
            // The refusal must leave no row for ZT13A.
            Assert.Null(ItemInputDriver.Sql("select item_no from t_bd_item_info where item_no = @no", "@no", ItemNo));
        }

        [Fact]
        public void BarcodeRules_LimitColoursAndSizes()
        {
            FillItem(ItemNo, "测试T恤");
            var codeType = d.Get<ComboBox>("cmbCodeType");
            // Rule 2 is refused while two colours are picked. The combo snaps back to 0, and the
            // refusal text is the latest message the driver's timer captured.
            codeType.SelectedValue = "2";   // item + size: refused while two colours are picked
            Assert.Equal("0", codeType.SelectedValue);
            Assert.Contains("不能直接修改子码规则为[款号+尺码]", d.Messages[d.Messages.Count - 1]);
            // The grid still holds all four combinations after the refusal.
            Assert.Equal(4, d.Get<DataGridView>("dgvBarCodes").Rows.Count);
        }

        [Fact]
        public void Choosers_ShowTheirHeads_AndTheChosenRowFillsTheField()
        {
            // FillItem is not called here; Choose picks the row by its first-column code, so any
            // category in the chooser can be used.
            Assert.Equal(new[] { "类别编码", "类别名称" }, d.Choose("uiItemCls", "0201"));
            Assert.Equal("饮料", ItemInputDriver.Field<TextBox>(d.Get<object>("uiItemCls"), "txtName").Text);
            Assert.Equal(new[] { "供应商编码", "供应商名称", "地址" }, d.Choose("ucSupply", "S002"));
            Assert.Equal("S002", ItemInputDriver.Field<TextBox>(d.Get<object>("ucSupply"), "txtID").Text);
        }
    }
}
