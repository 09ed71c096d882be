// Part of the stand-in of Mono.Android (views): Android.Media. There is no sound device: sounds
// load and play without a sound, volumes are what was set, EXIF tags read as absent.
using System;
using System.Collections.Generic;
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

	/// <summary>The host hands one out for Context.AudioService.</summary>
	public class AudioManager : Java.Lang.Object
	{
		readonly Dictionary<Stream, int> _volumes = new Dictionary<Stream, int>();

		public RingerMode RingerMode { get; set; } = RingerMode.Normal;

		public int GetStreamVolume(Stream streamType)
		{
			int v;
			return _volumes.TryGetValue(streamType, out v) ? v : 5;
		}

		public int GetStreamMaxVolume(Stream streamType) { return 15; }

		public void SetStreamVolume(Stream streamType, int index, int flags) { _volumes[streamType] = index; }
	}

	public class MediaPlayer : Java.Lang.Object
	{
		public static MediaPlayer Create(Context context, int resid) { return new MediaPlayer(); }

		public bool IsPlaying { get; private set; }

		public bool Looping { get; set; }

		public void Start() { IsPlaying = true; }

		public void Pause() { IsPlaying = false; }

		public void Stop() { IsPlaying = false; }

		public void Reset() { IsPlaying = false; }

		public void Release() { IsPlaying = false; }

		public void SetVolume(float leftVolume, float rightVolume) { }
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

		public void Stop(int streamID) { }

		public bool Unload(int soundID) { return soundID > 0 && soundID <= _lastSound; }

		public void Release() { }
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

		public string GetAttribute(string tag) { return null; }

		public int GetAttributeInt(string tag, int defaultValue) { return defaultValue; }
	}
}
