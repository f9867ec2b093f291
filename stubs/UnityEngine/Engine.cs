// Stand-in for the Unity engine's player loop (not a Unity class): the host registers scene
// builders, loads the first scene and steps frames. Lifecycle messages are called by name on the
// most derived class; coroutines, destruction and scene loads run as Unity orders them in a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>
		/// Unity's frame length follows the device, while Run cuts time into fixed frames of this
		/// length, rounding up: Run(0.51f) gives 15.3, so 16 Steps.
		/// </summary>
		public const float FrameStep = 1f / 30f;

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		private static readonly List<KeyValuePair<string, bool>> sceneQueue = new List<KeyValuePair<string, bool>>();
		private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		private static readonly List<string> sceneNames = new List<string>();
		private static readonly List<Component> pendingWake = new List<Component>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static readonly List<string> loadedScenes = new List<string>();
		private static int deferDepth;
		private static int templateDepth;

		/// <summary>Called with each scene name when the engine loads it.</summary>
		public static event Action<string, bool> SceneLoaded;

		/// <summary>Called at the end of each frame.</summary>
		public static event Action FrameDone;

		public static string loadedSceneName { get; private set; }

		public static void RegisterScene(string name, Action builder) {
			builders[name] = builder;
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
		}

		internal static int SceneIndex(string name) { return sceneNames.IndexOf(name); }
		internal static string SceneName(int index) { return index >= 0 && index < sceneNames.Count ? sceneNames[index] : null; }
		internal static bool IsLoaded(string name) { return loadedScenes.Contains(name); }

		/// <summary>Destroys every object and clears the engine's state (a fresh start of the player).</summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToList()) DestroyNow(go, false);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); sceneQueue.Clear();
			pendingWake.Clear(); loadedScenes.Clear(); deferDepth = 0; templateDepth = 0; loadedSceneName = null;
			Time.ResetClock();
			Input.Reset();
			Physics.Reset();
			GUI.ResetScreen();
			Resources.ClearCache();
			PlayerPrefs.Reload();
		}

		/// <summary>Loads the first scene at once, as the player does at launch.</summary>
		public static void Start(string sceneName) {
			LoadScene(sceneName, false);
			ProcessSceneLoads();
		}

		/// <summary>Runs one frame.</summary>
		public static void Step() {
			Time.Advance();
			Input.BeginFrame();
			foreach (MonoBehaviour mb in behaviours.ToList()) {
				if (Live(mb) && !mb.started) { mb.started = true; Invoke(mb, "Start", null); }
			}
			Physics.Simulate();
			Call("Update");
			RunCoroutines(false);
			Call("LateUpdate");
			GUI.BeginFrame();
			// OnGUI runs once per frame here, while Unity calls it for each GUI event, at least
			// once for layout and once for repaint.
			Call("OnGUI");
			GUI.EndFrame();
			RunCoroutines(true);
			// Queued destroys run after OnGUI and the end-of-frame coroutines, which is later than
			// in Unity, where destruction follows the Update loop and comes before rendering.
			ProcessDestroys();
			ProcessSceneLoads();
			if (FrameDone != null) FrameDone();
		}

		public static void Run(float seconds) {
			int frames = Mathf.CeilToInt(seconds / FrameStep);
			for (int i = 0; i < frames; i++) Step();
		}

		internal static IEnumerable<GameObject> SceneObjects() {
			return objects.Where(g => !g.destroyed && !g.isTemplate).ToList();
		}

		private static bool Live(MonoBehaviour mb) {
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		private static void Call(string message) {
			foreach (MonoBehaviour mb in behaviours.ToList()) {
				if (Live(mb) && mb.started) Invoke(mb, message, null);
			}
		}

		internal static void Register(GameObject go) {
			objects.Add(go);
			if (templateDepth > 0) go.isTemplate = true;
		}

		/// <summary>Builds an object that is kept out of the scene (a prefab): nothing in it wakes.</summary>
		public static T BuildTemplate<T>(Func<T> build) {
			templateDepth++;
			try { return build(); } finally { templateDepth--; }
		}

		internal static void ComponentAdded(Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c.gameObject.isTemplate) return;
			behaviours.Add(mb);
			if (deferDepth > 0) pendingWake.Add(mb);
			else Wake(mb);
		}

		private static void Wake(MonoBehaviour mb) {
			if (mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Invoke(mb, "Awake", null);
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Invoke(mb, "OnEnable", null);
		}

		private static void BeginDefer() { deferDepth++; }

		private static void EndDefer() {
			if (--deferDepth > 0) return;
			while (pendingWake.Count > 0) {
				List<Component> wake = pendingWake.ToList();
				pendingWake.Clear();
				foreach (MonoBehaviour mb in wake) Wake(mb);
			}
		}

		internal static void ActiveChanged(GameObject go, bool nowActive) {
			if (go.isTemplate) return;
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) {
				if (nowActive) {
					if (!mb.gameObject.activeInHierarchy) continue;
					if (!mb.awoken) Wake(mb);
					else if (mb.enabled) Invoke(mb, "OnEnable", null);
				} else if (mb.awoken && mb.enabled) {
					Invoke(mb, "OnDisable", null);
					StopCoroutines(mb);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b, bool value) {
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !mb.awoken) return;
			Invoke(mb, value ? "OnEnable" : "OnDisable", null);
		}

		/// <summary>Calls a message by name on the most derived class that declares it.</summary>
		public static object Invoke(Component c, string name, object arg) {
			MethodInfo m = FindMethod(c.GetType(), name, arg != null);
			if (m == null) return null;
			try {
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		private static MethodInfo FindMethod(Type type, string name, bool withArg) {
			string key = type.FullName + ":" + name + ":" + withArg;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType) {
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(mi => mi.Name == name && mi.GetParameters().Length <= 1).OrderBy(mi => mi.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1).ToArray();
				if (candidates.Length > 0) { found = candidates[0]; break; }
			}
			methods[key] = found;
			return found;
		}

		// Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine co = new Coroutine(owner, routine);
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		internal static void StopCoroutine(Coroutine co) {
			if (co == null) return;
			co.finished = true;
			coroutines.Remove(co);
		}

		internal static void StopCoroutine(IEnumerator routine) {
			foreach (Coroutine co in coroutines.Where(c => c.stack.Contains(routine)).ToList()) StopCoroutine(co);
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			foreach (Coroutine co in coroutines.Where(c => c.owner == owner).ToList()) StopCoroutine(co);
		}

		private static void RunCoroutines(bool endOfFrame) {
			foreach (Coroutine co in coroutines.ToList()) {
				if (co.finished) continue;
				if (co.owner.destroyed) { StopCoroutine(co); continue; }
				if (!Ready(co, endOfFrame)) continue;
				Resume(co);
			}
		}

		private static bool Ready(Coroutine co, bool endOfFrame) {
			object w = co.waitingOn;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is float) return Time.time >= (float)w;
			if (w is Coroutine) return ((Coroutine)w).finished;
			if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
			if (w is int) return Time.frameCount > (int)w;
			return true;
		}

		private static void Resume(Coroutine co) {
			co.waitingOn = null;
			while (co.stack.Count > 0) {
				IEnumerator top = co.stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					Debug.LogException(e);
					StopCoroutine(co);
					return;
				}
				if (co.finished) return;
				if (!more) { co.stack.Pop(); continue; }
				object current = top.Current;
				if (current is CustomYieldInstruction) {
					if (!((CustomYieldInstruction)current).keepWaiting) continue;
					co.waitingOn = current;
				} else if (current is IEnumerator) {
					co.stack.Push((IEnumerator)current);
					continue;
				} else if (current is WaitForSeconds) {
					co.waitingOn = Time.time + ((WaitForSeconds)current).seconds;
				} else if (current is Coroutine || current is WaitForEndOfFrame) {
					co.waitingOn = current;
				} else {
					co.waitingOn = Time.frameCount;
				}
				return;
			}
			co.finished = true;
			coroutines.Remove(co);
		}

		// Destruction

		internal static void QueueDestroy(Object obj, float delay) {
			if (obj == null) return;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		private static void ProcessDestroys() {
			foreach (KeyValuePair<Object, float> entry in destroyQueue.ToList()) {
				if (entry.Value > Time.time) continue;
				destroyQueue.Remove(entry);
				DestroyNow(entry.Key);
			}
		}

		internal static void DestroyNow(Object obj) { DestroyNow(obj, true); }

		private static void DestroyNow(Object obj, bool notify) {
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject, notify);
				bool wasActive = go.activeInHierarchy;
				foreach (Component c in go.components.ToList()) DestroyComponent(c, notify, wasActive);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null && !(comp is Transform)) {
				DestroyComponent(comp, notify, comp.gameObject.activeInHierarchy);
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}

		private static void DestroyComponent(Component c, bool notify, bool wasActive) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) {
				if (notify && mb.awoken && mb.enabled && wasActive) Invoke(mb, "OnDisable", null);
				if (notify && mb.awoken) Invoke(mb, "OnDestroy", null);
				StopCoroutines(mb);
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		// Scenes

		internal static void LoadScene(string name, bool additive) {
			sceneQueue.Add(new KeyValuePair<string, bool>(name, additive));
		}

		private static void ProcessSceneLoads() {
			while (sceneQueue.Count > 0) {
				KeyValuePair<string, bool> load = sceneQueue[0];
				sceneQueue.RemoveAt(0);
				Action builder;
				if (!builders.TryGetValue(load.Key, out builder)) {
					Debug.LogError("Scene '" + load.Key + "' couldn't be loaded because it has not been added to the build settings");
					continue;
				}
				if (!load.Value) {
					foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad)) DestroyNow(go);
					loadedSceneName = load.Key;
					loadedScenes.Clear();
					Time.LevelLoaded();
				}
				loadedScenes.Add(load.Key);
				if (SceneLoaded != null) SceneLoaded(load.Key, load.Value);
				BeginDefer();
				try { builder(); } finally { EndDefer(); }
				// The index passed is the scene's place in RegisterScene order, where Unity passes
				// the scene's build-settings index.
				int index = SceneIndex(load.Key);
				foreach (MonoBehaviour mb in behaviours.ToList()) if (Live(mb)) Invoke(mb, "OnLevelWasLoaded", index);
			}
		}

		// Instantiate

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent) {
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// An Object that is neither a GameObject nor a Component comes back as the same
			// instance, where Unity's Instantiate returns a copy.
			if (source == null) return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			BeginDefer();
			try {
				GameObject copy = CloneHierarchy(source, map);
				copy.name = source.name + "(Clone)";
				foreach (Object o in map.Values.ToList()) if (o is Component && !(o is Transform)) Remap((Component)o, map);
				if (parent != null) copy.transform.SetParent(parent, false);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
				Object result;
				map.TryGetValue(original, out result);
				return result;
			} finally {
				EndDefer();
			}
		}

		private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			if (!source.activeSelf) copy.SetActive(false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Transform child in source.transform.children) {
				GameObject childCopy = CloneHierarchy(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
			}
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) continue;
				// Every field is copied, private or not, and a reference field that is not an
				// Object, or an array or list of Objects, stays shared with the source, whereas
				// Unity's Instantiate copies only serialized fields and deep-copies them.
				Component cc = c.ShallowCopy();
				cc.gameObjectRef = copy;
				cc.destroyed = false;
				MonoBehaviour mb = cc as MonoBehaviour;
				if (mb != null) { mb.awoken = false; mb.started = false; }
				map[c] = cc;
				copy.components.Add(cc);
			}
			foreach (Component cc in copy.components.ToList()) if (!(cc is Transform)) ComponentAdded(cc);
			return copy;
		}

		private static void Remap(Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped)) f.SetValue(c, mapped);
					else if (value is Array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType())) {
						Array copy = (Array)((Array)value).Clone();
						for (int i = 0; i < copy.Length; i++) {
							Object item = copy.GetValue(i) as Object;
							if (item != null && map.TryGetValue(item, out mapped)) copy.SetValue(mapped, i);
						}
						f.SetValue(c, copy);
					} else if (value is IList && f.FieldType.IsGenericType && typeof(Object).IsAssignableFrom(f.FieldType.GetGenericArguments()[0])) {
						IList copy = (IList)Activator.CreateInstance(f.FieldType);
						foreach (object item in (IList)value) copy.Add(item is Object && map.TryGetValue((Object)item, out mapped) ? mapped : item);
						f.SetValue(c, copy);
					}
				}
			}
		}
	}
}
