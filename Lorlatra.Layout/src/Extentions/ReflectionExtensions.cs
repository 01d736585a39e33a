using System.Reflection;

namespace Lorlatra.Layout.Extentions
{
    public static class ReflectionExtensions
    {
        /// <summary>
        /// Returns default(T) when no field has that name; throws if the value cannot be cast to T.
        /// </summary>
        public static T GetFieldValue<T>(this object obj, string name)
        {
            // Set the flags so that private and public fields from instances will be found
            var bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            var field = obj.GetType().GetField(name, bindingFlags);
            return (T)field?.GetValue(obj);
        }

        /// <summary>
        /// Same lookup for properties, with the same behaviour when nothing matches or the cast
        /// fails.
        /// </summary>
        public static T GetPropertyValue<T>(this object obj, string name)
        {
            // Set the flags so that private and public properties from instances will be found
            var bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            var field = obj.GetType().GetProperty(name, bindingFlags);
            return (T)field?.GetValue(obj);
        }
    }

}
