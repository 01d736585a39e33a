// Stand-in for Prism.Forms' PrismApplicationBase and Prism.DryIoc.Forms' PrismApplication (package
// not served here): the application builds its container, lets the platform and the App register
// their types, resolves the navigation service and then calls OnInitialized.
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Prism
{
    /// <summary>Lets a platform project add its own registrations before the App's.</summary>
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }

    public abstract class PrismApplicationBase : Application
    {
        /// <summary>The running application, typed so that its Container can be reached.</summary>
        public static new PrismApplicationBase Current => Application.Current as PrismApplicationBase;

        public IContainerProvider Container { get; }

        protected INavigationService NavigationService { get; set; }

        protected PrismApplicationBase(IPlatformInitializer initializer)
        {
            var container = new ServiceProviderContainer();
            Container = container;
            container.RegisterInstance(typeof(IContainerProvider), container);
            container.RegisterInstance(typeof(Application), this);
            container.RegisterSingleton(typeof(INavigationService), typeof(PageNavigationService));
            container.RegisterSingleton(typeof(IPageDialogService), typeof(PageDialogService));
            // As in Prism 7 and later: the required types, the platform's registrations, then the
            // App's, a later registration replacing an earlier one, so the App's own choices stand.
            initializer?.RegisterTypes(container);
            RegisterTypes(container);
            // The first resolve closes the registrations (see ServiceProviderContainer).
            NavigationService = container.Resolve<INavigationService>();
            OnInitialized();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}

namespace Prism.DryIoc
{
    public abstract class PrismApplication : PrismApplicationBase
    {
        protected PrismApplication(IPlatformInitializer initializer = null) : base(initializer) { }
    }
}
