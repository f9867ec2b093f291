// Stand-in for Unity's editor gizmos (Unity engine): only the editor draws them, so nothing is drawn.
namespace UnityEngine {
	public static class Gizmos {
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) {}
		public static void DrawWireSphere(Vector3 center, float radius) {}
	}
}
