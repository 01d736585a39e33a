/*
 * Persists the board's sensitivity, address and output in Xamarin.Essentials Preferences, reading
 * and writing straight through on every property access with nothing cached. The byte and UInt16
 * arguments pick the int overload of Preferences.Set, so the values are stored as int. The getters
 * cast back from an int read with default 0, so a key that was never written reads as 0.
 */
using System;
using Lorlatra.ELLAVEX.Models;
using Xamarin.Essentials;

namespace Lorlatra.ELLAVEX.Settings
{
    public class ELLAVEXSettings : IELLAVEXSettings
    {
        private const string SENSITIVITY = "ELLAVEX_Sencetivity";
        private const string ADDRESS = "ELLAVEX_Address";
        private const string OUTPUT = "Output";

        public byte Sensitivity
        {
            get
            {
               return (byte) Preferences.Get(SENSITIVITY, 0);
            }
            set
            {
                Preferences.Set(SENSITIVITY, value);
            }
        }

        public UInt16 Address
        {
            get
            {
                return (UInt16) Preferences.Get(ADDRESS, 0);
            }
            set
            {
                Preferences.Set(ADDRESS, value);
            }
        }

        public byte Output
        {
            get
            {
                return (byte) Preferences.Get(OUTPUT, 0);
            }
            set
            {

                Preferences.Set(OUTPUT, value);

            }
        }

        /// <summary>
        /// These are three separate Preferences writes, one key after another, not stored as one
        /// unit.
        /// </summary>
        public void SetSettings(byte sensitivity, UInt16 address, byte output)
        {
            this.Sensitivity = sensitivity;
            this.Address = address;
            this.Output = output;
        }

        public void SetSettings(SettingsModel settingsModel)
        {
            this.Sensitivity = settingsModel.Sensitivity;
            this.Address = settingsModel.Address;
            this.Output = settingsModel.Output;
        }

        public SettingsModel GetSettings()
        {
            return new SettingsModel()
            {
                Sensitivity = this.Sensitivity,
                Address = this.Address,
                Output = this.Output
            };
        }

    }
}
