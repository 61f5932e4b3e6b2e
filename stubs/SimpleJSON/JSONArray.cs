// Stand-in for the SimpleJSON library: a JSON array.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
	public partial class JSONArray : JSONNode, IEnumerable
	{
		readonly List<JSONNode> _items = new List<JSONNode>();

		/// <summary>An index out of range reads as a missing node.</summary>
		public override JSONNode this[int inIndex]
		{
			get { return (inIndex >= 0 && inIndex < _items.Count) ? _items[inIndex] : new JSONLazyCreator(this, null); }
		}

		public override int Count { get { return _items.Count; } }

		public override void Add(string inKey, JSONNode inItem) { _items.Add(inItem); }

		/// <summary>Enumerates the JSONNode items.</summary>
		public IEnumerator GetEnumerator() { return _items.GetEnumerator(); }

		internal override void WriteTo(Utf8JsonWriter inWriter)
		{
			inWriter.WriteStartArray();
			foreach (JSONNode item in _items)
			{
				JSONClass.WriteChild(inWriter, item);
			}
			inWriter.WriteEndArray();
		}
	}
}
