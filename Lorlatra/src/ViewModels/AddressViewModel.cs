/*
 * Holds the bindable state of one switch-address row: its label, whether it is switched on,
 * whether it can be tapped, and its command type.
 */
using Lorlatra.DK50018.Types;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.ViewModels
{
    public class AddressViewModel : ReactiveObject
    {
        [Reactive] public string Name { get; set; }
        [Reactive] public bool IsSelected { get; set; }
        [Reactive] public bool Enabled { get; set; }
        public AddressCommandType CommandType { get; set; }
    }
}
