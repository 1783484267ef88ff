using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames {

    /// <summary>
    /// Per-platform hooks for the configuration, the token client and player stats. GetPlayerStats
    /// answers through its callback instead of a return value.
    /// </summary>
    interface IClientImpl {

        PlatformConfiguration CreatePlatformConfiguration();

        /// <summary>
        /// From a user-initiated call, begin the sign-in flow and cache an
        /// access token to be used to create a CredentialsStore.
        /// This method should not be called without explicit user action and only called in
        /// response to GamesClientConfiguration flag settings in the
        /// initialization step.
        /// </summary>
        /// <param name="reset">If set to <c>true</c> resets.</param>
        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Gets the stats for the current player reachable from the pass apiClient pointer.
        /// The callback is called upon returning.
        /// </summary>
        void GetPlayerStats(IntPtr apiClient,
            Action<CommonStatusCodes, PlayGamesLocalUser.PlayerStats> callback);
    }
}
