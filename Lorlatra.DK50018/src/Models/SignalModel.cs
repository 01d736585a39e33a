/*
 * Describes one signal as a block of addresses and a block of outputs, each given by a start and a
 * count. It also has group types and patterns per address combination.
 */
using System;
using System.Collections.Generic;
using Lorlatra.DK50018.Types;

namespace Lorlatra.DK50018.Models
{
  public class SignalModel
  {
    public virtual Guid Id { get; set; }
    public virtual Guid CloudId { get; set; }
    public virtual PresetItemType PresetItem { get; set; }
    public virtual SignalType SignalType { get; set; }
    public virtual AddressGroupType AddressGroup { get; set; }
    public virtual OutputSignalType OutputGroup { get; set; }
    public virtual int AddressFrom { get; set; }
    public virtual int AddressCount { get; set; }
    public virtual int OutputFrom { get; set; }
    public virtual int OutputCount { get; set; }
    public virtual ConfigurationModel Configuration { get; set; }
    /// <summary>
    /// This list is not created here, so it stays null until it is assigned.
    /// </summary>
    public virtual IList<AddressPatternModel> AddressPatterns { get; set; }
  }
}
