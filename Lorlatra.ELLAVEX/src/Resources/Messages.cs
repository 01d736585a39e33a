using System.Globalization;
using System.Resources;

namespace Lorlatra.ELLAVEX.Resources
{
    /// <summary>
    /// Strongly-typed access to Messages.resx, the module's own strings (the class a resx designer
    /// file would hold). The resx is embedded under this class's name, so the ResourceManager finds
    /// it by the type.
    /// </summary>
    internal static class Messages
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager(typeof(Messages));

        /// <summary>
        /// The board's product name, the configuration menu's title.
        /// </summary>
        internal static string ELLAVEXDRV => ResourceManager.GetString(nameof(ELLAVEXDRV), CultureInfo.CurrentUICulture);
    }
}
