using Lorlatra.Common.Models;

namespace Lorlatra.Common.FormModels
{
  /// <summary>
  /// Result of a sign-in request: the user's details when Result is true.
  /// </summary>
  public class SigninResult : UserInfoModel
  {
    public bool Result { get; set; }
  }
}
