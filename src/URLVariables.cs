/*
 * Splits a query string on "&" into names, each holding its values in arrival order, so a repeated
 * name keeps all of them. tryGetSingleValue answers only for a name seen once, and ToString
 * escapes and joins the pairs again.
 */
using System.Collections.Generic;

/// <summary>
/// Name/value pairs of a URL query string ("a=1&amp;b=2"), as purchase results arrive.
/// </summary>
public class URLVariables
{
	private readonly Dictionary<string, List<string>> _values = new Dictionary<string, List<string>>();

	public URLVariables( string inQuery )
	{
		foreach( string pair in inQuery.Split( '&' ) )
		{
			// Skips the empty pieces left by "&&" or a trailing "&".
			if( pair.Length == 0 )
				continue;

			// Only the first "=" splits: "a=b=c" gives name "a" and value "b=c". A piece without
			// "=" gets an empty value.
			int equals = pair.IndexOf( '=' );
			string key = System.Uri.UnescapeDataString( equals < 0 ? pair : pair.Substring( 0, equals ) );
			string value = equals < 0 ? string.Empty : System.Uri.UnescapeDataString( pair.Substring( equals + 1 ) );

			List<string> values;
			if( !_values.TryGetValue( key, out values ) )
			{
				values = new List<string>();
				_values.Add( key, values );
			}
			values.Add( value );
		}
	}

	/// <summary>
	/// True when the name appears exactly once.
	/// </summary>
	public bool tryGetSingleValue( string inKey, out string outValue )
	{
		List<string> values;
		// "a=1&a=2" holds two values for "a", so this is false.
		if( _values.TryGetValue( inKey, out values ) && values.Count == 1 )
		{
			outValue = values[0];
			return true;
		}
		outValue = null;
		return false;
	}

	public override string ToString()
	{
		List<string> pairs = new List<string>();
		foreach( KeyValuePair<string, List<string>> entry in _values )
		{
			foreach( string value in entry.Value )
			{
				pairs.Add( System.Uri.EscapeDataString( entry.Key ) + "=" + System.Uri.EscapeDataString( value ) );
			}
		}
		return string.Join( "&", pairs );
	}
}
