// Stand-in for the SimpleJSON library: a JSON object (keys keep their insertion order).
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public partial class JSONClass : JSONNode, IEnumerable
	{
		readonly OrderedDictionary<string, JSONNode> _items = new OrderedDictionary<string, JSONNode>();

		public override JSONNode this[string inKey]
		{
			get
			{
				JSONNode outNode;
				return _items.TryGetValue(inKey, out outNode) ? outNode : new JSONLazyCreator(this, inKey);
			}
			set { _items[inKey] = value; }
		}

		public override JSONNode this[int inIndex]
		{
			get { return (inIndex >= 0 && inIndex < _items.Count) ? _items.GetAt(inIndex).Value : new JSONLazyCreator(this, null); }
		}

		public override int Count { get { return _items.Count; } }

		public IEnumerable<string> keys { get { return _items.Keys; } }

		/// <summary>Adds or replaces; a null key gets a fresh unique key.</summary>
		public override void Add(string inKey, JSONNode inItem)
		{
			// An empty key is stored as it stands here, while SimpleJSON's JSONClass gives an
			// empty key a fresh GUID key, as it does a null one.
			_items[inKey ?? System.Guid.NewGuid().ToString()] = inItem;
		}

		public JSONNode Remove(string inKey)
		{
			JSONNode outNode;
			_items.Remove(inKey, out outNode);
			return outNode;
		}

		public override bool ContainsKey(string inKey) { return _items.ContainsKey(inKey); }

		/// <summary>Enumerates KeyValuePair&lt;string, JSONNode&gt;.</summary>
		public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }

		internal override void WriteTo(Utf8JsonWriter inWriter)
		{
			inWriter.WriteStartObject();
			foreach (KeyValuePair<string, JSONNode> item in _items)
			{
				inWriter.WritePropertyName(item.Key);
				WriteChild(inWriter, item.Value);
			}
			inWriter.WriteEndObject();
		}

		internal static void WriteChild(Utf8JsonWriter inWriter, JSONNode inChild)
		{
			if (ReferenceEquals(inChild, null))
			{
				inWriter.WriteNullValue();
			}
			else
			{
				inChild.WriteTo(inWriter);
			}
		}
	}
}
