/*
 * Keeps one process-wide player that loads two sounds into a single-stream SoundPool. It plays
 * them at the system stream's current volume relative to its maximum. A vibration with a fixed
 * pattern is optionally added, and only when the ringer mode allows it. GetInstance returns the
 * cached instance, which the private constructor stores in a static field on first creation.
 */
using Android.Content;
using Android.Media;
using Android.OS;

namespace Com.Evmetia.Ims.Sounds
{
    public class EvmeTiaSoundManager
    {
        /// <summary>
        /// After the first creation the context argument is ignored and the first instance is
        /// returned.
        /// </summary>
        public static EvmeTiaSoundManager GetInstance(Context appContext)
        {
            if (_Instance != null)
            {
                return _Instance;
            }

            return new EvmeTiaSoundManager(appContext);
        }

        /// <summary>
        /// Field initializers run before this body, so _SoundPool already exists when the sounds
        /// are loaded.
        /// </summary>
        private EvmeTiaSoundManager(Context appContext)
        {
            _Instance = this; 
            mContext = appContext;

            _Vibrator = (Vibrator)appContext.GetSystemService(Context.VibratorService);
            _AudioManager = (AudioManager)appContext.GetSystemService(Context.AudioService);
            newMessageSoundId = _SoundPool.Load(appContext, Resource.Raw.message, priority);
            startAppSoundId = _SoundPool.Load(appContext, Resource.Raw.Start, priority);
            _MediaPlayer = MediaPlayer.Create(appContext, Resource.Raw.message);
        }

        public void Vibrate()
        {
            if (ShouldVibrate())
            {
                // The pattern alternates off and on times starting with off, giving two 200 ms
                // buzzes 200 ms apart. A repeat index of -1 plays it once.
                _Vibrator.Vibrate(vibrationPattern, -1);
            }
        }

        /// <summary>
        /// Plays the new message sound.
        /// </summary>
        /// <param name="withVibration">If set to <c>true</c> = with vibration.</param>
        public void PlayNewMessageSound(bool withVibration)
        {
            PlaySound(newMessageSoundId, withVibration);
        }

        public void PlayStartAppSound(bool withVibration)
        {
            PlaySound(startAppSoundId, withVibration);
        }

        /// <summary>
        /// The system stream volume is scaled to 0..1 by its maximum and passed as the left and right
        /// volume.
        /// </summary>
        private void PlaySound(int soundId, bool withVibration)
        {
            if (withVibration)
            {
                Vibrate();
            }
            // play sound trough SoundPool
            float volume = (float)_AudioManager.GetStreamVolume(Stream.System) / _AudioManager.GetStreamMaxVolume(Stream.System);
            // For example, system volume 5 of a maximum of 7 gives 0.714 for both channels.
            _SoundPool.Play(soundId, volume, volume, priority, no_loop, normal_playback_rate);
            
            // These lines only log each stream's current volume under the tag "SOUND" and do not
            // affect playback.
            Android.Util.Log.Error("SOUND", "Stream.Alarm=" + _AudioManager.GetStreamVolume(Stream.Alarm));
            Android.Util.Log.Error("SOUND", "Stream.Dtmf=" + _AudioManager.GetStreamVolume(Stream.Dtmf));
            Android.Util.Log.Error("SOUND", "Stream.Music=" + _AudioManager.GetStreamVolume(Stream.Music));
            Android.Util.Log.Error("SOUND", "Stream.Notification" + _AudioManager.GetStreamVolume(Stream.Notification));
            Android.Util.Log.Error("SOUND", "Stream.Ring=" + _AudioManager.GetStreamVolume(Stream.Ring));
            Android.Util.Log.Error("SOUND", "Stream.System=" + _AudioManager.GetStreamVolume(Stream.System));
            Android.Util.Log.Error("SOUND", "Stream.VoiceCall=" + _AudioManager.GetStreamVolume(Stream.VoiceCall));
        }

        /// <summary>
        /// Silent mode gives false, and Vibrate or Normal mode give true; any other value keeps the
        /// default false.
        /// </summary>
        private bool ShouldVibrate()
        {
            var ret = false;
            switch (_AudioManager.RingerMode)
            {
                case RingerMode.Silent:
                    ret = false;
                    break;

                case RingerMode.Vibrate:
                    ret = true;
                    break;

                case RingerMode.Normal:
                    ret = true;
                    break;
            }
            return ret;
        }

        private static EvmeTiaSoundManager _Instance = null;

        private Context mContext;

        private Vibrator _Vibrator;

        private AudioManager _AudioManager;

        private long[] vibrationPattern = new long[] { 0, 200, 200, 200, 200 };

        /// <summary>
        /// Allows at most one stream to play at a time on the music stream type.
        /// </summary>
        private SoundPool _SoundPool = new SoundPool(1, Stream.Music, 100);

        private int no_loop = 0;
        private int newMessageSoundId;
        private int startAppSoundId;

        private int priority = 1;
        private float normal_playback_rate = 1f;

        private MediaPlayer _MediaPlayer;
    }
}
