// Stand-in for Prism.Forms' page navigation service (package not served here): one service per
// application that acts on the application's current top page, on Xamarin.Forms' own
// NavigationPage and modal stacks, and tells view models about it (Prism's lifecycle interfaces).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.AppModel;
using Prism.Ioc;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
    internal class PageNavigationService : INavigationService
    {
        private readonly Application _application;
        private readonly IContainerProvider _container;
        // Above zero while this service moves pages, so the pops it makes are not taken for the device's back button.
        private int _navigating;

        public PageNavigationService(Application application, IContainerProvider container)
        {
            _application = application;
            _container = container;
            _application.ModalPopped += (sender, e) => { if (_navigating == 0) OnSystemBack(e.Modal); };
        }

        public Task<INavigationResult> NavigateAsync(string name) => NavigateAsync(name, null);

        public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters) =>
            RunAsync(() => NavigatePathAsync(name, parameters ?? new NavigationParameters()));

        public Task<INavigationResult> GoBackAsync() => RunAsync(() => GoBackLevelsAsync(1, new NavigationParameters()));

        public Task<INavigationResult> GoBackToRootAsync() => RunAsync(GoBackToRootInternalAsync);

        /// <summary>True for pages shown over the current page rather than pushed inside its NavigationPage.</summary>
        protected virtual bool IsPopup(Page page) => false;

        private async Task<INavigationResult> RunAsync(Func<Task> navigation)
        {
            _navigating++;
            try
            {
                await navigation();
                return new NavigationResult();
            }
            catch (Exception e)
            {
                return new NavigationResult(e);
            }
            finally
            {
                _navigating--;
            }
        }

        /// <summary>Leading "../" segments go back that many pages; the names after them are shown one inside the other.</summary>
        private async Task NavigatePathAsync(string path, INavigationParameters parameters)
        {
            // A leading '/' is dropped along with the empty segments, so '/Name' is pushed onto
            // the current page instead of replacing MainPage as Prism's absolute navigation does.
            // A query such as 'Name?id=1' stays part of the name given to the container rather
            // than being read into the parameters.
            var segments = (path ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var levels = segments.TakeWhile(s => s == "..").Count();
            var names = segments.Skip(levels).ToList();
            if (names.Count == 0)
            {
                if (levels == 0) throw new ArgumentException("The navigation path is empty.", nameof(path));
                await GoBackLevelsAsync(levels, parameters);
                return;
            }

            SetMode(parameters, NavigationMode.New);
            var origin = TopPage();
            var removed = await PopAsync(levels);
            Page host = TopPage(), root = null;
            var created = new List<Page>();
            foreach (var name in names)
            {
                var page = CreatePage(name);
                Notify<IInitialize>(page, target => target.Initialize(parameters));
                if (host == null)
                {
                    // The application has no page yet: this one becomes MainPage once the path is built.
                    root = page;
                }
                else if ((host as NavigationPage ?? host.Parent as NavigationPage) is NavigationPage navigationPage
                         && !(page is NavigationPage) && !IsPopup(page))
                {
                    await navigationPage.PushAsync(page);
                }
                else
                {
                    if (root != null)
                    {
                        _application.MainPage = root;
                        root = null;
                    }
                    await host.Navigation.PushModalAsync(page);
                }
                created.Add(page);
                host = page;
            }
            if (root != null) _application.MainPage = root;

            Notify<INavigationAware>(origin, target => target.OnNavigatedFrom(parameters));
            foreach (var page in created)
                Notify<INavigationAware>(page, target => target.OnNavigatedTo(parameters));
            Destroy(removed);
        }

        private async Task GoBackLevelsAsync(int levels, INavigationParameters parameters)
        {
            if (!CanPop()) throw new InvalidOperationException("There is no page to go back to.");
            SetMode(parameters, NavigationMode.Back);
            Notify<INavigationAware>(TopPage(), target => target.OnNavigatedFrom(parameters));
            var removed = await PopAsync(levels);
            Notify<INavigationAware>(TopPage(), target => target.OnNavigatedTo(parameters));
            Destroy(removed);
        }

        private async Task GoBackToRootInternalAsync()
        {
            if (!CanPop()) return;
            var parameters = new NavigationParameters { Mode = NavigationMode.Back };
            Notify<INavigationAware>(TopPage(), target => target.OnNavigatedFrom(parameters));
            var removed = new List<Page>();
            while (ModalStack.Count > 0)
                removed.Add(await _application.MainPage.Navigation.PopModalAsync(false));
            if (TopPage()?.Parent is NavigationPage navigationPage)
            {
                removed.AddRange(navigationPage.Navigation.NavigationStack.Skip(1).Reverse().ToList());
                await navigationPage.PopToRootAsync();
            }
            Notify<INavigationAware>(TopPage(), target => target.OnNavigatedTo(parameters));
            Destroy(removed);
        }

        /// <summary>
        /// Removes up to <paramref name="levels"/> pages from the top: inside the top NavigationPage
        /// (the pages in between are removed without being shown), then by closing modal pages.
        /// </summary>
        private async Task<List<Page>> PopAsync(int levels)
        {
            var removed = new List<Page>();
            while (levels > 0)
            {
                if (TopPage()?.Parent is NavigationPage navigationPage && navigationPage.Navigation.NavigationStack.Count > 1)
                {
                    var stack = navigationPage.Navigation.NavigationStack.ToList();
                    var count = Math.Min(levels, stack.Count - 1);
                    for (var i = stack.Count - count; i < stack.Count - 1; i++)
                    {
                        navigationPage.Navigation.RemovePage(stack[i]);
                        removed.Add(stack[i]);
                    }
                    removed.Add(await navigationPage.PopAsync());
                    levels -= count;
                }
                else if (ModalStack.Count > 0)
                {
                    removed.Add(await _application.MainPage.Navigation.PopModalAsync());
                    levels--;
                }
                else break;
            }
            return removed;
        }

        private bool CanPop() =>
            TopPage()?.Parent is NavigationPage navigationPage && navigationPage.Navigation.NavigationStack.Count > 1 || ModalStack.Count > 0;

        private IReadOnlyList<Page> ModalStack => _application.MainPage?.Navigation.ModalStack ?? new Page[0];

        /// <summary>The page the user sees: the top modal page or MainPage, down through NavigationPages and tabs.</summary>
        private Page TopPage()
        {
            var page = ModalStack.LastOrDefault() ?? _application.MainPage;
            while (page is IPageContainer<Page> container && container.CurrentPage != null)
                page = container.CurrentPage;
            return page;
        }

        private Page CreatePage(string name)
        {
            if (!(_container.Resolve(typeof(object), name) is Page page))
                throw new InvalidOperationException($"'{name}' is not registered as a page.");
            var viewModelType = ViewModelLocationProvider.GetViewModelType(page.GetType());
            if (viewModelType != null)
                page.BindingContext = _container.Resolve(viewModelType);
            page.Appearing += (sender, e) => Notify<IPageLifecycleAware>(page, target => target.OnAppearing());
            page.Disappearing += (sender, e) => Notify<IPageLifecycleAware>(page, target => target.OnDisappearing());
            if (page is NavigationPage navigationPage)
                navigationPage.Popped += (sender, e) => { if (_navigating == 0) OnSystemBack(e.Page); };
            return page;
        }

        /// <summary>A page popped without this service (the device's back button, PopPopupAsync): tell the view models as going back does.</summary>
        private void OnSystemBack(Page popped)
        {
            var parameters = new NavigationParameters { Mode = NavigationMode.Back };
            var left = popped;
            while (left is IPageContainer<Page> container && container.CurrentPage != null)
                left = container.CurrentPage;
            Notify<INavigationAware>(left, target => target.OnNavigatedFrom(parameters));
            Notify<INavigationAware>(TopPage(), target => target.OnNavigatedTo(parameters));
            Destroy(new[] { popped });
        }

        private static void Destroy(IEnumerable<Page> pages)
        {
            foreach (var page in pages)
            {
                if (page is NavigationPage navigationPage)
                    Destroy(navigationPage.Navigation.NavigationStack.Reverse().ToList());
                Notify<IDestructible>(page, target => target.Destroy());
            }
        }

        /// <summary>Calls <paramref name="action"/> on the page and on its BindingContext, where they implement T.</summary>
        private static void Notify<T>(Page page, Action<T> action) where T : class
        {
            if (page == null) return;
            if (page is T pageTarget) action(pageTarget);
            if (page.BindingContext is T contextTarget && !ReferenceEquals(contextTarget, page)) action(contextTarget);
        }

        private static void SetMode(INavigationParameters parameters, NavigationMode mode)
        {
            if (parameters is NavigationParameters known) known.Mode = mode;
        }
    }
}
