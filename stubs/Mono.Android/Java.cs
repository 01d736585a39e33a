// Stands in for Mono.Android's Java.Lang.Object and Java.Lang.Class and for Java.Interop's peer types:
// here there is no Java VM, so an Object is a plain .NET object and a Class stands for a .NET type.
using System;

namespace Java.Lang
{
    public class Object
    {
    }

    public sealed class Class : Object
    {
        public static Class FromType(Type type) => new Class();
    }
}

namespace Java.Interop
{
    /// <summary>Only named as the type of IJavaPeerable-shaped members.</summary>
    [Flags]
    public enum JniManagedPeerStates
    {
        None = 0,
    }

    /// <summary>Only named as the type of IJavaPeerable-shaped members.</summary>
    public struct JniObjectReference
    {
    }
}
