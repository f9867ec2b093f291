// Stand-in for Unity's renderers (Unity engine): nothing is drawn; the materials are kept.
namespace UnityEngine {
	public class Renderer : Component {
		private Material[] materialList = { new Material { name = "Default-Material" } };
		public bool enabled = true;
		public Material material { get { return materialList[0]; } set { materialList[0] = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return materialList; } set { materialList = value; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public class MeshRenderer : Renderer {}
}
