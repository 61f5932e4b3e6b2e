// Stand-in for UnityEngine.Sprite: only its rectangle; art is a blank placeholder.
namespace UnityEngine
{
	public partial class Sprite : Object
	{
		public Rect rect { get; set; }
	}
}
