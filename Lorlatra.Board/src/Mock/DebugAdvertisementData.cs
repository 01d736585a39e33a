/*
 * Fixed advertisement payload that is always connectable with constant manufacturer bytes.
 * LocalName, ServiceData and ServiceUuids stay null, and TxPower stays 0.
 */
using System.Collections.Generic;

namespace Lorlatra.Board.Mock;

public class DebugAdvertisementData : IAdvertisementData
{
    public string LocalName { get; }

    public bool IsConnectable => true;

    public IReadOnlyList<byte[]> ServiceData { get; }

    /// <summary>
    /// A new array is built on each read, so a caller that changes it does not affect later reads.
    /// </summary>
    public byte[] ManufacturerData => new byte[] { 0x77, 0x77, 0x01, 0x13, 0x00, 0x1B, 0x25, 0xFA, 0x3B, 0x89, 0xE0, 0x24 };

    public Guid[] ServiceUuids { get; }

    public int TxPower { get; }
}
