using Acr.UserDialogs;
using Lorlatra.ELLAVEX.Extentions;
using Lorlatra.ELLAVEX.Models;
using Lorlatra.ELLAVEX.State;
using Lorlatra.ELLAVEX.Types;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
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
