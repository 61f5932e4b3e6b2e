/*
 * Plain holder for one store product's index, identifier, display name, raw and localised price
 * strings, action and description. Each field has a public getter and setter, and nothing checks
 * or converts the values.
 */
using UnityEngine;

namespace lib.inGameStore 
{	
	/// <summary>
	/// Holds product details
	/// </summary>
	public class ProductClass {
		private int _index;
		private string _identifier;
		private string _name;
		private string _rawPrice;
		private string _localizedPrice;
		private string _action;
		private string _description;

		/// <summary>
		/// Constructor setting all values up
		/// </summary>
		public ProductClass(int inIndex, string inIdentifier, string inName, string inRawPrice, string inLocalizedPrice, string inAction) {
			_index = inIndex;
			_identifier = inIdentifier;
			_name = inName;
			_rawPrice = inRawPrice;
			_localizedPrice = inLocalizedPrice;
			_action = inAction;
			// Description is not a constructor argument, so it stays null until its setter assigns
			// it.
			_description = null;
		}

		public int Index {
			get { return _index; }
			set { _index = value; }
		}

		public string Identifier {
			get { return _identifier; }
			set { _identifier = value; }
		}

		public string Name {
			get { return _name; }
			set { _name = value; }
		}

		public string RawPrice {
			get { return _rawPrice; }
			set { _rawPrice = value; }
		}

		public string LocalizedPrice {
			get { return _localizedPrice; }
			set { _localizedPrice = value; }
		}

		public string Action {
			get { return _action; }
			set { _action = value; }
		}

		public string Description {
			get { return _description; }
			set { _description = value; }
		}

		override public string ToString() {
			// Lists every field except the description, for example "[_index=0 _identifier=…
			// _action=…]". Null fields print as nothing, because string concatenation treats null
			// as empty.
			return "[_index=" + _index + 
				   " _identifier=" + _identifier + 
				   " _name=" + _name + 
				   " _rawPrice=" + _rawPrice + 
				   " _localizedPrice=" + _localizedPrice + 
				   " _action=" + _action + "]";
		}
	}
}
