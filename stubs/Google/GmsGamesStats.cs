// Stand-in for the Google Play services bindings (Com.Google.Android.Gms.Games.Stats): the player stats load result.
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>The result of Stats.loadPlayerStats: its status and the stats.</summary>
	public class Stats_LoadPlayerStatsResultObject : Stats_LoadPlayerStatsResult, Result
	{
		readonly Status _status;
		readonly PlayerStats _playerStats;

		public Stats_LoadPlayerStatsResultObject(Status inStatus, PlayerStats inPlayerStats)
		{
			_status = inStatus;
			_playerStats = inPlayerStats;
		}

		public Status getStatus() { return _status; }

		public PlayerStats getPlayerStats() { return _playerStats; }
	}
}
