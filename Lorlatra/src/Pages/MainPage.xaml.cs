/*
 * Builds the page from its XAML, then fills the backGround layout with a full-size animated splash
 * image if the layout starts empty. Android gets an FFImageLoading image that shows a still frame
 * while the GIF loads, and other platforms use the built-in Image.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Pages
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        static bool Initialized = false;
        public MainPage()
        {
            InitializeComponent();

            // A child already declared in the XAML for backGround means no splash image is added.
            if (backGround.Children.Count == 0)
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    // CacheType None keeps the GIF out of FFImageLoading's caches.
                    var splashImage = new FFImageLoading.Forms.CachedImage()
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        LoadingPlaceholder = "First_frame.jpg",
                        Aspect = Aspect.AspectFill,
                        CacheType = FFImageLoading.Cache.CacheType.None,
                        Source = "Intro5.gif"
                    };
                    backGround.Children.Add(splashImage);
                }
                else
                {
                    // IsAnimationPlaying is set so the GIF animates instead of showing only its
                    // first frame.
                    var splashImage = new Xamarin.Forms.Image()
                    {
                        Aspect = Aspect.AspectFill,
                        Source = "Intro5.gif",
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        IsAnimationPlaying = true,
                    };

                    backGround.Children.Add(splashImage);
                }
            }
            
        }

        void ContentPage_Appearing(System.Object sender, System.EventArgs e)
        {

        }
    }
}
