/*
 * Returns the same image file name for every board type; the argument is not read.
 */
namespace Lorlatra.Board.Models;

public static class ImageFactory
{
    public static string GetImage(BoardType boardType)
    {
        return "DK50018.png";
    }
}
