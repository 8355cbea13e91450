// Stand-in for the Unity engine: the player loop. It keeps the level's objects, runs their callbacks
// (Awake, Main, Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI), sends messages, copies prefabs
// and swaps levels. The start program registers the levels and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly Dictionary<string, KeyValuePair<int, Action>> levels = new Dictionary<string, KeyValuePair<int, Action>>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		static bool building;
		static string pendingLevel;
		static int nextOrder;
		static float fixedAccumulator;

		public static Action<string> LogHandler = Console.WriteLine;
		public static readonly List<Assembly> ScriptAssemblies = new List<Assembly>();

		/// <summary>Registers the builder of a level; LoadLevel(name) runs it in place of the current level.</summary>
		public static void RegisterLevel(int index, string name, Action build) { levels[name] = new KeyValuePair<int, Action>(index, build); }

		/// <summary>Forgets every object, level, coroutine and clock value (a fresh start of the player).</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear(); coroutines.Clear(); toDestroy.Clear(); levels.Clear();
			pendingLevel = null; building = false; fixedAccumulator = 0f;
			Time.Reset(); Input.Reset(); GUI.Reset(); AudioListener.volume = 1f;
			Application.loadedLevel = 0; Application.loadedLevelName = "";
		}

		/// <summary>Builds a level at once (the player's first level) and loads its objects.</summary>
		public static void LoadLevelNow(string name)
		{
			KeyValuePair<int, Action> level = levels[name];
			foreach (GameObject go in objects.Where(g => !g.isPrefab && !g.transform.root.gameObject.keepOnLoad).ToList()) Kill(go);
			Application.loadedLevel = level.Key;
			Application.loadedLevelName = name;
			building = true;
			try { level.Value(); }
			finally { building = false; }
			LoadObjects(objects.Where(g => !g.loaded && !g.isPrefab).ToList());
			FlushDestroys(); // the load ends its frame: what Awake destroyed goes before any Start
		}

		/// <summary>Marks an object (and its children) as a prefab: kept out of the level, it gets no callbacks.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		/// <summary>Runs one frame of dt seconds of real time.</summary>
		public static void Step(float dt)
		{
			RunStarts();
			float scaled = dt * Time.timeScale;
			fixedAccumulator += scaled;
			// Runs as many fixed steps as the accumulated time needs, with no cap, unlike Unity,
			// which limits the catch-up in each frame by Time.maximumDeltaTime.
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				Call("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
			}
			Time.time += scaled;
			Time.realtimeSinceStartup += dt;
			Time.deltaTime = scaled;
			Time.frameCount++;
			Call("Update");
			RunCoroutines();
			Call("LateUpdate");
			GUI.BeginFrame();
			// OnGUI runs once per frame here, unlike Unity, which calls it for each layout,
			// repaint and input event.
			Call("OnGUI");
			GUI.EndFrame();
			Input.EndFrame();
			FlushDestroys();
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				LoadLevelNow(name);
			}
		}

		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.isPrefab && !g.destroyed).ToList(); }

		internal static void Register(GameObject go) { go.order = nextOrder++; objects.Add(go); }

		internal static void RequestLevel(string name)
		{
			if (!levels.ContainsKey(name)) { Debug.Log("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			pendingLevel = name;
		}

		internal static string LevelName(int index) { return levels.FirstOrDefault(l => l.Value.Key == index).Key; }

		internal static Type FindType(string name)
		{
			foreach (Assembly a in ScriptAssemblies.Concat(new[] { typeof(Engine).Assembly }))
			{
				Type t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) return t;
			}
			return null;
		}

		// ---- lifecycle ----

		static void LoadObjects(List<GameObject> list)
		{
			foreach (GameObject go in list) go.loaded = true;
			// An object is loaded at a time: its behaviours' Awake, then their Main (top-level script code).
			foreach (GameObject go in list.Where(g => g.activeSelf))
			{
				List<MonoBehaviour> behaviours = go.components.OfType<MonoBehaviour>().ToList();
				foreach (MonoBehaviour b in behaviours) Awaken(b);
				foreach (MonoBehaviour b in behaviours) RunMain(b);
			}
		}

		static void Awaken(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed) return;
			b.awoken = true;
			Invoke(b, "Awake");
		}

		static void RunMain(MonoBehaviour b)
		{
			if (b.mainRun || b.destroyed || !b.awoken) return;
			b.mainRun = true;
			Invoke(b, "Main");
		}

		internal static void OnComponentAdded(Component c)
		{
			GameObject go = c.gameObject;
			if (building || go.isPrefab || !go.loaded || !go.activeSelf || !(c is MonoBehaviour b)) return;
			Awaken(b);
			RunMain(b);
		}

		internal static void OnActivated(GameObject go)
		{
			if (building || go.isPrefab || !go.loaded) return;
			List<MonoBehaviour> behaviours = go.components.OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours) Awaken(b);
			// Only Awake and Main run on activation here, unlike Unity, which also calls OnEnable.
			foreach (MonoBehaviour b in behaviours) RunMain(b);
		}

		internal static void OnDeactivated(GameObject go)
		{
			// Only this object's coroutines are stopped, and unlike Unity no OnDisable is called
			// on its behaviours.
			coroutines.RemoveAll(c => c.owner.gameObject == go);
		}

		static bool Runs(MonoBehaviour b)
		{
			GameObject go = b.gameObject;
			return !b.destroyed && b.enabled && go.activeSelf && go.loaded && !go.isPrefab && !go.destroyed;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started || !b.awoken || !Runs(b)) continue;
				b.started = true;
				Invoke(b, "Start");
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => g.loaded && !g.isPrefab && !g.destroyed && g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Call(string callback)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!Runs(b)) continue;
				if (!b.started) { if (!b.awoken) continue; b.started = true; Invoke(b, "Start"); if (!Runs(b)) continue; }
				if (callback == "OnGUI") GUI.BeginScript();
				Invoke(b, callback);
			}
		}

		static void Invoke(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Methods(b.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == args.Length);
			if (m != null) CallMethod(b, m, args);
		}

		static void CallMethod(Component target, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException); }
		}

		internal static void LogException(Exception ex) { LogHandler?.Invoke(ex.GetType().Name + ": " + ex.Message + "\n" + ex.StackTrace); }

		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (!methodCache.TryGetValue(type, out var byName)) methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
			if (!byName.TryGetValue(name, out MethodInfo[] found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
				byName[name] = found = list.ToArray();
			}
			return found;
		}

		// ---- messages ----

		internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeSelf)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c.destroyed) continue;
					foreach (MethodInfo m in Methods(c.GetType(), name))
					{
						ParameterInfo[] ps = m.GetParameters();
						object[] args;
						if (ps.Length == 0) args = new object[0];
						else if (ps.Length == 1 && TryConvert(value, ps[0].ParameterType, out object arg)) args = new[] { arg };
						else continue;
						received = true;
						CallMethod(c, m, args);
						break;
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + name + " has no receiver!");
		}

		static bool TryConvert(object value, Type type, out object result)
		{
			result = value;
			if (value == null) return !type.IsValueType;
			if (type.IsInstanceOfType(value)) return true;
			if (value is IConvertible && type.IsPrimitive)
			{
				try { result = Convert.ChangeType(value, type); return true; } catch { return false; }
			}
			return false;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (Advance(c)) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner)) c.done = true;
			coroutines.RemoveAll(c => c.owner == (object)owner);
		}

		static bool Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return false; }
			}
			catch (Exception ex) { LogException(ex); c.done = true; return false; }
			object y = c.routine.Current;
			// Any yield other than WaitForSeconds resumes in the next frame, unlike Unity, where
			// yielding a started coroutine waits for it to finish, and WaitForFixedUpdate or
			// WaitForEndOfFrame resume at those points.
			c.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : float.NegativeInfinity;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done) continue;
				if (c.owner.destroyed || c.owner.gameObject.destroyed) { c.done = true; continue; }
				if (c.resumeAt > Time.time) continue;
				if (!Advance(c)) c.done = true;
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- destroy and instantiate ----

		internal static void Destroy(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			obj.destroyPending = true;
			if (obj is GameObject go) foreach (Transform child in go.transform.children) Destroy(child.gameObject);
			toDestroy.Add(obj);
		}

		static void FlushDestroys()
		{
			foreach (Object obj in toDestroy.ToList())
			{
				if (obj is GameObject go) Kill(go);
				else if (obj is Component c && c.gameObject != null)
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
					coroutines.RemoveAll(x => x.owner == (object)c);
				}
				else obj.destroyed = true;
			}
			toDestroy.Clear();
		}

		/// <summary>
		/// Marks the objects and their components destroyed without calling OnDestroy, which Unity
		/// calls on each destroyed behaviour.
		/// </summary>
		static void Kill(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			go.transform.parent?.children.Remove(go.transform);
			objects.Remove(go);
			coroutines.RemoveAll(x => x.owner.gameObject == (object)go);
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyHierarchy(source, null, map);
			foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.SetParentRaw(null);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			if (!building) LoadObjects(map.Values.OfType<GameObject>().OrderBy(g => g.order).ToList());
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParentRaw(parent);
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CopyHierarchy(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			if (from is Behaviour b) ((Behaviour)to).enabledRaw = b.enabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a && !a.GetType().GetElementType().IsValueType)
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is Array va) return va.Clone();
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
