/*
 * Records one byte value set for a CV type under a preset type, with the time it was changed and
 * the firmware it belongs to.
 */
using System;
using Lorlatra.Common.Models;
using Lorlatra.DK50018.Types;

namespace Lorlatra.DK50018.Models
{
  public class PresetModificationModel
  {
    public virtual Guid Id { get; set; }
    public virtual CvType CvType { get; set; }
    public virtual PresetType PresetType { get; set; }
    public virtual byte Value { get; set; }
    public virtual DateTime Modified { get; set; }
    public virtual FirmwareModel Firmware { get; set; }
  }
}
