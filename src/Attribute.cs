/*
 * Holds an integer attribute clamped between a base floor and a cap, converts it to a float game
 * value, and round-trips it through caret-separated text of base, cap and value.
 */
using UnityEngine;

public class Attribute
{
	
	private int _base;
	private int _cap;
	private int _value;
	
	public Attribute(int inBase=0, int inCap=10, int inValue=0)
	{
		_base = inBase;
		_cap = inCap;
		_value = inValue;
	}
	public float GetGameValue(float inMin, float inMax)
	{
		// Treats value as a 0 to 10 scale, so value 5 with min 0 and max 2 gives 1.0.
		return (((float)_value)/ 10.0f)*(inMax-inMin)+inMin;
	}
	public int Base
	{
		get{return _base;}
	}
	public int Cap
	{
		get{return _cap;}
	}
	public int Value
	{
		get{return _value;}
		set {
				// Cap is applied before base, so the base wins if base exceeds cap; with base 2
				// and cap 8, setting 12 stores 8.
				_value = (value>_cap)?_cap:value;
				_value = (_value<_base)?_base:_value;}
	}
	
	public void InitialiseFromString(string inData)
	{
		string[] fields = inData.Split('^');
		_base = int.Parse(fields[0]);
		_cap = int.Parse(fields[1]);
		// Assigned through the property after base and cap so the new bounds clamp it.
		Value = int.Parse(fields[2]);
	}
	public string toData()
	{
		return _base.ToString() + "^" + _cap.ToString() + "^" + _value.ToString();
	}	
	
	public string toDisplayValue()
	{
		return _value.ToString();
	}
	
	public void InitialiseFromRandom(lib.utils.RandomClass inRandom=null)
	{
		if(inRandom==null)
		{
			inRandom = new lib.utils.RandomClass();
			// Seeds from elapsed game time in milliseconds when no generator is passed.
			inRandom.SetSeed((uint)(Time.time*1000.0f)&0xFFFFFFFF);
		}
		_base = inRandom.GetIntegerRange(0,4);
		_cap = 10-inRandom.GetIntegerRange(0,4);
		_value = inRandom.GetIntegerRange(_base,_cap);
    }
}
