// Stand-in for Prism.Core's MVVM helpers (package not served here): BindableBase for view models,
// and the record of which view model each page registered for navigation gets.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Stores <paramref name="value"/> and raises PropertyChanged when it differs from the stored one.</summary>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) => OnPropertyChanged(propertyName);

        protected virtual void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>Page type to view model type, filled by RegisterForNavigation&lt;TView, TViewModel&gt;.</summary>
    internal static class ViewModelLocationProvider
    {
        private static readonly ConcurrentDictionary<Type, Type> ViewModels = new ConcurrentDictionary<Type, Type>();

        public static void Register(Type viewType, Type viewModelType) => ViewModels[viewType] = viewModelType;

        public static Type GetViewModelType(Type viewType) => ViewModels.TryGetValue(viewType, out var viewModelType) ? viewModelType : null;
    }
}
