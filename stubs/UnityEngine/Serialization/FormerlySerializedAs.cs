// Stand-in for UnityEngine.Serialization (Unity engine): an inspector attribute with no effect here.
namespace UnityEngine.Serialization {
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class FormerlySerializedAsAttribute : System.Attribute {
		public FormerlySerializedAsAttribute(string oldName) {}
	}
}
