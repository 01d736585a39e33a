/*
 * Lets the user toggle the injected board host's ShowMyDevices flag through a checkbox.
 */
using Lorlatra.Layout.Core;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Board.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddBoardPage : ContentPage
    {
        IBoardHost _boardHost;

        public AddBoardPage(IBoardHost boardHost)
        {
            _boardHost = boardHost;
            InitializeComponent();

            // The checkbox is set only after InitializeComponent, because ShowMyDevicesCB exists
            // only once the XAML has loaded.
            ShowMyDevicesCB.IsChecked = _boardHost.ShowMyDevices;
        }

        void CheckBox_CheckedChanged(System.Object sender, Xamarin.Forms.CheckedChangedEventArgs e)
        {
            _boardHost.ShowMyDevices = e.Value;
        }
    }
}
