// Stands in for Xamarin.Essentials' DeviceInfo, DevicePlatform and DeviceType: the phone stand-in
// is an Android emulator (DeviceType.Virtual), as DESIGN §3 says, unless the phone stand-in's
// --physical and --platform set the environment variables LORLATRA_DEVICE_TYPE (Physical) and
// LORLATRA_PLATFORM (Android, iOS or UWP).
using System;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Create(Environment.GetEnvironmentVariable("LORLATRA_PLATFORM") ?? "Android");
        public static DeviceType DeviceType =>
            Environment.GetEnvironmentVariable("LORLATRA_DEVICE_TYPE") == nameof(DeviceType.Physical) ? DeviceType.Physical : DeviceType.Virtual;
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string devicePlatform;
        DevicePlatform(string name) => devicePlatform = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public static DevicePlatform UWP { get; } = new DevicePlatform("UWP");
        public static DevicePlatform Create(string devicePlatform) => new DevicePlatform(devicePlatform);

        public bool Equals(DevicePlatform other) => string.Equals(devicePlatform, other.devicePlatform, StringComparison.Ordinal);
        public override bool Equals(object obj) => obj is DevicePlatform p && Equals(p);
        public override int GetHashCode() => devicePlatform?.GetHashCode() ?? 0;
        public override string ToString() => devicePlatform ?? string.Empty;
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    // Same members and values as the served enum (callers compile the values in).
    public enum DeviceType { Unknown = 0, Physical = 1, Virtual = 2 }
}
