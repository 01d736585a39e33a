/*
 * Holds fixed GUIDs for a Bluetooth LE DFU service and three of its characteristics: control
 * point, packet and buttonless without bonds.
 */
using System;

namespace Lorlatra.Nrf.NrfDfu
{
    public class DfuGatt
    {
        public static readonly Guid DfuService = new Guid("0000FE59-0000-1000-8000-00805F9B34FB");
        public static readonly Guid DfuButtonlessCharacteristicWithoutBonds = new Guid("8EC90003-F315-4F60-9FB8-838830DAEA50");
        public static readonly Guid SecureDFUControlPointCharacteristic = new Guid("8EC90001-F315-4F60-9FB8-838830DAEA50");
        public static readonly Guid SecureDFUPacketCharacteristic = new Guid("8EC90002-F315-4F60-9FB8-838830DAEA50");
    }
}
