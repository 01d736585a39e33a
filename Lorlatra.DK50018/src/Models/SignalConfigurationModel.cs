/*
 * Holds timing and dimming bytes shared by all signals of one configuration. The constructor and
 * factory defaults are 70, 10, 14, 1 and 23.
 */
using System;

namespace Lorlatra.DK50018.Models
{
  public class SignalConfigurationModel
  {
    public virtual Guid CloudId { get; set; }
    public virtual byte DarkTime { get; set; }
    public virtual byte NightModeDimming { get; set; }
    public virtual byte PwmPeriod { get; set; }
    public virtual byte FadeSpeed { get; set; }
    public virtual byte FlashingSpeed { get; set; }
    public virtual ConfigurationModel Configuration { get; set; }
  }
}
