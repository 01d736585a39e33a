/*
 * Pairs an address combination number with the output settings used for it.
 */
using System;

namespace Lorlatra.DK50018.Models
{
  public class AddressPatternModel
  {
    public virtual Guid Id { get; set; }
    public virtual int AddressCombination { get; set; }
    public virtual OutputConfigurationModel OutputConfiguration { get; set; }
  }
}
