/*
 * Defines the built-in light and signal presets as a catalog of selectable entries plus the
 * settings each preset expands into. Switch-group presets expand through GetAddressOutput into
 * AddressOutputModel entries, and Signal-group presets expand through GetSignal into SignalModel
 * entries. Each method has two overloads. The PresetItemType overload lays out one item on
 * Address1 or address group Group1 and tags every entry with that item. The PresetType overload
 * spreads a preset over several addresses or address groups and tags every entry Custom. Nothing
 * is cached or kept between calls, so the members can be called in any order and their results
 * changed freely.
 */
namespace Lorlatra.DK50018.Models
{
    using System.Collections.Generic;

    using Lorlatra.DK50018.Types;
    using Lorlatra.DK50018.ViewModels.Items;

    /// <summary>
    /// Has no fields, and every list, model and configuration object is built new on each call, so
    /// one call's results never share instances with another's. The members are linked only by enum
    /// values and numbers: DefaultItems states the ItemType, GroupType and output counts that the
    /// PresetItemType overloads of GetAddressOutput and GetSignal have to match.
    /// </summary>
    public static class PresetFactory
    {
        /// <summary>
        /// Expression-bodied, so every read builds a fresh list of fresh items. Setting IsSelected
        /// on one result never shows up on the next read, and callers that need to keep selection
        /// state must hold on to the list they got.
        /// </summary>
        public static IList<PresetItemViewModel> DefaultItems =>
            new List<PresetItemViewModel>
            {
                new PresetItemViewModel
                {
                    // AddressNumber and OutputNumber in each entry match how many entries
                    // GetAddressOutput or GetSignal produce for the same ItemType. Item0 has 2
                    // outputs, Item1 has 1 and Item4 has 8. Keep them in step when a preset
                    // changes.
                    ItemType = PresetItemType.Item0,
                    GroupType = PresetItemGroupType.Switch,
                    GroupName = PresetType.Preset0.GetGroupName(),
                    ImageUrl = "preset_item_0.png",
                    IsSelected = false,
                    Name = PresetType.Preset0.GetName(),
                    AddressNumber = 1,
                    OutputNumber = 2
                },

                new PresetItemViewModel
                {
                    ItemType = PresetItemType.Item1,
                    GroupType = PresetItemGroupType.Switch,
                    GroupName = PresetType.Preset1.GetGroupName(),
                    ImageUrl = "preset_item_1.png",
                    IsSelected = false,
                    Name = PresetType.Preset1.GetName(),
                    AddressNumber = 1,
                    OutputNumber = 1
                },

                new PresetItemViewModel
                {
                    ItemType = PresetItemType.Item2,
                    GroupType = PresetItemGroupType.Switch,
                    GroupName = PresetType.Preset2.GetGroupName(),
                    ImageUrl = "preset_item_2.png",
                    IsSelected = false,
                    Name = PresetType.Preset2.GetName(),
                    AddressNumber = 1,
                    OutputNumber = 2
                },

                new PresetItemViewModel
                {
                    ItemType = PresetItemType.Item3,
                    GroupType = PresetItemGroupType.Switch,
                    GroupName = PresetType.Preset3.GetGroupName(),
                    ImageUrl = "preset_item_3.png",
                    IsSelected = false,
                    Name = PresetType.Preset3.GetName(),
                    AddressNumber = 1,
                    OutputNumber = 2
                },

                new PresetItemViewModel
                {
                    ItemType = PresetItemType.Item4,
                    GroupType = PresetItemGroupType.Switch,
                    GroupName = PresetType.Preset4.GetGroupName(),
                    ImageUrl = "preset_item_4.png",
                    IsSelected = false,
                    Name = PresetType.Preset4.GetName(),
                    AddressNumber = 1,
                    OutputNumber = 8
                },

                new PresetItemViewModel
                {
                    ItemType = PresetItemType.Item6,
                    GroupType = PresetItemGroupType.Switch,
                    GroupName = PresetType.Preset6.GetGroupName(),
                    ImageUrl = "preset_item_6.png",
                    IsSelected = false,
                    Name = PresetType.Preset6.GetName(),
                    AddressNumber = 1,
                    OutputNumber = 2
                },

                new PresetItemViewModel
                {
                    ItemType = PresetItemType.Item13,
                    GroupType = PresetItemGroupType.Switch,
                    GroupName = PresetType.Preset13.GetGroupName(),
                    ImageUrl = "preset_item_13.png",
                    IsSelected = false,
                    Name = PresetType.Preset13.GetName(),
                    AddressNumber = 1,
                    OutputNumber = 2
                },

                new PresetItemViewModel
                {
                    ItemType = PresetItemType.Item7,
                    GroupType = PresetItemGroupType.Signal,
                    GroupName = PresetType.Preset7.GetGroupName(),
                    ImageUrl = "preset_item_7.png",
                    IsSelected = false,
                    Name = PresetType.Preset7.GetName(),
                    AddressNumber = 4,
                    OutputNumber = 4
                },

                new PresetItemViewModel
                {
                    ItemType = PresetItemType.Item8,
                    GroupType = PresetItemGroupType.Signal,
                    GroupName = PresetType.Preset8.GetGroupName(),
                    ImageUrl = "preset_item_8.png",
                    IsSelected = false,
                    Name = PresetType.Preset8.GetName(),
                    AddressNumber = 4,
                    OutputNumber = 4
                },

                new PresetItemViewModel
                {
                    ItemType = PresetItemType.Item9,
                    GroupType = PresetItemGroupType.Signal,
                    GroupName = PresetType.Preset9.GetGroupName(),
                    ImageUrl = "preset_item_9.png",
                    IsSelected = false,
                    Name = PresetType.Preset9.GetName(),
                    AddressNumber = 4,
                    OutputNumber = 4
                },

                new PresetItemViewModel
                {
                    ItemType = PresetItemType.Item10,
                    GroupType = PresetItemGroupType.Signal,
                    GroupName = PresetType.Preset10.GetGroupName(),
                    ImageUrl = "preset_item_10.png",
                    IsSelected = false,
                    Name = PresetType.Preset10.GetName(),
                    AddressNumber = 4,
                    OutputNumber = 8
                },

                new PresetItemViewModel
                {
                    ItemType = PresetItemType.Item11,
                    GroupType = PresetItemGroupType.Signal,
                    GroupName = PresetType.Preset11.GetGroupName(),
                    ImageUrl = "preset_item_11.png",
                    IsSelected = false,
                    Name = PresetType.Preset11.GetName(),
                    AddressNumber = 4,
                    OutputNumber = 4
                },

                new PresetItemViewModel
                {
                    ItemType = PresetItemType.Item12,
                    GroupType = PresetItemGroupType.Signal,
                    GroupName = PresetType.Preset12.GetGroupName(),
                    ImageUrl = "preset_item_12.png",
                    IsSelected = false,
                    Name = PresetType.Preset12.GetName(),
                    AddressNumber = 4,
                    OutputNumber = 4
                }
            };


        /// <summary>
        /// Builds the output settings for one preset item. Each entry carries the given presetItem
        /// so it can be traced back to its source. Any value with no case here, including every
        /// Signal-group item, returns an empty list rather than throwing.
        /// </summary>
        public static IList<AddressOutputModel> GetAddressOutput(PresetItemType presetItem)
        {
            // A new list is built on every call, so the caller owns it and can add, remove or
            // reorder entries without changing what the next call returns.
            var addressOutputs = new List<AddressOutputModel>();
            // Every item-level layout uses only AddressType.Address1 and starts at Output1, so an
            // item describes the wiring of one address. PresetItemType.Custom has no case here and
            // falls through to the return with an empty list.
            switch (presetItem)
            {
                // Two outputs on the same address. Green drives Output1 and Red drives Output2,
                // with identical pulsing settings on both.
                case PresetItemType.Item0:

                    // Green is added before Red, so index 0 of the result is Output1 with Green
                    // and index 1 is Output2 with Red. Each entry gets its own
                    // OutputConfigurationModel, so changing one output's light or speeds leaves
                    // the other output unchanged.
                    addressOutputs.Add(
                        new AddressOutputModel
                        {
                            Address = AddressType.Address1,
                            AddressCommand = AddressCommandType.Green,
                            Output = OutputType.Output1,
                            OutputConfiguration = new OutputConfigurationModel
                            {
                                Light = 15,
                                FlashSpeed = 23,
                                FadeSpeed = 3,
                                PulseSpeed = 128,
                                PulseMode = true
                            },
                            PresetItem = presetItem
                        });

                    // Differs from the previous entry only in command and output. The
                    // configuration values are the same but sit in a separate instance.
                    addressOutputs.Add(
                        new AddressOutputModel
                        {
                            Address = AddressType.Address1,
                            AddressCommand = AddressCommandType.Red,
                            Output = OutputType.Output2,
                            OutputConfiguration = new OutputConfigurationModel
                            {
                                Light = 15,
                                FlashSpeed = 23,
                                FadeSpeed = 3,
                                PulseSpeed = 128,
                                PulseMode = true
                            },
                            PresetItem = presetItem
                        });
                    // C# does not let a case fall through into the next one, so every non-empty
                    // case section here ends in break. At this point Item0 has exactly two
                    // entries, which matches its OutputNumber of 2.
                    break;

                // Single output only, which matches OutputNumber = 1 in DefaultItems. PulseMode is
                // left at its default.
                case PresetItemType.Item1:

                    // PulseSpeed is 16 here. The value 128 appears only in Item0, Item13 and their
                    // full-decoder versions Preset0 and Preset13, which are also the only layouts
                    // that turn PulseMode on for every output.
                    addressOutputs.Add(
                        new AddressOutputModel
                        {
                            Address = AddressType.Address1,
                            AddressCommand = AddressCommandType.Green,
                            Output = OutputType.Output1,
                            OutputConfiguration = new OutputConfigurationModel
                            {
                                Light = 15,
                                FlashSpeed = 23,
                                FadeSpeed = 3,
                                PulseSpeed = 16,
                            },
                            PresetItem = presetItem
                        });
                    // The list now holds one entry, which is what OutputNumber = 1 for Item1 in
                    // DefaultItems expects.
                    break;

                // Both outputs fade. The lower Light value of 14 and the faster FadeSpeed of 1 set
                // this item apart from Item0.
                case PresetItemType.Item2:

                    // Besides the lower Light and FadeSpeed, this item turns FadeEffect on and
                    // uses FlashSpeed 14 instead of 23. PulseMode is never assigned, so it keeps
                    // whatever default OutputConfigurationModel gives it.
                    addressOutputs.Add(
                        new AddressOutputModel
                        {
                            Address = AddressType.Address1,
                            AddressCommand = AddressCommandType.Green,
                            Output = OutputType.Output1,
                            OutputConfiguration = new OutputConfigurationModel
                            {
                                Light = 14,
                                FadeEffect = true,
                                FadeSpeed = 1,
                                FlashSpeed = 14,
                                PulseSpeed = 16
                            },
                            PresetItem = presetItem
                        });

                    // Red counterpart on Output2. Its configuration repeats the values of the
                    // Green entry in a separate instance, so the two must be edited together to
                    // stay identical.
                    addressOutputs.Add(
                        new AddressOutputModel
                        {
                            Address = AddressType.Address1,
                            AddressCommand = AddressCommandType.Red,
                            Output = OutputType.Output2,
                            OutputConfiguration = new OutputConfigurationModel
                            {
                                Light = 14,
                                FadeEffect = true,
                                FadeSpeed = 1,
                                FlashSpeed = 14,
                                PulseSpeed = 16
                            },
                            PresetItem = presetItem
                        });
                    // Item2 ends with two entries, matching its OutputNumber of 2.
                    break;

                // Both entries use the Red command and flash at speed 83. The only difference
                // between the two outputs is PulseMode, which is true on Output1 and false on
                // Output2.
                case PresetItemType.Item3:

                    // FlashEffect set to true is what sets Item3 apart from the Switch items
                    // before it. FadeSpeed 1 is still assigned while FadeEffect is false, so the
                    // fade speed is stored but fading stays off.
                    addressOutputs.Add(
                        new AddressOutputModel
                        {
                            Address = AddressType.Address1,
                            AddressCommand = AddressCommandType.Red,
                            Output = OutputType.Output1,
                            OutputConfiguration = new OutputConfigurationModel
                            {
                                Light = 15,
                                FlashEffect = true,
                                FlashSpeed = 83,
                                PulseMode = true,
                                FadeEffect = false,
                                FadeSpeed = 1,
                                PulseSpeed = 16
                            },
                            PresetItem = presetItem
                        });

                    // Because both entries send Red, this item issues no Green command at all.
                    // Item3 is the only item-level Switch layout where that holds.
                    addressOutputs.Add(
                        new AddressOutputModel
                        {
                            Address = AddressType.Address1,
                            AddressCommand = AddressCommandType.Red,
                            Output = OutputType.Output2,
                            OutputConfiguration = new OutputConfigurationModel
                            {
                                Light = 15,
                                FlashEffect = true,
                                FlashSpeed = 83,
                                PulseMode = false,
                                FadeEffect = false,
                                FadeSpeed = 1,
                                PulseSpeed = 16
                            },
                            PresetItem = presetItem
                        });
                    // Two entries, Output1 pulsing and Output2 steady, which matches OutputNumber
                    // = 2.
                    break;

                // Item4 has no hand-written entries. The loop below makes all of them on Address1
                // with the Green command.
                case PresetItemType.Item4:
                    // The cast from i to OutputType assumes the enum's underlying values 0 to 7
                    // name consecutive outputs. Renumbering OutputType would silently shift or
                    // break this loop.
                    for (int i = 0; i < 8; i++)
                    {
                        // The configuration is created inside the loop body so that each output
                        // gets its own instance. If it were built once before the loop, all eight
                        // entries would share one object, and changing one output's settings would
                        // change all eight. Trace: i = 0 gives (OutputType)0 and i = 7 gives
                        // (OutputType)7.
                        addressOutputs.Add(
                            new AddressOutputModel
                            {
                                Address = AddressType.Address1,
                                AddressCommand = AddressCommandType.Green,
                                Output = (OutputType)i,
                                OutputConfiguration = new OutputConfigurationModel
                                {
                                    Light = 15,
                                    FlashSpeed = 23,
                                    FadeSpeed = 3,
                                    RandomEffect = true,
                                    PulseSpeed = 16
                                },
                                PresetItem = presetItem
                            });
                    }
                    // Exactly eight entries at this point, which matches OutputNumber = 8 for
                    // Item4 in DefaultItems.
                    break;

                // Item5 follows the same loop shape as Item4 with a bound of 16 instead of 8. It
                // also switches FadeEffect on in place of RandomEffect.
                case PresetItemType.Item5:
                    // Sixteen outputs on one address, all with fading on. This relies on
                    // OutputType having underlying values 0 to 15.
                    for (int i = 0; i < 16; i++)
                    {
                        // As in Item4, each pass creates a new configuration, so the sixteen
                        // outputs can be edited one at a time.
                        addressOutputs.Add(
                            new AddressOutputModel
                            {
                                Address = AddressType.Address1,
                                AddressCommand = AddressCommandType.Green,
                                Output = (OutputType)i,
                                OutputConfiguration = new OutputConfigurationModel
                                {
                                    Light = 15,
                                    FlashSpeed = 23,
                                    FadeSpeed = 3,
                                    FadeEffect = true,
                                    PulseSpeed = 16
                                },
                                PresetItem = presetItem
                            });
                    }
                    // Sixteen entries at this point, all on Address1 with the Green command.
                    break;

                // Same layout as Item0, with Light lowered to 11 and pulsing off.
                case PresetItemType.Item6:

                    // Apart from Light 11, this entry uses PulseSpeed 16 instead of 128 and never
                    // assigns PulseMode, which is how pulsing ends up off.
                    addressOutputs.Add(
                        new AddressOutputModel
                        {
                            Address = AddressType.Address1,
                            AddressCommand = AddressCommandType.Green,
                            Output = OutputType.Output1,
                            OutputConfiguration = new OutputConfigurationModel
                            {
                                Light = 11,
                                FlashSpeed = 23,
                                FadeSpeed = 3,
                                PulseSpeed = 16
                            },
                            PresetItem = presetItem
                        });

                    // Red counterpart on Output2 with the same lowered Light value.
                    addressOutputs.Add(
                        new AddressOutputModel
                        {
                            Address = AddressType.Address1,
                            AddressCommand = AddressCommandType.Red,
                            Output = OutputType.Output2,
                            OutputConfiguration = new OutputConfigurationModel
                            {
                                Light = 11,
                                FlashSpeed = 23,
                                FadeSpeed = 3,
                                PulseSpeed = 16
                            },
                            PresetItem = presetItem
                        });
                    // Two entries, matching OutputNumber = 2 for Item6.
                    break;

                // Settings are identical to Item0. Only the ItemType differs.
                case PresetItemType.Item13:
                    
                    // The values are written out again rather than taken from Item0, so any change
                    // to Item0's settings has to be repeated here if the two items are to stay
                    // equal.
                    addressOutputs.Add(
                        new AddressOutputModel
                        {
                            Address = AddressType.Address1,
                            AddressCommand = AddressCommandType.Green,
                            Output = OutputType.Output1,
                            OutputConfiguration = new OutputConfigurationModel
                            {
                                Light = 15,
                                FlashSpeed = 23,
                                FadeSpeed = 3,
                                PulseMode = true,
                                PulseSpeed = 128
                            },
                            PresetItem = presetItem
                        });

                    // Red entry on Output2, again equal field by field to the matching Item0
                    // entry.
                    addressOutputs.Add(
                        new AddressOutputModel
                        {
                            Address = AddressType.Address1,
                            AddressCommand = AddressCommandType.Red,
                            Output = OutputType.Output2,
                            OutputConfiguration = new OutputConfigurationModel
                            {
                                Light = 15,
                                FlashSpeed = 23,
                                FadeSpeed = 3,
                                PulseMode = true,
                                PulseSpeed = 128
                            },
                            PresetItem = presetItem
                        });
                    // Two entries, matching OutputNumber = 2 for Item13.
                    break;
            }

            // An unhandled value gives a list with Count 0, never null, so callers can loop over
            // the result without checking it first.
            return addressOutputs;
        }

        /// <summary>
        /// Builds the full-decoder version of a preset, spread across addresses rather than just
        /// Address1. Every entry is tagged PresetItemType.Custom instead of a specific item. Any
        /// value with no case returns an empty list.
        /// </summary>
        public static IList<AddressOutputModel> GetAddressOutput(PresetType presetType)
        {
            // As in the item overload, every call gets its own list. Each handled preset below
            // fills it with exactly sixteen entries.
            var addressOutputs = new List<AddressOutputModel>();
            // The cases that need a counter each give it a different name (o, o2, o3, o4, o6, o13)
            // because a C# switch block is a single declaration space. Declaring o again in a
            // second case would not compile.
            switch (presetType)
            {
                // Uses Item0's configuration on each of eight addresses. It also spells out
                // FlashEffect, FadeEffect and RandomEffect as false, which the item version leaves
                // to the model's defaults.
                case PresetType.Preset0:
                    // o is the running output index shared by the Green and Red entries. Address i
                    // gets outputs 2i (Green) and 2i+1 (Red), so address 3 gets outputs 6 and 7.
                    // Eight addresses therefore cover outputs 0 to 15.
                    int o = 0;
                    // i picks the address and runs 0 to 7, while o moves two steps on every pass.
                    // Trace: i = 0 uses outputs 0 and 1, and i = 7 uses outputs 14 and 15. o ends
                    // at 16, which is never cast.
                    for (int i = 0; i < 8; i++)
                    {
                        // Green entry on the even output 2i.
                        addressOutputs.Add(
                            new AddressOutputModel
                            {
                                Address = (AddressType)i,
                                AddressCommand = AddressCommandType.Green,
                                Output = (OutputType)o,
                                PresetItem = PresetItemType.Custom,
                                OutputConfiguration = new OutputConfigurationModel
                                {
                                    Light = 15,
                                    FlashEffect = false,
                                    FlashSpeed = 23,
                                    PulseMode = true,
                                    FadeEffect = false,
                                    FadeSpeed = 3,
                                    PulseSpeed = 128,
                                    RandomEffect = false
                                }
                            });
                        // Must step between the two Adds, otherwise Green and Red would land on
                        // the same output.
                        o++;

                        // Red entry on the odd output 2i+1, on the same address as the Green entry
                        // just added.
                        addressOutputs.Add(
                            new AddressOutputModel
                            {
                                Address = (AddressType)i,
                                AddressCommand = AddressCommandType.Red,
                                Output = (OutputType)o,
                                PresetItem = PresetItemType.Custom,
                                OutputConfiguration = new OutputConfigurationModel
                                {
                                    Light = 15,
                                    FlashEffect = false,
                                    FlashSpeed = 23,
                                    PulseMode = true,
                                    FadeEffect = false,
                                    FadeSpeed = 3,
                                    PulseSpeed = 128,
                                    RandomEffect = false
                                }
                            });
                        // The second increment leaves o at 2(i+1), the first output for the next
                        // address. Without it, the next address's Green entry would reuse this
                        // address's Red output.
                        o++;
                    }
                    // Eight addresses with two entries each gives sixteen entries, in address
                    // order with Green before Red.
                    break;

                // Uses Item1's single Green output per address, but across sixteen addresses
                // instead of one, and sets PulseMode to false explicitly.
                case PresetType.Preset1:
                    // One entry per address, with address i paired to output i. This relies on
                    // both AddressType and OutputType having underlying values 0 to 15. Only Green
                    // commands are written.
                    for (int i = 0; i < 16; i++)
                    {
                        // The address and the output come from the same i, so the trace is i = 5
                        // giving address 5 and output 5, and i = 15 giving address 15 and output
                        // 15.
                        addressOutputs.Add(
                            new AddressOutputModel
                            {
                                Address = (AddressType)i,
                                AddressCommand = AddressCommandType.Green,
                                Output = (OutputType)i,
                                PresetItem = PresetItemType.Custom,
                                OutputConfiguration = new OutputConfigurationModel
                                {
                                    Light = 15,
                                    FlashEffect = false,
                                    FlashSpeed = 23,
                                    PulseMode = false,
                                    FadeEffect = false,
                                    FadeSpeed = 3,
                                    PulseSpeed = 16,
                                    RandomEffect = false
                                }
                            });
                    }
                    // Sixteen entries, one per address.
                    break;

                // Carries Item2's fade settings, with PulseMode and the other effect flags set to
                // false explicitly.
                case PresetType.Preset2:
                    // Same pairing as Preset0: address i gets outputs 2i and 2i+1.
                    int o2 = 0;
                    // Same trace as Preset0: i = 2 uses outputs 4 and 5, and o2 ends at 16.
                    for (int i = 0; i < 8; i++)
                    {
                        // Green entry on the even output.
                        addressOutputs.Add(
                            new AddressOutputModel
                            {
                                Address = (AddressType)i,
                                AddressCommand = AddressCommandType.Green,
                                Output = (OutputType)o2,
                                PresetItem = PresetItemType.Custom,
                                OutputConfiguration = new OutputConfigurationModel
                                {
                                    Light = 14,
                                    FadeEffect = true,
                                    FadeSpeed = 1,
                                    PulseSpeed = 16,
                                    FlashEffect = false,
                                    FlashSpeed = 14,
                                    PulseMode = false,
                                    RandomEffect = false
                                }
                            });
                        // Moves o2 to the odd output so that the Red entry below does not land on
                        // the same output as Green.
                        o2++;

                        // Red entry on the odd output of the same address.
                        addressOutputs.Add(
                            new AddressOutputModel
                            {
                                Address = (AddressType)i,
                                AddressCommand = AddressCommandType.Red,
                                Output = (OutputType)o2,
                                PresetItem = PresetItemType.Custom,
                                OutputConfiguration = new OutputConfigurationModel
                                {
                                    Light = 14,
                                    FadeEffect = true,
                                    FadeSpeed = 1,
                                    PulseSpeed = 16,
                                    FlashEffect = false,
                                    FlashSpeed = 14,
                                    PulseMode = false,
                                    RandomEffect = false
                                }
                            });
                        // Leaves o2 at the first output of the next address.
                        o2++;
                    }
                    // Sixteen entries, every one with FadeEffect on.
                    break;

                // The settings match Item3, with RandomEffect added as false.
                case PresetType.Preset3:
                    // Same pairing as Preset0, but both outputs of each address use the Red
                    // command. The even output pulses and the odd one does not.
                    int o3 = 0;
                    // Same pairing trace as Preset0. For example, i = 4 uses outputs 8 and 9.
                    for (int i = 0; i < 8; i++)
                    {
                        // The even output, with PulseMode true.
                        addressOutputs.Add(
                            new AddressOutputModel
                            {
                                Address = (AddressType)i,
                                AddressCommand = AddressCommandType.Red,
                                Output = (OutputType)o3,
                                PresetItem = PresetItemType.Custom,
                                OutputConfiguration = new OutputConfigurationModel
                                {
                                    Light = 15,
                                    FlashEffect = true,
                                    FlashSpeed = 83,
                                    PulseMode = true,
                                    FadeEffect = false,
                                    FadeSpeed = 1,
                                    PulseSpeed = 16,
                                    RandomEffect = false
                                }
                            });
                        // Step to the odd output of this address.
                        o3++;

                        // The odd output, with PulseMode false. Like the first entry it sends Red,
                        // so no entry in this preset uses Green.
                        addressOutputs.Add(
                            new AddressOutputModel
                            {
                                Address = (AddressType)i,
                                AddressCommand = AddressCommandType.Red,
                                Output = (OutputType)o3,
                                PresetItem = PresetItemType.Custom,
                                OutputConfiguration = new OutputConfigurationModel
                                {
                                    Light = 15,
                                    FlashEffect = true,
                                    FlashSpeed = 83,
                                    PulseMode = false,
                                    FadeEffect = false,
                                    FadeSpeed = 1,
                                    PulseSpeed = 16,
                                    RandomEffect = false
                                }
                            });
                        // Leaves o3 at the next address's even output.
                        o3++;
                    }
                    // Sixteen Red entries in alternating pulsing and steady order.
                    break;

                // Each address takes eight outputs here, unlike the other presets that take two
                // per address.
                case PresetType.Preset4:
                    // o4 runs on through both loops. Address 0 gets outputs 0 to 7 and address 1
                    // gets outputs 8 to 15, so it must not be reset inside the outer loop.
                    int o4 = 0;
                    // The outer loop picks address 0 or 1. The inner counter j only counts eight
                    // passes and is never read in the entry; the output comes from o4 alone.
                    // Trace: i = 1 and j = 0 give o4 = 8.
                    for (int i = 0; i < 2; i++)
                    {
                        // Eight passes per address, which makes 2 × 8 = 16 entries in all.
                        for (int j = 0; j < 8; j++)
                        {
                            // Uses Item4's random-effect configuration, with one configuration
                            // instance per output.
                            addressOutputs.Add(
                                new AddressOutputModel
                                {
                                    Address = (AddressType)i,
                                    AddressCommand = AddressCommandType.Green,
                                    Output = (OutputType)o4,
                                    PresetItem = PresetItemType.Custom,
                                    OutputConfiguration = new OutputConfigurationModel
                                    {
                                        Light = 15,
                                        RandomEffect = true,
                                        FlashEffect = false,
                                        FlashSpeed = 23,
                                        PulseMode = false,
                                        FadeEffect = false,
                                        FadeSpeed = 3,
                                        PulseSpeed = 16
                                    }
                                });
                            // After the last pass o4 is 16 and is not used again.
                            o4++;
                        }
                    }
                    // Sixteen entries, the first eight on address 0 and the next eight on address
                    // 1.
                    break;

                // Its configuration matches Preset4 field for field. Both presets cover outputs 0
                // to 15 with the same settings and differ only in how the outputs are split across
                // addresses.
                case PresetType.Preset5:
                    // All sixteen outputs go to Address1 rather than being spread across
                    // addresses, each with random effect on.
                    for (int i = 0; i < 16; i++)
                    {
                        // The address is the constant Address1 rather than a cast of i, so only
                        // the output changes from one entry to the next.
                        addressOutputs.Add(
                            new AddressOutputModel
                            {
                                Address = AddressType.Address1,
                                AddressCommand = AddressCommandType.Green,
                                Output = (OutputType)i,
                                PresetItem = PresetItemType.Custom,
                                OutputConfiguration = new OutputConfigurationModel
                                {
                                    Light = 15,
                                    FadeEffect = false,
                                    RandomEffect = true,
                                    FlashEffect = false,
                                    FlashSpeed = 23,
                                    PulseMode = false,
                                    FadeSpeed = 3,
                                    PulseSpeed = 16
                                }
                            });
                    }
                    // Sixteen entries, all on one address.
                    break;

                // Carries Item6's settings, with PulseMode and the effect flags set to false
                // explicitly.
                case PresetType.Preset6:
                    // Same pairing as Preset0, with Light at 11 and no effects.
                    int o6 = 0;
                    // Same pairing trace as Preset0. For example, i = 6 uses outputs 12 and 13.
                    for (int i = 0; i < 8; i++)
                    {
                        // Green entry on the even output at Light 11.
                        addressOutputs.Add(
                            new AddressOutputModel
                            {
                                Address = (AddressType)i,
                                AddressCommand = AddressCommandType.Green,
                                Output = (OutputType)o6,
                                PresetItem = PresetItemType.Custom,
                                OutputConfiguration = new OutputConfigurationModel
                                {
                                    Light = 11,
                                    FadeEffect = false,
                                    RandomEffect = false,
                                    FlashEffect = false,
                                    FlashSpeed = 23,
                                    PulseMode = false,
                                    FadeSpeed = 3,
                                    PulseSpeed = 16
                                }
                            });
                        // Step to the odd output so the Red entry gets its own output.
                        o6++;

                        // Red entry on the odd output of the same address.
                        addressOutputs.Add(
                           new AddressOutputModel
                           {
                               Address = (AddressType)i,
                               AddressCommand = AddressCommandType.Red,
                               Output = (OutputType)o6,
                               PresetItem = PresetItemType.Custom,
                               OutputConfiguration = new OutputConfigurationModel
                               {
                                   Light = 11,
                                   FadeEffect = false,
                                   RandomEffect = false,
                                   FlashEffect = false,
                                   FlashSpeed = 23,
                                   PulseMode = false,
                                   FadeSpeed = 3,
                                   PulseSpeed = 16
                               }
                           });
                        // Leaves o6 at the next address's first output.
                        o6++;
                    }
                    // Sixteen entries at Light 11.
                    break;

                // As with Item13 and Item0, these values are written out again rather than shared
                // with Preset0. Changing one preset does not change the other.
                case PresetType.Preset13:
                    // Same pairing and settings as Preset0.
                    int o13 = 0;
                    // Same pairing trace as Preset0, ending with outputs 14 and 15 on address 7.
                    for (int i = 0; i < 8; i++)
                    {
                        // Green entry, pulsing at speed 128.
                        addressOutputs.Add(
                            new AddressOutputModel
                            {
                                Address = (AddressType)i,
                                AddressCommand = AddressCommandType.Green,
                                Output = (OutputType)o13,
                                PresetItem = PresetItemType.Custom,
                                OutputConfiguration = new OutputConfigurationModel
                                {
                                    Light = 15,
                                    PulseMode = true,
                                    PulseSpeed = 128,
                                    FadeEffect = false,
                                    RandomEffect = false,
                                    FlashEffect = false,
                                    FlashSpeed = 23,
                                    FadeSpeed = 3
                                }
                            });
                        // Step to the odd output.
                        o13++;

                        // Red entry on the odd output, with the same pulsing settings.
                        addressOutputs.Add(
                           new AddressOutputModel
                           {
                               Address = (AddressType)i,
                               AddressCommand = AddressCommandType.Red,
                               Output = (OutputType)o13,
                               PresetItem = PresetItemType.Custom,
                               OutputConfiguration = new OutputConfigurationModel
                               {
                                   Light = 15,
                                   PulseMode = true,
                                   PulseSpeed = 128,
                                   FadeEffect = false,
                                   RandomEffect = false,
                                   FlashEffect = false,
                                   FlashSpeed = 23,
                                   FadeSpeed = 3
                               }
                           });
                        // Leaves o13 at the next address's first output.
                        o13++;
                    }
                    // Sixteen pulsing entries, in the same order as Preset0.
                    break;

            }

            // Returns the list the switch filled, or an empty one for presets handled only by
            // GetSignal.
            return addressOutputs;
        }


        /// <summary>
        /// Builds the signal groups for one Signal-group preset item. Everything goes to address
        /// group Group1. Switch items, or any value with no case, give an empty list.
        /// </summary>
        public static IList<SignalModel> GetSignal(PresetItemType presetItem)
        {
            // A new list is built for every call, as in the address-output overloads.
            var signals = new List<SignalModel>();
            // Every item-level signal layout uses AddressGroupType.Group1 and starts at
            // OutputSignalType.Group1, so an item describes the first address group only. The
            // full-decoder overload below fills the other groups.
            switch (presetItem)
            {
                // A single NsTripleColor signal. Preset7 places the same signal type in every
                // address group.
                case PresetItemType.Item7:
                    signals.Add(
                        new SignalModel
                        {
                            SignalType = SignalType.NsTripleColor,
                            AddressGroup = AddressGroupType.Group1,
                            OutputGroup = OutputSignalType.Group1,
                            PresetItem = presetItem
                        });
                    break;

                // A single DbMainSignal. Preset8 repeats this type in every address group.
                case PresetItemType.Item8:
                    signals.Add(
                        new SignalModel
                        {
                            SignalType = SignalType.DbMainSignal,
                            AddressGroup = AddressGroupType.Group1,
                            OutputGroup = OutputSignalType.Group1,
                            PresetItem = presetItem
                        });
                    break;

                // A single DbFrontAndMainSignal, the type that Preset9 repeats in every address
                // group.
                case PresetItemType.Item9:
                    signals.Add(
                        new SignalModel
                        {
                            SignalType = SignalType.DbFrontAndMainSignal,
                            AddressGroup = AddressGroupType.Group1,
                            OutputGroup = OutputSignalType.Group1,
                            PresetItem = presetItem
                        });
                    break;

                // Two signals share address Group1 but occupy output groups Group1 and Group2.
                // This matches OutputNumber = 8 in DefaultItems, against 4 for the single-signal
                // items.
                case PresetItemType.Item10:
                    // DbMainSignal comes first on output group Group1.
                    signals.Add(
                        new SignalModel
                        {
                            SignalType = SignalType.DbMainSignal,
                            AddressGroup = AddressGroupType.Group1,
                            OutputGroup = OutputSignalType.Group1,
                            PresetItem = presetItem
                        });
                    // DbFrontAndMainSignal comes second on output Group2. These are the same two
                    // types, in the same order, that each address group of Preset10 receives.
                    signals.Add(
                        new SignalModel
                        {
                            SignalType = SignalType.DbFrontAndMainSignal,
                            AddressGroup = AddressGroupType.Group1,
                            OutputGroup = OutputSignalType.Group2,
                            PresetItem = presetItem
                        });
                    // Two signals, the only item here that produces more than one.
                    break;

                // A single DbDistantSignal, which Preset11 repeats in every address group.
                case PresetItemType.Item11:
                    signals.Add(
                        new SignalModel
                        {
                            SignalType = SignalType.DbDistantSignal,
                            AddressGroup = AddressGroupType.Group1,
                            OutputGroup = OutputSignalType.Group1,
                            PresetItem = presetItem
                        });
                    break;

                // A single NmbsSignal, which Preset12 repeats in every address group.
                case PresetItemType.Item12:
                    signals.Add(
                        new SignalModel
                        {
                            SignalType = SignalType.NmbsSignal,
                            AddressGroup = AddressGroupType.Group1,
                            OutputGroup = OutputSignalType.Group1,
                            PresetItem = presetItem
                        });
                    break;
            }

            // Switch-group items and Custom give an empty list, never null.
            return signals;
        }

        /// <summary>
        /// Full-decoder signal presets, one signal per address group, each tagged
        /// PresetItemType.Custom. Any value with no case returns an empty list.
        /// </summary>
        public static IList<SignalModel> GetSignal(PresetType presetType)
        {
            // A new list is built on every call. Each handled preset fills it with exactly four
            // signals.
            var signals = new List<SignalModel>();
            // As in the address-output overload, the counters get distinct names (o, o2 to o6)
            // because all cases share one declaration space.
            switch (presetType)
            {
                case PresetType.Preset7:
                    // Output groups are taken as powers of two, 1, 2, 4 and 8, while address
                    // groups are taken as 0 to 3. The cast therefore depends on OutputSignalType
                    // using these bit values for its four groups.
                    int o = 1;
                    // Trace: i = 0 casts 1, i = 1 casts 2, i = 2 casts 4 and i = 3 casts 8. o ends
                    // at 16 and is never cast.
                    for (int i = 0; i < 4; i++)
                    {
                        // Each of the four address groups gets one NsTripleColor signal, the same
                        // type that Item7 places on Group1 alone.
                        signals.Add(
                            new SignalModel
                            {
                                SignalType = SignalType.NsTripleColor,
                                AddressGroup = (AddressGroupType)i,
                                OutputGroup = (OutputSignalType)o,
                                PresetItem = PresetItemType.Custom
                            });
                        // Doubling moves to the next output group's value, so step i uses 2^i.
                        // Changing this to an increment would produce values 2 and 3, which do not
                        // follow that pattern.
                        o *= 2;
                    }
                    // Four signals, one per address group, with each address group on its own
                    // output group.
                    break;

                // The DbMainSignal counterpart of Item8, one per address group.
                case PresetType.Preset8:
                    // Same doubling scheme as Preset7.
                    int o2 = 1;
                    for (int i = 0; i < 4; i++)
                    {
                        // Address group i pairs with output value 2^i, for example address group 2
                        // with output value 4.
                        signals.Add(
                            new SignalModel
                            {
                                SignalType = SignalType.DbMainSignal,
                                AddressGroup = (AddressGroupType)i,
                                OutputGroup = (OutputSignalType)o2,
                                PresetItem = PresetItemType.Custom
                            });
                        // Without the doubling, all four signals would share output value 1.
                        o2 *= 2;
                    }
                    // Four DbMainSignal entries.
                    break;

                // The DbFrontAndMainSignal counterpart of Item9, one per address group.
                case PresetType.Preset9:
                    // Same doubling scheme as Preset7.
                    int o3 = 1;
                    for (int i = 0; i < 4; i++)
                    {
                        // Address group i pairs with output value 2^i.
                        signals.Add(
                            new SignalModel
                            {
                                SignalType = SignalType.DbFrontAndMainSignal,
                                AddressGroup = (AddressGroupType)i,
                                OutputGroup = (OutputSignalType)o3,
                                PresetItem = PresetItemType.Custom
                            });
                        // Moves to the next output value before the next address group.
                        o3 *= 2;
                    }
                    // Four DbFrontAndMainSignal entries.
                    break;

                case PresetType.Preset10:
                    // Only two address groups, each holding two signals. o4 doubles after every
                    // Add, so group 0 gets output values 1 and 2 and group 1 gets 4 and 8. All
                    // four output groups are still used.
                    int o4 = 1;
                    // Only address groups 0 and 1 are filled, because each of them holds two
                    // signals.
                    for (int i = 0; i < 2; i++)
                    {

                        // DbMainSignal goes first in each address group, matching the order that
                        // Item10 uses.
                        signals.Add(
                            new SignalModel
                            {
                                SignalType = SignalType.DbMainSignal,
                                AddressGroup = (AddressGroupType)i,
                                OutputGroup = (OutputSignalType)o4,
                                PresetItem = PresetItemType.Custom
                            });
                        // Must double between the two Adds, otherwise both signals of an address
                        // group would get the same output group.
                        o4 *= 2;

                        // DbFrontAndMainSignal goes second. Trace for i = 1: the first Add uses o4
                        // = 4 and this one uses o4 = 8.
                        signals.Add(
                            new SignalModel
                            {
                                SignalType = SignalType.DbFrontAndMainSignal,
                                AddressGroup = (AddressGroupType)i,
                                OutputGroup = (OutputSignalType)o4,
                                PresetItem = PresetItemType.Custom
                            });
                        // Leaves o4 at the next address group's first output value. After i = 1 it
                        // is 16, which is never cast.
                        o4 *= 2;
                    }
                    // Four signals over two address groups, in the order main, front-and-main,
                    // main, front-and-main.
                    break;

                // The DbDistantSignal counterpart of Item11, one per address group.
                case PresetType.Preset11:
                    // Same doubling scheme as Preset7.
                    int o5 = 1;
                    for (int i = 0; i < 4; i++)
                    {
                        // Address group i pairs with output value 2^i.
                        signals.Add(
                            new SignalModel
                            {
                                SignalType = SignalType.DbDistantSignal,
                                AddressGroup = (AddressGroupType)i,
                                OutputGroup = (OutputSignalType)o5,
                                PresetItem = PresetItemType.Custom
                            });
                        // Doubles to the next output value.
                        o5 *= 2;
                    }
                    // Four DbDistantSignal entries.
                    break;

                // The NmbsSignal counterpart of Item12, one per address group.
                case PresetType.Preset12:
                    // Same doubling scheme as Preset7.
                    int o6 = 1;
                    for (int i = 0; i < 4; i++)
                    {
                        // Address group i pairs with output value 2^i, for example address group 3
                        // with output value 8.
                        signals.Add(
                            new SignalModel
                            {
                                SignalType = SignalType.NmbsSignal,
                                AddressGroup = (AddressGroupType)i,
                                OutputGroup = (OutputSignalType)o6,
                                PresetItem = PresetItemType.Custom
                            });
                        // Doubles to the next output value.
                        o6 *= 2;
                    }
                    // Four NmbsSignal entries.
                    break;
            }

            // Returns the filled list, or an empty one for the Switch presets that only
            // GetAddressOutput handles.
            return signals;
        }
    }
}
