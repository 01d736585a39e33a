/*
 * Hands out the devices of an internal list in round-robin order.
 */
using System.Collections.Generic;

namespace Lorlatra.Board.Mock;

public class DebugDeviceCollection
{
    int counter = 0;

    IList<IDevice> Devices { get; set; }

    public DebugDeviceCollection()
    {
        Devices = new List<IDevice>();
    }

    public IDevice Next()
    {
        // counter grows on every call and the modulo wraps it. With 3 devices, four calls return
        // indices 0, 1, 2 and 0.
        return Devices[counter++ % Devices.Count];
    }
}
