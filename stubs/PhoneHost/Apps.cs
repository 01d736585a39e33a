// The Apps this phone can start, by name: one line each (and a ProjectReference to the module in
// PhoneHost.csproj). Each is created the way its platform head does, with new App(null) (the
// Apps take Prism's IPlatformInitializer, which a phone may leave out).
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace PhoneHost
{
    public static class Apps
    {
        static readonly Dictionary<string, Type> Known = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            ["Layout"] = typeof(Lorlatra.Layout.App),
            ["Design"] = typeof(Lorlatra.Design.App),
            ["Auth"] = typeof(Lorlatra.Auth.App),
            ["Nrf"] = typeof(Lorlatra.Nrf.App),
            ["Board"] = typeof(Lorlatra.Board.App),
            ["DK50018"] = typeof(Lorlatra.DK50018.App),
            ["Lorlatra"] = typeof(Lorlatra.App),
            // ["Auth"] = typeof(Lorlatra.Auth.App), ["Board"] = typeof(Lorlatra.Board.App), ["DK50018"] = typeof(Lorlatra.DK50018.App),
            // ["Nrf"] = typeof(Lorlatra.Nrf.App), ["Droid"] = ... once those modules build.
        };

        public static IEnumerable<string> Names => Known.Keys;
        public static Type Find(string name) => name != null && Known.TryGetValue(name, out var type) ? type : null;
        public static Application Create(Type app) => (Application)Activator.CreateInstance(app, new object[] { null });
    }
}
