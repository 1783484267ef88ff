namespace GooglePlayGames.BasicApi {
    /// <summary>The starting point for the data to retrieve in the leaderboard.</summary>
    public enum LeaderboardStart {
        /// <summary>
        /// Numbering starts at 1, so a default zero value matches no member.
        /// </summary>
        TopScores = 1,
        PlayerCentered = 2,
    };
}
