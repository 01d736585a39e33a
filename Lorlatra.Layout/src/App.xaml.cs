/*
 * Prism application entry point. After start-up it loads its XAML resources and makes the main
 * layout view the navigation root; container registration only wires up navigation.
 */
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.Types;

using Prism;
using Prism.DryIoc;
using Prism.Ioc;
using Prism.Navigation;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Layout
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class App : PrismApplication
    {
        public App(IPlatformInitializer initializer)
            : base(initializer)
        {

        }


        /// <summary>
        /// Runs as async void, so the awaited root navigation finishes after this override has
        /// already returned to Prism.
        /// </summary>
        protected override async void OnInitialized()
        {
            // XAML resources have to be loaded before any page is navigated to.
            InitializeComponent();

            await NavigationService.NavigateRootAsync(LayoutViewType.Main);

        }


        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterNavigation();

        }
    }
}
