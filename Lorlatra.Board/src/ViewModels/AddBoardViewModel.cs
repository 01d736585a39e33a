/*
 * Lets the user pick a board from the live scan results. If the board's id is already in the saved
 * board list, the user can rename it; otherwise the user saves it under a new name. Devices is the
 * host's own scan collection, so the list fills as the scan started in OnNavigatedTo reports
 * boards. A selection reads the saved list and asks the user through dialogs. It then writes
 * through the board collection, stores the returned record in the shared board state, raises an
 * app event and synchronizes the collection, in that order.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using Lorlatra.Board.Collections;
using Lorlatra.Board.Models;
using Lorlatra.Board.State;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.MarkupExtension;
using Lorlatra.Layout.State;
using Lorlatra.Layout.Types;
using Lorlatra.Layout.ViewModels;
using Prism.Navigation;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Lorlatra.Board.ViewModels
{
    public class AddBoardViewModel : ViewModel
    {
        private IBoardHost _boardHost;

        public AddBoardViewModel(

            INavigationService navigationService,

            IBoardHost boardHost,
            BoardInfoCollection boardsCollection,
            IBoardState boardState,
            IAppEvent appEvent,
            IUserDialogs dialogs
            ) : base(navigationService)
        {
            Title = LanguageProvider.Get(TextType.PageBoardAddTitle);
            CanBack = true;
            _boardHost = boardHost;
            // Devices holds the same ScanResults instance the host owns, so items added by the
            // running scan appear in this list without further wiring.
            Devices = boardHost.ScanResults;

            this.ItemSelected = ReactiveCommand.CreateFromTask<ScanResultViewModel>(async x =>
            {

                var boardInfos = await boardsCollection.GetListAsync();
                // A board counts as known when a saved entry has a BoardId equal to the scanned
                // Uuid; the first such entry is taken.
                var existed = boardInfos.FirstOrDefault(y => y.BoardId == x.Uuid);

                if (existed != null) // Update
                {

                    // Renaming a known board needs a yes on this confirmation first; answering no
                    // ends the command with nothing changed.
                    if (await dialogs.ConfirmAsync(LanguageProvider.Get(TextType.PageBoardUpdateTitle), LanguageProvider.Get(TextType.PageBoardChangeDescription), LanguageProvider.Get(TextType.Yes), LanguageProvider.Get(TextType.No)))
                    {
                        PromptResult input = await dialogs.PromptAsync(LanguageProvider.Get(TextType.PageBoardsTitle), LanguageProvider.Get(TextType.PageBoardEditDescription), inputType: InputType.Default);


                        if (input.Ok)
                        {
                            // A cancelled prompt or an empty name leaves the saved list untouched,
                            // and only the empty name shows a warning.
                            if (string.IsNullOrEmpty(input.Text))
                            {
                                await dialogs.AlertAsync(LanguageProvider.Get(TextType.PageBoardMessageMissingName), LanguageProvider.Get(TextType.Warning));
                            }
                            else
                            {
                                existed.Name = input.Text;
                                // The record returned by UpdateAsync becomes the shared current
                                // board, then listeners get BoardInfoUpdated before the collection
                                // is synchronized and the user is told.
                                boardState.BoardInfo = await boardsCollection.UpdateAsync(existed);
                                appEvent.OnEvent.Execute(AppEventType.BoardInfoUpdated);
                                await boardsCollection.Synchronize();

                                await dialogs.AlertAsync(LanguageProvider.Get(TextType.PageBoardMessageUpdated), LanguageProvider.Get(TextType.MessageInformation));
                            }
                        }
                    }
                }
                else // Add
                {
                    var input = await dialogs.PromptAsync(LanguageProvider.Get(TextType.PageBoardsTitle), LanguageProvider.Get(TextType.PageBoardEditDescription),inputType: InputType.Default);

                    if (input.Ok)
                    {
                        if (string.IsNullOrEmpty(input.Text))
                        {
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.PageBoardMessageMissingName), LanguageProvider.Get(TextType.Warning));
                        }
                        else
                        {

                            // Lock flags are copied from the scan's board info, so the saved entry
                            // starts with the state the device reported; the name is the only user
                            // input.
                            BoardInfoModel bim = new BoardInfoModel
                            {
                                BoardId = x.Uuid,
                                Type = x.BoardInfo.Board,
                                Name = input.Text, 
                                Locked = x.BoardInfo.Locked,
                                HasLock = x.BoardInfo.HasLock
                            };


                            boardState.BoardInfo = await boardsCollection.AddAsync(bim);

                            // BoardAdded is raised only after AddAsync has returned and the result
                            // is stored in the shared state, so listeners see the new record.
                            appEvent.OnEvent.Execute(AppEventType.BoardAdded);
                            await boardsCollection.Synchronize();
                            await dialogs.AlertAsync(LanguageProvider.Get(TextType.PageBoardMessageSaved), LanguageProvider.Get(TextType.MessageInformation));

                        }

                    }
                }
            });
        }

        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // IsScanning is read once after StartScan completes, so it reflects the host's state
            // at that moment and this class does not update it later.
            await _boardHost.StartScan();
            IsScanning = _boardHost.IsScanning;
        }

        [Reactive] public bool IsScanning { get; private set; }

        public ICommand ItemSelected { get; }
        public ObservableCollection<ScanResultViewModel> Devices { get; }
    }
}
