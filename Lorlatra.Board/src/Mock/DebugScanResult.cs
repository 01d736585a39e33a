/*
 * Scan result for a given device that builds fresh signal strength and advertisement data on every
 * read.
 */
namespace Lorlatra.Board.Mock;

public class DebugScanResult : IScanResult
{
    /// <summary>
    /// Random.Next excludes its upper bound, so values range from -100 to -11.
    /// </summary>
    public int Rssi => new Random().Next(-100, -10);

    public IDevice Device { get; private set; }

    public IAdvertisementData AdvertisementData => new DebugAdvertisementData();

    public DebugScanResult(IDevice device)
    {
        Device = device;
    }
}
