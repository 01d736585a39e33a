/*
 * CV access to a board: write a CvPack or a single CvValue, or read count bytes from a start
 * address, 16 by default.
 */
using Lorlatra.Layout.Extentions;
using System.Threading.Tasks;

namespace Lorlatra.Layout.Models
{
    public enum CvResultType { Success, Error }

    public interface IBoardProxy
    {
        Task<bool> WriteAsync(CvPack models);
        Task<bool> WriteAsync(CvValue value);
        Task<byte[]> ReadAsync(byte startAddress, int count = 16);
    }
}
