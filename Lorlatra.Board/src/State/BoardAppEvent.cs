using Lorlatra.Board.Types;

namespace Lorlatra.Board.State;

/// <summary>
/// Every app event except a cancelled scan and the App's start, sleep and resume sends the user
/// back to the main page.
/// </summary>
public class BoardAppEvent : IAppEvent
{
    public BoardAppEvent(Prism.Navigation.INavigationService navigationService)
    {
        OnEvent = ReactiveCommand.CreateFromTask<AppEventType>(async (AppEventType e) =>
        {
            if (e != AppEventType.ScanningCanceled && e != AppEventType.Start && e != AppEventType.Sleep && e != AppEventType.Resume)
            {
                await navigationService.NavigateAsync(BoardViewType.Main);
            }
        });
    }

    public ICommand OnEvent { get; }
}
