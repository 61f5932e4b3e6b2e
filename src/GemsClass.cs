using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// A fish's gems: each is found by eating one prey type a target number of times. The fish's
/// portal opens once every gem is found.
/// </summary>
public class GemsClass
{
	private class GemClass
	{
		public int PreyType;
		public int Target;
		public int Current;
	}

	private readonly List<GemClass> _gems = new List<GemClass>();

	/// <summary>
	/// From {"prey": [{"type", "target", "current"}, ...]}.
	/// </summary>
	public GemsClass(JSONNode inData)
	{
		foreach (JSONNode gem in inData["prey"].AsArray)
		{
			_gems.Add(new GemClass { PreyType = gem["type"].AsInt, Target = gem["target"].AsInt, Current = gem["current"].AsInt });
		}
	}

	public bool PortalOpened
	{
		get { return _gems.TrueForAll(gem => gem.Current >= gem.Target); }
	}

	/// <summary>
	/// Counts the prey towards the first unfound gem that needs it. outCurrent is -1 when no
	/// unfound gem needs this prey; outFoundThisPrey is true when this meal found the gem.
	/// </summary>
	public void OnPreyEaten(int inPreyType, out bool outFoundThisPrey, out int outTarget, out int outCurrent)
	{
		GemClass gem = _gems.Find(g => g.PreyType == inPreyType && g.Current < g.Target);
		if (gem == null)
		{
			outFoundThisPrey = false;
			outTarget = 0;
			outCurrent = -1;
			return;
		}

		gem.Current++;
		outFoundThisPrey = gem.Current == gem.Target;
		outTarget = gem.Target;
		outCurrent = gem.Current;
	}

	/// <summary>
	/// Each gem as type:current/target, comma separated.
	/// </summary>
	public override string ToString()
	{
		return string.Join(",", _gems.ConvertAll(gem => gem.PreyType + ":" + gem.Current + "/" + gem.Target));
	}
}
