/*
 * Holds a name plus selected, enabled and visible flags for one list entry, and each property is
 * marked [Reactive], so assigning it raises a change notification for bound views.
 */
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.DK50018.ViewModels.Items
{
    public class ListItemViewModel : ReactiveObject
    {
        [Reactive]
        public string Name { get; set; }

        [Reactive]
        public bool IsSelected { get; set; }

        [Reactive]
        public bool IsEnabled { get; set; }

        [Reactive]
        public bool IsVisible { get; set; }
    }
}
