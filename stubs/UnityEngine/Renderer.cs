// Stand-in for Unity's renderers (Unity engine): nothing is drawn; the materials are kept.
namespace UnityEngine {
	public class Renderer : Component {
		private Material[] materialList = { new Material { name = "Default-Material" } };
		public bool enabled = true;
		public Material material { get { return materialList[0]; } set { materialList[0] = value; } }
		public Material[] materials { get { return materialList; } set { materialList = value; } }
		/// <summary>
		/// Unity bounds the rendered mesh in world space; this stub gives a box at the position
		/// sized by local scale.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public class MeshRenderer : Renderer {}

	/// <summary>A mesh keeps its vertices; nothing is drawn.</summary>
	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Bounds bounds { get; private set; }
		public void RecalculateBounds() {
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (Vector3 v in vertices) {
				min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
				max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) / 2, max - min);
		}
	}

	public class MeshFilter : Component {
		public Mesh mesh = new Mesh();
	}
}
