using System.Linq;
using Lorlatra.DK50018.Extentions;
using Lorlatra.DK50018.Models;

namespace Lorlatra.DK50018.Types {

    /// <summary>
    /// The CV 49 to 253 image of Preset0 as the factories build it, split around CV 105 and 106
    /// (the board address), which differ from board to board.
    /// </summary>
    public static class PresetCVValues {

        private static readonly byte[] Preset0 = GetPreset0();

        /// <summary>
        /// CV 49 to 104, 56 bytes.
        /// </summary>
        public static byte[] Preset0ModifiedFirstPart { get; } = Preset0.Take(56).ToArray();

        /// <summary>
        /// CV 107 to 253, 147 bytes.
        /// </summary>
        public static byte[] Preset0ModifiedSecondPart { get; } = Preset0.Skip(58).ToArray();

        private static byte[] GetPreset0() {
            var configuration = ConfigurationFactory.CreatePreset();
            configuration.AddressOutputs = PresetFactory.GetAddressOutput(PresetType.Preset0);
            return configuration.ToByteArrayWOAddress();
        }
    }
}
