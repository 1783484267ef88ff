/*
 * Declares an interface whose loadPlayerStats takes a GoogleApiClient and a forceReload flag and
 * returns a pending load result.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats {

    public interface Stats {

        PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(
            GoogleApiClient googleApiClient, bool forceReload);
    }
}
