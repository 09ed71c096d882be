using System.Collections.Generic;

namespace Com.Evmetia.Ims.Managers
{
    /// <summary>
    /// The application's shared caches, one per Type, created once; callers cast the result of
    /// GetCache to ImageCache or TextCache.
    /// </summary>
    public class CacheManager
    {
        public enum Type
        {
            BalloonIcons,
            DefaultIcons,
            BalloonTexts,
            Statuses
        }

        private const int Mb = 1024 * 1024;

        private readonly Dictionary<Type, object> _caches = new Dictionary<Type, object>();

        public CacheManager()
        {
            // Icons are few and small: control and file-type icons of the balloons and the status
            // badges.
            _caches[Type.BalloonIcons] = new ImageCache(1 * Mb);
            _caches[Type.DefaultIcons] = new ImageCache(1 * Mb);
            _caches[Type.Statuses] = new ImageCache(1 * Mb);
            _caches[Type.BalloonTexts] = new TextCache();
        }

        public object GetCache(Type type)
        {
            return _caches[type];
        }
    }
}
