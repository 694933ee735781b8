/*
 * Holds one barcode together with its item, color and size codes and names, all as plain string
 * properties.
 */
namespace fendeVel.Infrastructure.Model {
    public class ItemBarcodeDto {
        
        public string item_barcode { get; set; }
        
        public string item_no { get; set; }
        
        public string color_no { get; set; }
        
        public string color_name { get; set; }
        
        public string size_no { get; set; }
        
        public string size_name { get; set; }
    }
}
