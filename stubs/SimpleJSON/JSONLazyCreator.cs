// Stand-in for the SimpleJSON library: the node a missing key or index reads as; writing through it adds it to its parent.
using System.Text.Json;

namespace SimpleJSON
{
	/// <summary>
	/// Equals null, Value "" and AsInt 0. Setting a key, adding an item or reading AsObject/AsArray
	/// puts a new object or array in its parent under the missing key (as SimpleJSON does).
	/// </summary>
	internal class JSONLazyCreator : JSONNode
	{
		JSONNode _parent;
		readonly string _key;

		public JSONLazyCreator(JSONNode inParent, string inKey)
		{
			_parent = inParent;
			_key = inKey;
		}

		void Set(JSONNode inValue)
		{
			if (!ReferenceEquals(_parent, null))
			{
				_parent.Add(_key, inValue);
			}
			_parent = null;
		}

		public override JSONNode this[string inKey]
		{
			get { return new JSONLazyCreator(this, inKey); }
			set { JSONClass created = new JSONClass(); created.Add(inKey, value); Set(created); }
		}

		public override JSONNode this[int inIndex]
		{
			get { return new JSONLazyCreator(this, null); }
		}

		public override void Add(string inKey, JSONNode inItem)
		{
			JSONNode created = inKey == null ? (JSONNode)new JSONArray() : new JSONClass();
			created.Add(inKey, inItem);
			Set(created);
		}

		public override JSONClass AsObject { get { JSONClass created = new JSONClass(); Set(created); return created; } }
		public override JSONArray AsArray { get { JSONArray created = new JSONArray(); Set(created); return created; } }

		public override int AsInt { set { Set(new JSONData(value)); } }
		public override float AsFloat { set { Set(new JSONData(value)); } }

		internal override bool IsNullLike { get { return true; } }

		internal override void WriteTo(Utf8JsonWriter inWriter) { inWriter.WriteNullValue(); }
	}
}
