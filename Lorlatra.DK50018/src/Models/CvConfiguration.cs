/*
 * Holds a decoder's CV settings as a map from CV type to byte value, filled with a fixed set of
 * defaults when it is constructed. Callers can change values through the dictionary before calling
 * ToCvList. ToCvList walks the entries in enumeration order and splits them into runs of keys
 * whose numeric values rise by exactly one, with at most sixteen entries per run. It then emits
 * one sequential CvPack per run, carrying the run's first key as the start address and the run's
 * values in the same order.
 */
namespace Lorlatra.DK50018.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using DK50018.Types;
    using Layout.Models;
    using Layout.Types;

    /// <summary>
    /// Because this is a Dictionary, each CvType holds a single value. A second Add of the same key
    /// throws ArgumentException, so later changes to an existing CV must go through the indexer.
    /// </summary>
    public class CvConfiguration : Dictionary<CvType, byte>
    {
        /// <summary>
        /// This is the largest number of values one pack may carry. For example, a run of 20
        /// consecutive keys is emitted as one pack of 16 values and one of 4.
        /// </summary>
        private const int GROUP_SIZE = 16;
        /// <summary>
        /// This is an int constant, and it is passed to Add where a byte is expected. That only
        /// compiles while the value is a constant that fits in 0–255.
        /// </summary>
        private const int OUTPUT_DEFAULT_VALUE = 0;

        /// <summary>
        /// This registers every CV the configuration knows, most of them with zero. ToCvList groups
        /// entries in the order the dictionary enumerates them, and with only Add calls, as here,
        /// that order follows these calls. An entry placed between two keys with consecutive
        /// numbers therefore splits them into separate packs.
        /// </summary>
        public CvConfiguration()
        {
            this.Add(CvType.ShortAddress, 0);
            this.Add(CvType.LongAddressLocomotiveHight, 231);
            this.Add(CvType.LongAddressLocomotiveLow, 15);
            this.Add(CvType.ConfiguratonData, 98);
            this.Add(CvType.BaseAddressZ21RocoOrRCN213, 0);
            this.Add(CvType.OutputFadeSpeed1, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFlashingSpeed1, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFadeSpeed2, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFlashingSpeed2, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFadeSpeed3, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFlashingSpeed3, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFadeSpeed4, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFlashingSpeed4, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFadeSpeed5, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFlashingSpeed5, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFadeSpeed6, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFlashingSpeed6, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFadeSpeed7, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFlashingSpeed7, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFadeSpeed8, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFlashingSpeed8, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.LongAddressLow, 0);
            this.Add(CvType.LongAddressHigh, 0);
            this.Add(CvType.DarkTime, 0);
            this.Add(CvType.NightModeDimming, 0);
            this.Add(CvType.PwmPeriod, 0);
            this.Add(CvType.FadeSpeed, 0);
            this.Add(CvType.FlashingSpeed, 0);
            this.Add(CvType.OutputConfiguration1, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration2, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration3, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration4, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration5, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration6, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration7, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration8, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration9, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration10, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration11, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration12, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration13, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration14, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration15, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputConfiguration16, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFadeSpeed9, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFlashingSpeed9, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.Signal1, 0);
            this.Add(CvType.Signal2, 0);
            this.Add(CvType.Signal3, 0);
            this.Add(CvType.Signal4, 0);
            this.Add(CvType.OutputFadeSpeed10, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFlashingSpeed10, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFadeSpeed11, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFlashingSpeed11, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFadeSpeed12, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.OutputFlashingSpeed12, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.FmapOnA1, 0);
            this.Add(CvType.FmapOnB1, 0);
            this.Add(CvType.FmapSignal1, 0);
            this.Add(CvType.FmapOffA1, 0);
            this.Add(CvType.FmapOffB1, 0);
            this.Add(CvType.OutputFadeSpeed13, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.FmapOnA2, 0);
            this.Add(CvType.FmapOnB2, 0);
            this.Add(CvType.OutputFlashingSpeed13, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.FmapOffA2, 0);
            this.Add(CvType.FmapOffB2, 0);
            this.Add(CvType.OutputFadeSpeed14, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.FmapOnA3, 0);
            this.Add(CvType.FmapOnB3, 0);
            this.Add(CvType.OutputFlashingSpeed14, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.FmapOffA3, 0);
            this.Add(CvType.FmapOffB3, 0);
            this.Add(CvType.OutputFadeSpeed15, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.FmapOnA4, 0);
            this.Add(CvType.FmapOnB4, 0);
            this.Add(CvType.OutputFlashingSpeed15, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.FmapOffA4, 0);
            this.Add(CvType.FmapOffB4, 0);
            this.Add(CvType.OutputFadeSpeed16, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.FmapOnA5, 0);
            this.Add(CvType.FmapOnB5, 0);
            this.Add(CvType.FmapSignal2, 0);
            this.Add(CvType.FmapOffA5, 0);
            this.Add(CvType.FmapOffB5, 0);
            this.Add(CvType.OutputFlashingSpeed16, OUTPUT_DEFAULT_VALUE);
            this.Add(CvType.FmapOnA6, 0);
            this.Add(CvType.FmapOnB6, 0);
            this.Add(CvType.FmapOffA6, 0);
            this.Add(CvType.FmapOffB6, 0);
            this.Add(CvType.FmapOnA7, 0);
            this.Add(CvType.FmapOnB7, 0);
            this.Add(CvType.FmapOffA7, 0);
            this.Add(CvType.FmapOffB7, 0);
            this.Add(CvType.FmapOnA8, 0);
            this.Add(CvType.FmapOnB8, 0);
            this.Add(CvType.FmapOffA8, 0);
            this.Add(CvType.FmapOffB8, 0);
            this.Add(CvType.FmapOnA9, 0);
            this.Add(CvType.FmapOnB9, 0);
            this.Add(CvType.FmapSignal3, 0);
            this.Add(CvType.FmapOffA9, 0);
            this.Add(CvType.FmapOffB9, 0);
            this.Add(CvType.FmapOnA10, 0);
            this.Add(CvType.FmapOnB10, 0);
            this.Add(CvType.FmapOffA10, 0);
            this.Add(CvType.FmapOffB10, 0);
            this.Add(CvType.FmapOnA11, 0);
            this.Add(CvType.FmapOnB11, 0);
            this.Add(CvType.FmapOffA11, 0);
            this.Add(CvType.FmapOffB11, 0);
            this.Add(CvType.FmapOnA12, 0);
            this.Add(CvType.FmapOnB12, 0);
            this.Add(CvType.FmapOffA12, 0);
            this.Add(CvType.FmapOffB12, 0);
            this.Add(CvType.FmapOnA13, 0);
            this.Add(CvType.FmapOnB13, 0);
            this.Add(CvType.FmapSignal4, 0);
            this.Add(CvType.FmapOffA13, 0);
            this.Add(CvType.FmapOffB13, 0);
            this.Add(CvType.FmapOnA14, 0);
            this.Add(CvType.FmapOnB14, 0);
            this.Add(CvType.FmapOffA14, 0);
            this.Add(CvType.FmapOffB14, 0);
            this.Add(CvType.FmapOnA15, 0);
            this.Add(CvType.FmapOnB15, 0);
            this.Add(CvType.FmapOffA15, 0);
            this.Add(CvType.FmapOffB15, 0);
            this.Add(CvType.FmapOnA16, 0);
            this.Add(CvType.FmapOnB16, 0);
            this.Add(CvType.FmapOffA16, 0);
            this.Add(CvType.FmapOffB16, 0);
            this.Add(CvType.PulseTime1, 0);
            this.Add(CvType.PulseTime2, 0);
            this.Add(CvType.PulseTime3, 0);
            this.Add(CvType.PulseTime4, 0);
            this.Add(CvType.PulseTime5, 0);
            this.Add(CvType.PulseTime6, 0);
            this.Add(CvType.PulseTime7, 0);
            this.Add(CvType.PulseTime8, 0);
            this.Add(CvType.PulseTime9, 0);
            this.Add(CvType.PulseTime10, 0);
            this.Add(CvType.PulseTime11, 0);
            this.Add(CvType.PulseTime12, 0);
            this.Add(CvType.PulseTime13, 0);
            this.Add(CvType.PulseTime14, 0);
            this.Add(CvType.PulseTime15, 0);
            this.Add(CvType.PulseTime16, 0);
        }

        /// <summary>
        /// Works in two passes: first it cuts the entries into runs, then it copies each run's
        /// values into a byte array for one CvPack. An empty dictionary gives an empty list. The
        /// dictionary itself is not changed.
        /// </summary>
        public IList<CvPack> ToCvList()
        {
            var cvPackages = new List<CvPack>();

            // Each inner list is one run. The last element is the run currently being filled.
            IList<IList<KeyValuePair<CvType, byte>>> addressGroups = new List<IList<KeyValuePair<CvType, byte>>>();

            // This takes a list snapshot so each entry can be compared with the one just before it
            // by index.
            var groups = this.ToList();

            for (int i = 0; i < groups.Count; i++)
            {
                // The first entry always opens a run. That guarantees a last run exists when the
                // entry is appended below, and that every run holds at least one entry. Trace with
                // keys numbered 7, 8, 9, 12: 7 opens a run, 8 and 9 join it because each differs
                // from the previous key by one, and 12 differs from 9 by three, so it opens a
                // second run.
                if (i == 0)
                {
                    addressGroups.Add(new List<KeyValuePair<CvType, byte>>());
                }
                else if ((int)groups[i].Key - (int)groups[i - 1].Key != 1 ||
                    (addressGroups[addressGroups.Count - 1].Count == GROUP_SIZE))
                {
                    // A gap in the keys, or a key lower than the one before, ends the pack. A
                    // sequential write would otherwise also overwrite the CVs lying between the
                    // two keys, or write the value to the wrong CV.
                    addressGroups.Add(new List<KeyValuePair<CvType, byte>>());
                }

                // Every entry lands in exactly one run, the newest one, so the runs keep the
                // enumeration order of the entries.
                addressGroups[addressGroups.Count - 1].Add(groups[i]);
            }

            // Each run becomes one pack, and the packs are returned in the same order as the runs.
            for (int i = 0; i < addressGroups.Count; i++)
            {
                // The array length equals the run's size, between 1 and GROUP_SIZE. Index j holds
                // the value for the key j steps above the run's first key.
                byte[] valueOfPackage = new byte[addressGroups[i].Count];

                for (int j = 0; j < addressGroups[i].Count; j++)
                {
                    valueOfPackage[j] = addressGroups[i][j].Value;
                }

                // The start address comes from the run's first key only. The remaining values are
                // meant to follow it in sequence, which holds because the run's keys are
                // consecutive. In the earlier example the packs start at 7 with three values and
                // at 12 with one value.
                cvPackages.Add(
                    new CvPack
                    {
                        ActionType = CvActionType.Sequential,
                        StartAddress = (byte)addressGroups[i][0].Key,
                        Values = valueOfPackage
                    });
            }

            // The list holds one pack per run, and together the packs cover every entry in the
            // dictionary.
            return cvPackages;
        }
    }
}
