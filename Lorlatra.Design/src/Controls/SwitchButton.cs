/*
 * A button that inverts its bindable IsOn flag on each click, so it works as a two-state toggle
 * whose state can be bound and observed.
 */
using System;
using Xamarin.Forms;

namespace Lorlatra.Design.Controls
{
    public class SwitchButton : Button
    {
        #region Publics

        public bool IsOn
        {
            get => (bool)GetValue(IsOnProperty);
            set
            { 
                // Returns early on an equal value, so no change notification is raised when the
                // state does not change.
                if(IsOn == value)
                    return;

                SetValue(IsOnProperty, value);
                OnPropertyChanged();
            }
        }

        #endregion
        #region Bindable Properties

        public static readonly BindableProperty IsOnProperty = BindableProperty.Create(nameof(IsOn), typeof(bool), typeof(CheckBoxButton), false);

        #endregion

        #region Constructors & Destructors

        public SwitchButton()
        {
            Clicked += SwitchButton_Clicked;
            // The application must be running and its resources must hold a style keyed
            // SwitchButton when the control is created.
            Style = (Style)Xamarin.Forms.Application.Current.Resources["SwitchButton"];
        }

        #endregion

        #region Private Helpers

        private void SwitchButton_Clicked(object sender, EventArgs e)
        {
            IsOn = !IsOn;
        }

        #endregion
    }
}
