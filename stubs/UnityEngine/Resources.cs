// Stand-in for the engine's resource loading and asset types, written for this project. It is
// not the engine. Resources.Load(path) reads Assets/Resources/<path>.<ext>: .prefab (a scene
// stand-in file, see SceneFile.cs) gives a GameObject outside the scene, .bytes/.txt a TextAsset,
// .png a blank Texture2D (or a Material holding it when a Material is asked for), .mat a Material,
// .wav a silent AudioClip (its length read from a RIFF header, 0 for an empty file). A path with
// no file gives null. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (s_Cache.TryGetValue((path, systemTypeInstance), out Object cached) && cached != null) return cached;
			string full = Path.Combine(Engine.ProjectRoot, "Assets", "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			Object asset = null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
			{
				asset = Read(file, systemTypeInstance);
				if (asset != null) break;
			}
			if (asset != null)
			{
				asset.name = Path.GetFileName(path);
				s_Cache[(path, systemTypeInstance)] = asset;
			}
			return asset;
		}

		static Object Read(string file, Type type)
		{
			Object asset;
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
			case ".prefab": asset = SceneFile.Load(file, false)[0]; break;
			case ".bytes":
			case ".txt": asset = new TextAsset(File.ReadAllBytes(file)); break;
			case ".png": asset = type == typeof(Material) ? new Material(new Texture2D(1, 1)) : (Object)new Texture2D(1, 1); break;
			case ".mat": asset = new Material(null); break;
			case ".wav": asset = new AudioClip(WavLength(File.ReadAllBytes(file))); break;
			default: return null;
			}
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		static float WavLength(byte[] b)
		{
			// Byte rate at 28, data size at 40 in a plain PCM RIFF header.
			if (b.Length < 44) return 0f;
			int byteRate = BitConverter.ToInt32(b, 28);
			return byteRate == 0 ? 0f : BitConverter.ToInt32(b, 40) / (float)byteRate;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<(string, Type), Object> pair in new List<KeyValuePair<(string, Type), Object>>(s_Cache))
				if (ReferenceEquals(pair.Value, assetToUnload)) s_Cache.Remove(pair.Key);
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class AsyncOperation { }

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		public TextAsset(byte[] bytes) { m_Bytes = bytes; }

		public byte[] bytes { get { return m_Bytes; } }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Material : Object
	{
		Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

		public Material(Texture mainTexture) { this.mainTexture = mainTexture; }

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		// Nothing is drawn, so the offset is not kept.
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
		public void SetTextureScale(string propertyName, Vector2 scale) { m_Scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { return m_Scales.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.one; }

		// A copy with its own texture settings, for Instantiate and Renderer.material.
		internal Material Copy()
		{
			Material m = (Material)CloneAsset();
			m.m_Scales = new Dictionary<string, Vector2>(m_Scales);
			return m;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(float length) { this.length = length; }

		public float length { get; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public int vertexCount { get { return vertices.Length; } }

		public Bounds bounds { get; set; }

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
		}
	}
}
