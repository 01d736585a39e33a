/*
 * Holds the fixed GUIDs used to reach the board over Bluetooth Low Energy GATT: a settings service
 * with address, input-count and threshold characteristics, and an actions service with lock and
 * macros characteristics.
 */
using System;

namespace Lorlatra.ELLAVEX.Board
{
    public class GattConfiguration
    {
        public static readonly Guid SETTINGS_SERVICE = Guid.Parse("00004088-4088-4088-4088-432694adc53f");
        /// <summary>
        /// The characteristic IDs follow the standard Bluetooth base UUID form, while both service
        /// IDs are full custom 128-bit values.
        /// </summary>
        public static readonly Guid ADDRESS_CHARACTERITIC = Guid.Parse("00004089-0000-1000-8000-00805f9b34fb");
        public static readonly Guid INPUT_COUNT_CHARACTERITIC = Guid.Parse("00004090-0000-1000-8000-00805f9b34fb");
        public static readonly Guid THRESHOLD_SETUP_CHARACTERITIC = Guid.Parse("00004091-0000-1000-8000-00805f9b34fb");

        public static readonly Guid ACTIONS_SERVICE = Guid.Parse("0000B055-5EED-FEED-5215-432694ADC53F");
        public static readonly Guid LOCK_CHARACTERISTIC = Guid.Parse("0000b10c-0000-1000-8000-00805f9b34fb");
        public static readonly Guid MACROS_CHARACTERISTIC = Guid.Parse("0000AC20-0000-1000-8000-00805f9b34fb");
    }
}
