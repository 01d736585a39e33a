/*
 * Holds a single boolean Result flag and nothing else.
 */
namespace Lorlatra.Common.FormModels
{
  public class AccountRemoveResult
  {
    public bool Result { get; set; }
  }
}
