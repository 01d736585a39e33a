/*
 * Holds the value of a sample slider and sets it to 5 each time the page is navigated to.
 */
using Prism.Navigation;

namespace Lorlatra.Design.ViewModels
{
    public class SlidersViewModel : ViewModelBase
    {
        private double sliderValue;
        public double SliderValue
        {
            get => sliderValue;
            set
            {
                if (sliderValue == value)
                {
                    return;
                }

                sliderValue = value;
                OnPropertyChanged(nameof(SliderValue));
            }
        }

        public SlidersViewModel(INavigationService navigationService) : base(navigationService)
        {
        }

        /// <summary>
        /// Runs the base hook first, then assigns 5. Because the setter skips equal values,
        /// returning to the page with the slider still at 5 raises no change.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            SliderValue = 5;
        }
    }
}
