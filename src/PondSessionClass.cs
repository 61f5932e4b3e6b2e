/*
 * Records one pond play session and serialises it for the server. The record holds the start and
 * end times in milliseconds since game start, how many of each prey type were eaten, and a list of
 * delimited action strings. The constructor snapshots the genetics' full string, XP and portal
 * state. Eat tallies food, raises OnPreyEaten and, while the portal counts, updates gem progress
 * and the header hint. OpenTreasure and AddAction append actions, with consecutive repeated crafts
 * merged into a count. Stop stamps the end time into the static _lastSessionEnd, and fromJSON
 * rebuilds a session from the toJSON format without genetics.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using lib.utils;

public class PondSessionClass : ModelClass<PondSessionClass>
{
	/// <summary>
	/// Eat keeps at most one entry per prey type, with Count holding how many of that type were
	/// eaten.
	/// </summary>
	public class FoodClass
	{
		public int Type;
		public int Count;

		public FoodClass(int inType, int inCount)
		{
			Type  = inType;
			Count = inCount;
		}

		/// <summary>
		/// Writes entries as {"Count":n,"Type":t}, separated by commas, and an empty list gives
		/// "[]".
		/// </summary>
		public static string toJSON(List<FoodClass> data)
		{
			string retval  = "[";
			bool   isFirst = true;

			foreach (var i in data)
			{
				if (!isFirst)
				{
					retval += ",";
				}

				retval += "{\"Count\":" + i.Count + ",\"Type\":" + i.Type + "}";

				isFirst = false;
			}

			retval += "]";

			return retval;
		}
	}

	private int     _clientStartTime;
	/// <summary>
	/// _start and _end come from ElapsedTimeInSecondsSinceGameStart, whereas _clientStartTime is
	/// copied from the server time at game start.
	/// </summary>
	private int     _start;      //NB. Start and End times are in milliseconds
	private int     _end;
	
	/// <summary>
	/// -1 means no OPEN_TREASURE action has been added yet, and it then holds that action's index
	/// in _actions.
	/// </summary>
	private int       _openActionIndex = -1;
	private string    _fishDataAtStartOfSession;
	private GeneticsClass _genetics;
	private int       _startingXp;
    /// <summary>
    /// Set at construction only, and it decides whether Eat feeds gem progress.
    /// </summary>
    private bool _countTowardsPortal;
	private List<string>    _actions;
	private List<FoodClass> _food;
    private ServerInterfaceClass.DeliveryType _deliveryType;

	/// <summary>
	/// Static, so it holds the end time of whichever session was stopped most recently, across all
	/// instances.
	/// </summary>
	private static int _lastSessionEnd = 0;
	public PondSessionClass(GeneticsClass inGenetics)
	{
		_genetics = inGenetics;
        // Without genetics the session records an empty fish string, 0 XP and no portal counting.
        if (_genetics == null)
        {
            _fishDataAtStartOfSession = string.Empty;
            _startingXp = 0;
            _countTowardsPortal = false;
        }
        else
        {
            _fishDataAtStartOfSession = _genetics.ToFullString();
            _startingXp = _genetics.Xp;
            _countTowardsPortal = !_genetics.Gems.PortalOpened;
        }
		_clientStartTime          = GameClass.Obj.ServerTimeAtGameStart;

		// For example, 12.3456 s elapsed becomes RoundToInt(12345.6) = 12346 ms.
		_start = Mathf.RoundToInt(GameClass.Obj.ElapsedTimeInSecondsSinceGameStart * 1000);

		_actions = new List<string>();
		_food    = new List<FoodClass>();
	}
	
	
	/// <summary>
	/// Joins each session's own toJSON output into a JSON array, and an empty list gives "[]".
	/// </summary>
	public static string toJSON(List<PondSessionClass> data)
	{
		string retval  = "[";
		bool   isFirst = true;
		
		foreach (var i in data)
		{
			if (!isFirst)
			{
				retval += ",";
			}
			
			retval += i.toJSON();
			
			isFirst = false;
		}
		
		retval += "]";

		return retval;
	}

	
	/// <summary>
	/// Writing this replaces the start time, and SessionId and StartTimeInMilliseconds follow the
	/// new value.
	/// </summary>
	public int SVR_start
	{
		get
		{
			return _start;
		}
		set
		{
			_start = value;
		}
	}
    public int clientStart
    {
        get
        {
            return _clientStartTime;
        }
    }

    public ServerInterfaceClass.DeliveryType deliveryType
    {
        get
        {
            return _deliveryType;
        }
        set
        {
            _deliveryType = value;
        }
    }

    public override PondSessionClass fromJSON(string s)
	{
		// Reads the body that toJSON writes under "class PondSessionClass"; the boosts come from the
		// genetics, which a parsed session does not have.
		JSONNode data = JSONNode.Parse(s)["class PondSessionClass"];
		// The constructor's clock-based start, empty lists and false portal flag are all
		// overwritten by the parsed values below.
		PondSessionClass session = new PondSessionClass(null);
		session._clientStartTime = data["clientStart"].AsInt;
		session._start = data["start"].AsInt;
		session._end = data["end"].AsInt;
		foreach (JSONNode food in data["food"].AsArray)
		{
			session._food.Add(new FoodClass(food["Type"].AsInt, food["Count"].AsInt));
		}
		foreach (JSONNode action in data["actions"].AsArray)
		{
			session._actions.Add(action.Value);
		}
		session._fishDataAtStartOfSession = data["fish"].Value;
		session._countTowardsPortal = data["countTowardsPortal"].AsBool;

		return session;
	}

	/// <summary>
	/// Produces {"class
	/// PondSessionClass":{"clientStart":…,"start":…,"end":…,"food":[…],"actions":[…],"fish":"…","countTowardsPortal":…,"aBoost":…,"sBoost":…}},
	/// with the action strings and the fish string placed between quotes as they are.
	/// </summary>
	public override string toJSON()
	{
		string retval = "[";
		bool   isFirst = true;
		
		foreach (string action in _actions)
		{
			if (!isFirst)
			{
				retval += ",";
			}
			
			retval += "\"" + action + "\"";
			
			isFirst = false;
		}
		
		retval += "]";

		string aBoost = "0";
		string sBoost = "0";

		// The boost seconds are read from the genetics at the time of serialising, not
		// snapshotted, and they are 0 when there is no genetics.
		if (_genetics != null)
		{
			aBoost = _genetics.GetBoostSeconds((int)GeneticsClass.BoostType.Speed).ToString();
			sBoost = _genetics.GetBoostSeconds((int)GeneticsClass.BoostType.Size).ToString();
		}

		string retstr = "{" +
			"\"class PondSessionClass\":" +
			"{" +
			"\"clientStart\":" + _clientStartTime + "," +
			"\"start\":" + _start        + "," +
			"\"end\":"   + _end          + "," +
			"\"food\":"  + FoodClass.toJSON(_food) + "," +
			"\"actions\":" + retval      + "," +
			
			"\"fish\":\"" + _fishDataAtStartOfSession + "\"," +
            "\"countTowardsPortal\":" + (_countTowardsPortal ? "true" : "false") + "," +

			"\"aBoost\":" + aBoost + "," +
			"\"sBoost\":" + sBoost +
			"}" +
			"}";
		
		
		return retstr;
	}

	public delegate void PreyEatenHandler(int inPreyType);
	public static event PreyEatenHandler OnPreyEaten;
	/// <summary>
	/// Uses a linear search by type; for example, Eat(3) twice leaves a single entry with Type 3
	/// and Count 2.
	/// </summary>
	public void Eat(int inType)
	{
		int foodID = -1;
		for ( int i = 0; i < _food.Count; i++ )
		{
			if ( _food[i].Type == inType )
			{
				foodID = i;
				break;
			}
		}

		if ( foodID < 0 )
		{
			_food.Add(new FoodClass(inType, 1));
		}
		else
		{
			_food[foodID].Count ++;
		}

		// The event is static, so subscribers hear prey eaten in any session.
		if (OnPreyEaten != null)
		{
			OnPreyEaten(inType);
		}

        // A session made with a null genetics has this flag false, so the dereference below does not
        // run; one parsed by fromJSON keeps the flag it was sent with and is for sending, not feeding.
        if (_countTowardsPortal)//should only count gems untill the portal is open
        {
            int current, target;
            bool foundThisPrey;
            _genetics.Gems.OnPreyEaten(inType, out foundThisPrey, out target, out current);
            // A negative current from the gems skips the header hint update.
            if (current >= 0)
            {
                PondClass.Obj.Header.UpdatePreyHint(inType, current, target, foundThisPrey, true);
            }
        }

	}
	
	/// <summary>
	/// Adds "OPEN_TREASURE|fid^seed^type^serverTime", and a second call in the same session is
	/// reported through HandleError and not recorded.
	/// </summary>
	public void OpenTreasure(int inFid, int inSeed, int inTreasureType)
	{
		int timeNow = GameClass.Obj.ServerTimeNow;
		
		if (_openActionIndex == -1)
		{
			_actions.Add("OPEN_TREASURE|"+
			             inFid.ToString()+"^"+
			             inSeed.ToString()+"^"+
			             inTreasureType.ToString()+"^"+
			             timeNow.ToString());
			_openActionIndex = _actions.Count-1;
		}
		else
		{
			GameClass.HandleError("Shouldn't have more than one OPEN_TREASURE action in the same session **ever**", false);
		}
	}

	public bool IsActionAlreadyAdded(string inAction)
	{
		return _actions.Contains(inAction);
	}

	public void AddAction(string inAction)
	{
		string lastAction = null;
		if (_actions.Count > 0)
		{
			lastAction = _actions[_actions.Count-1];
		}

		//Merge rapid crafts (within the same session)
		if (lastAction != null && inAction.IndexOf("CRAFT|") == 0 && (lastAction == inAction || lastAction.IndexOf(inAction + "^") == 0))
		{
			// Only the last action can merge. If the last action is "CRAFT|5" and "CRAFT|5" is
			// added, it becomes "CRAFT|5^2"; adding another splits at the first '^' and gives
			// "CRAFT|5^3". The "^" appended in the match keeps "CRAFT|1" from merging into
			// "CRAFT|12^2".
			string[] split = lastAction.Split(new char[] { '^' }, 2);
			if (split.Length == 1)
			{
				_actions[_actions.Count-1] = split[0] + "^2";
				inAction = null;
			}
			else
			{
				int value = int.Parse(split[1]) + 1;
				_actions[_actions.Count-1] = split[0] + "^" + value;
				inAction = null;
			}
		}

		if (inAction != null)
		{
			_actions.Add(inAction);
		}
	}
	
	public void Stop()
	{
		_end = Mathf.RoundToInt(GameClass.Obj.ElapsedTimeInSecondsSinceGameStart * 1000);
		// Clamping keeps the duration from going negative, for example when SVR_start was moved
		// later than the current clock.
		if (_end < _start)
		{
			_end = _start;
		}

		_lastSessionEnd = _end;

		if (_genetics == null)
		{
			Common.OutputAppendText("\n Closing Session: with no Genetics, and " + _actions.Count + " actions.");
		}
		else
		{
			Common.OutputAppendText("\n Closing Session: starting Xp = " + _startingXp + ", ending Xp = " + _genetics.Xp);
		}
		
		// A session with no food returns after stamping its end time and logging the XP line,
		// without logging its details.
		if (IsEmpty)
		{
			return;
		}
		else
		{
			string foodCount = _food.Count.ToString();
			
			string thisSession = _clientStartTime.ToString()  + "|" +
				_start.ToString()  + "|" +
					_end.ToString()    + "|" +
					foodCount;

			Common.OutputAppendText("\n " + thisSession);

			for (int i = 0; i < _food.Count; i++)
			{
				Common.OutputAppendText("\n " + _food[i].Type + " x" + _food[i].Count);
			}
			
			Common.OutputAppendText("\n " + _fishDataAtStartOfSession);
		}
	}

	/// <summary>
	/// Completion is judged from a non-zero end time, so a Stop that rounds to 0 ms still reads as
	/// not completed.
	/// </summary>
	public bool IsCompleted
	{
		get
		{
			return (_end != 0 ? true : false);
		}
	}
	
	/// <summary>
	/// Counts food only, so a session with actions but nothing eaten is still empty; IsActionless
	/// covers the actions.
	/// </summary>
	public bool IsEmpty
	{
		get
		{
			return (_food.Count == 0 ? true : false);
		}
	}

	public bool IsActionless
	{
		get
		{
			return (_actions.Count == 0 ? true : false);
		}
	}

	/// <summary>
	/// For example, a client start of 1000 and a start of 12346 give "1000^12346".
	/// </summary>
	public string SessionId
	{
		get
		{
			return (_clientStartTime.ToString() + "^" + _start.ToString());
		}
	}

	public int StartTimeInMilliseconds
	{
		get
		{
			return (_start);
		}
	}
	
	public int EndTimeInMilliseconds
	{
		get
		{
			return (_end);
		}
	}

	/// <summary>
	/// An instance accessor for the static value, which is the same for every session.
	/// </summary>
	public int LastSessionEnd
	{
		get
		{
			return (_lastSessionEnd);
		}
	}
}
