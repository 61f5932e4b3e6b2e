// Stand-in for the Google Play services bindings (Com.Google.Android.Gms.Games.Stats): the player stats load result.
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>The result of Stats.loadPlayerStats: its status and the stats (only Play services makes one).</summary>
	public abstract class Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult
	{
		public abstract Status getStatus();

		public abstract PlayerStats getPlayerStats();
	}
}
