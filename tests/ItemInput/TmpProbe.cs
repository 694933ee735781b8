using System; using System.Windows.Forms; using Xunit;
namespace fendeVel.Tests.ItemInput {
 [Collection("Global")] public class TmpProbe {
  [Fact] public void Probe() {
   ItemInputDriver.InitHost();
   using (var d = new ItemInputDriver("fendeVel.SpeedInput")) {
    var g = d.Get<DataGridView>("dgvBarCodes");
    string s = "cols=" + g.Columns.Count + ":"; foreach (DataGridViewColumn c in g.Columns) s += c.Name + "/" + c.HeaderText + ",";
    s += " colorCols=" + ItemInputDriver.Field<DataGridView>(d.Get<object>("ucdmColor"), "dgvSelected").Columns.Count;
    s += " counter=" + d.Get<ComboBox>("cmbItemCounter").Items.Count + " brand=" + d.Get<ComboBox>("cmbBrand").Text + " season=" + d.Get<ComboBox>("cmbSeason").Text + " color=" + d.Get<ComboBox>("cmbColorGroup").Text;
    s += " msgs=" + string.Join("|", d.Messages);
    throw new Exception(s);
 } } } }
