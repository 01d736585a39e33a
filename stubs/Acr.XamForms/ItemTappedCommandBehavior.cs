// Stands in for Acr.XamForms' ItemTappedCommandBehavior: a tapped ListView row executes Command with the row's item.
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Acr.XamForms
{
    public class ItemTappedCommandBehavior : Behavior<ListView>
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ItemTappedCommandBehavior));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttachedTo(ListView listView)
        {
            base.OnAttachedTo(listView);
            // The behaviour's own bindings ({Binding X}) see the list's binding context, i.e. the page's view model.
            BindingContext = listView.BindingContext;
            listView.BindingContextChanged += OnListBindingContextChanged;
            listView.ItemTapped += OnItemTapped;
        }

        protected override void OnDetachingFrom(ListView listView)
        {
            listView.BindingContextChanged -= OnListBindingContextChanged;
            listView.ItemTapped -= OnItemTapped;
            BindingContext = null;
            base.OnDetachingFrom(listView);
        }

        void OnListBindingContextChanged(object sender, EventArgs e) => BindingContext = ((BindableObject)sender).BindingContext;

        void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var command = Command;
            if (command != null && command.CanExecute(e.Item))
                command.Execute(e.Item);
        }
    }
}
