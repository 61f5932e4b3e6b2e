// Stand-in for UnityEngine.UI.Image: a UI picture; holds its sprite.
namespace UnityEngine.UI
{
	public partial class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}
}
