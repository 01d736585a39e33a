/*
 * Carries no data, and its constructor does nothing.
 */
namespace Lorlatra.ELLAVEX.Models
{
    public class NewAutomationModel
    {
        public NewAutomationModel()
        {
        }
    }
}
