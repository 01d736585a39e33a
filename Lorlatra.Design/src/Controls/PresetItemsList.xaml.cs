/*
 * Wraps a CollectionView so that tapping an item runs a bindable command with the tap's parameter,
 * and gives the list uniform spacing of 10 between items. The tap handler reaches the command
 * through the null- and CanExecute-checked Execute helper.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PresetItemsList : CollectionView
    {
        /// <summary>
        /// The setter returns early when the same command is assigned again, so no change
        /// notification is raised for it.
        /// </summary>
        public ICommand ItemSelected
        {
            get => (ICommand)GetValue(ItemSelectedProperty);
            set
            {
                if (Equals(ItemSelected, value)) return;
                SetValue(ItemSelectedProperty, value); OnPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults to null, so taps do nothing until a command is bound.
        /// </summary>
        public static readonly BindableProperty ItemSelectedProperty =
            BindableProperty.Create(
                nameof(ItemSelected),
                typeof(ICommand),
                typeof(PresetItems),
                null,
                defaultValueCreator: null);

        /// <summary>
        /// Runs the command only when it is non-null and CanExecute accepts the same parameter that
        /// Execute then receives.
        /// </summary>
        public static void Execute(ICommand command, object param = null)
        {
            if (command == null) return;
            if (command.CanExecute(param))
                command.Execute(param);
        }

        public PresetItemsList()
        {
            InitializeComponent();
            // Runs after InitializeComponent because ItemsLayout is set by the XAML; a layout of
            // any other type keeps its spacing.
            if (ItemsLayout is LinearItemsLayout linearItemsLayout)
            {
                linearItemsLayout.ItemSpacing = 10;
            }
            else if (ItemsLayout is GridItemsLayout gridItemsLayout)
            {
                gridItemsLayout.VerticalItemSpacing = 10;
                gridItemsLayout.HorizontalItemSpacing = 10;
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            // Event args that are not TappedEventArgs are ignored, so no command runs for them.
            if (e is Xamarin.Forms.TappedEventArgs tappedEventArgs)
            {
                Execute(ItemSelected, tappedEventArgs.Parameter);
            }
        }
    }
}
