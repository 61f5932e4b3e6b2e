// Stand-in for UnityEngine.UI.Scrollbar: a position in [0, 1].
namespace UnityEngine.UI
{
	public partial class Scrollbar : Selectable
	{
		private float _value;

		public float value
		{
			get { return _value; }
			set { _value = Mathf.Clamp01(value); }
		}
	}
}
