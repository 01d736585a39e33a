// Stand-in for Prism's container abstraction and its DryIoc back end (packages not served here):
// registrations go to Microsoft.Extensions.DependencyInjection, whose provider is built at the
// first resolve. Types nobody registered (view models, pages) are still built, with the
// constructor whose arguments the container can supply, as DryIoc does for Prism.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Microsoft.Extensions.DependencyInjection;
using Prism.Mvvm;
using Xamarin.Forms;

namespace DryIoc
{
    /// <summary>The container type the project names; here the Microsoft provider behind Prism's container.</summary>
    public interface IContainer : IServiceProvider, IDisposable { }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);
        IContainerRegistry RegisterSingleton(Type from, Type to);
        IContainerRegistry Register(Type from, Type to);
        /// <summary>A transient registration found by name, as pages are for navigation.</summary>
        IContainerRegistry Register(Type from, Type to, string name);
    }

    public interface IContainerProvider
    {
        object Resolve(Type type);
        object Resolve(Type type, string name);
    }

    public static class IContainerRegistryExtensions
    {
        public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry containerRegistry, T instance) =>
            containerRegistry.RegisterInstance(typeof(T), instance);

        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry containerRegistry) =>
            containerRegistry.RegisterSingleton(typeof(T), typeof(T));

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry containerRegistry) where TTo : TFrom =>
            containerRegistry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry containerRegistry) where TTo : TFrom =>
            containerRegistry.Register(typeof(TFrom), typeof(TTo));

        /// <summary>Navigation to <paramref name="name"/> builds a TView; the page keeps its own BindingContext.</summary>
        public static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, string name) where TView : Page =>
            containerRegistry.Register(typeof(object), typeof(TView), name);

        /// <summary>Navigation to <paramref name="name"/> builds a TView whose BindingContext is a TViewModel from the container.</summary>
        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, string name)
            where TView : Page
            where TViewModel : class
        {
            containerRegistry.Register(typeof(object), typeof(TView), name);
            ViewModelLocationProvider.Register(typeof(TView), typeof(TViewModel));
        }
    }

    public static class IContainerProviderExtensions
    {
        public static T Resolve<T>(this IContainerProvider containerProvider) => (T)containerProvider.Resolve(typeof(T));
    }

    internal sealed class ServiceProviderContainer : IContainerRegistry, IContainerProvider, global::DryIoc.IContainer
    {
        private readonly IServiceCollection _services = new ServiceCollection();
        private readonly object _gate = new object();
        private ServiceProvider _provider;

        private IServiceProvider Provider
        {
            get { lock (_gate) return _provider ??= _services.BuildServiceProvider(); }
        }

        public IContainerRegistry RegisterInstance(Type type, object instance) =>
            Add(ServiceDescriptor.Singleton(type, instance));

        public IContainerRegistry RegisterSingleton(Type from, Type to) =>
            Add(ServiceDescriptor.Singleton(from, _ => Create(to)));

        public IContainerRegistry Register(Type from, Type to) =>
            Add(ServiceDescriptor.Transient(from, _ => Create(to)));

        public IContainerRegistry Register(Type from, Type to, string name) =>
            Add(ServiceDescriptor.KeyedTransient(from, name, (_, __) => Create(to)));

        private IContainerRegistry Add(ServiceDescriptor descriptor)
        {
            lock (_gate)
            {
                // A built Microsoft provider cannot take more services; later registrations would be lost.
                if (_provider != null)
                    throw new InvalidOperationException("Registrations are closed once the container has resolved a service; register in RegisterTypes.");
                _services.Add(descriptor);
            }
            return this;
        }

        public object Resolve(Type type)
        {
            var service = Provider.GetService(type);
            if (service != null) return service;
            if (CanCreate(type)) return Create(type);
            throw new InvalidOperationException($"Nothing is registered for {type.FullName}, and it cannot be built.");
        }

        public object Resolve(Type type, string name) =>
            ((IKeyedServiceProvider)Provider).GetKeyedService(type, name)
            ?? throw new InvalidOperationException($"Nothing is registered under the name '{name}'.");

        object IServiceProvider.GetService(Type type) => Provider.GetService(type);

        public void Dispose() => _provider?.Dispose();

        /// <summary>
        /// Builds <paramref name="type"/> with its longest public constructor whose arguments are all
        /// registered or optional; failing that, the longest whose other arguments can be built too.
        /// (So NavigationPage gets its empty constructor, not one given a new blank root page.)
        /// </summary>
        private object Create(Type type)
        {
            var registered = (IServiceProviderIsService)Provider.GetService(typeof(IServiceProviderIsService));
            var constructors = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).ToList();
            var constructor =
                constructors.FirstOrDefault(c => c.GetParameters().All(p => p.HasDefaultValue || registered.IsService(p.ParameterType)))
                ?? constructors.FirstOrDefault(c => c.GetParameters().All(p => p.HasDefaultValue || registered.IsService(p.ParameterType) || CanCreate(p.ParameterType)))
                ?? throw new InvalidOperationException($"{type.FullName} has no public constructor whose arguments the container can supply.");
            var arguments = constructor.GetParameters()
                .Select(p => p.HasDefaultValue && !registered.IsService(p.ParameterType) ? p.DefaultValue : Resolve(p.ParameterType))
                .ToArray();
            try
            {
                return constructor.Invoke(arguments);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static bool CanCreate(Type type) =>
            type.IsClass && !type.IsAbstract && !type.ContainsGenericParameters && type != typeof(string)
            && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructors().Length > 0;
    }
}
