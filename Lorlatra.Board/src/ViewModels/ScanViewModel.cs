/*
 * Scan page that shows the board host's live scan results and turns a tapped result into the app's
 * selected board. Devices is the host's own ScanResults collection, so results the host adds
 * appear without copying. Each time the page appears, it starts a scan.
 */
using Lorlatra.Layout.Core;

namespace Lorlatra.Board.ViewModels;

public class ScanViewModel : Layout.ViewModels.ViewModel
{
    private readonly IBoardHost _boardHost;
    private readonly IBoardState _boardState;
    private readonly BoardInfoCollection _boardCollection;

    private IList<BoardInfoModel> Boards;

    private bool scanStarting;
    
    public ScanViewModel(INavigationService navigationService, IBoardState boardState, IAppEvent appEvent,  BoardInfoCollection boardCollection, ILocalHost localHost, IBoardHost boardHost) : base(navigationService)
    {
        Title = Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.ScanBoards);
        CanBack = true;
        _boardHost = boardHost;
        _boardCollection = boardCollection;
        _boardState = boardState;
        Boards = boardCollection.GetList();
        Devices = boardHost.ScanResults;

        ItemSelected = ReactiveCommand.CreateFromTask<Layout.ViewModels.ScanResultViewModel>(async (x) =>
        {
            // SelectedBoard is assigned before BoardSelected is raised, and in BoardState that
            // assignment may already start a connection.
            boardState.SelectedBoard = x;
            appEvent.OnEvent.Execute(AppEventType.BoardSelected);
        });
    }

    public override async void OnAppearing()
    {
        base.OnAppearing();
        await _boardHost.StartScan();
        // Read once after StartScan completes, so later changes on the host do not reach this
        // property.
        IsScanning = _boardHost.IsScanning;
    }

    [Reactive]
    public bool IsScanning { get; private set; }
    
    public ICommand ItemSelected { get; }
    
    public ObservableCollection<Layout.ViewModels.ScanResultViewModel> Devices { get; }

    [Reactive] public bool IsChecked { get; set; } = false;
}
