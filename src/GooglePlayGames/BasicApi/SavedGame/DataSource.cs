namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Where to read data from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read the cached content if it is available,
        ///  otherwise read from the network.  (The networrk
        /// load will still resynchronize with the cloud).
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Always fetches content from the network.
        /// </summary>
        ReadNetworkOnly
    }
}
