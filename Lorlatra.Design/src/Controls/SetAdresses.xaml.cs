using System;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
    /// <summary>
    /// Control that contains 16 buttons to set the address for a selected control.
    /// </summary>
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class SetAdresses : Grid
    {
        /// <summary>
        /// Paths resolve against the BindingContext, so button 5 binds its caption to
        /// "Addresses[5].Name".
        /// </summary>
        private const string ADDRESS_LIST = "Addresses";
        private const string NAME_PROPERTY = "Name";
        /// <summary>
        /// Address items expose Enabled, whereas signal items use IsEnabled.
        /// </summary>
        private const string ENABLED_PROPERTY = "Enabled";
        private const string BUTTON_STYLE = "SetAddresListButton";
        private const string SELECTED_PROPERTY = "IsSelected";
        private const string BACKGROUND_COLOR = "ColorValue";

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
                // Assigning the same command again raises no change notification.
                if (Equals(IndexSelected, value))
                {
                    return;
                }

                this.SetValue( IndexSelectedProperty, value );
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set Address Control
        /// </summary>
        public SetAdresses()
        {
            // Loads the four Auto rows and columns from the XAML, which form the 4×4 cells the
            // buttons are placed into.
            InitializeComponent();

            //Create the buttons and bind the infromation
            for( int index = 0; index < 16; index++ )
            {
                SelectButton button = new SelectButton
                {
                };

                // Buttons are laid out row by row. Index 9 goes to row 9 / 4 = 2 and column 9 % 4
                // = 1, so indexes 0 to 15 fill the grid exactly.
                Grid.SetRow( button, index / 4 );
                Grid.SetColumn( button, index % 4 );

                // Set the binding for the caption
                button.SetBinding( Button.TextProperty,
                                                            new Binding( $"{ADDRESS_LIST}[{index}].{NAME_PROPERTY}" ) );

                // Set the binding for the selection
                button.SetBinding( SelectButton.IsSelectedProperty,
                                                            new Binding( $"{ADDRESS_LIST}[{index}].{SELECTED_PROPERTY}" ) );

                // Set the binding for the enabled state
                button.SetBinding( IsEnabledProperty,
                                                            new Binding( $"{ADDRESS_LIST}[{index}].{ENABLED_PROPERTY}" ) );

                // Customize the style
                button.SetDynamicResource( StyleProperty, BUTTON_STYLE );

                // Button Index
                button.CommandParameter = index;

                // Button callback
                button.Clicked += Button_Clicked;

                this.Children.Add( button );
            }
        }


        /// <summary>
        /// Button callback to send the button index to the viewmodel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Clicked( object sender,
                                     EventArgs e )
        {
            // The command receives the boxed index from CommandParameter, and a press is ignored
            // when no command is bound.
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
