/*
 * Sends each ACRA crash report through an Android share intent. Send turns every field of the
 * report into a key=value line of a plain-text body, then asks the system to start an ACTION_SEND
 * activity with a fixed subject and recipient.
 */
using System;
using Android.Content;

using Org.Acra.Collector;
using Org.Acra.Sender;

using Android.Runtime;

using Java.Lang;
using Java.Util;
using Java.Interop;

using ActivityFlags = Android.Content.ActivityFlags;

namespace Com.Evmetia.Ims.Acra
{
    public class AcraReportSender : Java.Lang.Object, IReportSender
    {
        private Context _context;

        /// <summary>
        /// Used by the Android binding runtime to wrap an existing Java instance; this path does
        /// not set _context.
        /// </summary>
        public AcraReportSender(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference,transfer)
        {
            
        }

        public AcraReportSender(Context context)
        {
            _context = context;
        }

        public void Send(CrashReportData errorContent)
        {
            var intent = new Intent(Intent.ActionSend);
            // Starting an activity from a context that is not an Activity requires NewTask.
            intent.AddFlags(ActivityFlags.NewTask);
            intent.SetType("text/plain");

            string subject = "Android EvmeTia Crash Report";
            string body = BuildBody(errorContent);
            intent.PutExtra(Intent.ExtraSubject, subject);
            intent.PutExtra(Intent.ExtraText, body);
            intent.PutExtra(Intent.ExtraEmail, new string[] { "crash.reports@mail.example" });
            _context.StartActivity(intent);
        }

        private string BuildBody(CrashReportData errorContent)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            foreach (var key in errorContent.KeySet())
            {
                builder.Append(key).Append("=");
                // KeySet yields each key typed as a Java object; the cast selects the Get overload
                // taking Java.Lang.Object.
                builder.Append(errorContent.Get((Java.Lang.Object)key));
                builder.Append(System.Environment.NewLine);
            }
            return builder.ToString();
        }
    }
}
