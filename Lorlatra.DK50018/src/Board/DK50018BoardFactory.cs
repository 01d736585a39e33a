/*
 * Picks the board implementation for a device: a DebugDevice gets the DebugDK50018Board mock, and
 * any other device gets a DK50018Board that talks to it over Bluetooth LE.
 */
using Lorlatra.Board.Mock;
using Lorlatra.DK50018.Mock;
using Plugin.BluetoothLE;

namespace Lorlatra.DK50018.Board
{
    public class DK50018BoardFactory
    {
        /// <summary>
        /// Gibt das passende Board je nach Device
        /// </summary>
        public static IDK50018Board Get(IDevice device)
        {
            if (device is DebugDevice)
            {
                return new DebugDK50018Board();
            }
            else
            {
                return new DK50018Board(device);
            }
        }
    }
}
