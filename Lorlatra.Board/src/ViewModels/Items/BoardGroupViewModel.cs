/*
 * Group of board items that share a name and a board type, with a command for item selection.
 * Items is created once, and only its contents change.
 */
namespace Lorlatra.Board.ViewModels.Items;

public class BoardGroupViewModel : ReactiveObject
{
    public string Name { get; set; }
    
    public BoardType BoardType { get; set; }

    public ICommand ItemSelectedCommamd { get; set; }
    
   public ObservableCollection<BoardViewModel> Items { get; } = new ObservableCollection<BoardViewModel>();
}
