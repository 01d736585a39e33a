/*
 * Lists the stored boards and lets the user rename or delete one. After changing the collection,
 * both commands follow the same order: store the affected model in IBoardState.BoardInfo, raise an
 * app event, reload Boards and then call Synchronize. Boards is also reloaded each time the page
 * is navigated to.
 */
namespace Lorlatra.Board.ViewModels;

public class EditBoardViewModel : Layout.ViewModels.ViewModel
{
    private readonly BoardInfoCollection _boardsCollection;

    public EditBoardViewModel(INavigationService navigationService, BoardInfoCollection boardsCollection, IBoardState boardState,
        IUserDialogs dialogs, IAppEvent appEvent) : base(navigationService)
    {
        Title = Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.EditBoard);
        CanBack = true;
        _boardsCollection = boardsCollection;

        EditCommand = ReactiveCommand.CreateFromTask<BoardInfoModel>(async (x) =>
        {
            // The prompt starts with the current name. If the user cancels, result.Ok is false and
            // nothing changes.
            var result = await dialogs.PromptAsync(new PromptConfig
            {
                Title = Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.EditName),
                Placeholder = Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.EditName),
                Text = x.Name
            });

            if (result.Ok)
            {
                // An empty name is refused with an alert, and the model keeps its old name.
                if (string.IsNullOrEmpty(result.Text))
                    await dialogs.AlertAsync(Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.EmptyNameNotValid), Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Back));
                else
                {
                    x.Name = result.Text;
                    // BoardInfo gets the model that UpdateAsync returns. It is set before the
                    // event is raised, so handlers that read it see the new name.
                    boardState.BoardInfo = await boardsCollection.UpdateAsync(x);
                    // ICommand.Execute is not awaited, so the event's work may still be running
                    // while the list reloads.
                    appEvent.OnEvent.Execute(AppEventType.BoardInfoUpdated);
                    // The list is reloaded before Synchronize, so it shows the local state and not
                    // any changes that synchronization makes.
                    Boards = await _boardsCollection.GetListAsync();
                    await _boardsCollection.Synchronize();
                }
            }
        });

        RemoveCommand = ReactiveCommand.CreateFromTask<BoardInfoModel>(async (x) =>
        {
            var confirm = false;
            // A board that has a lock and is locked gets a prompt asking the user to unlock it
            // first. Any other board gets a plain delete confirmation.
            if (x.HasLock && x.Locked)
                confirm = await dialogs.ConfirmAsync($"{Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.ListBoardUnLockFirst)}", Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Delete), Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.OkUnLock), Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Cancel));
            else
                confirm = await dialogs.ConfirmAsync($"{Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.DeleteBoard)}?", Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Delete), Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Remove), Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.No));

            if (confirm)
            {
                await boardsCollection.DeleteAsync(x);
                // After a deletion, BoardInfo holds the removed model rather than a board that
                // still exists.
                boardState.BoardInfo = x;
                appEvent.OnEvent.Execute(AppEventType.BoardInfoRemoved);
                Boards = await _boardsCollection.GetListAsync();
                await _boardsCollection.Synchronize();
            }
        });
    }

    /// <summary>
    /// async void: the list arrives only after base navigation handling has returned, so the page
    /// shows the previous list until then.
    /// </summary>
    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        Boards = await _boardsCollection.GetListAsync();
    }

    [Reactive] public IList<BoardInfoModel> Boards { get; set; }

    public ICommand EditCommand { get; }

    public ICommand RemoveCommand { get; }
}
