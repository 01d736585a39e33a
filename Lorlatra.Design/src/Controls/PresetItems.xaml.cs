/*
 * A CollectionView whose item taps run a bindable command, passing the tap's parameter. The
 * constructor loads the XAML, then sets a spacing of 10 on whichever items layout it declares.
 * Taps go through the static Execute helper, which does nothing for a null command or one whose
 * CanExecute returns false.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PresetItems : CollectionView
    {
        public static readonly BindableProperty ItemSelectedProperty = BindableProperty.Create(
            nameof(ItemSelected),
            typeof(ICommand),
            typeof(PresetItems));

        public ICommand ItemSelected
        {
            get => (ICommand)GetValue(ItemSelectedProperty);
            set
            {
                // An equal value returns early, so neither SetValue nor the extra change
                // notification runs.
                if (Equals(ItemSelected, value))
                {
                    return;
                }
                SetValue(ItemSelectedProperty, value);
                OnPropertyChanged(nameof(ItemSelected));
            }
        }

        public static void Execute(ICommand command, object param = null)
        {
            if (command == null)
            {
                return;
            }

            if (command.CanExecute(param))
            {
                command.Execute(param);
            }
        }

        public PresetItems()
        {
            InitializeComponent();

            // Layouts that are neither linear nor grid keep their spacing.
            if (ItemsLayout is LinearItemsLayout linearLayout)
            {
                linearLayout.ItemSpacing = 10;
            }
            else if (ItemsLayout is GridItemsLayout gridLayout)
            {
                gridLayout.VerticalItemSpacing = 10;
                gridLayout.HorizontalItemSpacing = 10;
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Only TappedEventArgs carry a Parameter, so taps with any other args run nothing.
            if (e is TappedEventArgs args)
            {
                Execute(ItemSelected, args.Parameter);
            }
        }
    }
}
