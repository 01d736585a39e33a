/*
 * Builds the address blocks that one preset item may take and picks the one it holds. Set refills
 * the list with equal-width blocks and turns each block into a mask. It compares that mask with
 * the preset item's own mask and with the union of addresses the configuration already uses.
 * Blocks that clash are then dropped, and the first survivor is the fallback when nothing matches.
 */
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.Types;
using Lorlatra.DK50018.ViewModels.Items;
using System.Collections.ObjectModel;
using System.Linq;

namespace Lorlatra.DK50018.Helpers {
    public class AddressList : ObservableCollection<AddressItem> {
        /// <summary>
        /// Fill makes 16 / width blocks, so a width of 3 gives 5 blocks that cover 15 addresses.
        /// </summary>
        const int ADDRESS_NUMBER = 16;

        public void Set(ConfigurationModel config, PresetItemViewModel presetItem, out AddressItem selectedAddress)
        {
            // Clearing first keeps blocks from an earlier Set call from piling up behind the new
            // ones.
            Clear();
            Fill(presetItem.AddressNumber, config.StartAddress);
            ConfigurationExtentions.ToPresetItems(config);

            selectedAddress = null;

            var occupied = GetMask(config);
            // Zero when the preset item isn't selected; a block then matches only if its own mask
            // is zero.
            var mask = GetMask(presetItem);
            foreach (var item in this)
            {
                var itemMask = GetMask(item);
                // The match test comes before the clash test, so the preset item's own block stays
                // enabled even when its addresses are counted in occupied.
                if (mask == itemMask)
                {
                    selectedAddress = item;
                }
                else if((occupied & itemMask) > 0)
                {
                    item.IsEnabled = false;
                }
            }

            // Removal walks a copied list, because removing items while enumerating the collection
            // itself would throw.
            var removeList = this.Where(x => !x.IsEnabled).ToList();
            foreach(var o in removeList)
            {
                this.Remove(o);
            }

            // If clashes removed every block, selectedAddress stays null.
            if(selectedAddress == null && this.Count > 0)
            {
                selectedAddress = this[0];
            }
        }

        /// <summary>
        /// Sums ToMask over Add(Position, 0) up to Add(Position, Length - 1); for example, Position
        /// 4 and Length 4 adds four masks, from offset 0 to offset 3.
        /// </summary>
        private int GetMask(AddressItem item)
        {
            int mask = 0;
            for(var i = 0; i < item.Length; i++)
            {
                mask += ConfigurationExtentions.ToMask(ConfigurationExtentions.Add((AddressType)(item.Position), i));
            }

            return mask;
        }

        private int GetMask(PresetItemViewModel presetItem)
        {
            int mask = 0;
            if (presetItem.IsSelected)
            {
                for (var i = 0; i < presetItem.AddressNumber; i++)
                {
                    mask += ConfigurationExtentions.ToMask(ConfigurationExtentions.Add(presetItem.AddressType, i));
                }
            }

            return mask;
        }

        private int GetMask(ConfigurationModel config)
        {
            int mask = 0;
            foreach (AddressOutputModel item in config.AddressOutputs)
            {
                mask |= ConfigurationExtentions.ToMask(item.Address);
            }

            foreach (SignalModel item in config.Signals)
            {
                mask |= ConfigurationExtentions.ToMask(item.AddressGroup);
            }

            return mask;
        }

        private void Fill(int number, int startAddress)
        {
            var add = number > 1;
            for (var i = 0; i < ADDRESS_NUMBER / number; i++)
            {
                var item = new AddressItem();
                item.Length = number;
                item.Position = i * number;
                item.IsEnabled = true;
                if (add)
                {
                    // Example: width 4, start 1 and i 2 give from 9 and to 12, so the name is the
                    // group word followed by " 3(9-12)".
                    var from = startAddress + i * number;
                    var to = startAddress + ((i + 1) * number - 1);
                    item.Name = string.Format("{0} {1}({2}-{3})", Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.groepLower), i + 1, from, to);
                }
                else
                {
                    var index = startAddress + i * number;
                    item.Name = string.Format("{0}", index);
                }

                Add(item);
            }
        }
    }
}
