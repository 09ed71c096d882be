using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Screen.BaseComponents;

namespace Com.Evmetia.Ims.Utilities.ImageCropper
{
	/// <summary>
	/// Crops the picture at "image-path" to the aspect "aspectX":"aspectY" around its centre, with
	/// "scale" fits it into "outputX" by "outputY", writes it as JPEG to "save-path" (or over the
	/// source) and finishes with Ok; Canceled when the picture cannot be read or written.
	/// </summary>
	[Activity(Label = "", Theme = "@style/Theme.EvmeTia.NoActionBar", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.KeyboardHidden)]
	public class CropImage : CroppImageActivity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			string imagePath = Intent.GetStringExtra("image-path");
			string savePath = Intent.GetStringExtra("save-path") ?? imagePath;
			int aspectX = Intent.GetIntExtra("aspectX", 0);
			int aspectY = Intent.GetIntExtra("aspectY", 0);
			int outputX = Intent.GetIntExtra("outputX", 0);
			int outputY = Intent.GetIntExtra("outputY", 0);
			bool scale = Intent.GetBooleanExtra("scale", false);

			// Decoding and encoding stay off the UI thread.
			HandlerPool.Instance.GetHandler(HandlerPool.Type.LowPriority).Post(() =>
			{
				bool cropped = Crop(imagePath, savePath, aspectX, aspectY, scale ? outputX : 0, scale ? outputY : 0);
				RunOnUiThread(() =>
				{
					SetResult(cropped ? Result.Ok : Result.Canceled);
					Finish();
				});
			});
		}

		private static bool Crop(string imagePath, string savePath, int aspectX, int aspectY, int outputX, int outputY)
		{
			if (string.IsNullOrEmpty(imagePath))
			{
				return false;
			}
			try
			{
				Bitmap source = BitmapFactory.DecodeFile(imagePath);
				if (source == null)
				{
					return false;
				}

				int width = source.Width;
				int height = source.Height;
				if (aspectX > 0 && aspectY > 0)
				{
					// The larger side is cut so that width:height = aspectX:aspectY.
					if ((long)width * aspectY > (long)height * aspectX)
					{
						width = height * aspectX / aspectY;
					}
					else
					{
						height = width * aspectY / aspectX;
					}
				}

				Matrix matrix = null;
				if (outputX > 0 && outputY > 0)
				{
					float factor = Math.Min((float)outputX / width, (float)outputY / height);
					matrix = new Matrix();
					matrix.SetScale(factor, factor);
				}

				Bitmap result = Bitmap.CreateBitmap(source, (source.Width - width) / 2, (source.Height - height) / 2, width, height, matrix, true);
				// Shared, as Android's streams: the caller's stream that wrote the source may still be open.
				using (var stream = new System.IO.FileStream(savePath, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite))
				{
					result.Compress(Bitmap.CompressFormat.Jpeg, 90, stream);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
