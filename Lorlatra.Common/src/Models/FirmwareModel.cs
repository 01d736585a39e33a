/*
 * Describes a firmware image by board, hardware major version, version, hash, length and time,
 * with a list of FirmwareFileModel entries holding its bytes.
 */
using Lorlatra.Common.Types;
using System;
using System.Collections.Generic;

namespace Lorlatra.Common.Models
{
  public class FirmwareModel
  {
    public virtual Guid Id { get; set; }
    public virtual string FileName { get; set; }

    public virtual BoardType BoardType { get; set; }
    public virtual byte HardwareVersionMajor { get; set; }
    public virtual string Version { get; set; }
    public virtual string Hash { get; set; }
    public virtual int Length{ get; set; }
    public virtual DateTime Modified { get; set; }
    public FirmwareModel()
    {
      // Files starts empty rather than null, so entries can be added at once.
      Files = new List<FirmwareFileModel>();
    }

    public virtual IList<FirmwareFileModel> Files { get; set; }
  }
}
