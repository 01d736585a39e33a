/*
 * Root model of a board configuration: its identity, addressing, the address outputs and signals,
 * and the shared signal timing settings.
 */
using System;
using System.Collections.Generic;
using Lorlatra.DK50018.Types;

namespace Lorlatra.DK50018.Models
{
  public class ConfigurationModel
  {
    /// <summary>
    /// These initializers run on every instance, so a new model starts with decoder address 4071
    /// and the flag set to 1.
    /// </summary>
    public virtual int DecoderAddress { get; set; } = 4071;
    public virtual int IsBaseAddressZ21Roco { get; set; } = 1;
    public virtual Guid Id { get; set; }
    public virtual Guid CloudId { get; set; }
    public virtual Guid UserId { get; set; }
    public virtual string Name { get; set; }
    public virtual ConfigurationType Type { get; set; }
    public virtual BoardAddressType AddressType { get; set; }
    public virtual int StartAddress { get; set; }
    public virtual IList<AddressOutputModel> AddressOutputs { get; set; }
    public virtual IList<SignalModel> Signals { get; set; }
    public virtual SignalConfigurationModel SignalConfiguration { get; set; }
    public virtual DateTime Modified { get; set; }
    public virtual bool IsSelected { get; set; }

    public ConfigurationModel()
    {
      // Creating the lists and signal settings here means a new model never has null collections
      // or a missing signal configuration, even when built outside ConfigurationFactory.
      AddressOutputs = new List<AddressOutputModel>();
      Signals = new List<SignalModel>();
      SignalConfiguration = new SignalConfigurationModel()
      {
        DarkTime = 70,
        NightModeDimming = 10,
        PwmPeriod = 14,
        FadeSpeed = 1,
        FlashingSpeed = 23
      };
    }
  }
}
