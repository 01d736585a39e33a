// The Apps this phone can start, by name: one line each (and a ProjectReference to the module in
// PhoneHost.csproj). Each is created the way its platform head does, with new App(initializer):
// Prism's IPlatformInitializer, which a phone may leave out; "Droid" is the main App with the one
// that Android's MainActivity hands it.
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
            ["Droid"] = typeof(Lorlatra.App),
        };

        static readonly Dictionary<string, Prism.IPlatformInitializer> Initializers = new Dictionary<string, Prism.IPlatformInitializer>(StringComparer.OrdinalIgnoreCase)
        {
            ["Droid"] = new Lorlatra.Droid.AndroidInitializer(),
        };

        public static IEnumerable<string> Names => Known.Keys;
        public static Type Find(string name) => name != null && Known.TryGetValue(name, out var type) ? type : null;
        public static Application Create(string name) =>
            (Application)Activator.CreateInstance(Find(name), new object[] { Initializers.TryGetValue(name, out var initializer) ? initializer : null });
    }
}
