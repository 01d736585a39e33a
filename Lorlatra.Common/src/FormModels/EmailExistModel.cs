/*
 * Pairs a Result flag with a separate Exist flag, both defaulting false.
 */
namespace Lorlatra.Common.FormModels
{
  public class EmailExistModel
  {
    public bool Result { get; set; }
    public bool Exist { get; set; }
  }
}
