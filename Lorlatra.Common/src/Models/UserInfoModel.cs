namespace Lorlatra.Common.Models
{
  /// <summary>
  /// The signed-in user as the app keeps it: the access token and the name and email shown.
  /// </summary>
  public class UserInfoModel
  {
    public string AccessToken { get; set; }
    public string UserEmail { get; set; }
    public string UserName { get; set; }
  }
}
