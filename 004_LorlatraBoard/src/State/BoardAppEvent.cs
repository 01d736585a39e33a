using Lorlatra.Board.Types;

namespace Lorlatra.Board.State;

/// <summary>
/// Every app event except a cancelled scan sends the user back to the main page.
/// </summary>
public class BoardAppEvent : IAppEvent
{
    public BoardAppEvent(Prism.Navigation.INavigationService navigationService)
    {
        OnEvent = ReactiveCommand.CreateFromTask<AppEventType>(async (AppEventType e) =>
        {
            if (e != AppEventType.ScanningCanceled)
            {
                await navigationService.NavigateAsync(BoardViewType.Main);
            }
        });
    }

    public ICommand OnEvent { get; }
}
