namespace GooglePlayGames.BasicApi {
    /// <summary>
    /// The data source that Google Play game services should use to
    /// load resources or data.
    /// <p>
    /// If you specify an option that prefers the cached data fetching, the API will still
    /// contact Google Play game services to fetch the data if (a} the data is not in the cache
    /// or (b} the data in the cache expires. If this happens, the API will synchronously update
    /// the cache.
    /// </summary>
    public enum DataSource {
        /// <summary>
        /// The data will be loaded from the network if a cached version is not
        /// available or if the cached version is older than a certain threshold
        /// defined by the service.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary>
        /// The data will only be loaded from the network.
        /// </summary>
        ReadNetworkOnly = 1,
    }
}
