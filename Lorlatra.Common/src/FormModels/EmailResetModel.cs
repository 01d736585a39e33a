/*
 * Pairs a Result flag with an EmailResetResult code; an unset code reads as NewEmailWasSent.
 */
using Lorlatra.Common.Types;

namespace Lorlatra.Common.FormModels
{
  public class EmailResetModel
  {
    public bool Result { get; set; }
    public EmailResetResult EmailResetResult { get; set; }
  }
}
