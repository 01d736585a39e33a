/*
 * Converts between a configuration byte and an object holding the board address type.
 */
using Lorlatra.DK50018.Types;

namespace Lorlatra.DK50018.Configuration
{
  public class ConfigurationData
  {
    public BoardAddressType AddressType { get; set; }

    public static explicit operator byte(ConfigurationData data)
    {
      // The address type's numeric value becomes the byte directly.
      return (byte)(0 + (byte)data.AddressType);
    }

    public static implicit operator ConfigurationData(byte value)
    {
      return new ConfigurationData
      {
        AddressType = (BoardAddressType)(value & 98)
      };
    }
  }
}
