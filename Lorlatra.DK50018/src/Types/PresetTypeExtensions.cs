/*
 * Maps each preset to its display texts, image file, number and address count, and maps a number
 * back to a preset. Every method is a switch over the fourteen values Preset0 to Preset13, with a
 * default for any other value. Some labels are localized through the language provider; others are
 * fixed strings. GetNumberOfThePreset and GetPresetFromNumber are inverses for 0 to 13.
 */
namespace Lorlatra.DK50018.Types {

    public static class PresetTypeExtensions {

        /// <summary>
        /// Presets 0 to 6 and 13 have fixed labels. Presets 7 to 12 and unknown values all share
        /// one localized text, so this label can't tell them apart.
        /// </summary>
        public static string GetGroupName(this PresetType val) {
            switch (val) {
                case PresetType.Preset0: return "Turnout";
                case PresetType.Preset1: return "On/Off";
                case PresetType.Preset2: return "2-Light";
                case PresetType.Preset3: return "Ahob";
                case PresetType.Preset4: return "2 x 8 TL";
                case PresetType.Preset5: return "1 x 16 TL";
                case PresetType.Preset6: return "Turnout (motor)";
                case PresetType.Preset7: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Non_giving);
                case PresetType.Preset8: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Non_giving);
                case PresetType.Preset9: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Non_giving);
                case PresetType.Preset10: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Non_giving);
                case PresetType.Preset11: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Non_giving);
                case PresetType.Preset12: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Non_giving);
                case PresetType.Preset13: return "Turnout (limit)";
                default: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Non_giving);
            }
        }

        /// <summary>
        /// Presets 0 to 6 and 13 get the localized basic-preset word plus their number; for
        /// example, Preset4 gives that word followed by " 4". Presets 7 to 12 have fixed names.
        /// </summary>
        public static string GetName(this PresetType val) {
            switch (val) {
                case PresetType.Preset0: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Basic_preset) + " 0";
                case PresetType.Preset1: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Basic_preset) + " 1";
                case PresetType.Preset2: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Basic_preset) + " 2";
                case PresetType.Preset3: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Basic_preset) + " 3";
                case PresetType.Preset4: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Basic_preset) + " 4";
                case PresetType.Preset5: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Basic_preset) + " 5";
                case PresetType.Preset6: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Basic_preset) + " 6";
                case PresetType.Preset7: return "NS Dutch";
                case PresetType.Preset8: return "DB HP";
                case PresetType.Preset9: return "DB VR Combi";
                case PresetType.Preset10: return "DB HP & VR Combi";
                case PresetType.Preset11: return "DB VR";
                case PresetType.Preset12: return "NMBS";
                case PresetType.Preset13: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Basic_preset) + " 13";
                // An unknown value gets the word and a trailing space, with no number.
                default: return Layout.MarkupExtension.LanguageProvider.Get(Layout.Types.TextType.Basic_preset) + " ";
            }
        }

        /// <summary>
        /// File names follow the pattern preset_N.png, where N is the preset number.
        /// </summary>
        public static string GetImage(this PresetType val) {
            switch (val) {
                case PresetType.Preset0: return "preset_0.png";
                case PresetType.Preset1: return "preset_1.png";
                case PresetType.Preset2: return "preset_2.png";
                case PresetType.Preset3: return "preset_3.png";
                case PresetType.Preset4: return "preset_4.png";
                case PresetType.Preset5: return "preset_5.png";
                case PresetType.Preset6: return "preset_6.png";
                case PresetType.Preset7: return "preset_7.png";
                case PresetType.Preset8: return "preset_8.png";
                case PresetType.Preset9: return "preset_9.png";
                case PresetType.Preset10: return "preset_10.png";
                case PresetType.Preset11: return "preset_11.png";
                case PresetType.Preset12: return "preset_12.png";
                case PresetType.Preset13: return "preset_13.png";
                // Unknown values show Preset0's image.
                default: return "preset_0.png";
            }
        }

        /// <summary>
        /// Gives the number that DebugDK50018Board writes to CV 47 when a preset is set.
        /// </summary>
        public static byte GetNumberOfThePreset(this PresetType val) {
            switch (val) {
                case PresetType.Preset0: return 0;
                case PresetType.Preset1: return 1;
                case PresetType.Preset2: return 2;
                case PresetType.Preset3: return 3;
                case PresetType.Preset4: return 4;
                case PresetType.Preset5: return 5;
                case PresetType.Preset6: return 6;
                case PresetType.Preset7: return 7;
                case PresetType.Preset8: return 8;
                case PresetType.Preset9: return 9;
                case PresetType.Preset10: return 10;
                case PresetType.Preset11: return 11;
                case PresetType.Preset12: return 12;
                case PresetType.Preset13: return 13;
                // Unknown values map to 0, the same number as Preset0, so reading that number back
                // yields Preset0 and not the original value.
                default: return 0;
            }
        }

        /// <summary>
        /// Inverse of GetNumberOfThePreset for 0x00 to 0x0D; DebugDK50018Board reads CV 47 through
        /// it.
        /// </summary>
        public static PresetType? GetPresetFromNumber(this byte value) {
            switch (value) {
                case 0x00: return PresetType.Preset0;
                case 0x01: return PresetType.Preset1;
                case 0x02: return PresetType.Preset2;
                case 0x03: return PresetType.Preset3;
                case 0x04: return PresetType.Preset4;
                case 0x05: return PresetType.Preset5;
                case 0x06: return PresetType.Preset6;
                case 0x07: return PresetType.Preset7;
                case 0x08: return PresetType.Preset8;
                case 0x09: return PresetType.Preset9;
                case 0x0A: return PresetType.Preset10;
                case 0x0B: return PresetType.Preset11;
                case 0x0C: return PresetType.Preset12;
                case 0x0D: return PresetType.Preset13;
                // Any byte above 0x0D gives null; for example, a CV 47 value of 14 makes
                // DebugDK50018Board report no preset.
                default: return null;
            }
        }

        /// <summary>
        /// Returns 16, 8, 2 or 1, and each of these divides 16. For example, Preset4 gives 2 and
        /// Preset5 gives 1.
        /// </summary>
        public static int GetPresetAddressCount(this PresetType value) {
            switch (value) {
                case PresetType.Preset0: return 8;
                case PresetType.Preset1: return 16;
                case PresetType.Preset2: return 8;
                case PresetType.Preset3: return 8;
                case PresetType.Preset4: return 2;
                case PresetType.Preset5: return 1;
                case PresetType.Preset6: return 8;
                case PresetType.Preset7: return 16;
                case PresetType.Preset8: return 16;
                case PresetType.Preset9: return 16;
                case PresetType.Preset10: return 8;
                case PresetType.Preset11: return 16;
                case PresetType.Preset12: return 16;
                case PresetType.Preset13: return 8;
                // Unknown values fall back to 16, the largest count.
                default:return 16;
            }
        }

        /// <summary>
        /// Returns the same value as GetPresetAddressCount for every case, default included, but
        /// typed as byte. Editing only one of the two tables makes them differ.
        /// </summary>
        public static byte GetPresetItemType(this PresetType value) {
            switch (value) {
                case PresetType.Preset0: return 8;
                case PresetType.Preset1: return 16;
                case PresetType.Preset2: return 8;
                case PresetType.Preset3: return 8;
                case PresetType.Preset4: return 2;
                case PresetType.Preset5: return 1;
                case PresetType.Preset6: return 8;
                case PresetType.Preset7: return 16;
                case PresetType.Preset8: return 16;
                case PresetType.Preset9: return 16;
                case PresetType.Preset10: return 8;
                case PresetType.Preset11: return 16;
                case PresetType.Preset12: return 16;
                case PresetType.Preset13: return 8;
                default: return 16;
            }
        }
    }
}
