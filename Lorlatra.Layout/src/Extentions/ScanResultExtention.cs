/*
 * IsLorlatra and the scan form of ToBoardInfo apply the same two tests in the same order. The
 * first is a device name containing PROTOTYPE_NAME in any letter case. The second is manufacturer
 * data that starts with two LORLATRA bytes and is exactly 12 or 13 bytes long. An NFC tag's
 * 11-byte payload is given the same two-byte prefix, making it a 13-byte form. GetUuid turns a
 * board's address into a Guid.
 */
using Lorlatra.Layout.Board;
using Plugin.BluetoothLE;
using Plugin.NFC;
using System;

namespace Lorlatra.Layout.Extentions
{
    /// <summary>
    /// Recognises Lorlatra boards from BLE advertisements and NFC tags and turns them into
    /// BoardInfo.
    /// </summary>
    public static class ScanResultExtention
    {
        private const byte LORLATRA = 0x77;
        private const string PROTOTYPE_NAME = "switch-dr";
        private const int MANUFACTURER_LENGTH_LOCK = 13;
        private const int MANUFACTURER_LENGTH_WO_LOCK = 12;

        public static bool IsLorlatra(this IScanResult scan)
        {
            IAdvertisementData adv = scan.AdvertisementData;
            if (adv == null)
            {
                return false;
            }

            string name = scan.Device.Name;
            // The name test runs first, so a device with a matching name is accepted even without
            // manufacturer data.
            if (name != null && name.ToLower().Contains(PROTOTYPE_NAME))
            {
                return true;
            }

            byte[] data = adv.ManufacturerData;
            // Shorter data (a foreign device's) is not a Lorlatra board.
            if (data != null && data.Length > 1 && data[0] == LORLATRA && data[1] == LORLATRA)
            {
                // Only these two exact lengths pass; for example, 11- or 14-byte data with the
                // right prefix is rejected.
                if (data.Length == MANUFACTURER_LENGTH_LOCK || data.Length == MANUFACTURER_LENGTH_WO_LOCK)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Must accept the same inputs as IsLorlatra; returns null for anything it does not
        /// recognise.
        /// </summary>
        public static BoardInfo ToBoardInfo(this IScanResult scan)
        {
            IAdvertisementData adv = scan.AdvertisementData;
            if (adv == null)
            {
                return null;
            }

            string name = scan.Device.Name;
            if (name != null && name.ToLower().Contains(PROTOTYPE_NAME))
            {
                // A name match yields a prototype board with fixed hardware and firmware values
                // and an address taken from the device Uuid's bytes.
                return new BoardInfo
                {
                    Board = Common.Types.BoardType.PrototypeDr,
                    Address = (MacAddress)scan.Device.Uuid.ToByteArray().Sub(10, 6),
                    Hardware = (HardwareVersion)(byte)0x10,
                    Firmware = (FirmwareVersion)new byte[] { 0x00, 0x01 }
                };
            }

            byte[] data = adv.ManufacturerData;
            if (data != null && data.Length > 1 && data[0] == LORLATRA && data[1] == LORLATRA)
            {
                if (data.Length == MANUFACTURER_LENGTH_LOCK || data.Length == MANUFACTURER_LENGTH_WO_LOCK)
                {
                    return (BoardInfo)data;
                }
            }
            return null;
        }
        public static BoardInfo ToBoardInfo(this ITagInfo tag)
        {
            // A tag with no records gives null.
            if (tag.Records.Length < 1)
                return null;

            var ndef = tag.Records[0];
            if (ndef.Payload == null)
                return null;

            byte[] payload = ndef.Payload;

            // Only an 11-byte payload is accepted; any other length gives null.
            if (payload.Length != 11)
                return null;

            if (payload.Length == 11)
            {
                // Two LORLATRA bytes plus the 11-byte payload fill the 13-byte
                // MANUFACTURER_LENGTH_LOCK buffer, so the conversion below sees the same layout as
                // a 13-byte advertisement.
                byte[] temp = new byte[MANUFACTURER_LENGTH_LOCK];
                temp[0] = LORLATRA;
                temp[1] = LORLATRA;
                payload.CopyTo(temp, 2);
                payload = temp;
            }

            

            return (BoardInfo)payload;
        }
        public static Guid GetUuid(this IScanResult scan)
        {
            try
            {
                // An unrecognised scan makes ToBoardInfo return null, so reading Address throws.
                // The catch turns that, or any failed conversion, into Guid.Empty, which
                // CollectionsExtentions then uses as a shared key.
                return (Guid)scan.ToBoardInfo().Address;
            }
            catch
            {
                return Guid.Empty;
            }

        }
    }


}
