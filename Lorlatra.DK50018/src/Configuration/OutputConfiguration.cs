/*
 * Packs one output's light value and four effect flags into a single byte and unpacks them again.
 */
namespace Lorlatra.DK50018.Configuration
{
  public class OutputConfiguration
  {
    private int light;
    public int Light
    {
      get => light;
      // Only the low four bits are kept, so the value stays in the range 0–15 and never spills
      // into the flag bits.
      set => light = value & 0x0F;
    }
    public bool FadeEffect { get; set; }
    public bool FlashEffect { get; set; }
    public bool RandomEffect { get; set; }
    public bool PulseMode { get; set; }

    public static explicit operator byte(OutputConfiguration value)
    {
      // Light fills bits 0–3, then the flags take 0x10 through 0x80. Light 5 with Fade and Pulse
      // set gives 5 + 0x10 + 0x80 = 0x95.
      return (byte) (value.Light
                     + (value.FadeEffect ? 0x10 : 0)
                     + (value.FlashEffect ? 0x20 : 0)
                     + (value.RandomEffect ? 0x40 : 0)
                     + (value.PulseMode ? 0x80 : 0));
    }

    public static implicit operator OutputConfiguration(byte value)
    {
      return new OutputConfiguration
      {
        Light = value & 0x0F,
        FadeEffect = (value & 0x10) > 0,
        FlashEffect = (value & 0x20) > 0,
        RandomEffect = (value & 0x40) > 0,
        PulseMode = (value & 0x80) > 0
      };
    }
  }
}
