/*
 * Moves .NET values across the Java boundary by wrapping them in a JavaHolder and unwrapping them
 * again, with a reflection-based cast for other wrappers.
 */
using System;

namespace Com.Evmetia.Ims.Utilities
{
	public static class JavaObjectCaster
	{
        /// <summary>
        /// Reads a public property named Instance by reflection, and returns null if that property
        /// is missing or its value is not a T.
        /// </summary>
        public static T Cast<T>(this Java.Lang.Object obj) where T : class
        {
            var propertyInfo = obj.GetType().GetProperty("Instance");

            return propertyInfo == null ? null : propertyInfo.GetValue(obj, null) as T;
        }

        public static TObject ToNetObject<TObject>(this Java.Lang.Object value)
        {
            if (value == null)
            {
                return default(TObject);
            }

            var javaHolder = value as JavaHolder;
            if (javaHolder == null)
            {
                throw new InvalidOperationException
                    ("Unable to convert to .NET object. Only Java.Lang.Object created with .ToJavaObject() can be converted.");
            }

            // The finally block disposes the wrapper even when the cast throws, so each wrapped
            // object can be unwrapped only once.
            try
            {
                return (TObject)javaHolder.Instance;
            }
            finally
            {
                value.Dispose();
            }
        }

        public static Java.Lang.Object ToJavaObject<TObject>(this TObject value)
        {
            // A null reference returns null instead of a wrapper. Value types are always wrapped,
            // so 0 or false still give a JavaHolder.
            if (Equals(value, default(TObject)) && !typeof(TObject).IsValueType)
            {
                return null;
            }

            return new JavaHolder(value);
        }
	}
}
