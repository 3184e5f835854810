using System;

namespace Tellenix.Valranix.FrameworkExtensions
{
    /// <summary>
    /// Extends Enum types
    /// </summary>
    public static class EnumExtension
    {
        /// <summary>
        /// Gets an attribute of type T from an enumerated value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumVal">The enum value.</param>
        /// <returns></returns>
        public static T GetAttributeOfType<T>(this Enum enumVal) where T : Attribute
        {
            var type = enumVal.GetType();
            // Combined flags or undefined values stringify to something like "A, B" or "5". That
            // names no member, so null is returned.
            var memInfo = type.GetMember(enumVal.ToString());
            if (memInfo.Length == 0)
            {
                return null;
            }
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            return (attributes.Length > 0) ? (T)attributes[0] : null;
        }
    }
}
