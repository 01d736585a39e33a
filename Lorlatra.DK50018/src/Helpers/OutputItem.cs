/*
 * A selectable output block. Only IsSelected and IsEnabled are [Reactive], so only changes to
 * those two raise notifications.
 */
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.DK50018.Helpers {
    public class OutputItem : ReactiveObject {
            
        public string Name { get; set; }

        public int Position { get; set; }

        public int Length { get; set; }

        [Reactive]
        public bool IsSelected { get; set; }

        [Reactive]
        public bool IsEnabled { get; set; }
    }
}
