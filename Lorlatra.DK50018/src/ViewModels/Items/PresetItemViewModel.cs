/*
 * Describes one preset entry. Only Name, GroupName, CanSelect and IsSelected raise change
 * notifications, while the type, address and output values are plain properties.
 * SwitchConfigurationViewModel reads IsSelected as edit mode and ItemType to build address/output
 * pairs.
 */
using Lorlatra.DK50018.Types;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.DK50018.ViewModels.Items
{
    public class PresetItemViewModel : ReactiveObject
    {
        public PresetItemGroupType GroupType { get; set; }

        [Reactive]
        public string Name { get; set; }

        [Reactive]
        public string GroupName { get; set; }

        public PresetItemType ItemType { get; set; }

        public AddressType AddressType { get; set; }

        public AddressGroupType AddressGroupType { get; set; }

        [Reactive]
        public bool CanSelect { get; set; }

        [Reactive]
        public bool IsSelected { get; set; }

        public string ImageUrl { get; set; }

        public int AddressNumber { get; set; }

        public int OutputNumber { get; set; }
    }
}
