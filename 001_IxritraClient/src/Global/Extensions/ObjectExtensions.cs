/*
 * Copies every writable public instance property value from one object to another of exactly the
 * same runtime type.
 */
using System;

namespace Ixritra.Client.Global.Extensions
{
    public static class ObjectExtensions
    {
        public static void CopyPublicPropertiesTo(this object source, object destination)
        {
            var type = source.GetType();

            // A null destination or any type difference, even base versus derived, throws an
            // ArgumentException.
            if (type != destination?.GetType())
            {
                throw new ArgumentException("源对象与目标对象必须是同一类型.");
            }

            var properties = type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

            foreach (var property in properties)
            {
                if (property.CanWrite)
                {
                    property.SetValue(destination, property.GetValue(source));
                }
            }
        }
    }
}
