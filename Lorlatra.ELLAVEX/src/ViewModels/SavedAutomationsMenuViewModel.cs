using Acr.UserDialogs;
using Lorlatra.ELLAVEX.Extentions;
using Lorlatra.ELLAVEX.Models;
using Lorlatra.ELLAVEX.State;
using Lorlatra.ELLAVEX.Types;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Windows.Input;

namespace Lorlatra.ELLAVEX.ViewModels
{
    /// <summary>
    /// Saved automation menu view model
    /// </summary>
    public class SavedAutomationsMenuViewModel : ViewModel
    {
        public ILocalHost LocalHost;

        public MacrosModel Model;

        /// <summary>
        /// Create new instance
        /// </summary>
        /// <param name="navigationService">navigationService</param>
        /// <param name="appEvent">appEvent</param>
        /// <param name="localhost">localhost</param>
        /// <param name="ellaVexState">bleState</param>
        public SavedAutomationsMenuViewModel(
            INavigationService navigationService,
            IAppEvent appEvent,
            ILocalHost localhost,
            IELLAVEXState ellaVexState) : base(navigationService)
        {
            this.LocalHost = localhost;
            CanBack = true;
            CanClose = true;
            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.NavigateBack);
            });

            // Uploads the saved automation to the board again.
            ConfigureCommand = ReactiveCommand.Create(async () =>
            {
                if (!IsBusy)
                {
                    IsBusy = true;
                    var ret = await ellaVexState.Board.WriteMacros(this.Model);
                    Status = LanguageProvider.Get(ret ? TextType.Success : TextType.Error);
                    IsBusy = false;
                }
            });

            // The new automation page takes the automation under the same "model" key and saves
            // it in place of the stored one.
            EditCommand = ReactiveCommand.Create(async () =>
            {
                NavigationParameters navigationParameters = new NavigationParameters();
                navigationParameters.Add("model", this.Model);
                await navigationService.NavigateAsync(ELLAVEXViewType.NewAutomation, navigationParameters);
            });

            // Back on the saved automations page the list is loaded again, without this one.
            RemoveCommand = ReactiveCommand.Create(async () =>
            {
                this.LocalHost.Remove<MacrosModel>(this.Model.Id, "ELLAVEX_Macros");
                await navigationService.GoBackAsync();
            });
        }

        /// <summary>
        /// The page expects a MacrosModel under the "model" key, which SavedAutomationsViewModel
        /// passes. When it is missing, Model stays null and the title is left unchanged.
        /// </summary>
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            this.Model = parameters.GetValue<MacrosModel>("model");
            if (this.Model != null)
            {
                Title = this.Model.Name;
            }

            // Status and Action are cleared on each visit, so text from a previous automation does
            // not carry over.
            Status = "";
            Action = "";
        }

        /// <summary>
        /// Get/set status
        /// </summary>
        [Reactive] public string Status { get; set; }

        /// <summary>
        /// Action
        /// </summary>
        [Reactive] public string Action { get; set; }

        /// <summary>
        /// Can preview
        /// </summary>
        [Reactive] public bool CanPreview { get; set; } = true;

        /// <summary>
        /// On edit command
        /// </summary>
        public ICommand EditCommand { get; }
        /// <summary>
        /// On remove command
        /// </summary>
        public ICommand RemoveCommand { get; }

        /// <summary>
        /// Preview command
        /// </summary>
        public ICommand PreviewCommand { get; }
        /// <summary>
        /// Configure command
        /// </summary>
        public ICommand ConfigureCommand { get; }
    }
}
