// Stand-in for UnityEngine.UI.Graphic: the base of drawn UI elements; only the colour is kept (nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract partial class Graphic : UIBehaviour
	{
		private Color _color = Color.white;

		public virtual Color color
		{
			get { return _color; }
			set { _color = value; }
		}
	}
}
