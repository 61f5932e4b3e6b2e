// Stand-in for UnityEngine.Renderer, MeshRenderer and SpriteRenderer: they hold their materials, nothing is drawn.
namespace UnityEngine
{
	/// <summary>
	/// sharedMaterial is shared with every copy of the object; reading material gives this renderer its own instance.
	/// </summary>
	public partial class Renderer : Component
	{
		private Material _sharedMaterial = new Material();
		private bool _hasOwnMaterial;

		public Material sharedMaterial
		{
			get { return _sharedMaterial; }
		}

		public Material material
		{
			get
			{
				if (!_hasOwnMaterial && _sharedMaterial != null)
				{
					_sharedMaterial = new Material(_sharedMaterial);
					_hasOwnMaterial = true;
				}
				return _sharedMaterial;
			}
		}
	}

	public partial class MeshRenderer : Renderer
	{
	}

	public partial class SpriteRenderer : Renderer
	{
		public Sprite sprite
		{
			set { }
		}
		public Color color { get; set; } = Color.white;
	}
}
