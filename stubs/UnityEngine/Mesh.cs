// Stand-in for UnityEngine.Mesh: the vertex, uv and triangle arrays (copied in and out, as Unity does); normals are not kept.
namespace UnityEngine
{
	public partial class Mesh : Object
	{
		private Vector3[] _vertices = new Vector3[0];
		private Vector2[] _uv = new Vector2[0];
		private int[] _triangles = new int[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])_vertices.Clone(); }
			set { _vertices = (Vector3[])value.Clone(); }
		}

		public Vector3[] normals
		{
			set { }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])_uv.Clone(); }
			set { _uv = (Vector2[])value.Clone(); }
		}

		public int[] triangles
		{
			get { return (int[])_triangles.Clone(); }
			set { _triangles = (int[])value.Clone(); }
		}
	}
}
