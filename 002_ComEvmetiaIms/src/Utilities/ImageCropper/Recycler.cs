/*
 * Callback contract that passes a Bitmap to an implementer for recycling within the image cropper
 * utilities.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Java.IO;
using Android.Runtime;
using Android.Net;
using Android.Database;

namespace Com.Evmetia.Ims.Utilities.ImageCropper
{
	public interface Recycler
	{
		void Recycle(Bitmap b);
	}
}
