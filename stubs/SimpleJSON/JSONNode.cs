// Stand-in for the SimpleJSON library: the base node type (parsing handed on to System.Text.Json).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
	/// <summary>
	/// A JSON value: an object (JSONClass), an array (JSONArray) or a leaf (JSONData).
	/// Reading a missing key gives a node that equals null, whose Value is "" and AsInt 0.
	/// </summary>
	public abstract partial class JSONNode
	{
		public virtual JSONNode this[string inKey] { get { return new JSONLazyCreator(this, inKey); } set { } }
		public virtual JSONNode this[int inIndex] { get { return new JSONLazyCreator(this, null); } }

		public virtual string Value { get { return string.Empty; } }
		public virtual int Count { get { return 0; } }

		public virtual void Add(string inKey, JSONNode inItem) { }
		public virtual void Add(JSONNode inItem) { Add(null, inItem); }
		public virtual bool ContainsKey(string inKey) { return false; }

		public virtual JSONClass AsObject { get { return this as JSONClass; } }
		public virtual JSONArray AsArray { get { return this as JSONArray; } }

		public virtual int AsInt
		{
			get
			{
				int outValue;
				if (int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out outValue))
				{
					return outValue;
				}
				// SimpleJSON's AsInt gives 0 for any text int.TryParse rejects, while this stub
				// parses it as a double and truncates, so "2.9" reads as 2 here.
				double outDouble;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out outDouble) ? (int)outDouble : 0;
			}
			set { }
		}

		public virtual float AsFloat
		{
			get
			{
				float outValue;
				return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out outValue) ? outValue : 0f;
			}
			set { }
		}

		public virtual bool AsBool
		{
			get
			{
				bool outValue;
				return bool.TryParse(Value, out outValue) ? outValue : !string.IsNullOrEmpty(Value);
			}
		}

		/// <summary>Writes this node as JSON.</summary>
		internal abstract void WriteTo(Utf8JsonWriter inWriter);

		public override string ToString()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				{
					WriteTo(writer);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		public static JSONNode Parse(string inJson)
		{
			using (JsonDocument document = JsonDocument.Parse(inJson))
			{
				return FromElement(document.RootElement);
			}
		}

		static JSONNode FromElement(JsonElement inElement)
		{
			switch (inElement.ValueKind)
			{
				case JsonValueKind.Object:
					JSONClass outObject = new JSONClass();
					foreach (JsonProperty property in inElement.EnumerateObject())
					{
						outObject.Add(property.Name, FromElement(property.Value));
					}
					return outObject;
				case JsonValueKind.Array:
					JSONArray outArray = new JSONArray();
					foreach (JsonElement item in inElement.EnumerateArray())
					{
						outArray.Add(FromElement(item));
					}
					return outArray;
				case JsonValueKind.String:
					return new JSONData(inElement.GetString());
				case JsonValueKind.Number:
					return new JSONData(inElement.GetRawText(), JSONData.Kind.NUMBER);
				case JsonValueKind.True:
					return new JSONData(true);
				case JsonValueKind.False:
					return new JSONData(false);
				default:
					return new JSONData(null, JSONData.Kind.NULL);
			}
		}

		/// <summary>True for a missing-key node and for a JSON null.</summary>
		internal virtual bool IsNullLike { get { return false; } }

		public static implicit operator JSONNode(string inValue) { return new JSONData(inValue); }
		public static implicit operator JSONNode(int inValue) { return new JSONData(inValue); }
		public static implicit operator JSONNode(bool inValue) { return new JSONData(inValue); }
		/// <summary>
		/// A missing-key node converts to "" here, because ReferenceEquals skips the overloaded ==,
		/// while SimpleJSON's conversion tests with == and gives null for it.
		/// </summary>
		public static implicit operator string(JSONNode inNode) { return ReferenceEquals(inNode, null) ? null : inNode.Value; }

		public static bool operator ==(JSONNode inA, object inB)
		{
			if (ReferenceEquals(inA, inB))
			{
				return true;
			}
			bool aIsNull = ReferenceEquals(inA, null) || inA.IsNullLike;
			bool bIsNull = inB == null || (inB is JSONNode && ((JSONNode)inB).IsNullLike);
			return aIsNull && bIsNull;
		}

		public static bool operator !=(JSONNode inA, object inB) { return !(inA == inB); }
		public override bool Equals(object inOther) { return this == inOther; }
		public override int GetHashCode() { return base.GetHashCode(); }
	}
}
