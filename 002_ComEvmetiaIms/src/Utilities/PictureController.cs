/*
 * Starts camera, gallery and crop screens from a support fragment and uploads a chosen bitmap.
 * Each launch goes through StartActivityForResult with one of the three request codes. Results
 * therefore come back to the fragment, which has to match those codes. SendPhotoToServer is
 * separate and runs on a low-priority pooled handler.
 */
using System;
using System.IO;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using Android.Widget;
using Java.IO;

using Mono.EvmeTia.Core.BL.Models;
using Com.Evmetia.Ims.Utilities.ImageCropper;
using File = Java.IO.File;
using Environment = Android.OS.Environment;
using Fragment = Android.Support.V4.App.Fragment;

using Android.Graphics.Drawables;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using Com.Evmetia.Ims.Managers;


namespace Com.Evmetia.Ims.Utilities
{
	public class PictureController : BaseFileController
	{
		/// <summary>
		/// Request codes the fragment receives back in its activity result; the three values must
		/// stay distinct.
		/// </summary>
		public const int RequestCodeTakePicture = 12445;

		public const int RequestCodeChooseFromGallery = 12446;

		public const int RequestCodeCropImageForBigThumbnail = 12447;

		private readonly Fragment _fragment;
		
		public PictureController(Fragment fragment)
		{
			this._fragment = fragment;
		}
		
		public void HandleTakePhoto(Android.Net.Uri photoUri, bool userFrontCamera = false)
		{
			HandleTakePhoto(photoUri, RequestCodeTakePicture, userFrontCamera);
		}

		public void HandleTakePhoto(Android.Net.Uri photoUri, int requestCode, bool userFrontCamera = false)
		{
			// The camera starts only when a target URI exists and storage is sufficient. Otherwise
			// a short error toast is shown and nothing starts.
			if (photoUri != null && FileUtils.IsEnoughStorageSpace())
			{
				Intent intent = new Intent("android.media.action.IMAGE_CAPTURE");
				// The output extra makes the camera write the full image to photoUri instead of
				// returning a thumbnail.
				intent.PutExtra("output", photoUri);
				this._fragment.StartActivityForResult(intent, requestCode);
				return;
			}
			Toast.MakeText(this._fragment.Activity, Resource.String.error_saving_file, ToastLength.Short).Show();
		}
		
		public void HadleChooseFromGallery()
		{
			// Requests any image type through GET_CONTENT, using the gallery request code.
			Intent intent = new Intent().SetType("image/*").SetAction("android.intent.action.GET_CONTENT");
			this.CreateChooser(intent, this._fragment.GetString(Resource.String.send_photo), new Intent[0]);
			this._fragment.StartActivityForResult(intent, RequestCodeChooseFromGallery);
		}
		
		public void CreateCropBigThumbnailintent(string realPath, string savePath)
		{
			Intent intent = new Intent(this._fragment.Activity, typeof(Com.Evmetia.Ims.Utilities.ImageCropper.CropImage));
			intent.PutExtra("image-path", realPath);
			intent.PutExtra("save-path", savePath);
			// Asks for a 1:1 crop scaled to ImageUtils' maximum photo width and height.
			intent.PutExtra("aspectX", 1);
			intent.PutExtra("aspectY", 1);
			intent.PutExtra("outputX", ImageUtils.MaxPhotoWidth);
			intent.PutExtra("outputY", ImageUtils.MaxPhotoHeight);
			intent.PutExtra("scale", true);
			this._fragment.StartActivityForResult(intent, RequestCodeCropImageForBigThumbnail);
		}

		public void SendPhotoToServer (Android.Graphics.Bitmap bmp)
		{
			// Compression and upload run on the low-priority handler, not on the caller's thread.
			HandlerPool.Instance.GetHandler (HandlerPool.Type.LowPriority).Post (() => {
				if (bmp != null) {
					try {
						using (MemoryStream stream = new MemoryStream ()) {

							// JPEG at quality 100. The stream is disposed after its bytes are
							// copied out and sent.
							bmp.Compress (Android.Graphics.Bitmap.CompressFormat.Jpeg, 100, stream);
							EvmeTiaApplication.App.Core.File.SendImage (stream.ToArray ());

						}
					} catch (Exception ex) {
						// Any failure is only written to the console; the caller is not told.
						System.Console.WriteLine ("ERRRRRRRRRROOOOOOOOOOOOOOOOOORRRRRRRRRRRR to send photo to SuperNode!!!!!! ::::::::  "+ex.Message );
					}
				} else {
					// A null bitmap still calls SendImage, passing null.
					EvmeTiaApplication.App.Core.File.SendImage (null);
				}
			});
		}

	}
}
