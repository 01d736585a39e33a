/*
 * Lays out sixteen SelectButton controls in a 4 by 4 grid plus four row labels, all bound by index
 * into the "Addresses" and "AddressGroups" lists of the inherited binding context. Each button
 * carries its own position as CommandParameter. A click passes that integer, 0 to 15, to the
 * IndexSelected command rather than the bound item.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectAddresses : Grid
    {
        /// <summary>
        /// Every binding path is built from these names, so they must match the collection and
        /// property names on the binding context exactly.
        /// </summary>
        const string ADDRESS_LIST = "Addresses";
        const string GROUP_LIST = "AddressGroups";

        const string NAME_PROPERTY = "Name";
        const string VISIBLE_PROPERTY = "IsVisible";
        const string ENABLED_PROPERTY = "IsEnabled";
        const string SELECTED_PROPERTY = "IsSelected";

        const string BUTTON_STYLE = "ListLightButton";
        const string LABEL_STYLE = "ListLabel";

        /// <summary>
        /// This command is run with the clicked button's index. The setter returns early on an
        /// equal value, so a repeated assignment raises no change notification.
        /// </summary>
        public System.Windows.Input.ICommand IndexSelected
        {
            get => (System.Windows.Input.ICommand)GetValue(IndexSelectedProperty);
            set
            {
                if (object.Equals(IndexSelected, value))
                    return;
                SetValue(IndexSelectedProperty, value);
                OnPropertyChanged();
            }
        }

        public static readonly BindableProperty IndexSelectedProperty =
            BindableProperty.Create(nameof(IndexSelected), typeof(System.Windows.Input.ICommand), typeof(SelectAddresses), null, BindingMode.TwoWay);

        public SelectAddresses()
        {
            InitializeComponent();

            // Button i goes to row i / 4 and column i % 4; for example, i = 6 lands in row 1,
            // column 2 and binds to Addresses[6].
            for (int i = 0; i < 16; i++)
            {
                var b = new SelectButton();
                Grid.SetRow(b, i / 4);
                Grid.SetColumn(b, i % 4);
                b.SetBinding(Button.TextProperty,
                                      new Binding($"{ADDRESS_LIST}[{i}].{NAME_PROPERTY}"));

                b.SetBinding(Button.IsEnabledProperty,
                                      new Binding($"{ADDRESS_LIST}[{i}].{ENABLED_PROPERTY}"));

                b.SetBinding(SelectButton.IsSelectedProperty,
                                      new Binding($"{ADDRESS_LIST}[{i}].{SELECTED_PROPERTY}"));

                b.SetBinding(Button.IsVisibleProperty,
                                      new Binding($"{ADDRESS_LIST}[{i}].{VISIBLE_PROPERTY}"));

                b.SetDynamicResource(Button.StyleProperty, BUTTON_STYLE);
                // Button_Clicked hands this stored index to IndexSelected, so it has to stay in
                // step with the [i] used in the binding paths above.
                b.CommandParameter = i;
                b.Clicked += Button_Clicked;
                Children.Add(b);
            }

            // Label i sits in row i and spans all four columns, sharing those cells with that
            // row's buttons, and binds to AddressGroups[i].
            for (int i = 0; i < 4; i++)
            {
                var l = new Label();
                Grid.SetRow(l, i);
                Grid.SetColumnSpan(l, 4);
                l.SetBinding(Label.TextProperty,
                                      new Binding($"{GROUP_LIST}[{i}].{NAME_PROPERTY}"));

                l.SetBinding(VisualElement.IsVisibleProperty,
                                      new Binding($"{GROUP_LIST}[{i}].{VISIBLE_PROPERTY}"));

                l.SetDynamicResource(VisualElement.StyleProperty, LABEL_STYLE);
                Children.Add(l);
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Clicks do nothing while no command is set.
            if (sender is Button b && IndexSelected != null)
            {
                try
                {
                    IndexSelected.Execute(b.CommandParameter);
                }
                catch { }
            }
        }
    }
}
