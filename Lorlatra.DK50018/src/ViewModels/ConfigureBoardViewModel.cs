/*
 * Backs the Configure menu, where each command opens one way of getting a board configuration.
 * Starting a preset configuration first puts a new preset in the shared state as the configuration
 * to edit. It also marks that configuration as not saved, and only then navigates, so the preset
 * page opens on the fresh configuration. The other commands navigate directly or show a
 * not-implemented alert. Closing raises the Application app event instead of navigating.
 */
using System;
using System.Windows.Input;
using Acr.UserDialogs;
using ReactiveUI;
using Prism.AppModel;
using Prism.Events;
using Prism.Navigation;
using IDK50018State = Lorlatra.DK50018.State.IDK50018State;
using IAppEvent = Lorlatra.Layout.State.IAppEvent;
using LanguageProvider = Lorlatra.Layout.MarkupExtension.LanguageProvider;
using NavExtentions = Lorlatra.DK50018.Extentions.NavExtentions;
using TextType = Lorlatra.Layout.Types.TextType;
using DK50018ViewType = Lorlatra.DK50018.Types.DK50018ViewType;
using ConfigurationFactory = Lorlatra.DK50018.Models.ConfigurationFactory;

namespace Lorlatra.DK50018.ViewModels
{
    public class ConfigureBoardViewModel : Layout.ViewModels.ViewModel
    {
        public ConfigureBoardViewModel(INavigationService navigationService,IDK50018State dK50018State, IUserDialogs dialogs, IAppEvent appEvent) : base(navigationService)
        {
            Title = LanguageProvider.Get(TextType.Configure);
            CanBack = true;
            CanClose = true;

            CloseCommand = ReactiveCommand.Create(() =>
            {

                appEvent.OnEvent.Execute(Layout.ViewModels.AppEventType.Application);
                return;
            });

            // Opens the list of presets; the shared state is left untouched here.
            LoadPresets =  ReactiveCommand.Create(async () =>
            {
                await NavExtentions.NavigateAsync(navigationService, DK50018ViewType.PresetList);
                return;
            });

            PresetConfiguration = ReactiveCommand.Create(async () =>
            {
                // Replaces any configuration still being edited, so unsaved changes to it are no
                // longer reachable through the shared state.
                dK50018State.EditConfiguration = ConfigurationFactory.CreatePreset();
                dK50018State.IsSavedConfiguration = false;
                await NavExtentions.NavigateAsync(navigationService, DK50018ViewType.PresetConfiguration); 
                return;
            });

            CustomConfiguration = ReactiveCommand.Create(async () =>
            {
                // The custom path shows only a localized not-implemented alert and stays on this
                // page.
                await dialogs.AlertAsync(LanguageProvider.Get(TextType.NotImplemented));
                return;
            });

            SavedConfigurations = ReactiveCommand.Create(() =>
            {
                NavExtentions.NavigateAsync(navigationService, DK50018ViewType.SavedConfigurations);
                return;
            });
        }



        #region "Commands"
        public ICommand LoadPresets { get; }
        public ICommand CustomConfiguration { get; }
        public ICommand PresetConfiguration { get; }
        public ICommand SavedConfigurations { get; }
        
        #endregion
    }
}
