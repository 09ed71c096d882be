// Part of the stand-in of Mono.Android (views): Android.Media. There is no sound device: sounds
// load and play without a sound, volumes are what was set, EXIF tags read as absent.
using System;
using Android.Content;

namespace Android.Media
{
	public enum Stream
	{
		VoiceCall = 0,
		System = 1,
		Ring = 2,
		Music = 3,
		Alarm = 4,
		Notification = 5,
		Dtmf = 8
	}

	public enum RingerMode
	{
		Silent = 0,
		Vibrate = 1,
		Normal = 2
	}

	public enum Orientation
	{
		Undefined = 0,
		Normal = 1,
		Rotate180 = 3,
		Rotate90 = 6,
		Rotate270 = 8
	}

	/// <summary>The host hands one out for Context.AudioService; every stream is at volume 5 of 15.</summary>
	public class AudioManager : Java.Lang.Object
	{
		public RingerMode RingerMode { get; set; } = RingerMode.Normal;

		public int GetStreamVolume(Stream streamType) { return 5; }

		public int GetStreamMaxVolume(Stream streamType) { return 15; }
	}

	public class MediaPlayer : Java.Lang.Object
	{
		public static MediaPlayer Create(Context context, int resid) { return new MediaPlayer(); }

		public bool IsPlaying { get; private set; }

		public void Start() { IsPlaying = true; }

		public void Stop() { IsPlaying = false; }

		public void Release() { IsPlaying = false; }
	}

	public class SoundPool : Java.Lang.Object
	{
		int _lastSound, _lastStream;

		public SoundPool(int maxStreams, Stream streamType, int srcQuality) { }

		/// <summary>A new sound id for the resource.</summary>
		public int Load(Context context, int resId, int priority) { return ++_lastSound; }

		/// <summary>A new stream id for a loaded sound, 0 for an unknown one.</summary>
		public int Play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
		{
			return soundID > 0 && soundID <= _lastSound ? ++_lastStream : 0;
		}
	}

	public class ExifInterface : Java.Lang.Object
	{
		public const string TagOrientation = "Orientation";

		readonly string _filename;

		public ExifInterface(string filename)
		{
			if (filename == null)
				throw new ArgumentNullException("filename");
			_filename = filename;
		}

		public int GetAttributeInt(string tag, int defaultValue) { return defaultValue; }
	}
}
