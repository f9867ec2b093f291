// Stand-ins for Unity's animation and lighting components (Unity engine): the Animator keeps its
// parameters and its state does not advance; a light keeps its settings.
using System.Collections.Generic;

namespace UnityEngine {
	public class RuntimeAnimatorController : Object {}

	public struct AnimatorStateInfo {
		internal string stateName;
		public bool IsName(string name) { return stateName == name; }
	}

	public class Animator : Behaviour {
		private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		public RuntimeAnimatorController runtimeAnimatorController;
		/// <summary>
		/// On .NET Core, string.GetHashCode changes from one process to the next, so these ids hold
		/// only within a run, unlike Unity's fixed hashes.
		/// </summary>
		public static int StringToHash(string name) { return name.GetHashCode(); }
		public void SetBool(int id, bool value) { parameters[id] = value; }
		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public bool GetBool(int id) { object v; return parameters.TryGetValue(id, out v) && (bool)v; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public void SetFloat(int id, float value) { parameters[id] = value; }
		public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
	}

	public class AnimationCurve {
		/// <summary>
		/// Gives the time itself whatever the curve, where Unity evaluates the curve's keys.
		/// </summary>
		public float Evaluate(float time) { return time; }
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour {
		public LightShadows shadows;
		public float intensity = 1f;
		public Color color = Color.white;
	}
}
