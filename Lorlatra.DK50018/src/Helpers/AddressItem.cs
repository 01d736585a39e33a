/*
 * Plain settable data for one address block: label, start position, length, enabled flag, and
 * Mask.
 */
namespace Lorlatra.DK50018.Helpers {
    public class AddressItem {
        public string Name { get; set; }

        public int Position { get; set; }

        public int Mask { get; set; }

        public int Length { get; set; }
        
        public bool IsEnabled { get; set; }
    }
}
