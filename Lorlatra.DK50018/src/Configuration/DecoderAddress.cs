/*
 * Stores a decoder address either as one short number or as a high/low byte pair for long
 * addresses, and converts between the two forms.
 */
using Lorlatra.DK50018.Types;

namespace Lorlatra.DK50018.Configuration
{
  public class DecoderAddress
  {
    public const int MAGIC_NUMBER = 49152;

    public BoardAddressType AddressType { get; set; }
    public int ShortAddress { get; set; }
    public int LongAddress { get; set; }
    public int LongAddressLow { get; set; }
    public int LongAddressHight { get; set; }
    public int AddressForView { get; set; }

    public int Value
    {
      get
      {
        if (AddressType == BoardAddressType.Long)
        {
          // The pair is read back into one number: high 195 and low 232 give 195*256 - 49152 + 232
          // = 1000. Reading Value also refreshes AddressForView.
          AddressForView = LongAddressHight * 256 - MAGIC_NUMBER + LongAddressLow;
          return AddressForView;
        }
        else
        {
          AddressForView = ShortAddress;
          return AddressForView;
        }
      }
      set
      {
        if (AddressType == BoardAddressType.Long)
        {
          // The offset is added before splitting. For example, 1000 + 49152 = 50152, which gives
          // high 195 and low 50152 - 49920 = 232.
          LongAddressHight = (value + MAGIC_NUMBER) / 256;
          LongAddressLow = (value + MAGIC_NUMBER) - LongAddressHight * 256;
        }
        else
        {
          ShortAddress = value;
        }
      }
    }

    public void createDecoderAddress(int longAddressLow, int longAddressHight)
    {
      // Only AddressForView is updated here. The stored pair and AddressType stay unchanged.
      AddressForView = longAddressHight * 256 - MAGIC_NUMBER + longAddressLow;
    }
    public void createCvValues(int decoderAddress)
    {
      // The form is chosen by size, not by AddressType: 127 and below is stored as a short
      // address, anything larger as the long pair.
      if (decoderAddress <= 127)
      {
        ShortAddress = decoderAddress;
      }
      else
      {
        LongAddressHight = (decoderAddress + MAGIC_NUMBER) / 256;
        LongAddressLow = (decoderAddress + MAGIC_NUMBER) - (LongAddressHight * 256);
      }
    }
  }
}
