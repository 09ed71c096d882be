using System;
using System.IO;
using System.Threading;
using SkiaSharp;
using Xunit;

namespace EvmeTia.Tests.App
{
	/// <summary>The own profile through the app as examples/Start runs it.</summary>
	[Collection("App")]
	public sealed class ProfileTests
	{
		private readonly AppStand _stand;

		public ProfileTests(AppStand stand)
		{
			_stand = stand;
		}

		/// <summary>A 400x200 picture picked from the gallery is cut to its middle square (green above,
		/// yellow below; the red and blue sides fall away), scaled to 800x800 and stored as the avatar.</summary>
		[Fact]
		public void SetAnAvatarWithACropStoresThePicturesOwnPixels()
		{
			string data = _stand.NewDataFolder();
			string picture = Path.Combine(Path.GetTempPath(), "picture" + Guid.NewGuid().ToString("N") + ".png");
			using (var bitmap = new SKBitmap(400, 200))
			{
				using (var canvas = new SKCanvas(bitmap))
				{
					canvas.Clear(SKColors.Red);
					canvas.DrawRect(100, 0, 200, 100, new SKPaint { Color = SKColors.Lime });
					canvas.DrawRect(100, 100, 200, 100, new SKPaint { Color = SKColors.Yellow });
					canvas.DrawRect(300, 0, 100, 200, new SKPaint { Color = SKColors.Blue });
				}
				File.WriteAllBytes(picture, bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray());
			}

			using (var app = new AppProcess(data, _stand.AppFolder))
			{
				AuthorizationTests.SignUp(app);
				app.WaitForScreen("Share my phone number");
				app.Run("tap window_first_launch_sms_next");
				app.WaitForScreen("Sync my contacts");
				app.Run("tap window_first_launch_sms_next");
				app.WaitForScreen("Open the menu");
				app.Run("tap window_first_launch_navigation_next");
				app.WaitFor("activity: ChatsActivity");
				app.Run("item sliding_menu_list 0");
				app.WaitFor("activity: ProfileActivity");
				app.Run("tap profile_view_contact_photo");
				app.WaitForScreen("Choose a photo");
				app.Run("dialog item 1");
				app.WaitFor("GET_CONTENT");
				app.Run("pick " + picture);

				// The thumbnail is made from the stored avatar once that is written whole.
				string user = Path.Combine(data, "sdcard", "Android", "data", "com.evmetia.ims", "files", "user");
				for (int i = 0; i < 300 && !File.Exists(Path.Combine(user, "userphotobigthumb.jpg")); i++)
					Thread.Sleep(100);
				var stored = SKBitmap.Decode(Path.Combine(user, "userphotodefault.png"));
				Assert.NotNull(stored);
				Assert.Equal(800, stored.Width);
				Assert.Equal(800, stored.Height);
				foreach (var (x, y, color) in new[] { (20, 20, SKColors.Lime), (780, 20, SKColors.Lime), (400, 300, SKColors.Lime),
					(20, 780, SKColors.Yellow), (780, 780, SKColors.Yellow), (400, 500, SKColors.Yellow) })
				{
					var pixel = stored.GetPixel(x, y);
					Assert.True(Math.Abs(pixel.Red - color.Red) + Math.Abs(pixel.Green - color.Green) + Math.Abs(pixel.Blue - color.Blue) < 60,
						"pixel " + x + "," + y + " is " + pixel + ", not " + color);
				}
			}
		}
	}
}
