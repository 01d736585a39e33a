// The phone's display, as text: walks the page on top (modal first, then the NavigationPage's
// current page and so on down to a content page) and lists its title, then each visible label,
// button, entry, switch, picker, slider, list row and tappable view, numbered, one per line.
// The numbers are what tap/type/pick/toggle/slide refer to.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Xamarin.Forms;

namespace PhoneHost
{
    /// <summary>One numbered line of the screen and the thing a touch on it reaches.</summary>
    public sealed class ScreenItem
    {
        public int Number { get; internal set; }
        public string Kind { get; internal set; }
        public string Text { get; internal set; }
        public object Target { get; internal set; }
        /// <summary>For list rows: the list and the row (ListView cell or the item of a CollectionView).</summary>
        public object Row { get; internal set; }
        internal int GroupIndex = -1, RowIndex;
        internal int Depth;
        public override string ToString() => $"{Number,3} {new string(' ', 2 * Depth)}{Kind,-8} {Text}".TrimEnd();
    }

    static class Screen
    {
        /// <summary>
        /// A ListView or CollectionView on a phone lets the user scroll to every row. This stub
        /// lists at most 200 rows. For a ListView, the rest is replaced by one "(more rows not
        /// shown)" line. For a CollectionView, the items source is cut at 200 with no such line.
        /// </summary>
        const int MaxRows = 200;
        static readonly ConditionalWeakTable<object, View> ItemViews = new ConditionalWeakTable<object, View>();

        /// <summary>The page the phone shows: the top modal page, else the App's main page.</summary>
        public static Page TopPage(Application app)
        {
            var main = app?.MainPage;
            var modal = main?.Navigation.ModalStack.LastOrDefault();
            return modal ?? main;
        }

        /// <summary>The shown pages from the top page down to the leaf content page.</summary>
        public static List<Page> ShownChain(Application app)
        {
            var chain = new List<Page>();
            for (var page = TopPage(app); page != null && !chain.Contains(page); page = Inner(page)) chain.Add(page);
            return chain;
        }

        static Page Inner(Page page) => page switch
        {
            NavigationPage nav => nav.CurrentPage,
            FlyoutPage flyout => flyout.IsPresented ? flyout.Flyout : flyout.Detail,
            MultiPage<Page> multi => multi.CurrentPage,
            _ => null,
        };

        public static List<ScreenItem> Items(Application app, out string title)
        {
            var items = new List<ScreenItem>();
            var chain = ShownChain(app);
            var leaf = chain.LastOrDefault();
            title = leaf == null ? "(no page)" : string.IsNullOrEmpty(leaf.Title) ? leaf.GetType().Name : $"{leaf.Title} ({leaf.GetType().Name})";
            var modalCount = app?.MainPage?.Navigation.ModalStack.Count ?? 0;
            if (modalCount > 0) title = "modal: " + title;
            foreach (var page in chain)
            {
                if (page is NavigationPage nav && nav.Navigation.NavigationStack.Count > 1 && NavigationPage.GetHasBackButton(nav.CurrentPage))
                    title += "  [back]";
                if (page is TabbedPage tabs)
                    foreach (var child in tabs.Children)
                        Add(items, "tab", (child == tabs.CurrentPage ? "* " : "  ") + (child.Title ?? child.GetType().Name), child, 0);
            }
            if (leaf == null) return items;
            foreach (var page in chain)
                foreach (var tool in page.ToolbarItems)
                    Add(items, "toolbar", tool.Text, tool, 0);
            if (NavigationPage.GetTitleView(leaf) is View titleView) Walk(titleView, items, 0, false);
            Walk(leaf, items, 0, false);
            return items;
        }

        public static string Render(Application app, IEnumerable<string> dialogLines, out List<ScreenItem> items)
        {
            items = Items(app, out var title);
            var sb = new StringBuilder();
            sb.Append("== ").Append(title).Append(" ==");
            var leaf = ShownChain(app).LastOrDefault();
            if (leaf != null && !leaf.BackgroundColor.IsDefault) sb.Append(Colors(Color.Default, leaf.BackgroundColor).Replace("default on", "background"));
            sb.Append('\n');
            foreach (var item in items) sb.Append(item).Append('\n');
            foreach (var line in dialogLines) sb.Append(line).Append('\n');
            return sb.ToString();
        }

        static ScreenItem Add(List<ScreenItem> items, string kind, string text, object target, int depth)
        {
            var item = new ScreenItem { Number = items.Count + 1, Kind = kind, Text = OneLine(text), Target = target, Depth = depth };
            items.Add(item);
            return item;
        }

        static string OneLine(string text) => (text ?? "").Replace("\r", "").Replace('\n', ' ').Trim();

        static bool Tappable(View view) => Tappable(view.GestureRecognizers);
        static bool Tappable(IEnumerable<IGestureRecognizer> recognizers) => recognizers.OfType<TapGestureRecognizer>().Any();

        /// <summary>Lists <paramref name="element"/> and what it shows. Inside a list row
        /// (<paramref name="inRow"/>) the texts are already on the row's line, so only controls are listed.</summary>
        static void Walk(Element element, List<ScreenItem> items, int depth, bool inRow)
        {
            if (element is VisualElement visual && !visual.IsVisible) return;
            var disabled = element is VisualElement v && !v.IsEnabled ? " (disabled)" : "";
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    if (Tappable(label)) Add(items, "tap", text + Colors(label.TextColor, label.BackgroundColor), label, depth);
                    else if (!inRow && !string.IsNullOrWhiteSpace(text)) Add(items, "label", text + Colors(label.TextColor, label.BackgroundColor), label, depth);
                    // A span with a tap recognizer (a link in a text) is tapped on its own.
                    foreach (var span in label.FormattedText?.Spans.Where(s => Tappable(s.GestureRecognizers)) ?? Enumerable.Empty<Span>())
                        Add(items, "tap", span.Text, span, depth + 1);
                    return;
                case Button button:
                    Add(items, "button", (string.IsNullOrEmpty(button.Text) ? $"({Source(button.ImageSource) ?? "no text"})" : button.Text) + Colors(button.TextColor, button.BackgroundColor) + disabled, button, depth);
                    return;
                case ImageButton imageButton:
                    Add(items, "button", $"({Source(imageButton.Source) ?? "image"})" + disabled, imageButton, depth);
                    return;
                case SearchBar search:
                    Add(items, "entry", Quoted(search.Text, search.Placeholder) + disabled, search, depth);
                    return;
                case Entry entry:
                    Add(items, "entry", Quoted(entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text, entry.Placeholder) + Colors(entry.TextColor, entry.BackgroundColor) + disabled, entry, depth);
                    return;
                case Editor editor:
                    Add(items, "editor", Quoted(editor.Text, editor.Placeholder) + disabled, editor, depth);
                    return;
                case Switch toggle:
                    Add(items, "switch", (toggle.IsToggled ? "on" : "off") + disabled, toggle, depth);
                    return;
                case CheckBox check:
                    Add(items, "checkbox", (check.IsChecked ? "[x]" : "[ ]") + disabled, check, depth);
                    return;
                case Picker picker:
                    var chosen = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "(none)";
                    Add(items, "picker", $"{(string.IsNullOrEmpty(picker.Title) ? "" : picker.Title + ": ")}{chosen}  [{picker.SelectedIndex} of 0..{picker.Items.Count - 1}]" + disabled, picker, depth);
                    return;
                case Slider slider:
                    Add(items, "slider", $"{Num(slider.Value)} ({Num(slider.Minimum)}..{Num(slider.Maximum)})" + disabled, slider, depth);
                    return;
                case Stepper stepper:
                    Add(items, "slider", $"{Num(stepper.Value)} ({Num(stepper.Minimum)}..{Num(stepper.Maximum)} by {Num(stepper.Increment)})" + disabled, stepper, depth);
                    return;
                case DatePicker date:
                    // The date is written with the invariant culture, and with format "d" when
                    // none is set. A DatePicker on a phone formats it with the device's culture
                    // instead.
                    Add(items, "date", date.Date.ToString(string.IsNullOrEmpty(date.Format) ? "d" : date.Format, CultureInfo.InvariantCulture), date, depth);
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning) Add(items, "busy", "...", busy, depth);
                    return;
                case ListView list:
                    WalkList(list, items, depth);
                    return;
                case ItemsView itemsView:
                    WalkItems(itemsView, items, depth);
                    return;
            }
            if (element is View view && Tappable(view))
            {
                var texts = string.Join(" | ", Texts(view));
                Add(items, "tap", texts.Length > 0 ? texts : $"({view.GetType().Name})", view, depth);
                depth++;
                inRow = true;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Walk(child, items, depth, inRow);
        }

        static string Source(ImageSource source) => source switch
        {
            null => null,
            FileImageSource file => file.File,
            UriImageSource uri => uri.Uri?.ToString(),
            _ => "image",
        };

        /// <summary>The colours set on a view (so a theme shows): " {text #RRGGBB on #RRGGBB}".</summary>
        static string Colors(Color text, Color background)
        {
            if (text.IsDefault && background.IsDefault) return "";
            string Hex(Color c) => c.IsDefault ? "default" : c.A == 0 ? "transparent"
                : (c.A < 1 ? $"#{(int)(c.A * 255):X2}" : "#") + $"{(int)(c.R * 255):X2}{(int)(c.G * 255):X2}{(int)(c.B * 255):X2}";
            return $"  {{{Hex(text)} on {Hex(background)}}}";
        }

        static string Num(double value) => value.ToString("0.##", CultureInfo.InvariantCulture);
        static string Quoted(string text, string placeholder) => string.IsNullOrEmpty(text) ? $"\"\" ({placeholder})" : $"\"{text}\"";

        /// <summary>The texts a view shows (labels, buttons), in order.</summary>
        static IEnumerable<string> Texts(Element element)
        {
            if (element is VisualElement v && !v.IsVisible) yield break;
            var text = element switch
            {
                Label l => l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text,
                Button b => b.Text,
                Entry e => e.Text,
                Image i => i.Source == null ? null : $"({Source(i.Source)})",
                ImageButton i => i.Source == null ? null : $"({Source(i.Source)})",
                _ => null,
            };
            if (!string.IsNullOrWhiteSpace(text)) yield return OneLine(text);
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                foreach (var t in Texts(child)) yield return t;
        }

        static void WalkList(ListView list, List<ScreenItem> items, int depth)
        {
            if (list.Header is View header) Walk(header, items, depth, false);
            else if (list.Header is string headerText) Add(items, "label", headerText, list, depth);
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            var count = 0;
            if (list.IsGroupingEnabled)
            {
                for (var g = 0; g < templated.Count && count < MaxRows; g++)
                {
                    var group = templated.GetGroup(g);
                    Add(items, "group", CellText(group.HeaderContent), group.HeaderContent, depth);
                    for (var i = 0; i < group.Count && count < MaxRows; i++, count++)
                        Row(list, group[i], g, i, items, depth + 1);
                }
            }
            else
                for (var i = 0; i < templated.Count && count < MaxRows; i++, count++)
                    Row(list, templated[i], -1, i, items, depth);
            if (count >= MaxRows) Add(items, "label", "(more rows not shown)", list, depth);
            if (list.Footer is View footer) Walk(footer, items, depth, false);
        }

        static void Row(ListView list, Cell cell, int group, int index, List<ScreenItem> items, int depth)
        {
            var row = Add(items, "row", CellText(cell) + (ReferenceEquals(list.SelectedItem, cell.BindingContext) && cell.BindingContext != null ? "  *" : ""), list, depth);
            row.Row = cell; row.GroupIndex = group; row.RowIndex = index;
            if (cell is ViewCell viewCell && viewCell.View != null) Walk(viewCell.View, items, depth + 1, true);
            if (cell is SwitchCell switchCell) Add(items, "switch", switchCell.On ? "on" : "off", switchCell, depth + 1);
            if (cell is EntryCell entryCell) Add(items, "entry", Quoted(entryCell.Text, entryCell.Placeholder), entryCell, depth + 1);
        }

        static string CellText(Cell cell) => cell switch
        {
            null => "",
            TextCell text => string.IsNullOrEmpty(text.Detail) ? text.Text : $"{text.Text} | {text.Detail}",
            SwitchCell s => s.Text,
            EntryCell e => e.Label,
            ViewCell v when v.View != null => string.Join(" | ", Texts(v.View)),
            _ => cell.BindingContext?.ToString(),
        };

        /// <summary>CollectionView / CarouselView: each item built from the item template (kept per item, as a recycled cell would be).</summary>
        static void WalkItems(ItemsView view, List<ScreenItem> items, int depth)
        {
            var source = view.ItemsSource?.Cast<object>().Take(MaxRows).ToList() ?? new List<object>();
            if (source.Count == 0)
            {
                if (view.EmptyView is View empty) Walk(empty, items, depth, false);
                else if (view.EmptyView != null) Add(items, "label", view.EmptyView.ToString(), view, depth);
                return;
            }
            var selectable = view as SelectableItemsView;
            foreach (var item in source)
            {
                var itemView = ItemView(view, item);
                var selected = selectable != null && (Equals(selectable.SelectedItem, item) || (selectable.SelectedItems?.Contains(item) ?? false));
                var row = Add(items, "row", (itemView == null ? item?.ToString() : string.Join(" | ", Texts(itemView))) + (selected ? "  *" : ""), view, depth);
                row.Row = item;
                if (itemView != null) Walk(itemView, items, depth + 1, true);
            }
        }

        static View ItemView(ItemsView view, object item)
        {
            if (view.ItemTemplate == null || item == null) return null;
            if (ItemViews.TryGetValue(item, out var cached) && cached.Parent == view) return cached;
            var template = view.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, view) : view.ItemTemplate;
            if (!(template.CreateContent() is View created)) return null;
            created.BindingContext = item;
            created.Parent = view;
            ItemViews.AddOrUpdate(item, created);
            return created;
        }
    }
}
