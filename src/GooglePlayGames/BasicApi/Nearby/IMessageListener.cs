namespace GooglePlayGames.BasicApi.Nearby {

    /// <summary>
    /// An interface for listening to messages received from other endpoints
    /// </summary>
    public interface IMessageListener {
        /// <summary>
        /// Callback that will be used to notify clients that a message from another endpoint
        /// has been received.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param>
        /// <param name="data">The data sent by the remote endpoint.</param>
        /// <param name="isReliableMessage"><c>true</c> if this is a reliable message, <c>false</c> otherwise</param>
        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);

        /// <summary>
        /// Callback that will be used to notify clients that a remote endpoint has disconnected.
        /// </summary>
        /// <param name="remoteEndpointId">Remote endpoint identifier.</param> 
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
