using System.Collections.Generic;

namespace Com.Evmetia.Ims.Managers
{
    /// <summary>
    /// Measured texts kept per file id, so a text is ellipsized and measured once and not on every
    /// draw.
    /// </summary>
    public class TextCache
    {
        private readonly Dictionary<int, TextCacheInfo> _texts = new Dictionary<int, TextCacheInfo>();

        public TextCacheInfo GetTextInfo(int fileId)
        {
            TextCacheInfo info;
            lock (_texts)
            {
                return _texts.TryGetValue(fileId, out info) ? info : null;
            }
        }

        public void Put(int fileId, TextCacheInfo info)
        {
            lock (_texts)
            {
                _texts[fileId] = info;
            }
        }
    }

    /// <summary>
    /// The text as it is drawn; subclasses add where it is drawn.
    /// </summary>
    public class TextCacheInfo
    {
        public string Text { get; set; }
    }
}
