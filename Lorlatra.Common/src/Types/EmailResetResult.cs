/*
 * Outcome codes for an email reset; zero, the default, means NewEmailWasSent.
 */
namespace Lorlatra.Common.Types
{
  public enum EmailResetResult
  {
    NewEmailWasSent = 0,
    UserDoesNotExist = 1,
    ResetIsAlreadyRequested = 2,
    ServerInternalError = 3,
    SMTPError = 4
  }
}
