/*
 * Builds new configurations with starting defaults. CreateCustom and CreatePreset produce the same
 * values and differ only in Type.
 */
using System;
using System.Collections.Generic;
using Lorlatra.DK50018.Types;

namespace Lorlatra.DK50018.Models
{
  using Configuration;

  public class ConfigurationFactory
  {
    public static ConfigurationModel CreateCustom()
    {
      // The initializer runs after the ConfigurationModel constructor, so the constructor's lists
      // and signal settings are replaced by new instances with the same defaults. DecoderAddress
      // and IsBaseAddressZ21Roco keep their property defaults.
      return new ConfigurationModel
      {
        Type = ConfigurationType.Custom,
        AddressType = BoardAddressType.Short,
        StartAddress = 1,
        AddressOutputs = new List<AddressOutputModel>(),
        Signals = new List<SignalModel>(),
        SignalConfiguration = new SignalConfigurationModel
        {
          DarkTime = 70,
          NightModeDimming = 10,
          PwmPeriod = 14,
          FadeSpeed = 1,
          FlashingSpeed = 23
        }
      };
    }

    public static ConfigurationModel CreatePreset()
    {
      return new ConfigurationModel
      {
        Type = ConfigurationType.Preset,
        AddressType = BoardAddressType.Short,
        StartAddress = 1,
        AddressOutputs = new List<AddressOutputModel>(),
        Signals = new List<SignalModel>(),
        SignalConfiguration = new SignalConfigurationModel
        {
          DarkTime = 70,
          NightModeDimming = 10,
          PwmPeriod = 14,
          FadeSpeed = 1,
          FlashingSpeed = 23
        }
      };
    }
  }
}
