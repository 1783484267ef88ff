using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events {

    /// <summary>
    /// IEvents interface. This interface defines the functionality that must be implemented
    /// in order to fetch and submit Events.
    /// </summary>
    public interface IEventsClient {

        /// <summary>
        /// Fetches all events from cache or server
        /// </summary>
        /// <param name="source">Whether to use cache or use the network</param>
        /// <param name="callback">Callback on completion</param>
        void FetchAllEvents(DataSource source, System.Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Fetches a single event by ID
        /// </summary>
        /// <param name="source">Whether to use cache or use the network</param>
        /// <param name="eventId">The ID of the event to fetch</param>
        /// <param name="callback">Callback on completion</param>
        void FetchEvent(DataSource source, string eventId, System.Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments an event by a count
        /// </summary>
        /// <param name="eventId">Identifier of the event.</param>
        /// <param name="stepsToIncrement">Steps to increment</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
