/*
 * Wraps any .NET value in a Java.Lang.Object so it can go where Android APIs accept only Java
 * objects; JavaHolder does the same untyped.
 */
using Android.Graphics;
using Android.Views;
using Java.Lang;

namespace Com.Evmetia.Ims.Utilities
{
    public class JavaObjectWrapper<T> : Java.Lang.Object
    {
        public readonly T Value;

        public JavaObjectWrapper(T value)
        {
            this.Value = value;
        }
    }

    public class JavaHolder:Java.Lang.Object
    {
        public readonly object Instance;
        public JavaHolder(object instance)
        {
            this.Instance=instance;
        }
    }
}
