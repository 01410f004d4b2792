// Stand-in for the engine's scene and prefab files, written for this project. It is not the
// engine's format. A scene or prefab stand-in is a text file of JSON objects, one per object of
// the scene, one after another (an object may span lines; // comments are skipped):
//   {"path":"GUIGroup/Title/LogoPanel", "active":false, "tag":"Enemy", "layer":8,
//    "pos":[x,y,z], "rot":[ex,ey,ez], "scale":[x,y,z], "prefab":"Data/Parameter",
//    "c":["BoxCollider", {"type":"Animation", "clips":[{"name":"in","length":0.5}]}]}
// A missing parent is made empty and active; an object is as active as its parent unless it
// says "active". "prefab" makes the object a copy of Assets/Resources/<prefab>.prefab (its
// children join the file's paths). Component members are set by name (fields of any visibility,
// or properties with a setter). Values: numbers, strings, enums by name, [x,y(,z(,w))] for
// vectors, colours, rects and Euler rotations, arrays, objects for serializable classes and for
// assets made in place (an AnimationClip), "/a/b" for an object of the same file (or its
// component of the member's type) and "res:Path" for Resources.Load(Path).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	static class SceneFile
	{
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// Builds the objects of the file; objects of a prefab (inScene false) stay out of the scene.
		internal static List<GameObject> Load(string file, bool inScene)
		{
			Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
			List<GameObject> made = new List<GameObject>();
			List<(Component, JsonElement)> pending = new List<(Component, JsonElement)>();
			List<JsonDocument> docs = new List<JsonDocument>();
			Utf8JsonReader reader = new Utf8JsonReader(File.ReadAllBytes(file), new JsonReaderOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip, AllowMultipleValues = true });
			while (true)
			{
				JsonDocument doc;
				try
				{
					if (!reader.Read()) break;
					doc = JsonDocument.ParseValue(ref reader);
				}
				catch (JsonException e) { throw new FormatException(file + ": " + e.Message); }
				docs.Add(doc);
				JsonElement o = doc.RootElement;
				string path = o.GetProperty("path").GetString().Trim('/');
				GameObject go = o.TryGetProperty("prefab", out JsonElement prefab)
					? Place(path, prefab.GetString(), byPath, made, inScene)
					: Make(path, byPath, made, inScene);
				foreach (JsonProperty p in o.EnumerateObject())
				{
					switch (p.Name)
					{
					case "active": go.m_Active = p.Value.GetBoolean(); break;
					case "tag": go.tag = p.Value.GetString(); break;
					case "layer": go.layer = p.Value.GetInt32(); break;
					case "pos": go.transform.localPosition = (Vector3)Convert(p.Value, typeof(Vector3), null); break;
					case "rot": go.transform.localRotation = (Quaternion)Convert(p.Value, typeof(Quaternion), null); break;
					case "scale": go.transform.localScale = (Vector3)Convert(p.Value, typeof(Vector3), null); break;
					case "c":
						foreach (JsonElement c in p.Value.EnumerateArray())
						{
							string typeName = c.ValueKind == JsonValueKind.String ? c.GetString() : c.GetProperty("type").GetString();
							Component comp = Add(go, FindType(typeName));
							if (c.ValueKind == JsonValueKind.Object) pending.Add((comp, c));
						}
						break;
					}
				}
			}
			// Members are set once every object exists, so references may point forward.
			foreach ((Component comp, JsonElement c) in pending) SetMembers(comp, c, byPath);
			foreach (JsonDocument d in docs) d.Dispose();
			return made;
		}

		// A copy of a prefab standing at path; its objects join the file's paths.
		static GameObject Place(string path, string prefab, Dictionary<string, GameObject> byPath, List<GameObject> made, bool inScene)
		{
			GameObject source = Resources.Load(prefab, typeof(GameObject)) as GameObject;
			if (source == null) throw new ArgumentException("no prefab " + prefab);
			int cut = path.LastIndexOf('/');
			GameObject parent = cut < 0 ? null : Make(path.Substring(0, cut), byPath, made, inScene);
			GameObject go = Cloner.Copy(source, inScene);
			go.name = path.Substring(cut + 1);
			if (parent != null)
			{
				go.transform.m_Parent = parent.transform;
				parent.transform.m_Children.Add(go.transform);
			}
			foreach (GameObject g in go.Subtree())
			{
				string sub = g == go ? path : byPathOf(g, go, path);
				byPath[sub] = g;
				made.Add(g);
			}
			return go;
		}

		static string byPathOf(GameObject g, GameObject root, string rootPath)
		{
			StringBuilder sb = new StringBuilder();
			for (Transform t = g.transform; t != root.transform; t = t.parent) sb.Insert(0, "/" + t.name);
			return rootPath + sb;
		}

		static GameObject Make(string path, Dictionary<string, GameObject> byPath, List<GameObject> made, bool inScene)
		{
			path = path.Trim('/');
			if (byPath.TryGetValue(path, out GameObject found)) return found;
			int cut = path.LastIndexOf('/');
			GameObject parent = cut < 0 ? null : Make(path.Substring(0, cut), byPath, made, inScene);
			GameObject go = new GameObject(path.Substring(cut + 1), inScene);
			if (parent != null)
			{
				// A child takes its parent's flag unless its own line says otherwise.
				go.m_Active = parent.m_Active;
				go.transform.m_Parent = parent.transform;
				parent.transform.m_Children.Add(go.transform);
			}
			byPath[path] = go;
			made.Add(go);
			return go;
		}

		// Adds without waking: the loader wakes the scene once it is whole.
		static Component Add(GameObject go, Type type)
		{
			if (type == typeof(Transform)) return go.transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			return c;
		}

		internal static Type FindType(string name)
		{
			if (s_Types.TryGetValue(name, out Type t)) return t;
			foreach (Type candidate in typeof(SceneFile).Assembly.GetTypes())
			{
				if (candidate.Name == name && typeof(Component).IsAssignableFrom(candidate)) { t = candidate; break; }
			}
			if (t == null) throw new ArgumentException("no component type " + name);
			s_Types[name] = t;
			return t;
		}

		// "type" names the component on a component's own object; inside values it is a member.
		static void SetMembers(object target, JsonElement o, Dictionary<string, GameObject> byPath)
		{
			foreach (JsonProperty p in o.EnumerateObject())
			{
				if (p.Name == "type" && target is Component) continue;
				SetMember(target, p.Name, p.Value, byPath);
			}
		}

		static void SetMember(object target, string member, JsonElement value, Dictionary<string, GameObject> byPath)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(member, Members | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, Convert(value, f.FieldType, byPath)); return; }
				PropertyInfo p = t.GetProperty(member, Members | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(target, Convert(value, p.PropertyType, byPath)); return; }
			}
			throw new ArgumentException(target.GetType().Name + " has no member " + member);
		}

		static float[] Numbers(JsonElement v)
		{
			float[] n = new float[v.GetArrayLength()];
			int i = 0;
			foreach (JsonElement e in v.EnumerateArray()) n[i++] = e.GetSingle();
			return n;
		}

		internal static object Convert(JsonElement v, Type type, Dictionary<string, GameObject> byPath)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (type == typeof(string)) return v.GetString();
			if (type == typeof(bool)) return v.ValueKind == JsonValueKind.Number ? v.GetInt32() != 0 : v.GetBoolean();
			if (type == typeof(int)) return v.GetInt32();
			if (type == typeof(float)) return v.GetSingle();
			if (type == typeof(double)) return v.GetDouble();
			if (type == typeof(long)) return v.GetInt64();
			if (type.IsEnum) return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(type, v.GetInt32()) : Enum.Parse(type, v.GetString().Replace('|', ','));
			if (type == typeof(LayerMask)) return (LayerMask)v.GetInt32();
			if (type == typeof(Vector2)) { float[] n = Numbers(v); return new Vector2(n[0], n[1]); }
			if (type == typeof(Vector3)) { float[] n = Numbers(v); return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f); }
			if (type == typeof(Vector4)) { float[] n = Numbers(v); return new Vector4(n[0], n[1], n[2], n[3]); }
			if (type == typeof(Color)) { float[] n = Numbers(v); return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f); }
			if (type == typeof(Rect)) { float[] n = Numbers(v); return new Rect(n[0], n[1], n[2], n[3]); }
			if (type == typeof(Quaternion))
			{
				float[] n = Numbers(v);
				return n.Length == 4 ? new Quaternion(n[0], n[1], n[2], n[3]) : Quaternion.Euler(n[0], n[1], n[2]);
			}
			if (type.IsArray)
			{
				Type e = type.GetElementType();
				Array a = Array.CreateInstance(e, v.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in v.EnumerateArray()) a.SetValue(Convert(item, e, byPath), i++);
				return a;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in v.EnumerateArray()) list.Add(Convert(item, type.GetGenericArguments()[0], byPath));
				return list;
			}
			if (typeof(Object).IsAssignableFrom(type) && v.ValueKind == JsonValueKind.String) return Reference(v.GetString(), type, byPath);
			if (v.ValueKind == JsonValueKind.Object)
			{
				object o = Activator.CreateInstance(type, true);
				SetMembers(o, v, byPath);
				return o;
			}
			throw new ArgumentException("cannot read " + v + " as " + type.Name);
		}

		static object Reference(string text, Type type, Dictionary<string, GameObject> byPath)
		{
			GameObject go;
			if (text.StartsWith("res:"))
			{
				Object asset = Resources.Load(text.Substring(4), typeof(Component).IsAssignableFrom(type) ? typeof(GameObject) : type);
				if (asset == null) throw new ArgumentException("no resource " + text);
				go = asset as GameObject;
				if (go == null) return asset;
			}
			else if (byPath == null || !byPath.TryGetValue(text.Trim('/'), out go))
			{
				throw new ArgumentException("no object " + text);
			}
			if (type == typeof(GameObject) || type == typeof(Object)) return go;
			return go.GetComponent(type);
		}
	}

	// Instantiate: a deep copy of a hierarchy and its components' serialized fields (public or
	// [SerializeField], and the stand-in's own engine types whole); references into the copied
	// hierarchy point at the copies.
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly object Skip = new object();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) return original is Material m ? m.Copy() : original.CloneAsset();
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(source, true, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (GameObject go in new List<GameObject>(copy.Subtree())) Engine.AwakeObject(go);
			return original is Component ? (Object)map[original] : copy;
		}

		internal static GameObject Copy(GameObject source, bool inScene)
		{
			return Copy(source, inScene, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
		}

		// The copied hierarchy, not yet awake; in the scene when inScene.
		static GameObject Copy(GameObject source, bool inScene, Dictionary<object, object> map)
		{
			GameObject copy = Tree(source, null, map);
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
			{
				if (pair.Key is Component from && !(from is Transform))
				{
					Component to = (Component)pair.Value;
					CopyFields(from, to, from.GetType(), map);
					to.OnCloned(from);
				}
			}
			if (inScene) foreach (GameObject go in new List<GameObject>(copy.Subtree())) Engine.Register(go);
			return copy;
		}

		static GameObject Tree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.layer = source.layer;
			go.m_Active = source.m_Active;
			Transform t = go.transform;
			t.m_LocalPosition = source.transform.m_LocalPosition;
			t.m_LocalRotation = source.transform.m_LocalRotation;
			t.m_LocalScale = source.transform.m_LocalScale;
			if (parent != null)
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			map[source] = go;
			map[source.transform] = t;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Removed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = go;
				go.m_Components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.m_Children) Tree(child.gameObject, t, map);
			return go;
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsNotSerialized) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false) || f.DeclaringType.Namespace == "UnityEngine";
		}

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!Serialized(f)) continue;
					object v = Copy(f.GetValue(from), map);
					if (v != Skip) f.SetValue(to, v);
				}
			}
		}

		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			Type type = v.GetType();
			if (type.IsValueType || v is string) return v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e = Copy(a.GetValue(i), map); n.SetValue(e == Skip ? null : e, i); }
				return n;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)v) { object e = Copy(item, map); n.Add(e == Skip ? null : e); }
				return n;
			}
			if (type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && !typeof(IEnumerable).IsAssignableFrom(type))
			{
				object n = Activator.CreateInstance(type, true);
				CopyFields(v, n, type, map);
				return n;
			}
			return Skip;
		}
	}
}
