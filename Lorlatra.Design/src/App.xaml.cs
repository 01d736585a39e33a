/*
 * Starts the Prism application. It loads the app's XAML, merges two shared resource dictionaries
 * into the application resources, and then navigates to the main page wrapped in a navigation
 * page. Type registration adds page navigation and popup navigation services.
 */
using Lorlatra.Design.Extentions;
using Lorlatra.Design.Theme;
using Lorlatra.Design.Types;
using Prism;
using Prism.DryIoc;
using Prism.Ioc;
using Prism.Plugin.Popups;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design
{
    public partial class App : PrismApplication
    {
        public App(IPlatformInitializer initializer) : base(initializer) { }

        protected override async void OnInitialized()
        {
            InitializeComponent();

            Resources.MergedDictionaries.Add(DarkBlueTheme.Instance);

            Resources.MergedDictionaries.Add(ControlsStyles.Instance);

            // Navigation runs after both merges so that pages built here can resolve theme and
            // style resources.
            await NavigationService.NavigateAsync($"{DesignViewType.Navigation}/{DesignViewType.Main}");
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterNavigation();
            containerRegistry.RegisterPopupNavigationService();
        }
    }
}
