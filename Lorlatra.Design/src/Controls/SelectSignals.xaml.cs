using System;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
    /// <summary>
    /// Control that contains 4 buttons to select signals
    /// </summary>
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class SelectSignals : Grid
    {
        /// <summary>
        /// Binding paths are built from these names against the BindingContext, so button 2 binds
        /// its caption to "Signals[2].Name".
        /// </summary>
        private const string SIGNAL_LIST = "Signals";
        private const string NAME_PROPERTY = "Name";
        private const string VISIBLE_PROPERTY = "IsVisible";
        private const string ENABLED_PROPERTY = "IsEnabled";
        private const string SELECTED_PROPERTY = "IsSelected";
        private const string BUTTON_STYLE = "ListDarkButton";
        /// <summary>
        /// Bindable property for the selected command
        /// </summary>
        public static readonly BindableProperty IndexSelectedProperty =
            BindableProperty.Create( nameof( IndexSelected ), typeof( ICommand ), typeof( SelectAddresses ), null, BindingMode.TwoWay );

        public ICommand IndexSelected
        {
            get => (ICommand)GetValue(IndexSelectedProperty);
            set
            {
                // Assigning the same command again skips SetValue and raises no change
                // notification.
                if (object.Equals(IndexSelected, value))
                {
                    return;
                }

                this.SetValue( IndexSelectedProperty, value );
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Initialize the control and bind the buttons
        /// </summary>
        public SelectSignals()
        {
            // Loads the four Auto columns from the XAML, which the buttons created below are
            // placed into.
            InitializeComponent();

            //Create the buttons and bind the infromation
            for( int index = 0; index < 4; index++ )
            {
                // Button n reads only the list item at index n, so the list order decides which
                // signal appears in which column.
                SelectButton button = new SelectButton
                {
                };

                // Indexes 0 to 3 place the buttons left to right, one per column.
                Grid.SetColumn( button, index );

                // Set the binding for the caption
                button.SetBinding( Button.TextProperty,
                                                            new Binding( $"{SIGNAL_LIST}[{index}].{NAME_PROPERTY}" ) );

                // Set the binding for the enabled state
                button.SetBinding( IsEnabledProperty,
                                                            new Binding( $"{SIGNAL_LIST}[{index}].{ENABLED_PROPERTY}" ) );

                // Set the binding for the selection
                button.SetBinding( SelectButton.IsSelectedProperty,
                                                            new Binding( $"{SIGNAL_LIST}[{index}].{SELECTED_PROPERTY}" ) );

                // Set the binding for the visibility
                button.SetBinding( IsVisibleProperty,
                                                            new Binding( $"{SIGNAL_LIST}[{index}].{VISIBLE_PROPERTY}" ) );

                // Customize the style
                button.SetDynamicResource( StyleProperty,
                                                            BUTTON_STYLE );

                // Button Index
                button.CommandParameter = index;

                // Button callback
                button.Clicked += Button_Clicked;

                this.Children.Add( button );
            }
        }

        /// <summary>
        /// Button callback to send the signal index to the viewmodel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Clicked( object sender,
                                     EventArgs e )
        {
            // A press is ignored when no command is bound. The command gets the boxed index set at
            // creation, and CanExecute is not consulted.
            if( sender is Button button && IndexSelected != null )
                try
                {
                    IndexSelected.Execute( button.CommandParameter );
                }
                catch
                {
                }
        }
    }
}
