/*
 * Bluetooth LE GATT service and characteristic UUIDs for the board, parsed from fixed strings on
 * each access. One-element array forms are provided for APIs that take UUID lists; PresetChr has
 * none.
 */
using System;

namespace Lorlatra.Layout.Configuration
{
    public static class GattConfiguration
    {
        public static Guid CvService { get => Guid.Parse("00008500-57f7-4a36-8d6d-d2d69895a353"); }

        public static Guid SwitchChr { get => Guid.Parse("000085b1-57f7-4a36-8d6d-d2d69895a353"); }

        public static Guid CmdChr { get => Guid.Parse("000085b2-57f7-4a36-8d6d-d2d69895a353"); }
        public static Guid ReadChr { get => Guid.Parse("000083b3-57f7-4a36-8d6d-d2d69895a353"); }
        public static Guid PresetChr { get => Guid.Parse("000083b5-57f7-4a36-8d6d-d2d69895a353"); }

        public static Guid[] CvSrvices { get => new Guid[] { CvService }; }

        public static Guid[] SwitchChrs { get => new Guid[] { SwitchChr }; }
        public static Guid[] CmdChrs { get => new Guid[] { CmdChr }; }
        public static Guid[] ReadChrs { get => new Guid[] { ReadChr }; }
    }
}
