/*
 * Finds the scan result whose board address matches the given board's address, comparing the two
 * by their string forms; gives null when the host has no result list or no entry matches.
 */
using Lorlatra.Layout.Board;
using Lorlatra.Layout.Core;
using Lorlatra.Layout.ViewModels;
using System.Linq;

namespace Lorlatra.Board.Extentions
{
    public static class BoardHostExtentions
    {
        public static ScanResultViewModel GetScanRsult(this IBoardHost boardHost, BoardInfo info)
        {
            if (boardHost.ScanResults == null)
            {
                return null;
            }
            return boardHost.ScanResults.FirstOrDefault(x => x.BoardInfo.Address.ToString() == info.Address.ToString());
        }
    }
}
