/*
 * Stores the settings of one output, with the light value, effect flags and per-effect speeds. It
 * links back to the address output that owns it.
 */
using System;
using Lorlatra.DK50018.Types;

namespace Lorlatra.DK50018.Models
{
  public class OutputConfigurationModel
  {
    public virtual Guid Id { get; set; }
    public virtual Guid CloudId { get; set; }
    public virtual OutputType Type { get; set; }
    /// <summary>
    /// Unlike OutputConfiguration.Light, no 0x0F mask is applied here, so any byte value can be
    /// stored.
    /// </summary>
    public virtual byte Light { get; set; }
    public virtual bool FadeEffect { get; set; }
    public virtual byte FadeSpeed { get; set; }
    public virtual bool FlashEffect { get; set; }
    public virtual byte FlashSpeed { get; set; }
    public virtual bool RandomEffect { get; set; }
    public virtual bool PulseMode { get; set; }
    public virtual byte PulseSpeed { get; set; }
    public virtual AddressOutputModel AddressOutput { get; set; }
  }
}
