/*
 * Carries one Email string; the class itself does no validation.
 */
namespace Lorlatra.Common.FormModels
{
  public class CheckEmailModel
  {
    public string Email { get; set; }
  }
}
