namespace Com.Evmetia.Ims.Managers
{
    /// <summary>
    ///     Support interface for cache items
    /// </summary>
    public interface ICacheable
    {
        /// <summary>
        ///     Generates the cache key.
        /// </summary>
        /// <returns>
        ///     Unique key of item
        /// </returns>
        string GenerateCacheKey();
    }
}
