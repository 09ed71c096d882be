// Part of the stand-in of Mono.Android (host): the path behind a Java.IO.FileDescriptor that
// ContentResolver.OpenFileDescriptor hands out (readers such as BitmapFactory open it).
namespace Java.IO
{
	public sealed partial class FileDescriptor
	{
		internal FileDescriptor(string path)
		{
			Path = path;
		}

		internal string Path { get; private set; }
	}
}
