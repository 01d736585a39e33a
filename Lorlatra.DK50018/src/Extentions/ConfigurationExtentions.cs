/*
 * Extension methods that translate between a ConfigurationModel, built from AddressOutputs (one
 * address wired to one output) and Signals (a whole four-address group tied to a four-output
 * group), and the list-item and preset view models that the screens bind to. The From* methods
 * compute IsSelected, IsEnabled and IsVisible for one row from what the configuration already
 * uses, so the same address or output cannot be claimed twice. Static lookup tables map each
 * address or output to its group of four and to a bit mask. SetItems and ToPresetItems fold the
 * configuration into one preset item per distinct address and per distinct signal group, and the
 * ToMask overloads give each value a bit for the hardware side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Lorlatra.DK50018.Helpers;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.Types;
using Lorlatra.DK50018.ViewModels.Items;
using Lorlatra.DK50018.Dictionaries;

namespace Lorlatra.DK50018.Extentions
{
    /// <summary>
    /// Groups are always four wide: the tables place address and output number n in group n / 4,
    /// and the From* methods use the same integer division on the raw ids.
    /// </summary>
    public static class ConfigurationExtentions
    {
        #region Mobile

        public static void Normalize(this ConfigurationModel configuration)
        {
        }

        /// <summary>
        /// Returns null when no address output uses the output; an outputId that is not a valid
        /// index into OutputTypes.Items fails at the lookup instead.
        /// </summary>
        public static AddressOutputModel GetByOutput(this ConfigurationModel configuration, int outputId)
        {
            var type = OutputTypes.Items[outputId];

            var addressOutput = configuration.AddressOutputs.FirstOrDefault(x => x.Output == type);

            return addressOutput;
        }

        /// <summary>
        /// The raw id is cast straight to AddressType with no range check, so an undefined id
        /// simply matches nothing and gives an empty list.
        /// </summary>
        public static IList<AddressOutputModel> GetByAddress(this ConfigurationModel configuration, int addressId)
        {
            var type = (AddressType)addressId;

            var addressOutputs = (from x in configuration.AddressOutputs
                                  where x.Address == type
                                  select x).ToList();

            return addressOutputs;
        }

        /// <summary>
        /// Despite the local name, this gathers signals, meaning whole-group assignments, whose
        /// AddressGroup equals the cast id.
        /// </summary>
        public static IList<SignalModel> GetSignals(this ConfigurationModel configuration, int signalId)
        {
            var type = (AddressGroupType)signalId;

            var addressOutputs = (from x in configuration.Signals
                                  where x.AddressGroup == type
                                  select x).ToList();

            return addressOutputs;
        }

        /// <summary>
        /// Builds the row for one address: it is selected when any address output uses it, and
        /// hidden and disabled once its whole group is taken by a signal.
        /// </summary>
        public static ListItemViewModel FromAddress(this ConfigurationModel configuration, int addressId)
        {
            var itemViewModel = new ListItemViewModel();

            var addressType = (AddressType)addressId;

            if (configuration.AddressOutputs.Any(x => x.Address == addressType))
            {
                itemViewModel.IsSelected = true;
            }
            else
            {
                itemViewModel.IsSelected = false;
            }

            // Integer division maps addresses to their group of four: for example, addressId 6
            // gives 6 / 4 = 1, so the check below looks for signals on (AddressGroupType)1.
            var group = addressId/4;

            var addressGroupType = (AddressGroupType)group;

            if (configuration.Signals.Any(x => x.AddressGroup == addressGroupType))
            {
                //Disable this item
                itemViewModel.IsEnabled = false;
                //Hide this item
                itemViewModel.IsVisible = false;
            }
            else
            {
                itemViewModel.IsEnabled = true;

                itemViewModel.IsVisible = true;
            }

            return itemViewModel;
        }

        /// <summary>
        /// Only visibility is set here; IsSelected and IsEnabled keep the defaults of a new
        /// ListItemViewModel.
        /// </summary>
        public static ListItemViewModel FromAddressGroup(this ConfigurationModel configuration, int addressGroupId)
        {
            var itemViewModel = new ListItemViewModel();

            var addressGroupType = (AddressGroupType)addressGroupId;

            if (configuration.Signals.Any(x => x.AddressGroup == addressGroupType))
            {
                itemViewModel.IsVisible = true;
            }
            else
            {
                itemViewModel.IsVisible = false;
            }

            return itemViewModel;
        }

        /// <summary>
        /// A group row is selected and enabled when a signal owns the group; otherwise it is
        /// disabled once any single address inside the group is used on its own.
        /// </summary>
        public static ListItemViewModel FromSignal(this ConfigurationModel configuration, int addressGroupId)
        {
            var itemViewModel = new ListItemViewModel();

            var addressGroupType = (AddressGroupType)addressGroupId;

            if (configuration.Signals.Any(x => x.AddressGroup == addressGroupType))
            {
                //Enable item
                itemViewModel.IsEnabled = true;

                itemViewModel.IsSelected = true;
            }
            else
            {
                // Uses the same divide-by-four rule as FromAddress: for addressGroupId 2, any
                // address output whose address value is 8 to 11 blocks the group.
                if (configuration.AddressOutputs.Any(x => (int)x.Address / 4 == addressGroupId))
                {
                    itemViewModel.IsSelected = false;

                    itemViewModel.IsEnabled = false;
                }
                else
                {
                    itemViewModel.IsSelected = false;

                    itemViewModel.IsEnabled = true;
                }
            }

            return itemViewModel;
        }

        /// <summary>
        /// Gives the state of one output row while addressId is being edited: owned by a signal
        /// (selected, locked), owned by this address (selected, editable), owned by another address
        /// (selected, locked) or free (unselected, editable).
        /// </summary>
        public static ListItemViewModel FromOutput(this ConfigurationModel configuration, int addressId, int outputId)
        {
            var itemViewModel = new ListItemViewModel();

            var outputType = OutputTypes.Items[outputId];

            var outputGroupType = outputType.GetGroup();

            // Signal ownership is checked first because a signal claims all four outputs of its
            // group, so none of them can be handed to a single address.
            if (configuration.Signals.Any(x => x.OutputGroup == outputGroupType))
            {
                itemViewModel.IsSelected = true;

                itemViewModel.IsEnabled = false;
            }
            else
            {
                // Only the first matching address output is looked at, so the result assumes an
                // output is wired to at most one address.
                var addressOutput = configuration.AddressOutputs.FirstOrDefault(x => x.Output == outputType);

                if (addressOutput != null)
                {
                    if ((int)addressOutput.Address == addressId)
                    {
                        itemViewModel.IsSelected = true;

                        itemViewModel.IsEnabled = true;

                    }
                    else
                    {
                        itemViewModel.IsSelected = true;

                        itemViewModel.IsEnabled = false;
                    }
                }
                else
                {
                    itemViewModel.IsSelected = false;

                    itemViewModel.IsEnabled = true;
                }
            }

            return itemViewModel;
        }

        /// <summary>
        /// Gives the state of one output row while a signal group is being edited; here outputs are
        /// judged by their group of four, because a signal takes a whole output group.
        /// </summary>
        public static ListItemViewModel FromSignalOutput(this ConfigurationModel configuration, int addressGroupId, int outputId)
        {
            var itemViewModel = new ListItemViewModel();

            var outputType = OutputTypes.Items[outputId];

            var outputGroupType = outputType.GetGroup();

            var signal = (AddressGroupType)addressGroupId;

            if (configuration.Signals.Any(x => x.OutputGroup == outputGroupType))
            {
                itemViewModel.IsSelected = true;

                // The row stays editable only when the signal that owns this output group is the
                // one for addressGroupId; a group owned by a different signal is shown selected
                // but locked.
                if (configuration.Signals.Where(x => x.OutputGroup == outputGroupType).Any(x => x.AddressGroup == signal))
                {
                    itemViewModel.IsEnabled = true;
                }
                else
                {
                    itemViewModel.IsEnabled = false;
                }
            }
            else
            {
                // Without a signal, the row is selected when this exact output is wired to an
                // address.
                if (configuration.AddressOutputs.Any(x => x.Output == outputType))
                {
                    itemViewModel.IsSelected = true;
                }
                else
                {
                    itemViewModel.IsSelected = false;
                }

                // Any address output inside the same output group locks the row, because the
                // signal would need all four outputs free: for example, Output6 in use locks
                // Output5 to Output8.
                if (configuration.AddressOutputs.Any(x => x.Output.GetGroup() == outputGroupType))
                {
                    itemViewModel.IsEnabled = false;
                }
                else
                {
                    itemViewModel.IsEnabled = true;
                }
            }

            return itemViewModel;
        }

        #endregion

        #region Common

        /// <summary>
        /// Throws KeyNotFoundException for any OutputType not listed in OutputGroups.
        /// </summary>
        public static OutputSignalType GetGroup(this OutputType outputType)
        {
            return OutputGroups[outputType];
        }

        /// <summary>
        /// Output1 to Output16 fall in four consecutive blocks of four, matching the divide-by-four
        /// rule used for addresses.
        /// </summary>
        static IDictionary<OutputType, OutputSignalType> OutputGroups = new Dictionary<OutputType, OutputSignalType>()
        {
            { OutputType.Output1, OutputSignalType.Group1 },
            { OutputType.Output2, OutputSignalType.Group1 },
            { OutputType.Output3, OutputSignalType.Group1 },
            { OutputType.Output4, OutputSignalType.Group1 },

            { OutputType.Output5, OutputSignalType.Group2 },
            { OutputType.Output6, OutputSignalType.Group2 },
            { OutputType.Output7, OutputSignalType.Group2 },
            { OutputType.Output8, OutputSignalType.Group2 },

            { OutputType.Output9, OutputSignalType.Group3 },
            { OutputType.Output10, OutputSignalType.Group3 },
            { OutputType.Output11, OutputSignalType.Group3 },
            { OutputType.Output12, OutputSignalType.Group3 },

            { OutputType.Output13, OutputSignalType.Group4 },
            { OutputType.Output14, OutputSignalType.Group4 },
            { OutputType.Output15, OutputSignalType.Group4 },
            { OutputType.Output16, OutputSignalType.Group4 }
        };

        /// <summary>
        /// Group to its four member addresses; ToAddresses and GetAddresses read it, and it is the
        /// inverse of the divide-by-four rule.
        /// </summary>
        static readonly IDictionary<AddressGroupType, IList<AddressType>> GroupAddresses = new Dictionary<AddressGroupType, IList<AddressType>>(){
            {AddressGroupType.Group1, new List<AddressType>(){AddressType.Address1,AddressType.Address2,AddressType.Address3,AddressType.Address4 } },
            {AddressGroupType.Group2, new List<AddressType>(){AddressType.Address5,AddressType.Address6,AddressType.Address7,AddressType.Address8 } },
            {AddressGroupType.Group3, new List<AddressType>(){AddressType.Address9,AddressType.Address10,AddressType.Address11,AddressType.Address12 } },
            {AddressGroupType.Group4, new List<AddressType>(){AddressType.Address13,AddressType.Address14,AddressType.Address15,AddressType.Address16} }
        };

        /// <summary>
        /// Group to its four member outputs; unlike GroupAddresses this table is public, so callers
        /// outside the class can also read or change it.
        /// </summary>
        public static IDictionary<OutputSignalType, IList<OutputType>> GroupOutput = new Dictionary<OutputSignalType, IList<OutputType>>(){
            {OutputSignalType.Group1, new List<OutputType>(){OutputType.Output1,OutputType.Output2,OutputType.Output3,OutputType.Output4}  },
            {OutputSignalType.Group2, new List<OutputType>(){OutputType.Output5,OutputType.Output6,OutputType.Output7,OutputType.Output8 } },
            {OutputSignalType.Group3, new List<OutputType>(){OutputType.Output9,OutputType.Output10,OutputType.Output11,OutputType.Output12} },
            {OutputSignalType.Group4, new List<OutputType>(){OutputType.Output13,OutputType.Output14,OutputType.Output15,OutputType.Output16 } }
        };

        public static IList<AddressType> ToAddresses(this AddressGroupType group)
        {
            return GroupAddresses[group];
        }

        public static IList<OutputType> ToOutputs(this OutputSignalType group)
        {
            return GroupOutput[group];
        }

        /// <summary>
        /// Plain integer offset on the enum value with no range check: adding 3 to Address1's value
        /// yields the value three steps on, which may fall outside the defined members.
        /// </summary>
        public static AddressType Add(this AddressType address, int position)
        {
            return (AddressType)((int)address + position);
        }

        public static OutputType Add(this OutputType output, int position)
        {
            return (OutputType)((int)output + position);
        }

        /// <summary>
        /// Rebuilds the bound collection in place; Clear runs first, so observers see one reset
        /// followed by one add per distinct address and then one per distinct signal group.
        /// </summary>
        public static void SetItems(this ObservableCollection<PresetItemViewModel> configItems, ConfigurationModel config)
        {
            configItems.Clear();

            var addressOutputs = new List<AddressOutputModel>();

            // addressOutputs records every model already covered, so each address produces exactly
            // one preset item however many outputs it has.
            foreach (var addressOutput in config.AddressOutputs)
            {
                if (!addressOutputs.Contains(addressOutput))
                {
                    //Overwrite the address number with the config..
                    // A fresh item each time, so two addresses with the same preset keep their own.
                    var items = PresetFactory.DefaultItems.FirstOrDefault(x => x.ItemType == addressOutput.PresetItem);

                    // FirstOrDefault gives null when no default item has this preset type, and
                    // this assignment then throws.
                    items.AddressType = addressOutput.Address;

                    items.IsSelected = true;

                    configItems.Add(items);

                    // Marks every output of this address as seen, so the later loop passes over
                    // the address's other entries skip it; Contains relies on the model's
                    // equality.
                    addressOutputs.AddRange(from x in config.AddressOutputs
                                            where x.Address == addressOutput.Address
                                            select x);
                }
            }

            var signals = new List<SignalModel>();

            // Same folding for signals: one preset item per distinct AddressGroup, keeping the
            // preset type of the first signal seen for that group.
            foreach (var signal in config.Signals)
            {
                if (!signals.Contains(signal))
                {
                    //Overwrite the address group number with the config group..
                    var items = PresetFactory.DefaultItems.FirstOrDefault(x => x.ItemType == signal.PresetItem);

                    items.AddressGroupType = signal.AddressGroup;

                    items.IsSelected = true;

                    configItems.Add(items);

                    signals.AddRange(from x in config.Signals
                                     where x.AddressGroup == signal.AddressGroup
                                     select x);
                }
            }
        }

        static AddressType Next(this AddressType address)
        {
            return (AddressType)((int)address + 1);
        }

        /// <summary>
        /// Selects the address outputs that belong to one preset item by matching both its preset
        /// type and its address, so two items of the same preset type on different addresses stay
        /// apart.
        /// </summary>
        public static IList<AddressOutputModel> GetAddressOutputs(this ConfigurationModel configuration, PresetItemViewModel presetItem)
        {
            var addressOutputs = new List<AddressOutputModel>();

            // Declaring the range variable's type makes the query cast each element to
            // AddressOutputModel before filtering.
            var values = from AddressOutputModel x in configuration.AddressOutputs
                         where x.PresetItem == presetItem.ItemType && x.Address == presetItem.AddressType
                         select x;

            addressOutputs.AddRange(values);

            return addressOutputs;
        }

        /// <summary>
        /// Group-level counterpart of GetAddressOutputs: matches preset type and AddressGroupType
        /// instead of the single address.
        /// </summary>
        public static IList<SignalModel> GetPresetSignals(this ConfigurationModel configuration, PresetItemViewModel presetItem)
        {
            var signals = (from SignalModel x in configuration.Signals
                           where x.PresetItem == presetItem.ItemType && x.AddressGroup == presetItem.AddressGroupType
                           select x).ToList();

            return signals;
        }

        #endregion

        #region Extenstions
        #region Hardware to Source

        /// <summary>
        /// Maps the first position of each four-wide block (0, 4, 8 or 12) to its output group; any
        /// other key is not present.
        /// </summary>
        private static Dictionary<int, OutputSignalType> PositionOutputSignals = new Dictionary<int, OutputSignalType>
        {
            {0,OutputSignalType.Group1},
            {4,OutputSignalType.Group2},
            {8,OutputSignalType.Group3},
            {12,OutputSignalType.Group4}
        };

        /// <summary>
        /// Base position of each output group; ToSignalGroup adds it to a hardware item's position
        /// before the lookup.
        /// </summary>
        private static Dictionary<OutputSignalType, int> OffsetOutputSignals = new Dictionary<OutputSignalType, int>
        {
            {OutputSignalType.Group1 ,0},
            {OutputSignalType.Group2 ,4},
            {OutputSignalType.Group3 ,8}
        };

        /// <summary>
        /// Worked example: an OutputItem at Position 4 with the default offset Group1 (0) looks up
        /// key 4 and returns Group2; the same item with offset Group2 (4) looks up 8 and returns
        /// Group3. A sum that is not 0, 4, 8 or 12 throws KeyNotFoundException.
        /// </summary>
        public static OutputSignalType ToSignalGroup(this OutputItem outputItem, OutputSignalType offsetOutput = OutputSignalType.Group1)
        {
            var offset = OffsetOutputSignals[offsetOutput];

            return PositionOutputSignals[outputItem.Position + offset];
        }

        /// <summary>
        /// Address counterpart of PositionOutputSignals: only block starts 0, 4, 8 and 12 are keys.
        /// </summary>
        private static Dictionary<int, AddressGroupType> PositionAddressGroups = new Dictionary<int, AddressGroupType>
        {
            {0,AddressGroupType.Group1},
            {4,AddressGroupType.Group2},
            {8,AddressGroupType.Group3},
            {12,AddressGroupType.Group4}
        };

        private static Dictionary<AddressGroupType, int> OffsetAddressGroups = new Dictionary<AddressGroupType, int>
        {
            {AddressGroupType.Group1 ,0},
            {AddressGroupType.Group2 ,4},
            {AddressGroupType.Group3 ,8}
        };

        /// <summary>
        /// First address of each group; ToPresetItems uses it so that signal items get an
        /// AddressType and sort in place among single-address items.
        /// </summary>
        private static Dictionary<AddressGroupType, AddressType> StartAddressGroups = new Dictionary<AddressGroupType, AddressType>
        {
            {AddressGroupType.Group1 ,AddressType.Address1},
            {AddressGroupType.Group2 ,AddressType.Address5},
            {AddressGroupType.Group3 ,AddressType.Address9},
            {AddressGroupType.Group4 ,AddressType.Address13}
        };

        /// <summary>
        /// Same arithmetic as ToSignalGroup: Position 0 with offset Group3 (8) returns Group3.
        /// </summary>
        public static AddressGroupType ToAddressGroup(this AddressItem addressItem, AddressGroupType offsetAddress = AddressGroupType.Group1)
        {
            var offset = OffsetAddressGroups[offsetAddress];

            return PositionAddressGroups[addressItem.Position + offset];
        }

        #endregion

        #region Common

        /// <summary>
        /// Collects the addresses in use: each address from the address outputs is added once, then
        /// each signal appends all four addresses of its group as they are.
        /// </summary>
        public static IList<AddressType> GetAddresses(this ConfigurationModel config)
        {
            var addresses = new List<AddressType>();

            foreach (var items in config.AddressOutputs)
            {
                if (!addresses.Contains(items.Address))
                {
                    addresses.Add(items.Address);
                }
            }

            foreach (var signal in config.Signals)
            {
                addresses.AddRange(GroupAddresses[signal.AddressGroup]);
            }

            return addresses;
        }

        /// <summary>
        /// Output version of GetAddresses: distinct outputs from the address outputs, then the four
        /// outputs of each signal's output group.
        /// </summary>
        public static IList<OutputType> GetOutputs(this ConfigurationModel config)
        {
            var outputs = new List<OutputType>();

            foreach (var items in config.AddressOutputs)
            {
                if (!outputs.Contains(items.Output))
                {
                    outputs.Add(items.Output);
                }
            }

            foreach (var signal in config.Signals)
            {
                outputs.AddRange(GroupOutput[signal.OutputGroup]);
            }

            return outputs;
        }

        #endregion
        #endregion

        #region C# to Mobile

        /// <summary>
        /// Builds a new sorted list instead of filling a bound collection, and also gives signal
        /// items a start address so that both kinds order together.
        /// </summary>
        public static IList<PresetItemViewModel> ToPresetItems(this ConfigurationModel config)
        {
            var configItems = new List<PresetItemViewModel>();

            var addressOutputs = new List<AddressOutputModel>();

            foreach (var addressOutput in config.AddressOutputs)
            {
                // An address output is skipped once another entry for the same address has been
                // turned into an item, giving one item per address.
                if (!addressOutputs.Contains(addressOutput))
                {
                    //Overwrite the address number with the config..
                    // A fresh item each time, so two addresses with the same preset keep their own.
                    var items = PresetFactory.DefaultItems.FirstOrDefault(x => x.ItemType == addressOutput.PresetItem);
                    items.AddressType = addressOutput.Address;

                    items.IsSelected = true;

                    configItems.Add(items);

                    addressOutputs.AddRange(from x in config.AddressOutputs
                                            where x.Address == addressOutput.Address
                                            select x);
                }
            }

            var signals = new List<SignalModel>();

            foreach (var signal in config.Signals)
            {
                if (!signals.Contains(signal))
                {
                    //Overwrite the address group number with the config group..
                    var items = PresetFactory.DefaultItems.FirstOrDefault(x => x.ItemType == signal.PresetItem);
                    // For example, a signal on Group2 gets Address5 here, so after sorting it sits
                    // where Address5 to Address8 would be.
                    items.AddressType = StartAddressGroups[signal.AddressGroup];
                    items.AddressGroupType = signal.AddressGroup;

                    items.IsSelected = true;

                    configItems.Add(items);

                    signals.AddRange(from x in config.Signals
                                     where x.AddressGroup == signal.AddressGroup
                                     select x);
                }
            }

            // Sorting uses the enum order of AddressType; items with equal addresses keep their
            // insertion order because OrderBy is stable.
            return configItems.OrderBy(x => x.AddressType).ToList();
        }

        #endregion

        #region C# To Hardware

        /// <summary>
        /// One bit per address: Address n maps to 1 shifted left by n - 1, so Address1 is 0x01 and
        /// Address16 is 0x8000, filling a 16-bit field.
        /// </summary>
        private static IDictionary<AddressType, int> AddressMasks = new Dictionary<AddressType, int>(){
            {AddressType.Address1, 0x01 },
            {AddressType.Address2, 0x02 },
            {AddressType.Address3,0x04 },
            {AddressType.Address4, 0x08 },
            {AddressType.Address5, 0x10 },
            {AddressType.Address6, 0x20 },
            {AddressType.Address7, 0x40 },
            {AddressType.Address8, 0x80 },
            {AddressType.Address9, 0x100 },
            {AddressType.Address10, 0x200 },
            {AddressType.Address11, 0x400 },
            {AddressType.Address12, 0x800 },
            {AddressType.Address13, 0x1000 },
            {AddressType.Address14, 0x2000 },
            {AddressType.Address15, 0x4000 },
            {AddressType.Address16, 0x8000 },
        };

        /// <summary>
        /// Each group mask is the OR of its four address bits: Group2 is 0x10 | 0x20 | 0x40 | 0x80
        /// = 0xF0.
        /// </summary>
        private static Dictionary<AddressGroupType, int> AddressGroupMasks = new Dictionary<AddressGroupType, int>
        {
            {AddressGroupType.Group1 ,0x0F},
            {AddressGroupType.Group2 ,0xF0},
            {AddressGroupType.Group3 ,0xF00},
            {AddressGroupType.Group4 ,0xF000}
        };

        /// <summary>
        /// Same bit layout as AddressMasks, one bit per output from 0x01 for Output1 to 0x8000 for
        /// Output16.
        /// </summary>
        private static IDictionary<OutputType, int> OutputMasks = new Dictionary<OutputType, int>(){
            {OutputType.Output1, 0x01 },
            {OutputType.Output2, 0x02 },
            {OutputType.Output3,0x04 },
            {OutputType.Output4, 0x08 },
            {OutputType.Output5, 0x10 },
            {OutputType.Output6, 0x20 },
            {OutputType.Output7, 0x40 },
            {OutputType.Output8, 0x80 },
            {OutputType.Output9, 0x100 },
            {OutputType.Output10, 0x200 },
            {OutputType.Output11, 0x400 },
            {OutputType.Output12, 0x800 },
            {OutputType.Output13, 0x1000 },
            {OutputType.Output14, 0x2000 },
            {OutputType.Output15, 0x4000 },
            {OutputType.Output16, 0x8000 },
        };

        /// <summary>
        /// Each output group mask covers the bits of its four outputs, for example Group3 = 0x100 |
        /// 0x200 | 0x400 | 0x800 = 0xF00.
        /// </summary>
        private static Dictionary<OutputSignalType, int> OutputGroupMasks = new Dictionary<OutputSignalType, int>
        {
            {OutputSignalType.Group1 ,0x0F},
            {OutputSignalType.Group2 ,0xF0},
            {OutputSignalType.Group3 ,0xF00},
            {OutputSignalType.Group4 ,0xF000}
        };

        /// <summary>
        /// Every ToMask overload is a plain dictionary lookup and throws KeyNotFoundException for a
        /// value missing from its table.
        /// </summary>
        public static int ToMask(this AddressType address)
        {
            return AddressMasks[address];
        }

        public static int ToMask(this AddressGroupType addressGroup)
        {
            return AddressGroupMasks[addressGroup];
        }

        public static int ToMask(this OutputType output)
        {
            return OutputMasks[output];
        }

        /// <summary>
        /// OR-ing several results gives a combined field: Group1 and Group3 together give 0x0F |
        /// 0xF00 = 0xF0F.
        /// </summary>
        public static int ToMask(this OutputSignalType outputGroup)
        {
            return OutputGroupMasks[outputGroup];
        }

        #endregion
    }
}
