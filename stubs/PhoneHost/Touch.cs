// The phone's touch screen and keyboard: what a finger on a numbered screen item does, done the way
// Android's renderers tell Xamarin.Forms (pressed/released/clicked, gesture taps, row taps,
// focus/typing/completed, picker choice, switch and slider changes).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace PhoneHost
{
    static class Touch
    {
        public static string Tap(ScreenItem item)
        {
            if (item.Target is VisualElement visual && !visual.IsEnabled && !(item.Target is ListView)) return $"{item.Kind} {item.Number} is disabled";
            switch (item.Target)
            {
                case IButtonController button:
                    button.SendPressed(); button.SendReleased(); button.SendClicked();
                    return null;
                case ListView list:
                    var cell = (Cell)item.Row;
                    if (!cell.IsEnabled) return $"row {item.Number} is disabled";
                    if (item.GroupIndex >= 0) list.NotifyRowTapped(item.GroupIndex, item.RowIndex, cell);
                    else list.NotifyRowTapped(item.RowIndex, cell);
                    return null;
                case SelectableItemsView items:
                    if (items.SelectionMode == SelectionMode.Single) items.SelectedItem = item.Row;
                    else if (items.SelectionMode == SelectionMode.Multiple)
                    {
                        if (items.SelectedItems.Contains(item.Row)) items.SelectedItems.Remove(item.Row); else items.SelectedItems.Add(item.Row);
                    }
                    else return $"row {item.Number}: this list does not select (tap an item inside it)";
                    return null;
                case Switch _: case CheckBox _: case SwitchCell _:
                    return Toggle(item);
                case ToolbarItem tool:
                    ((IMenuItemController)tool).Activate();
                    return null;
                case Page tab when tab.Parent is TabbedPage tabs:
                    tabs.CurrentPage = tab;
                    return null;
                case Picker picker:
                    return $"picker {item.Number}: " + string.Join(", ", picker.Items.Select((text, i) => $"{i} {text}")) + $"  (pick {item.Number} INDEX)";
                case InputView _: case EntryCell _:
                    return $"type {item.Number} TEXT to type into it";
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    SendTaps(view.GestureRecognizers, view);
                    return null;
                case Span span:
                    // The span's tap reaches its recognizers with the label that shows it as the sender.
                    SendTaps(span.GestureRecognizers, span.Parent?.Parent as View);
                    return null;
            }
            return $"{item.Kind} {item.Number}: nothing to tap there";
        }

        static void SendTaps(IEnumerable<IGestureRecognizer> recognizers, View sender)
        {
            // Only recognizers that want one tap fire, so a double-tap recognizer never fires
            // here, unlike on a real touch screen.
            foreach (var tap in recognizers.OfType<TapGestureRecognizer>().Where(t => t.NumberOfTapsRequired <= 1).ToList())
                tap.SendTapped(sender);
        }

        public static string Type(ScreenItem item, string text)
        {
            switch (item.Target)
            {
                case EntryCell cell:
                    cell.Text = text;
                    ((IEntryCellController)cell).SendCompleted();
                    return null;
                case InputView input:
                    if (!input.IsEnabled || input.IsReadOnly) return $"{item.Kind} {item.Number} takes no typing";
                    Focus(input, true);
                    switch (input)
                    {
                        // The whole text is set at once, so TextChanged fires once and Completed
                        // follows right away, unlike a keyboard, which changes the text per
                        // keystroke and completes only on the return key.
                        case Entry entry: entry.Text = text; ((IEntryController)entry).SendCompleted(); break;
                        case Editor editor: editor.Text = text; ((IEditorController)editor).SendCompleted(); break;
                        case SearchBar search: search.Text = text; ((ISearchBarController)search).OnSearchButtonPressed(); break;
                    }
                    Focus(input, false);
                    return null;
            }
            return $"{item.Kind} {item.Number} takes no typing";
        }

        static void Focus(VisualElement element, bool focused)
        {
            if (element.IsFocused == focused) return;
            ((IElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);
        }

        public static string Pick(ScreenItem item, string index)
        {
            if (!(item.Target is Picker picker)) return $"{item.Kind} {item.Number} is no picker";
            if (!picker.IsEnabled) return $"picker {item.Number} is disabled";
            if (!int.TryParse(index, out var i) || i < 0 || i >= picker.Items.Count) return $"pick {item.Number} needs an index 0..{picker.Items.Count - 1}";
            picker.SelectedIndex = i;
            return null;
        }

        public static string Toggle(ScreenItem item)
        {
            if (item.Target is VisualElement visual && !visual.IsEnabled) return $"{item.Kind} {item.Number} is disabled";
            switch (item.Target)
            {
                case Switch toggle: toggle.IsToggled = !toggle.IsToggled; return null;
                case CheckBox check: check.IsChecked = !check.IsChecked; return null;
                case SwitchCell cell: cell.On = !cell.On; return null;
            }
            return $"{item.Kind} {item.Number} is no switch";
        }

        public static string Slide(ScreenItem item, string value)
        {
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var v)) return $"slide {item.Number} needs a number";
            switch (item.Target)
            {
                case Slider slider when slider.IsEnabled:
                    ((ISliderController)slider).SendDragStarted();
                    slider.Value = Math.Max(slider.Minimum, Math.Min(slider.Maximum, v));
                    ((ISliderController)slider).SendDragCompleted();
                    return null;
                case Stepper stepper when stepper.IsEnabled:
                    // The value jumps straight to the clamped number, for example 7.5 with a range
                    // of 0..5 gives 5, whereas the real stepper's buttons move only by Increment.
                    stepper.Value = Math.Max(stepper.Minimum, Math.Min(stepper.Maximum, v));
                    return null;
            }
            return $"{item.Kind} {item.Number} is no (enabled) slider";
        }
    }
}
