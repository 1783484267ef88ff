/*
 * Enumerates leaderboard time spans: Daily as 1, Weekly as 2 and AllTime as 3.
 */
namespace GooglePlayGames.BasicApi {
    public enum LeaderboardTimeSpan {
        Daily = 1,
        Weekly = 2,
        AllTime = 3,
    }

}
