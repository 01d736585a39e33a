/*
 * Stores a Guid-keyed byte array plus a reference to its FirmwareModel.
 */
using System;

namespace Lorlatra.Common.Models
{
  public class FirmwareFileModel
  {
    public virtual Guid Id { get; set; }
    public virtual byte[] Data { get; set; }
    public virtual FirmwareModel Firmware { get; set; }
  }
}
