/*
 * Creates tagged loggers that send error, info and warning messages to the Android log under that
 * tag. D writes nothing.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Com.Evmetia.Ims.Utilities.LoggerUtils
{
    public class EvmetiaLoggerFactory
    {
	    /// <summary>
	    /// Returns a new instance on every call; nothing is cached per tag.
	    /// </summary>
	    public static EvmeTiaLogger CreateLogger(string tag)
	    {
		    return new EvmeTiaLogger(tag);
	    }
    }

	public class EvmeTiaLogger
	{
		private readonly string _tag;

		public EvmeTiaLogger(string tag)
		{
			_tag = tag;
		}

		public void D(string message)
		{
		}

		public void E(string message)
		{
			Android.Util.Log.Error(_tag, message);
		}

		public void I(string message)
		{
			Android.Util.Log.Info(_tag, message);
		}

		public void W(string message)
		{
			Android.Util.Log.Warn(_tag, message);
		}
	}
}
