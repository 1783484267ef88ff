/*
 * Enumerates event visibility as Hidden, numbered 1, and Revealed, numbered 2.
 */
namespace GooglePlayGames.BasicApi.Events {
    public enum EventVisibility {
        Hidden = 1,
        Revealed = 2,
    }
}
