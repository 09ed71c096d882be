/*
 * Listens for incoming SMS and hands a verification code to a callback. SmsIntentFilter carries
 * the highest priority, so a receiver registered with it comes early in the ordered SMS broadcast.
 * OnReceive reads the first PDU, and VerifyAndRespond checks the sender and the prefix before
 * aborting the broadcast and passing on the code.
 */
using System;
using Android.Content;
using Android.Provider;
using Android.Telephony;
using Com.Evmetia.Ims.Screens.Util;

namespace Com.Evmetia.Ims.Utilities
{
    public class SmsReceiver : BroadcastReceiver
    {
        public const string SmsReceiverAction = "android.provider.Telephony.SMS_RECEIVED";
        public const string SmsSenderName = "EvmeTia";
        private const string SmsPrefix = "EvmeTia verification code: ";
        public const int SmsTimeoutTime = 90000;
        private readonly Action<string> _callback;
        private readonly IntentFilter _smsIntentFilter;

        public IntentFilter SmsIntentFilter
        {
            get { return _smsIntentFilter; }
        }

        public SmsReceiver(Action<string> callback)
        {
            _callback += callback;
            _smsIntentFilter = new IntentFilter(SmsReceiverAction);
            _smsIntentFilter.Priority = int.MaxValue;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            // The action check ignores case, and any other broadcast delivered here is ignored.
            if (intent != null && intent.Action != null && SmsReceiverAction.Equals(intent.Action, StringComparison.InvariantCultureIgnoreCase))
            {
                // Both branches use only the first PDU's sender and body. This branch reads the
                // pdus array through JNI and returns when the array is empty.
                if (UIUtils.IsLollipop)
                {
                    var pdus = intent.Extras.Get("pdus");
                    int arrayLength = Android.Runtime.JNIEnv.GetArrayLength(pdus.Handle);
                    if (arrayLength < 1)
                    {
                        return;
                    }
                    var bytes = Android.Runtime.JNIEnv.GetArrayItem<Byte[]>(pdus.Handle, 0);
                    var e = SmsMessage.CreateFromPdu(bytes);
                    VerifyAndRespond(e.DisplayOriginatingAddress, e.MessageBody);
                }
                else
                {
                    var pdus = (Java.Lang.Object[]) intent.Extras.Get("pdus");
                    var msgs = new SmsMessage[pdus.Length];
                    for (int i = 0; i < pdus.Length; i++)
                    {
                        msgs[i] = SmsMessage.CreateFromPdu((byte[])pdus[i]);
                    }
                    VerifyAndRespond(msgs[0].DisplayOriginatingAddress, msgs[0].MessageBody);
                }
            }
        }

        private void VerifyAndRespond(string from, string body)
        {
            // The sender must equal SmsSenderName after trimming, ignoring case, and the body must
            // start with SmsPrefix. Any other message is left for other receivers.
            if (from == null || body == null)
            {
                return;
            }
            if (!SmsSenderName.Equals(from.Trim(), StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }
            if (body.StartsWith(SmsPrefix, StringComparison.InvariantCultureIgnoreCase))
            {
                // AbortBroadcast keeps lower-priority receivers from getting this ordered
                // broadcast.
                AbortBroadcast();
                // Everything after the prefix is passed on as the code, e.g. "EvmeTia verification
                // code: 1234" gives "1234".
                _callback.Invoke(body.Substring(SmsPrefix.Length, body.Length - SmsPrefix.Length));
            }
        }
    }
}
