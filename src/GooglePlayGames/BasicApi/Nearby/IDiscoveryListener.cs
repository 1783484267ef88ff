namespace GooglePlayGames.BasicApi.Nearby {

    /// <summary>
    /// An interface for listening to endpoint discovery events.
    /// </summary>
    public interface IDiscoveryListener {

        /// <summary>
        /// Called when a remote endpoint is discovered.
        /// </summary>
        /// <param name="discoveredEndpoint">The discovered endpoint.</param>
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /// <summary>
        /// Called when a connected remote endpoint gets lost.
        /// </summary>
        /// <param name="lostEndpointId">Lost endpoint identifier.</param>
        void OnEndpointLost(string lostEndpointId);
    }
}
