/*
 * Builds a system chooser intent that wraps a target intent, for subclasses that let the user pick
 * an app.
 */
using System.Runtime;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Support.V4.App;
using Android.Util;
using Com.Evmetia.Ims.Actions.Navigation;
using Com.Evmetia.Ims.Managers;
using CryFileStatus = LordaNix.Cry.Events.FileStatusType;

namespace Com.Evmetia.Ims.Utilities
{
	public abstract class BaseFileController
	{
		protected Intent CreateChooser(Intent target, string title, params Intent[] additionalIntents)
		{
			Intent intent = new Intent("android.intent.action.CHOOSER");
			intent.PutExtra("android.intent.extra.INTENT", target);
			// Title and initial intents are added only when given, so a null title or an empty
			// array leaves the chooser's defaults. The returned intent still has to be started by
			// the caller.
			if (title != null)
			{
				intent.PutExtra("android.intent.extra.TITLE", title);
			}
			if (additionalIntents != null && additionalIntents.Length > 0)
			{
				intent.PutExtra("android.intent.extra.INITIAL_INTENTS", additionalIntents);
			}
			return intent;
		}
	}
}
