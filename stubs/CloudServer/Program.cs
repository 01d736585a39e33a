// Command line of the stand-in for the app's cloud web service:
//   dotnet run --project stubs/CloudServer -- [--urls http://127.0.0.1:5080] [--data DIR]
// --urls: ';'-separated loopback http addresses (127.0.0.1, [::1] or localhost), anything else is
// refused. --data: the folder of cloud.json, the stored state (default TEMP/LorlatraCloud).
// The app reaches it through the "HostApi" preference, e.g. PhoneHost --cloud http://127.0.0.1:5080/
using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

namespace Lorlatra.Stubs
{
    static class Program
    {
        static int Main(string[] args)
        {
            string urls = CloudServer.DefaultUrl, data = Path.Combine(Path.GetTempPath(), "LorlatraCloud");
            for (var i = 0; i < args.Length; i++)
            {
                var value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--urls" when value != null: urls = value; i++; break;
                    case "--data" when value != null: data = value; i++; break;
                    default:
                        Console.Error.WriteLine("usage: CloudServer [--urls http://127.0.0.1:5080] [--data DIR]");
                        return 2;
                }
            }

            WebApplication app;
            try
            {
                app = CloudServer.Build(urls.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries), data, Console.Out);
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                return 2;
            }
            app.Start();
            Console.WriteLine($"CloudServer listening on {string.Join(", ", app.Urls)}; data in {Path.GetFullPath(data)}; Ctrl+C stops it.");
            app.WaitForShutdown();
            return 0;
        }
    }
}
