// Stands in for DLToolkit.Forms.Controls.FlowListView: a ListView whose rows hold FlowColumnCount items, each
// shown with FlowColumnTemplate and the item as its BindingContext; tapping an item's view (a TapGestureRecognizer
// whose Command/CommandParameter are set) executes FlowItemTappedCommand with the item.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace DLToolkit.Forms.Controls
{
    /// <summary>
    /// Splits FlowItemsSource into rows of up to FlowColumnCount items and makes that list of rows
    /// the ListView's ItemsSource. All rows are rebuilt whenever the source is replaced, its
    /// collection changes, or the column count or template is set. Each RowCell lays out its row in
    /// equal star-width columns. A tap on an item's view executes FlowItemTappedCommand with that
    /// item, if the command can execute.
    /// </summary>
    public class FlowListView : ListView
    {
        public static readonly BindableProperty FlowItemsSourceProperty = BindableProperty.Create(nameof(FlowItemsSource),
            typeof(IEnumerable), typeof(FlowListView), propertyChanged: (b, o, n) => ((FlowListView)b).OnFlowItemsSourceChanged((IEnumerable)o, (IEnumerable)n));

        public static readonly BindableProperty FlowColumnCountProperty = BindableProperty.Create(nameof(FlowColumnCount),
            typeof(int), typeof(FlowListView), 1, propertyChanged: (b, o, n) => ((FlowListView)b).BuildRows());

        public static readonly BindableProperty FlowColumnTemplateProperty = BindableProperty.Create(nameof(FlowColumnTemplate),
            typeof(DataTemplate), typeof(FlowListView), propertyChanged: (b, o, n) => ((FlowListView)b).BuildRows());

        public static readonly BindableProperty FlowItemTappedCommandProperty = BindableProperty.Create(nameof(FlowItemTappedCommand),
            typeof(ICommand), typeof(FlowListView));

        /// <summary>Nothing to set up here; kept because the apps call it before their first page.</summary>
        public static void Init() { }

        readonly ICommand itemTapped;

        public FlowListView()
        {
            // A tap only executes the command here; the DLToolkit control also raises its
            // FlowItemTapped event and sets FlowLastTappedItem.
            itemTapped = new Command(item =>
            {
                var command = FlowItemTappedCommand;
                if (command != null && command.CanExecute(item))
                    command.Execute(item);
            });
            ItemTemplate = new DataTemplate(() => new RowCell(this));
        }

        public IEnumerable FlowItemsSource { get => (IEnumerable)GetValue(FlowItemsSourceProperty); set => SetValue(FlowItemsSourceProperty, value); }
        public int FlowColumnCount { get => (int)GetValue(FlowColumnCountProperty); set => SetValue(FlowColumnCountProperty, value); }
        public DataTemplate FlowColumnTemplate { get => (DataTemplate)GetValue(FlowColumnTemplateProperty); set => SetValue(FlowColumnTemplateProperty, value); }
        public ICommand FlowItemTappedCommand { get => (ICommand)GetValue(FlowItemTappedCommandProperty); set => SetValue(FlowItemTappedCommandProperty, value); }

        void OnFlowItemsSourceChanged(IEnumerable oldSource, IEnumerable newSource)
        {
            if (oldSource is INotifyCollectionChanged o) o.CollectionChanged -= OnFlowItemsChanged;
            if (newSource is INotifyCollectionChanged n) n.CollectionChanged += OnFlowItemsChanged;
            BuildRows();
        }

        void OnFlowItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => BuildRows();

        /// <summary>ItemsSource becomes the list of rows, each a list of up to FlowColumnCount items.</summary>
        void BuildRows()
        {
            var source = FlowItemsSource;
            if (source == null) { ItemsSource = null; return; }
            var columns = System.Math.Max(1, FlowColumnCount);
            var rows = new List<IList<object>>();
            foreach (var item in source)
            {
                if (rows.Count == 0 || rows[rows.Count - 1].Count == columns) rows.Add(new List<object>());
                rows[rows.Count - 1].Add(item);
            }
            ItemsSource = rows;
        }

        View CreateItemView(object item)
        {
            var template = FlowColumnTemplate;
            if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, this);
            var content = template?.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            view.GestureRecognizers.Add(new TapGestureRecognizer { Command = itemTapped, CommandParameter = item });
            return view;
        }

        sealed class RowCell : ViewCell
        {
            readonly FlowListView owner;

            public RowCell(FlowListView owner) { this.owner = owner; }

            protected override void OnBindingContextChanged()
            {
                base.OnBindingContextChanged();
                var grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
                for (var i = 0; i < System.Math.Max(1, owner.FlowColumnCount); i++)
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                if (BindingContext is IList<object> items)
                    for (var i = 0; i < items.Count; i++)
                    {
                        var view = owner.CreateItemView(items[i]);
                        Grid.SetColumn(view, i);
                        grid.Children.Add(view);
                    }
                View = grid;
            }
        }
    }
}
