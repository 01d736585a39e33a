/*
 * Static lookup tables that turn a 1-based index into the matching CvType member, so callers can
 * loop over numbered outputs or signals instead of naming each CvType member. Each table maps the
 * integer n to the member whose name ends in n, for example OutputFadeSpeeds[3] gives
 * CvType.OutputFadeSpeed3. Eight tables cover indices 1 to 16 and two, Signals and FmapSignals,
 * cover only 1 to 4. The tables are built once, when the class is first used, and are shared by
 * every caller for the life of the process.
 */
using System.Collections.Generic;
using Lorlatra.DK50018.Types;

namespace Lorlatra.DK50018.Dictionaries
{
    /// <summary>
    /// The class is not declared static, but it holds only static tables, so it is used through the
    /// type name rather than through an instance.
    /// </summary>
    public class CvGroups
    {
        /// <summary>
        /// Keys run from 1 to 16; there is no key 0, so a zero-based loop index must be shifted by
        /// one before lookup. Reading a missing key through the indexer throws
        /// KeyNotFoundException, while TryGetValue returns false instead.
        /// </summary>
        public static readonly IDictionary<int, CvType> OutputFadeSpeeds = new Dictionary<int, CvType>
        {
            {1, CvType.OutputFadeSpeed1},
            {2, CvType.OutputFadeSpeed2},
            {3, CvType.OutputFadeSpeed3},
            {4, CvType.OutputFadeSpeed4},
            {5, CvType.OutputFadeSpeed5},
            {6, CvType.OutputFadeSpeed6},
            {7, CvType.OutputFadeSpeed7},
            {8, CvType.OutputFadeSpeed8},
            {9, CvType.OutputFadeSpeed9},
            {10, CvType.OutputFadeSpeed10},
            {11, CvType.OutputFadeSpeed11},
            {12, CvType.OutputFadeSpeed12},
            {13, CvType.OutputFadeSpeed13},
            {14, CvType.OutputFadeSpeed14},
            {15, CvType.OutputFadeSpeed15},
            {16, CvType.OutputFadeSpeed16}
        };

        /// <summary>
        /// Same 1-to-16 keying as OutputFadeSpeeds, so the same index selects the fade and flashing
        /// CV of one output.
        /// </summary>
        public static readonly IDictionary<int, CvType> OutputFlashingSpeeds = new Dictionary<int, CvType>
        {
            {1, CvType.OutputFlashingSpeed1},
            {2, CvType.OutputFlashingSpeed2},
            {3, CvType.OutputFlashingSpeed3},
            {4, CvType.OutputFlashingSpeed4},
            {5, CvType.OutputFlashingSpeed5},
            {6, CvType.OutputFlashingSpeed6},
            {7, CvType.OutputFlashingSpeed7},
            {8, CvType.OutputFlashingSpeed8},
            {9, CvType.OutputFlashingSpeed9},
            {10, CvType.OutputFlashingSpeed10},
            {11, CvType.OutputFlashingSpeed11},
            {12, CvType.OutputFlashingSpeed12},
            {13, CvType.OutputFlashingSpeed13},
            {14, CvType.OutputFlashingSpeed14},
            {15, CvType.OutputFlashingSpeed15},
            {16, CvType.OutputFlashingSpeed16}
        };

        /// <summary>
        /// Index n maps to CvType.OutputConfigurationn, for example 16 gives OutputConfiguration16,
        /// the last key present.
        /// </summary>
        public static readonly IDictionary<int, CvType> OutputConfiguration = new Dictionary<int, CvType>
        {
            {1, CvType.OutputConfiguration1},
            {2, CvType.OutputConfiguration2},
            {3, CvType.OutputConfiguration3},
            {4, CvType.OutputConfiguration4},
            {5, CvType.OutputConfiguration5},
            {6, CvType.OutputConfiguration6},
            {7, CvType.OutputConfiguration7},
            {8, CvType.OutputConfiguration8},
            {9, CvType.OutputConfiguration9},
            {10, CvType.OutputConfiguration10},
            {11, CvType.OutputConfiguration11},
            {12, CvType.OutputConfiguration12},
            {13, CvType.OutputConfiguration13},
            {14, CvType.OutputConfiguration14},
            {15, CvType.OutputConfiguration15},
            {16, CvType.OutputConfiguration16}
        };

        /// <summary>
        /// Only four entries, keys 1 to 4; looking up 5 or higher through the indexer throws,
        /// unlike the 16-entry tables.
        /// </summary>
        public static readonly IDictionary<int, CvType> Signals = new Dictionary<int, CvType>
        {
            {1, CvType.Signal1},
            {2, CvType.Signal2},
            {3, CvType.Signal3},
            {4, CvType.Signal4}
        };

        /// <summary>
        /// Keyed 1 to 4 like Signals, so one signal index reads both tables.
        /// </summary>
        public static readonly IDictionary<int, CvType> FmapSignals = new Dictionary<int, CvType>
        {
            {1, CvType.FmapSignal1},
            {2, CvType.FmapSignal2},
            {3, CvType.FmapSignal3},
            {4, CvType.FmapSignal4}
        };

        /// <summary>
        /// The On and Off tables below, A and B, all share the 1-to-16 keys, so one index selects
        /// the matching entry in each of the four.
        /// </summary>
        public static readonly IDictionary<int, CvType> FmapOnA = new Dictionary<int, CvType>
        {
            {1, CvType.FmapOnA1},
            {2, CvType.FmapOnA2},
            {3, CvType.FmapOnA3},
            {4, CvType.FmapOnA4},
            {5, CvType.FmapOnA5},
            {6, CvType.FmapOnA6},
            {7, CvType.FmapOnA7},
            {8, CvType.FmapOnA8},
            {9, CvType.FmapOnA9},
            {10, CvType.FmapOnA10},
            {11, CvType.FmapOnA11},
            {12, CvType.FmapOnA12},
            {13, CvType.FmapOnA13},
            {14, CvType.FmapOnA14},
            {15, CvType.FmapOnA15},
            {16, CvType.FmapOnA16}
        };

        public static readonly IDictionary<int, CvType> FmapOnB = new Dictionary<int, CvType>
        {
            {1, CvType.FmapOnB1},
            {2, CvType.FmapOnB2},
            {3, CvType.FmapOnB3},
            {4, CvType.FmapOnB4},
            {5, CvType.FmapOnB5},
            {6, CvType.FmapOnB6},
            {7, CvType.FmapOnB7},
            {8, CvType.FmapOnB8},
            {9, CvType.FmapOnB9},
            {10, CvType.FmapOnB10},
            {11, CvType.FmapOnB11},
            {12, CvType.FmapOnB12},
            {13, CvType.FmapOnB13},
            {14, CvType.FmapOnB14},
            {15, CvType.FmapOnB15},
            {16, CvType.FmapOnB16}
        };

        public static readonly IDictionary<int, CvType> FmapOffA = new Dictionary<int, CvType>
        {
            {1, CvType.FmapOffA1},
            {2, CvType.FmapOffA2},
            {3, CvType.FmapOffA3},
            {4, CvType.FmapOffA4},
            {5, CvType.FmapOffA5},
            {6, CvType.FmapOffA6},
            {7, CvType.FmapOffA7},
            {8, CvType.FmapOffA8},
            {9, CvType.FmapOffA9},
            {10, CvType.FmapOffA10},
            {11, CvType.FmapOffA11},
            {12, CvType.FmapOffA12},
            {13, CvType.FmapOffA13},
            {14, CvType.FmapOffA14},
            {15, CvType.FmapOffA15},
            {16, CvType.FmapOffA16}
        };

        public static readonly IDictionary<int, CvType> FmapOffB = new Dictionary<int, CvType>
        {
            {1, CvType.FmapOffB1},
            {2, CvType.FmapOffB2},
            {3, CvType.FmapOffB3},
            {4, CvType.FmapOffB4},
            {5, CvType.FmapOffB5},
            {6, CvType.FmapOffB6},
            {7, CvType.FmapOffB7},
            {8, CvType.FmapOffB8},
            {9, CvType.FmapOffB9},
            {10, CvType.FmapOffB10},
            {11, CvType.FmapOffB11},
            {12, CvType.FmapOffB12},
            {13, CvType.FmapOffB13},
            {14, CvType.FmapOffB14},
            {15, CvType.FmapOffB15},
            {16, CvType.FmapOffB16}
        };

        /// <summary>
        /// The field is readonly, but that fixes only the reference; the dictionary object itself
        /// is the one instance every caller reads.
        /// </summary>
        public static readonly IDictionary<int, CvType> PulseTimes = new Dictionary<int, CvType>
        {
            {1, CvType.PulseTime1},
            {2, CvType.PulseTime2},
            {3, CvType.PulseTime3},
            {4, CvType.PulseTime4},
            {5, CvType.PulseTime5},
            {6, CvType.PulseTime6},
            {7, CvType.PulseTime7},
            {8, CvType.PulseTime8},
            {9, CvType.PulseTime9},
            {10, CvType.PulseTime10},
            {11, CvType.PulseTime11},
            {12, CvType.PulseTime12},
            {13, CvType.PulseTime13},
            {14, CvType.PulseTime14},
            {15, CvType.PulseTime15},
            {16, CvType.PulseTime16}
        };
    }
}
