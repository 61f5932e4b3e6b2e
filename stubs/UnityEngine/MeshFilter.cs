// Stand-in for UnityEngine.MeshFilter: holds the object's mesh.
namespace UnityEngine
{
	public partial class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}
}
