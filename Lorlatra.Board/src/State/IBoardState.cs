/*
 * Holds the selected scanned board alongside its stored board record.
 */
using Lorlatra.Board.Models;
using Lorlatra.Layout.ViewModels;

namespace Lorlatra.Board.State
{
	public interface IBoardState
    {
	    ScanResultViewModel SelectedBoard { get; set; }

	    BoardInfoModel BoardInfo { get; set; }
    }
}
