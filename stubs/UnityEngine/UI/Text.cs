// Stand-in for UnityEngine.UI.Text: a UI label; holds its text.
namespace UnityEngine.UI
{
	public partial class Text : Graphic
	{
		private string _text = "";

		/// <summary>
		/// null is kept as "", as Unity does.
		/// </summary>
		public virtual string text
		{
			get { return _text; }
			set { _text = value ?? ""; }
		}
	}
}
