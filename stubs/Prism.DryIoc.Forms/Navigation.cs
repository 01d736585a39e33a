// Stand-in for Prism's navigation contracts and parameters (Prism.Core / Prism.Forms, packages not
// served here): what a navigation returns, what view models implement to take part in it, and the
// parameters handed from page to page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Prism.Common;

namespace Prism.Common
{
    /// <summary>Keyed values; a key may be added more than once, and reads take the first.</summary>
    public interface IParameters : IEnumerable<KeyValuePair<string, object>>
    {
        void Add(string key, object value);
        bool ContainsKey(string key);
        /// <summary>The value under <paramref name="key"/>, converted to T where sensible; default(T) when absent.</summary>
        T GetValue<T>(string key);
    }
}

namespace Prism.Navigation
{
    public interface INavigationService
    {
        /// <summary>
        /// Goes to a registered name ("Layout.Main"), a path ("Layout.Navigation/Layout.Main") or
        /// back ("../", "../../", "../Name"). Failures are reported in the result, never thrown.
        /// </summary>
        Task<INavigationResult> NavigateAsync(string name);
        Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters);
        Task<INavigationResult> GoBackAsync();
        /// <summary>Closes every modal page and popup and pops the main navigation page to its first page.</summary>
        Task<INavigationResult> GoBackToRootAsync();
    }

    public interface INavigationResult
    {
        bool Success { get; }
        Exception Exception { get; }
    }

    internal sealed class NavigationResult : INavigationResult
    {
        public NavigationResult(Exception exception = null) => Exception = exception;
        public bool Success => Exception == null;
        public Exception Exception { get; }
    }

    public enum NavigationMode
    {
        Back,
        New
    }

    public interface INavigationParameters : IParameters { }

    public class NavigationParameters : INavigationParameters
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        /// <summary>Set by the navigation service; read through GetNavigationMode().</summary>
        internal NavigationMode Mode { get; set; } = NavigationMode.New;

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

        public bool ContainsKey(string key) => _entries.Exists(e => e.Key == key);

        public T GetValue<T>(string key)
        {
            foreach (var entry in _entries)
                if (entry.Key == key)
                    return ConvertTo<T>(entry.Value);
            return default;
        }

        private static T ConvertTo<T>(object value)
        {
            if (value is T typed) return typed;
            if (value == null) return default;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum)
                return (T)(value is string text ? Enum.Parse(target, text, true) : Enum.ToObject(target, value));
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                return (T)Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            throw new InvalidCastException($"The navigation parameter holds a {value.GetType().Name}, which cannot be read as {typeof(T).Name}.");
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class INavigationParametersExtensions
    {
        /// <summary>Back when the parameters came with going back (to the revealed page, and to the page left), else New.</summary>
        public static NavigationMode GetNavigationMode(this INavigationParameters parameters) =>
            parameters is NavigationParameters known ? known.Mode : NavigationMode.New;
    }

    /// <summary>A view model (or page) told when navigation leaves it and when it arrives on it.</summary>
    public interface INavigationAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);
        void OnNavigatedTo(INavigationParameters parameters);
    }

    /// <summary>Called once on a newly built page's view model, before it is shown.</summary>
    public interface IInitialize
    {
        void Initialize(INavigationParameters parameters);
    }

    /// <summary>Called when the page is removed from navigation for good.</summary>
    public interface IDestructible
    {
        void Destroy();
    }
}
