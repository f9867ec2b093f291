// Stand-ins for Unity's inspector and editor attributes (Unity engine): markers only.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute {}
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute {}
	/// <summary>
	/// These constructors drop their arguments, whereas Unity's attributes keep them in fields,
	/// such as the header text or a range's min and max.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) {} }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) {} }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) {} }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() {} public SpaceAttribute(float height) {} }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) {} }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute {}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) {} }
}
