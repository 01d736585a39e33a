/*
 * Ties one address and output pair to a preset item and an address command, and links it to its
 * parent configuration and its output settings.
 */
using System;

namespace Lorlatra.DK50018.Models
{
  public class AddressOutputModel
  {
    public virtual Guid Id { get; set; }
    public virtual Guid CloudId { get; set; }
    public virtual Types.PresetItemType PresetItem { get; set; }
    public virtual Types.AddressType Address { get; set; }
    public virtual Types.OutputType Output { get; set; }
    public virtual Types.AddressCommandType AddressCommand { get; set; }
    public virtual ConfigurationModel Configuration { get; set; }
    public virtual OutputConfigurationModel OutputConfiguration { get; set; }
  }
}
