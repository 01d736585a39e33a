namespace Lorlatra.Common.FormModels
{
  /// <summary>
  /// The registration form, filled step by step and sent to the service as a whole.
  /// </summary>
  public class UserSignupForm
  {
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }
    public string Password { get; set; }
  }
}
