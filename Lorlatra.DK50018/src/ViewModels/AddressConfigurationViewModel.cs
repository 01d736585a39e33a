/*
 * Edits the output assignments of one address in the shared DK50018 edit configuration, shown as a
 * fixed list of 16 outputs. The constructor builds that list before any navigation, and
 * OnNavigatedTo then reads the address id, snapshots that address's existing entries and copies
 * each output's selected and enabled flags from the configuration. Remove and Cancel change the
 * configuration's AddressOutputs directly. Save only navigates back, so edits made elsewhere on
 * the shared configuration are kept as they are.
 */
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Models;
using Lorlatra.DK50018.State;
using Lorlatra.DK50018.Types;
using Lorlatra.DK50018.ViewModels.Items;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using TextType = Lorlatra.Layout.Types.TextType;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Collections.Generic;
using System.Reactive;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lorlatra.DK50018.ViewModels
{
    public class AddressConfigurationViewModel : ViewModel
    {
        private IDK50018State _dK50018State;
        /// <summary>
        /// Holds the entries this address had when the page was opened, so Cancel can put them
        /// back; it starts empty in case Cancel runs before any navigation.
        /// </summary>
        private IList<AddressOutputModel> OldAddresses { get; set; } = new List<AddressOutputModel>();

        public AddressConfigurationViewModel(INavigationService navigationService, IAppEvent appEvent, IDK50018State dK50018State) : base(navigationService)
        {
            _dK50018State = dK50018State;

            Title = LanguageProvider.Get(TextType.AddressConfiguration);
            CanBack = true;
            CanClose = true;
            CloseCommand = ReactiveCommand.Create(() =>
            {
                appEvent.OnEvent.Execute(AppEventType.Close);
            });

            InitOutputs();

            // Passes the current address id and the command's int parameter as OutputId to the
            // output configuration page.
            OutputSelectedCommand = ReactiveCommand.Create<int>((i) =>
            {
                var parameters = new NavigationParameters();
                parameters.Add("AddressId", AddressId);
                parameters.Add("OutputId", i);
                navigationService.NavigateAsync(DK50018ViewType.OutputConfiguration, parameters);
            });

            // Deletes every AddressOutputs entry that GetByAddress returns for this address, then
            // leaves the page.
            RemoveCommand = ReactiveCommand.Create(() =>
            {
                var exist = _dK50018State.EditConfiguration.GetByAddress(AddressId);
                if (exist != null)
                {
                    foreach (var item in exist)
                    {
                        _dK50018State.EditConfiguration.AddressOutputs.Remove(item);
                    }
                }

                navigationService.GoBackAsync();
            });

            SaveCommand = ReactiveCommand.Create(() =>
            {
                navigationService.GoBackAsync();
            });
            // Restores the address to its state at navigation: it first drops the current entries
            // for this address, then re-adds the snapshot taken in OnNavigatedTo.
            CancelCommand = ReactiveCommand.Create(() =>
            {
                var news = _dK50018State.EditConfiguration.GetByAddress(AddressId);
                foreach (var item in news)
                {
                    _dK50018State.EditConfiguration.AddressOutputs.Remove(item);
                }

                foreach (var item in OldAddresses)
                {
                    _dK50018State.EditConfiguration.AddressOutputs.Add(item);
                }

                navigationService.GoBackAsync();
            });
        }

        public IList<ListItemViewModel> Outputs { get; } = new List<ListItemViewModel>();

        /// <summary>
        /// Must run before UpdateView, which indexes Outputs[0] through Outputs[15]; the displayed
        /// names are one-based, "1" to "16", while list positions are zero-based.
        /// </summary>
        private void InitOutputs()
        {
            for (int i = 0; i < 16; i++)
            {
                Outputs.Add(new ListItemViewModel
                {
                    Name = (i + 1).ToString(),
                    IsSelected = false,
                    IsEnabled = true,
                    IsVisible = true
                });
            }
        }

        /// <summary>
        /// Stays 0 when the page is opened without an "AddressId" parameter, and UpdateView then
        /// reads address 0.
        /// </summary>
        private int AddressId { get; set; }

        [Reactive]
        public string AddressPlaceholder { get; set; }

        [Reactive]
        public bool IsEdit { get; set; }

        public ICommand OutputSelectedCommand { get; }
        public ICommand RemoveCommand { get; }
        public ICommand SaveCommand { get; }
        public ICommand CancelCommand { get; }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            if (parameters.ContainsKey("AddressId"))
            {
                AddressId = parameters.GetValue<int>("AddressId");
                // The shown address is offset by the configuration's start address, e.g. AddressId
                // 3 with StartAddress 100 is titled with 103.
                Title = string.Format("{0}{1}", LanguageProvider.Get(TextType.Bcu_ChangeAddress), (AddressId + _dK50018State.EditConfiguration.StartAddress));
                OldAddresses = _dK50018State.EditConfiguration.GetByAddress(AddressId);
                // Entries that already exist for the address mean an existing assignment is being
                // changed rather than a new one created.
                if (OldAddresses.Count > 0)
                {
                    IsEdit = true;
                }
            }
            UpdateView();
        }

        private void UpdateView()
        {
            // Overwrites only the selection and enabled flags; names and visibility set in
            // InitOutputs stay as they are.
            for (int i = 0; i < 16; i++)
            {
                var viewModel = _dK50018State.EditConfiguration.FromOutput(AddressId, i);
                Outputs[i].IsSelected = viewModel.IsSelected;
                Outputs[i].IsEnabled = viewModel.IsEnabled;
            }
        }
    }
}
