using System;
using System.IO;
using SkiaSharp;
using Xunit;

namespace EvmeTia.Tests.App
{
	/// <summary>Files in a chat between two new users, each app run by examples/Start.</summary>
	[Collection("App")]
	public sealed class FileTests
	{
		private readonly AppStand _stand;

		public FileTests(AppStand stand)
		{
			_stand = stand;
		}

		/// <summary>The writer picks a file and an image with the chat's file button; the reader
		/// downloads both from their balloons and gets the same bytes; the image, smaller than a
		/// thumbnail, is scaled up to fill its thumbnail.</summary>
		[Fact]
		public void AFileAndAnImageSentAreDownloadedWithTheSameBytes()
		{
			string folder = Path.Combine(Path.GetTempPath(), "files" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string file = Path.Combine(folder, "notes.bin"), image = Path.Combine(folder, "picture.png");
			var bytes = new byte[3000];
			new Random().NextBytes(bytes);
			File.WriteAllBytes(file, bytes);
			using (var bitmap = new SKBitmap(60, 40))
			{
				bitmap.Erase(SKColors.Orange);
				File.WriteAllBytes(image, bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray());
			}
			string readerData = _stand.NewDataFolder();
			using (var writer = new AppProcess(_stand.NewDataFolder(), _stand.AppFolder))
			using (var reader = new AppProcess(readerData, _stand.AppFolder))
			{
				ChatMenuTests.OpenChat(writer, reader);
				var sent = new[] { file, image };
				foreach (var picked in sent)
				{
					writer.Run("tap dpFileBtn");
					writer.Run("pick " + picked);
				}
				reader.Run("back");
				reader.WaitForScreen("picture.png");
				reader.Run("item recent_chats_list_view 0");
				reader.WaitForScreen("\"picture.png\" (3) \"Waiting\"");
				for (int row = 0; row < sent.Length; row++)
				{
					string name = Path.GetFileName(sent[row]);
					reader.Run("touch chat_messages_list/" + row + "/BalloonView 1");
					reader.WaitForScreen("\"" + name + "\" (3) \"Received\"");
					Assert.Equal(File.ReadAllBytes(sent[row]), File.ReadAllBytes(Path.Combine(readerData, "sdcard", "EvmeTia", "Files", name)));
				}
				using (var thumbnail = SKBitmap.Decode(Path.Combine(readerData, "sdcard", "EvmeTia", "Thumb", "picture.png")))
					Assert.Equal(SKColors.Orange, thumbnail.GetPixel(0, 0));
			}
		}
	}
}
