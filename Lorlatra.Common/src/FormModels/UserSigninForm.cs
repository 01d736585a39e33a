/*
 * Holds an email and password pair; the parameterless constructor leaves both null until set.
 */
namespace Lorlatra.Common.FormModels
{
  public class UserSigninForm
  {
    public UserSigninForm() { }
    public UserSigninForm(string email, string password)
    {
      Email = email;
      Password = password;
    }

    public string Email { get; set; }
    public string Password { get; set; }
  }
}
