// Stand-in for the Google Play Games plugin, a sign-in service that is not rebuilt here.
// PlayGamesPlatform signs the local player in at once and prints what it is asked to report or
// show; the other types are the plugin's, named by the plugin files in src/ and called by
// nothing, so they are bare declarations.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public ILocalUser localUser { get; } = new PlayGamesLocalUser ();

		/// <summary>Makes Play Games the active platform; an active one stays, and its sign-in with it.</summary>
		public static PlayGamesPlatform Activate ()
		{
			if (!(Social.Active is PlayGamesPlatform))
			{
				Social.Active = new PlayGamesPlatform ();
			}
			return (PlayGamesPlatform)Social.Active;
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine ($"Play Games: achievement {achievementID} {progress}");
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			Console.WriteLine ($"Play Games: score {score} to {board}");
			callback (true);
		}

		public void ShowLeaderboardUI () => Console.WriteLine ("Play Games: leaderboards shown");
		public void ShowAchievementsUI () => Console.WriteLine ("Play Games: achievements shown");
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			callback (true);
		}

		public class PlayerStats { }
	}

	public interface TokenClient { }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}

namespace GooglePlayGames.BasicApi
{
	public enum CommonStatusCodes { }
	public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
	public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails { }
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
	public class PendingResult<R> { }
	public class GoogleApiClient { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats { }
	public class Stats_LoadPlayerStatsResultObject { }
}
