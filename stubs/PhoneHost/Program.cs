// The phone stand-in's command line:
//   dotnet run --project stubs/PhoneHost -- APP [--physical] [--platform NAME] [--prefs DIR] [--cloud URL] [--settle MS] [--quiet MS] [--log]
// starts the App (Layout, Design, ...) and shows its screen as text; then each line of standard
// input is a touch (see Phone.HelpText), answered with the screen after it. End of input = quit,
// so a file of commands replays a run: dotnet run --project stubs/PhoneHost -- Design < commands.txt
using System;
using System.Linq;

namespace PhoneHost
{
    static class Program
    {
        static int Main(string[] args)
        {
            var options = new PhoneOptions();
            string app = null;
            for (var i = 0; i < args.Length; i++)
            {
                string Value() => i + 1 < args.Length ? args[++i] : throw new ArgumentException($"{args[i]} needs a value");
                switch (args[i])
                {
                    case "--prefs": options.DataFolder = Value(); break;
                    case "--cloud": options.Cloud = Value(); break;
                    case "--settle": options.SettleMs = int.Parse(Value()); break;
                    case "--quiet": options.QuietMs = int.Parse(Value()); break;
                    case "--log": options.Log = Console.Error; break;
                    case "--physical": options.Physical = true; break;
                    case "--platform": options.Platform = Value(); break;
                    case "-h": case "--help": app = null; i = args.Length; break;
                    default: app = args[i]; break;
                }
            }
            if (app == null || Apps.Find(app) == null)
            {
                Console.Error.WriteLine("usage: PhoneHost APP [--physical] [--platform NAME] [--prefs DIR] [--cloud URL] [--settle MS] [--quiet MS] [--log]");
                Console.Error.WriteLine("  --physical: a physical phone, whose radio finds the simulated boards (default: an emulator)");
                Console.Error.WriteLine("  --platform: Android (default), iOS or UWP");
                Console.Error.WriteLine("  APP: " + string.Join(", ", Apps.Names));
                Console.Error.WriteLine("  --log: Xamarin.Forms' log (binding errors...) to standard error");
                Console.Error.WriteLine("  environment: LORLATRA_PREFERENCES (preferences folder), LORLATRA_CLOUD (cloud address)");
                Console.Error.WriteLine("  commands on standard input: " + Phone.HelpText.Replace("\n", "\n  "));
                return 2;
            }

            var echo = Console.IsInputRedirected;
            using (var phone = Phone.Start(app, options))
            {
                Console.Write(phone.Screen);
                while (!phone.HasQuit)
                {
                    if (!echo) Console.Write("> ");
                    var line = Console.ReadLine();
                    if (line == null) break;
                    if (echo) Console.WriteLine("> " + line);
                    Console.Write(phone.Send(line));
                }
                phone.Quit();
                return phone.Errors.Any() ? 1 : 0;
            }
        }
    }
}
