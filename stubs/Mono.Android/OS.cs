// Stands in for Mono.Android's Android.OS, Android.Net, Android.Bluetooth, Android.Runtime and
// Android.Util: the few types 002 names. The phone runs Android 8.0 (API 26).
using System.Collections.Generic;

namespace Android.OS
{
    public interface IParcelable
    {
    }

    public abstract class Parcelable : Java.Lang.Object
    {
    }

    public sealed class Bundle : Java.Lang.Object
    {
        internal Dictionary<string, object> Values { get; } = new Dictionary<string, object>();
    }

    public enum BuildVersionCodes
    {
        O = 26,
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.O;
        }
    }
}

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
    }
}

namespace Android.Bluetooth
{
    /// <summary>A remote device as the phone's radio hands it out (here: made with its address and name).</summary>
    public sealed class BluetoothDevice : Java.Lang.Object
    {
        public BluetoothDevice(string address, string name)
        {
            Address = address;
            Name = name;
        }

        public string Address { get; }
        public string Name { get; }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>Resource ids are the compiled constants here; nothing to update.</summary>
        public static void UpdateIdValues() { }
    }
}

namespace Android.Util
{
    /// <summary>Only here so that the namespace exists (002 imports it and uses nothing from it).</summary>
    public static class Log
    {
    }
}
