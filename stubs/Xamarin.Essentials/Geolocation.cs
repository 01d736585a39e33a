// Stands in for Xamarin.Essentials' Geolocation: the emulator's default location (its fixed fix,
// as an Android emulator reports without a GPS).
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Geolocation
    {
        static Location Fix => new Location(37.4220, -122.0841) { Timestamp = DateTimeOffset.UtcNow, Accuracy = 20 };
        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Fix);
        public static Task<Location> GetLocationAsync(GeolocationRequest request) => Task.FromResult(Fix);
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout) { DesiredAccuracy = accuracy; Timeout = timeout; }
        public GeolocationAccuracy DesiredAccuracy { get; set; }
        public TimeSpan Timeout { get; set; }
    }

    // Same members and values as the served enum.
    public enum GeolocationAccuracy { Default = 0, Lowest = 1, Low = 2, Medium = 3, High = 4, Best = 5 }

    public class Location
    {
        public Location(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Accuracy { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }
}
