/*
 * Pairs an Environment name with a Version string, both plain text.
 */
namespace Lorlatra.Common.Models
{
  public class VersionApiModel
  {
    public string Environment { get; set; }
    public string Version { get; set; }
  }
}
