/*
 * Image request for a chat file preview. It carries the file's path, name and target width and
 * height, and its cache key is built from the type prefix.
 */
using Com.Evmetia.Ims.Screens.Util;

namespace Com.Evmetia.Ims.Screens.Util
{
    public class ChatPreviewRequest : ImageRequest
    {
        public ChatPreviewRequest(PhotoType photoType, string path, string name, int width, int height)
            : base(photoType)
        {
            Path = path;
            Name = name;
            Width = width;
            Height = height;
        }

        public string Path { get; private set; }

        public string Name { get; private set; }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public override string GenerateCacheKey()
        {
            // Path, width and height are not part of the key, so two previews of the same type and
            // name share one key. For example, type Preview and name "a.jpg" give "preview_a.jpg".
            return string.Format("{0}_{1}", GetAttrPrefix(), Name);
        }

        public override string ToString()
        {
            return string.Format("base {0}, {1}", base.ToString(), string.Format("[ChatPreviewRequest: Path={0}, Name={1}]", Path, Name));
        }
    }
}
