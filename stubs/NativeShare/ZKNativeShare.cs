// Stands in for the phone's share sheet: nothing is shared, each request is recorded.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The share sheet: records what it was asked to share, e.g. "dragon 3 2 5 ScreenDragonColours".
/// </summary>
public class ZKNativeShare
{
	public static ZKNativeShare Obj { get; } = new ZKNativeShare();

	/// <summary>Every share request so far, oldest first.</summary>
	public readonly List<string> Requests = new List<string>();

	public void ShareDragon(int inPatternIndex, int inBaseColourIndex, int inSpotColourIndex, bool inFlag, string inSource)
	{
		Requests.Add("dragon " + inPatternIndex + " " + inBaseColourIndex + " " + inSpotColourIndex + " " + inSource);
	}

	public void ShareZenPond(Camera inCamera)
	{
		Requests.Add("zenpond");
	}
}
