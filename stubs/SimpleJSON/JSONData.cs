// Stand-in for the SimpleJSON library: a leaf value (string, number, bool or null) that keeps its kind.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public partial class JSONData : JSONNode
	{
		public enum Kind { STRING, NUMBER, BOOL, NULL }

		string _value;
		Kind _kind;

		public JSONData(string inValue) : this(inValue, Kind.STRING) { }
		public JSONData(int inValue) : this(inValue.ToString(CultureInfo.InvariantCulture), Kind.NUMBER) { }
		public JSONData(float inValue) : this(inValue.ToString("R", CultureInfo.InvariantCulture), Kind.NUMBER) { }
		public JSONData(bool inValue) : this(inValue ? "true" : "false", Kind.BOOL) { }

		internal JSONData(string inValue, Kind inKind)
		{
			_kind = inValue == null ? Kind.NULL : inKind;
			_value = inValue;
		}

		/// <summary>A JSON null reads as "null", as in SimpleJSON.</summary>
		public override string Value
		{
			get { return _kind == Kind.NULL ? "null" : _value; }
		}

		public override int AsInt { set { _value = value.ToString(CultureInfo.InvariantCulture); _kind = Kind.NUMBER; } }
		public override float AsFloat { set { _value = value.ToString("R", CultureInfo.InvariantCulture); _kind = Kind.NUMBER; } }

		internal override bool IsNullLike { get { return _kind == Kind.NULL; } }

		internal override void WriteTo(Utf8JsonWriter inWriter)
		{
			// Numbers and booleans are written bare here, while SimpleJSON's JSONData keeps no
			// kind and writes every value, numbers included, as a quoted string.
			switch (_kind)
			{
				case Kind.STRING: inWriter.WriteStringValue(_value); break;
				case Kind.NUMBER: inWriter.WriteRawValue(_value); break;
				case Kind.BOOL: inWriter.WriteBooleanValue(_value == "true"); break;
				default: inWriter.WriteNullValue(); break;
			}
		}
	}
}
