// Part of the stand-in of Mono.Android (views), its Android support library v4 part: Android.Support.V4.View.GravityCompat.
namespace Android.Support.V4.View
{
	public class GravityCompat : Java.Lang.Object
	{
		public const int Start = 8388611;
		public const int End = 8388613;
		public const int RelativeLayoutDirection = 8388608;
	}
}
