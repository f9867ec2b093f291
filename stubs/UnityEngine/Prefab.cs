// Stand-in for Unity's prefab assets (Unity engine): a prefab is a plain JSON description under
// Assets/Resources (<path>.prefab) of its objects (name, tag, layer, active, position, rotation in
// degrees, scale), their components by class name with the field values to set, and its children.
// The stand-in builds it once, by reflection, as a template that Instantiate copies.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	internal static class Prefab {
		private static readonly System.Collections.Generic.Dictionary<string, Type> componentTypes = new System.Collections.Generic.Dictionary<string, Type>();

		internal static GameObject Load(string file) {
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file))) {
				JsonElement root = doc.RootElement;
				return Engine.BuildTemplate(() => Build(root, null, Path.GetFileNameWithoutExtension(file)));
			}
		}

		private static GameObject Build(JsonElement description, Transform parent, string defaultName) {
			GameObject go = new GameObject(Text(description, "name") ?? defaultName);
			go.tag = Text(description, "tag") ?? go.tag;
			JsonElement value;
			if (description.TryGetProperty("layer", out value)) go.layer = value.GetInt32();
			if (parent != null) go.transform.SetParent(parent, false);
			if (description.TryGetProperty("position", out value)) go.transform.localPosition = (Vector3)Convert(value, typeof(Vector3));
			if (description.TryGetProperty("rotation", out value)) go.transform.localRotation = Quaternion.Euler((Vector3)Convert(value, typeof(Vector3)));
			if (description.TryGetProperty("scale", out value)) go.transform.localScale = (Vector3)Convert(value, typeof(Vector3));
			if (description.TryGetProperty("components", out value)) {
				foreach (JsonElement component in value.EnumerateArray()) AddComponent(go, component);
			}
			if (description.TryGetProperty("children", out value)) {
				foreach (JsonElement child in value.EnumerateArray()) Build(child, go.transform, "GameObject");
			}
			if (description.TryGetProperty("active", out value) && !value.GetBoolean()) go.SetActive(false);
			return go;
		}

		private static void AddComponent(GameObject go, JsonElement description) {
			string typeName = Text(description, "type");
			Type type;
			if (!componentTypes.TryGetValue(typeName, out type)) {
				componentTypes[typeName] = type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
					.FirstOrDefault(t => typeof(Component).IsAssignableFrom(t) && (t.FullName == typeName || t.Name == typeName));
			}
			if (type == null) throw new InvalidOperationException("No component class " + typeName);
			Component component = go.GetComponent(type) ?? go.AddComponent(type);
			foreach (JsonProperty property in description.EnumerateObject()) {
				if (property.Name == "type") continue;
				FieldInfo field = type.GetField(property.Name);
				PropertyInfo prop = type.GetProperty(property.Name);
				if (field != null) field.SetValue(component, Convert(property.Value, field.FieldType));
				else if (prop != null) prop.SetValue(component, Convert(property.Value, prop.PropertyType));
				else throw new InvalidOperationException(typeName + " has no member " + property.Name);
			}
		}

		private static object Convert(JsonElement value, Type type) {
			if (type == typeof(Vector3)) { float[] v = value.EnumerateArray().Select(e => e.GetSingle()).ToArray(); return new Vector3(v[0], v[1], v[2]); }
			if (type == typeof(Color)) { float[] v = value.EnumerateArray().Select(e => e.GetSingle()).ToArray(); return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1); }
			if (type.IsEnum) return Enum.Parse(type, value.GetString());
			if (type == typeof(string)) return value.GetString();
			if (type == typeof(bool)) return value.GetBoolean();
			if (typeof(Art).IsAssignableFrom(type)) { Art art = (Art)Activator.CreateInstance(type); art.name = value.GetString(); return art; }
			return System.Convert.ChangeType(value.GetDouble(), type);
		}

		private static string Text(JsonElement description, string name) {
			JsonElement value;
			return description.TryGetProperty(name, out value) ? value.GetString() : null;
		}
	}
}
