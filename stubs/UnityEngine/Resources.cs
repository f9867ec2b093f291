// Stand-in for UnityEngine.Resources (Unity engine): text assets are the files under
// Assets/Resources (.txt, .bytes, .json), prefabs the .prefab descriptions there (see Prefab); art
// (textures, sprites, sounds, fonts, skins, materials...) is a blank placeholder named after its
// path. Art loaded without a type needs an empty placeholder file there (.png a texture, .ogg a
// sound).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		private static readonly string[] textExtensions = { ".txt", ".bytes", ".json", ".xml", ".csv" };
		private static readonly Dictionary<string, Type> artExtensions = new Dictionary<string, Type> { { ".png", typeof(Texture2D) }, { ".ogg", typeof(AudioClip) } };
		private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static void ClearCache() { cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type) {
			string key = type.FullName + ":" + path;
			Object found;
			if (cache.TryGetValue(key, out found) && found) return found;
			found = Find(path, type);
			if (found != null) cache[key] = found;
			return found;
		}

		public static T[] LoadAll<T>(string path) where T : Object {
			List<T> all = new List<T>();
			string dir = Path.Combine(Root, path);
			if (Directory.Exists(dir)) {
				foreach (string file in Directory.GetFiles(dir)) {
					T item = Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(file)).Replace('\\', '/'));
					if (item != null) all.Add(item);
				}
			}
			return all.ToArray();
		}

		public static Object[] LoadAll(string path) { return LoadAll<Object>(path); }

		public static void UnloadUnusedAssets() {}

		private static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

		private static Object Find(string path, Type type) {
			string basePath = Path.Combine(Root, path);
			if (type.IsAssignableFrom(typeof(TextAsset))) {
				foreach (string ext in textExtensions) {
					if (File.Exists(basePath + ext)) return new TextAsset(File.ReadAllBytes(basePath + ext)) { name = Path.GetFileName(path) };
				}
			}
			if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(basePath + ".prefab")) return Prefab.Load(basePath + ".prefab");
			if (type == typeof(Object)) {
				// Loaded without a type, art is known by its placeholder file's extension.
				foreach (KeyValuePair<string, Type> art in artExtensions) {
					if (File.Exists(basePath + art.Key)) return Find(path, art.Value);
				}
			}
			if (typeof(Art).IsAssignableFrom(type) && !type.IsAbstract) {
				Art art = (Art)Activator.CreateInstance(type);
				art.name = path;
				return art;
			}
			return null;
		}
	}

	public class TextAsset : Object {
		private readonly byte[] data;
		public TextAsset(byte[] data) { this.data = data; }
		public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text); }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
	}

	/// <summary>A blank placeholder for art that this stand-in does not render; named after its path.</summary>
	public abstract class Art : Object {}

	public class Texture : Art {
		public virtual int width { get { return 64; } }
		public virtual int height { get { return 64; } }
	}

	/// <summary>A texture that a camera renders into; nothing is rendered here.</summary>
	public class RenderTexture : Texture {
		public static RenderTexture active;
		public int antiAliasing = 1;
		public RenderTexture(int width, int height, int depth) {}
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture {
		public Texture2D() {}
		public Texture2D(int width, int height) {}
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {}
		public void ReadPixels(Rect source, int destX, int destY) {}
		/// <summary>A blank texture encodes to no bytes here.</summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
		public byte[] EncodeToJPG() { return new byte[0]; }
		public void Apply(bool updateMipmaps) {}
		public static Texture2D whiteTexture { get { return new Texture2D { name = "white" }; } }
		public void Apply() {}
	}

	public class AudioClip : Art {
		public float length { get { return 1f; } }
	}

	public class Font : Art {}

	public class Material : Art {
		public Texture mainTexture;
		public Color color = Color.white;
		public Material() {}
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; color = source.color; }
	}
}

namespace UnityEngine {
	public class Sprite : Art {
		public Texture2D texture { get { return new Texture2D { name = name }; } }
	}
}
