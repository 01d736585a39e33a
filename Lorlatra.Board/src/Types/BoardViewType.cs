/*
 * Board module views; Navigation is 0 and later members count up from it.
 */
namespace Lorlatra.Board.Types
{
    public enum BoardViewType
    {
        Navigation = 0,
        Main,
        Boards,
        NFC,
        Scan,
        AddBoard,
        EditBoard
    }
}
