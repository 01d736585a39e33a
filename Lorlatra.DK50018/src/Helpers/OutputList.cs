/*
 * Builds the output blocks shown for one preset item and marks which of them are taken. Set
 * refills the list from the item's output width. It computes the mask of the outputs linked to
 * that preset item and the mask of every output the configuration uses. Blocks fully covered by
 * the first mask are marked selected. Blocks that overlap the second are marked selected but
 * disabled. Unlike the address list, no block is removed.
 */
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.Types;
using Lorlatra.DK50018.ViewModels.Items;
using System.Collections.ObjectModel;

namespace Lorlatra.DK50018.Helpers {
    public class OutputList : ObservableCollection<OutputItem> {
        const int OUTPUT_NUMBER = 16;

        public void Set(ConfigurationModel config, PresetItemViewModel presetItem)
        {
            // Clearing first keeps blocks from an earlier Set call out of the refilled list.
            Clear();
            Fill(presetItem.OutputNumber);
            ConfigurationExtentions.ToPresetItems(config);

            var occupied = GetMask(config);
            var mask = GetMask(presetItem, config);
            foreach (var item in this)
            {
                var itemMask = GetMask(item);
                // Full coverage is required. A block with only some of its outputs linked to the
                // preset item falls through to the occupied test. Since occupied includes the
                // preset item's own outputs, such a block ends up disabled.
                if ((mask & itemMask) == itemMask)
                {
                    item.IsSelected = true;
                }
                else if ((occupied & itemMask) > 0)
                {
                    item.IsSelected = true;
                    item.IsEnabled = false;
                }
            }
        }

        private int GetMask(OutputItem item)
        {
            int mask = 0;
            for(var i = 0; i < item.Length; i++)
            {
                mask += ConfigurationExtentions.ToMask(ConfigurationExtentions.Add((OutputType)(item.Position), i));
            }

            return mask;
        }

        /// <summary>
        /// Zero unless the preset item is selected. Default and TL_Group items collect the outputs
        /// paired with their address. Signal items collect the output groups of signals on their
        /// address group. Any other group type yields zero, so no block is selected.
        /// </summary>
        private int GetMask(PresetItemViewModel presetItem, ConfigurationModel config)
        {
            int mask = 0;
            if (presetItem.IsSelected)
            {
                // default(PresetItemGroupType) is the enum's zero value, and it is handled the
                // same way as TL_Group.
                if (presetItem.GroupType == default(PresetItemGroupType) || (presetItem.GroupType == PresetItemGroupType.TL_Group))
                {
                    foreach (AddressOutputModel o in config.AddressOutputs)
                    {
                        if (o.Address == presetItem.AddressType)
                        {
                            mask |= ConfigurationExtentions.ToMask(o.Output);
                        }
                    }
                }

                if (presetItem.GroupType == PresetItemGroupType.Signal)
                {
                    foreach (SignalModel signal in config.Signals)
                    {
                        if (signal.AddressGroup == presetItem.AddressGroupType)
                        {
                            mask |= ConfigurationExtentions.ToMask(signal.OutputGroup);
                        }
                    }
                }
            }

            return mask;
        }

        /// <summary>
        /// Union of every output used by any address-output pair or signal, including those of the
        /// preset item being edited.
        /// </summary>
        private int GetMask(ConfigurationModel config)
        {
            int mask = 0;
            foreach(AddressOutputModel item in config.AddressOutputs)
            {
                mask |= ConfigurationExtentions.ToMask(item.Output);
            }

            foreach (SignalModel item in config.Signals)
            {
                mask |= ConfigurationExtentions.ToMask(item.OutputGroup);
            }

            return mask;
        }



        private void Fill(int number)
        {
            // Widths 1, 4 and 8 have fixed layouts; any other width is split evenly by the default
            // case.
            switch (number)
            {
                case 1:
                    {
                        for (var i = 0; i < OUTPUT_NUMBER; i++)
                        {
                            var item = new OutputItem();
                            item.Length = number;
                            item.Position = i;
                            item.IsEnabled = true;
                            item.Name = string.Format("Out {0}", i + 1);
                            Add(item);
                        }
                        break;
                    }

                // Width 8 gives two blocks, and each label names a pair of groups with the
                // matching output range.
                case 8: {
                        Add(new OutputItem()
                        {
                            Length = 8,
                            Position = 0,
                            IsEnabled = true,
                            Name = Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.groepLower) + " 1 & 2 (1-8)"
                        });
                        Add(new OutputItem() {
                            Length = 8,
                            Position = 8,
                            IsEnabled = true,
                            Name = Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.groepLower) + " 3 & 4 (9-16)"
                        });
                        break;
                    }

                case 4: {
                        for (var i = 0; i < 4; i++)
                        {
                            var item = new OutputItem();
                            item.Length = 4;
                            item.Position = i * 4;
                            item.IsEnabled = true;
                            // Example: i 2 gives Position 8 and a name made of the group word
                            // followed by " 3(9-12)".
                            item.Name = string.Format("{0} {1}({2}-{3})", Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.groepLower), i + 1, (i * 4 ) + 1, (i + 1) * 4);
                            Add(item);
                        }
                        break;
                    }
                default: {
                        var add = number > 1;
                        // Example: width 2 gives 8 blocks at Positions 0 to 14, named "Out 1(1-2)"
                        // through "Out 8(15-16)". A width that doesn't divide 16 leaves the last
                        // outputs without a block.
                        for (var i = 0; i < OUTPUT_NUMBER / number; i++)
                        {
                            var item = new OutputItem();
                            item.Length = number;
                            item.Position = i * number;
                            item.IsEnabled = true;
                            if (add)
                            {
                                item.Name = string.Format("Out {0}({1}-{2})", i + 1, (i * number) + 1, (i + 1) * number);
                            }
                            else
                            {
                                item.Name = string.Format("{0}", (i * number) + 1);
                            }

                            Add(item);
                        }
                        break;
                    }
            }
        }
    }
}
