/*
 * Builds a map of CV values for a chosen group of outputs and turns it into write packets. The
 * constructor fills the map with every CV of the chosen group, each set to zero. Values can then
 * be changed through the dictionary before ToCvList is called. ToCvList reads the entries in
 * enumeration order and cuts them into runs of keys whose enum values rise by one, capped at
 * sixteen per run. It makes one write packet per run, addressed by that run's first key. The map
 * is the only state the two share, and packets are built anew on each call.
 */
using System.Collections.Generic;
using System.Linq;
using Lorlatra.DK50018.Types;
using Lorlatra.Layout.Models;
using Lorlatra.Layout.Types;

namespace Lorlatra.DK50018.Configuration
{
  /// <summary>
  /// A map from CV to value that ToCvList turns into write packets. Packets merge only keys whose
  /// enum values follow each other, so the order the keys are added matters.
  /// </summary>
  public class CvLiveConfiguration : Dictionary<CvType, byte>
  {
    /// <summary>
    /// Largest number of values one packet carries. A run that reaches this count is closed even
    /// when the next key follows on, so 20 consecutive keys give packets of 16 and 4.
    /// </summary>
    private const int GROUP_SIZE = 16;
    /// <summary>
    /// Zero is written into every CV the constructor adds. It is an int constant, so it converts to
    /// byte implicitly only while it stays within 0 to 255.
    /// </summary>
    private const int OUTPUT_DEFAULT_VALUE = 0;

    /// <summary>
    /// configurationType picks the set of CVs: 0 for output configurations, 1 for fade and flashing
    /// speeds, 2 for pulse times, and 3 for all three. Any other value leaves the map empty, so
    /// ToCvList returns no packets.
    /// </summary>
    public CvLiveConfiguration(int configurationType)
    {
      // Each branch adds each of its keys exactly once, so Add, which throws on a duplicate key,
      // does not fail here. Branch 0 adds 16 keys, which give one packet if their enum values
      // follow each other and more packets otherwise.
      if (configurationType == 0)
        {
          Add(CvType.OutputConfiguration1, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration2, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration3, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration4, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration5, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration6, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration7, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration8, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration9, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration10, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration11, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration12, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration13, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration14, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration15, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration16, OUTPUT_DEFAULT_VALUE);
        }
        else if ( configurationType == 1)
        {
          // Fade and flashing speeds alternate per output. The 32 keys merge into runs only where
          // the enum puts FadeSpeedN directly before FlashingSpeedN, and FlashingSpeedN directly
          // before FadeSpeedN+1.
          Add(CvType.OutputFadeSpeed1, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed1, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed2, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed2, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed3, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed3, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed4, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed4, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed5, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed5, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed6, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed6, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed7, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed7, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed8, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed8, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed9, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed9, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed10, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed10, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed11, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed11, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed12, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed12, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed13, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed13, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed14, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed14, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed15, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed15, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed16, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed16, OUTPUT_DEFAULT_VALUE);
        }
        else if (configurationType == 2)
        {
          // Sixteen pulse times fill at most one packet, and fill exactly one when their enum
          // values are consecutive.
          Add(CvType.PulseTime1, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime2, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime3, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime4, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime5, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime6, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime7, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime8, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime9, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime10, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime11, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime12, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime13, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime14, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime15, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime16, OUTPUT_DEFAULT_VALUE);
        }
        else if (configurationType == 3)
        {
          // Speeds 1 to 8 come first, then the configurations, then speeds 9 to 16. Any group
          // whose enum values do not follow on from the previous key starts a new packet.
          Add(CvType.OutputFadeSpeed1, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed1, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed2, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed2, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed3, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed3, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed4, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed4, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed5, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed5, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed6, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed6, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed7, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed7, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed8, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed8, OUTPUT_DEFAULT_VALUE);
          
          // The 64 keys of this branch need at least four packets, since no run holds more than
          // 16. Every place where a key's enum value is not the previous one plus one adds another
          // packet.
          Add(CvType.OutputConfiguration1, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration2, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration3, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration4, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration5, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration6, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration7, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration8, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration9, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration10, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration11, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration12, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration13, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration14, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration15, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputConfiguration16, OUTPUT_DEFAULT_VALUE);
          
          Add(CvType.OutputFadeSpeed9, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed9, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed10, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed10, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed11, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed11, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed12, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed12, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed13, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed13, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed14, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed14, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed15, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed15, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFadeSpeed16, OUTPUT_DEFAULT_VALUE);
          Add(CvType.OutputFlashingSpeed16, OUTPUT_DEFAULT_VALUE);
          
          // Pulse times come last, after FlashingSpeed16. They join the run before them only if
          // PulseTime1 directly follows FlashingSpeed16 in the enum and that run still has room.
          Add(CvType.PulseTime1, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime2, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime3, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime4, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime5, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime6, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime7, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime8, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime9, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime10, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime11, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime12, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime13, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime14, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime15, OUTPUT_DEFAULT_VALUE);
          Add(CvType.PulseTime16, OUTPUT_DEFAULT_VALUE);
        }
    }

    /// <summary>
    /// Splits the entries, in the order they are enumerated, into runs of keys that follow each
    /// other, with at most GROUP_SIZE entries per run. Each run becomes one WriteCv packet. For
    /// example, the 32 speed CVs for type 1 give two packets of 16 each, if their enum values follow
    /// each other.
    /// </summary>
    public IList<CvPack> ToCvList()
    {
      var output = new List<CvPack>();
      var values = new List<IList<KeyValuePair<CvType, byte>>>();
      // ToList takes the entries as an indexable list so each key can be compared with the one
      // before it. The runs depend on this enumeration order, not on sorted key order.
      var list = this.ToList();

      for (var i = 0; i < list.Count; i++)
      {
        // The first entry always opens the first run, since the Add below indexes the last run and
        // would fail on an empty list. For an empty map the loop does not run, and no packets are
        // returned.
        if (i == 0)
        {
          values.Add(new List<KeyValuePair<CvType, byte>>());
        }
        else if (list[i].Key - list[i - 1].Key != 1 || values[values.Count-1].Count == GROUP_SIZE)
        {
          // A new run starts when the key is not exactly one above the previous key, or when the
          // current run already holds GROUP_SIZE entries. For example, 5 after 3 or 3 after 4 both
          // start a new run. Subtracting two enum values gives the difference of their underlying
          // values.
          values.Add(new List<KeyValuePair<CvType, byte>>());
        }

        // By this point the newest run exists and has room, so the entry always joins it.
        values[values.Count - 1].Add(list[i]);
      }

      // Each run becomes a packet whose start address is its first key cast to byte. The keys'
      // enum values must therefore lie within 0 to 255 for the address to match the key.
      for (var i = 0; i < values.Count; i++)
      {
        // Values are copied in run order. Because the keys of a run rise by one, valuesArray[j]
        // belongs to the key whose enum value is the first key's plus j.
        var valuesArray = new byte[values[i].Count];
        for (var j = 0; j < values[i].Count; j++)
        {
          valuesArray[j] = values[i][j].Value;
        }

        // The packet is addressed by its first key only. The device is expected to write the
        // values one after another from there.
        output.Add(new CvPack
        {
          ActionType = CvActionType.Write,
          StartAddress = (byte)values[i][0].Key,
          Values = valuesArray
        });
      }

      // The packets come in the order their runs were found, and the map itself is left unchanged,
      // so calling this again gives the same packets until a value changes.
      return output;
    }
  }
}
