/*
 * Lists the saved configurations and opens the actions page for the one the user picks. Each time
 * the page is shown, the list is reloaded from the configuration collection and IsEmpty is worked
 * out from its count. Picking an entry puts that model into the shared state as EditConfiguration,
 * marked as saved, before navigating to ConfigurationActions. PresetListViewModel's AdjustCVs sets
 * the same two properties, but with a new configuration marked unsaved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Acr.UserDialogs;
using Lorlatra.DK50018.Collections;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.DK50018.ViewModels.Items;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.Extentions;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Lorlatra.Nrf;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.DK50018.ViewModels
{
    public class SavedConfigurationsViewModel : ViewModel
    {
        private DK50018ConfigurationCollection _configCollection;

        [Reactive] public IList<ConfigurationModel> Configurations { get; set; }
        [Reactive] public bool IsEmpty { get; set; }
  
        public SavedConfigurationsViewModel(INavigationService navigationService, IAppEvent appEvent, IDK50018State dK50018State, DK50018ConfigurationCollection configCollection) : base(navigationService)
        {
            _configCollection = configCollection;

            Title = LanguageProvider.Get(TextType.SavedConfigurations);
            CanBack = true;
            CanClose = true;

            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Navigating);
            });

            ItemSelected = ReactiveCommand.CreateFromTask(async (ConfigurationModel x) =>
            {              
                // The chosen model becomes the configuration that later pages edit, and the flag
                // records that it came from the saved list.
                dK50018State.EditConfiguration = x;
                dK50018State.IsSavedConfiguration = true;

                await navigationService.NavigateAsync(DK50018ViewType.ConfigurationActions);
            });
        }

        /// <summary>
        /// Being async void, this method returns to the navigation framework before loading
        /// finishes. Configurations stays null and IsEmpty false until the awaited list arrives,
        /// and the [Reactive] setters then notify the view.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            Configurations = await _configCollection.GetListWithSelectedConfigAsync();
            // IsEmpty is derived only after the load, so an empty list of 0 entries sets it true.
            IsEmpty = Configurations.Count == 0;
        }

        public ICommand ItemSelected { get; }
    }
}
