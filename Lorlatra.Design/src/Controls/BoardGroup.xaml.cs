/*
 * A CollectionView that runs its bindable ItemSelected command with a tap's parameter, and that
 * gives its ItemsLayout spacing of 10.
 */
using System;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardGroup : CollectionView
    {
        public ICommand ItemSelected
        {
            get { return (ICommand)GetValue(ItemSelectedProperty); }
            set
            {
                // Assigning the same command again skips SetValue and the extra change
                // notification.
                if (Equals(ItemSelected, value))
                    return;
                SetValue(ItemSelectedProperty, value);
                OnPropertyChanged(nameof(ItemSelected));
            }
        }
        public static readonly BindableProperty ItemSelectedProperty = BindableProperty.Create(nameof(ItemSelected), typeof(ICommand), typeof(BoardGroup), null, BindingMode.OneWay);

        /// <summary>
        /// A null command is ignored, and Execute runs only when CanExecute accepts the same
        /// parameter.
        /// </summary>
        public static void Execute(ICommand command, object param = null)
        {
            if (command == null)
                return;
            if (command.CanExecute(param))
                command.Execute(param);
        }

        public BoardGroup()
        {
            InitializeComponent();
            // This runs after InitializeComponent, so it adjusts the layout that the XAML set up;
            // other layout types keep their spacing.
            if (ItemsLayout is LinearItemsLayout linear)
                linear.ItemSpacing = 10;
            else if (ItemsLayout is GridItemsLayout grid)
                grid.VerticalItemSpacing = grid.HorizontalItemSpacing = 10;
        }

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Events that are not TappedEventArgs run nothing.
            if (e is TappedEventArgs tapped)
                Execute(ItemSelected, tapped.Parameter);
        }
    }
}
