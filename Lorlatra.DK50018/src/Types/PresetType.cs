/*
 * Values run 0 to 13 without gaps, but names stop matching values after Preset6.
 */
namespace Lorlatra.DK50018.Types;
public enum PresetType
{
    Preset0 = 0,
    Preset1 = 1,
    Preset2 = 2,
    Preset3 = 3,
    Preset4 = 4,
    Preset5 = 5,
    Preset6 = 6,
    /// <summary>
    /// Value 7 is Preset13, so Preset7 to Preset12 each equal their number plus one.
    /// </summary>
    Preset13 = 7,
    Preset7 = 8,
    Preset8 = 9,
    Preset9 = 10,
    Preset10 = 11,
    Preset11 = 12,
    Preset12 = 13
}
