/*
 * Holds a board's address type alongside a long and a short address number, and exposes Value as
 * the single number read and written through those fields.
 */
using Lorlatra.DK50018.Types;

namespace Lorlatra.DK50018.Configuration
{
  public class BoardAddress
  {
    public BoardAddressType AddressType { get; set; }
    public int LongAddress { get; set; }
    public int ShortAddress { get; set; }
    
    public int Value
    {
      get => AddressType == BoardAddressType.Short ? LongAddress : LongAddress; set
      {
        if (AddressType == BoardAddressType.Long)
        {
          LongAddress = value;
        }
        else
        {
          LongAddress = value;
        }
      }
    }
  }
}
