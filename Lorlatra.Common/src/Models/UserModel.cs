using System;

namespace Lorlatra.Common.Models
{
  /// <summary>
  /// An account as the service returns it when it is created.
  /// </summary>
  public class UserModel
  {
    public Guid Id { get; set; }
  }
}
