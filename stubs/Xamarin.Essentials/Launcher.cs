// Stands in for Xamarin.Essentials' Launcher: the phone stand-in opens nothing; it prints the
// address it was asked to open ("Launcher: <address>"). Like the real one, a string that is not
// an absolute URI throws.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            if (string.IsNullOrWhiteSpace(uri)) throw new ArgumentNullException(nameof(uri));
            var address = new Uri(uri);
            Console.WriteLine($"Launcher: {address.OriginalString}");
            return Task.CompletedTask;
        }
    }
}
