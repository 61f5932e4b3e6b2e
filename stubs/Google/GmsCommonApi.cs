// Stand-in for the Google Play services bindings (Com.Google.Android.Gms.Common.Api): client, status and pending result.
namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>A connection to Google Play services (never connected on this machine).</summary>
	public class GoogleApiClient
	{
	}

	/// <summary>The outcome of a Play services call.</summary>
	public class Status
	{
	}

	/// <summary>A result that arrives later through a callback.</summary>
	public class PendingResult<R> where R : Result
	{
	}
}
