/*
 * Codes for DFU commands, results, object kinds and GATT points. Every member has an explicit
 * value, so the listed order does not set its number.
 */
namespace Lorlatra.Nrf.NrfDfu.Types
{
    public enum DfuCommandType
    {
        /// <summary>
        /// Select is 0x06 although it is listed first; keep each value as given when adding
        /// members.
        /// </summary>
        Select = 0x06,
        Create = 0x01,
        PRN = 0x02,
        Crc32 = 0x03,
        Execute = 0x04,
    };

    public enum DfuResultType
    {
        Invalid = 0x00,
        Success = 0x01,
        NotSupported = 0x02,
        InvalidParameter = 0x03,
        InsufficientResources = 0x04,
        InvalidObject = 0x05,
        UnsupportedType = 0x07,
        OperationNotPermitted = 0x08,
        OperationFailed = 0x0A,
        ExtError = 0x0B,
    };

    public enum DfuFileType
    {
        InitFile = 1,
        Firmware = 2,
    };

    public enum DfuPointType
    {
        Data = 0,
        Control = 1,
    };
}
