/*
 * Lays out sixteen SelectButton controls in a 4 by 4 grid, bound by index into the "Outputs" list
 * of the inherited binding context, with no group labels. A click passes the button's index, 0 to
 * 15, to the IndexSelected command.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectOutputs : Grid
    {
        /// <summary>
        /// Every binding path starts with this name, so it must match the collection name on the
        /// binding context.
        /// </summary>
        const string OUTPUT_LIST = "Outputs";

        const string NAME_PROPERTY = "Name";
        const string VISIBLE_PROPERTY = "IsVisible";
        const string ENABLED_PROPERTY = "IsEnabled";
        const string SELECTED_PROPERTY = "IsSelected";

        const string BUTTON_STYLE = "ListDarkButton";

        /// <summary>
        /// The setter returns early on an equal value, so OnPropertyChanged fires only on a real
        /// change.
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

        public SelectOutputs()
        {
            InitializeComponent();

            // Button i is placed at row i / 4, column i % 4; for example, i = 13 gives row 3,
            // column 1 and binds to Outputs[13].
            for (int i = 0; i < 16; i++)
            {
                var b = new SelectButton();
                Grid.SetRow(b, i/4);
                Grid.SetColumn(b, i % 4);
                b.SetBinding(Button.TextProperty,
                                      new Binding($"{OUTPUT_LIST}[{i}].{NAME_PROPERTY}"));

                b.SetBinding(Button.IsEnabledProperty,
                                      new Binding($"{OUTPUT_LIST}[{i}].{ENABLED_PROPERTY}"));

                b.SetBinding(SelectButton.IsSelectedProperty,
                                      new Binding($"{OUTPUT_LIST}[{i}].{SELECTED_PROPERTY}"));

                b.SetBinding(Button.IsVisibleProperty,
                                      new Binding($"{OUTPUT_LIST}[{i}].{VISIBLE_PROPERTY}"));

                b.SetDynamicResource(Button.StyleProperty, BUTTON_STYLE);
                // This is the value Button_Clicked sends to IndexSelected, and it must match the
                // [i] in the paths above.
                b.CommandParameter = i;
                b.Clicked += Button_Clicked;
                Children.Add(b);
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Does nothing while IndexSelected is unset.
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
