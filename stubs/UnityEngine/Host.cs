// The stand-in engine's loop and the small host API that the example and the tests drive it with:
// scene builders by name, fixed 0.02 s frames (Start, FixedUpdate, physics, Update, invokes,
// coroutines, LateUpdate, OnGUI, then destroys and level loads), queued input, and printouts of the
// last GUI pass and of the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation { public string method; public float due, rate; }

		internal static List<GameObject> all = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static string pendingLevel;
		static int building;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<string> lastScreen = new List<string>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		public static List<string> log = new List<string>();
		public static event Action OnReset;

		public static void Register(string scene, Action build) { scenes[scene] = build; }
		public static void Load(string scene) { LoadNow(scene); }
		public static void Run(float seconds) { for (int n = (int)Math.Round(seconds / Time.fixedDeltaTime); n > 0; n--) Frame(); }
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); Input.mousePosition = new Vector3(x, Screen.height - y, 0); }
		public static void Key(string name) { Input.down.Add(Enum.Parse<KeyCode>(name, true)); }
		public static void Axis(string name, float value) { Input.axes[name] = value; }
		// Makes a built object an asset: out of the scene, loadable by name, copied by Instantiate.
		public static void Prefab(GameObject go) { foreach (var t in go.transform.Tree()) all.Remove(t.gameObject); Resources.assets[go.name] = go; }
		public static void Asset(string path, Object asset) { Resources.assets[path] = asset; }
		public static GameObject Find(string name) { return all.FirstOrDefault(g => g.name == name); }
		public static T[] Components<T>() where T : Component { return all.SelectMany(g => g.components.OfType<T>()).ToArray(); }
		public static string ScreenText() { return string.Join("\n", lastScreen); }

		public static string SceneText()
		{
			var sb = new StringBuilder("Screen " + Screen.width + "x" + Screen.height + " " + Screen.orientation + "\n");
			foreach (var g in all.Where(g => g.transform.parent == null).ToList()) Describe(sb, g.transform, "");
			return sb.ToString();
		}

		static void Describe(StringBuilder sb, Transform t, string indent)
		{
			var g = t.gameObject;
			sb.Append(indent + g.name + (g.activeSelf ? "" : " (inactive)") + " at " + t.position);
			if (t.localRotation.w < 0.99999f) sb.Append(" rotation " + t.eulerAngles);
			if (t.GetComponent<Camera>() != null) sb.Append(" fieldOfView " + t.GetComponent<Camera>().fieldOfView.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
			if (t.GetComponent<Light>() != null) sb.Append(" intensity " + t.GetComponent<Light>().intensity.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
			var m = t.GetComponent<Renderer>()?.material;
			if (m != null) sb.Append(" colour " + m.color + string.Concat(m.floats.Select(f => " " + f.Key + "=" + f.Value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture))));
			var a = t.GetComponent<Animation>();
			if (a != null && a.playing != null) sb.Append(" playing " + a.playing);
			sb.AppendLine();
			foreach (Transform c in t) Describe(sb, c, indent + "  ");
		}

		public static void Reset()
		{
			foreach (var g in all.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
			all.Clear(); routines.Clear(); destroyQueue.Clear(); lastScreen.Clear(); log.Clear();
			pendingLevel = null;
			Time.frameCount = 0;
			Input.axes.Clear(); Input.down.Clear();
			Input.mousePosition = Vector3.zero;
			Input.deviceOrientation = DeviceOrientation.Unknown;
			Screen.width = 1024; Screen.height = 768;
			Screen.orientation = ScreenOrientation.Unknown;
			PlayerPrefs.values.Clear();
			Resources.assets.Clear();
			Physics.Reset();
			GUI.click = null;
			Random.rng = new System.Random(1);
			Application.loadedLevelName = "";
			OnReset?.Invoke();
		}

		internal static void Print(object message)
		{
			string s = message == null ? "Null" : message.ToString();
			log.Add(s);
			Console.WriteLine(s);
		}

		// The components of the objects that are active in the scene, as a snapshot.
		internal static List<T> Active<T>() { return all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList(); }

		static IEnumerable<MonoBehaviour> Live() { return Active<MonoBehaviour>().Where(m => m.enabled && m.awoken).ToList(); }

		static bool IsLive(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

		static void Each(string method)
		{
			foreach (var m in Live()) if (m.started && IsLive(m)) Call(m, method);
		}

		/// <summary>
		/// Each frame in this stub runs FixedUpdate and the physics step exactly once, unlike
		/// Unity, where the number of fixed steps per frame depends on the time that has passed.
		/// </summary>
		static void Frame()
		{
			Time.frameCount++;
			foreach (var m in Live().Where(m => !m.started).ToList()) if (IsLive(m)) { m.started = true; Call(m, "Start"); }
			Each("FixedUpdate");
			Physics.Step(Time.fixedDeltaTime);
			Each("Update");
			foreach (var m in Active<MonoBehaviour>())
				foreach (var inv in m.invokes.ToList())
				{
					if (!m.invokes.Contains(inv) || Time.time + 1e-4f < inv.due) continue;
					if (inv.rate < 0) m.invokes.Remove(inv);
					else inv.due = Math.Max(inv.due + inv.rate, Time.time + 1e-3f);
					Call(m, inv.method);
				}
			foreach (var co in routines.ToList())
				if (routines.Contains(co) && Time.time + 1e-4f >= co.resumeAt && !Step(co)) routines.Remove(co);
			Each("LateUpdate");
			GUI.shown = new List<string>();
			// OnGUI runs once per frame here, unlike Unity, which calls it for each GUI event,
			// with at least a layout and a repaint pass.
			foreach (var m in Live()) if (m.started && IsLive(m)) { GUI.Begin(); Call(m, "OnGUI"); }
			lastScreen = GUI.shown;
			GUI.click = null;
			foreach (var o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			Input.down.Clear();
			if (pendingLevel != null) { string s = pendingLevel; pendingLevel = null; LoadNow(s); }
		}

		static void LoadNow(string name)
		{
			if (!scenes.ContainsKey(name)) { Print("Error: Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			foreach (var g in all.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			Application.loadedLevelName = name;
			Application.loadedLevel = scenes.Keys.ToList().IndexOf(name);
			building++;
			try { scenes[name](); } finally { building--; }
			WakeAll();
			SendToAll("OnLevelWasLoaded", Application.loadedLevel);
		}

		public static void SendToAll(string method, params object[] args)
		{
			foreach (var m in Active<MonoBehaviour>()) Call(m, method, args);
		}

		static void WakeAll()
		{
			foreach (var m in Active<MonoBehaviour>().Where(m => !m.awoken).ToList()) Wake(m);
		}

		internal static void Wake(MonoBehaviour m)
		{
			if (building > 0 || m.destroyed) return;
			if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
			if (m.enabled && !m.destroyed) Call(m, "OnEnable");
		}

		internal static void Propagate(GameObject g, bool on)
		{
			if (building > 0) return;
			foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
				if (on) Wake(m);
				else
				{
					if (m.awoken && m.enabled) Call(m, "OnDisable");
					StopRoutines(m);
				}
			foreach (Transform c in g.transform) if (c.gameObject.activeSelf) Propagate(c.gameObject, on);
		}

		/// <summary>
		/// No OnDestroy message is sent in this stub, unlike Unity, which calls OnDestroy on each
		/// script of an object it destroys.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy) Propagate(g, false);
				foreach (var t in g.transform.Tree().ToList())
				{
					foreach (var c in t.gameObject.components) { c.destroyed = true; if (c is MonoBehaviour m) StopRoutines(m); }
					t.gameObject.destroyed = true;
					all.Remove(t.gameObject);
				}
				g.transform.parent = null;
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour m) { if (m.awoken && m.enabled && c.gameObject.activeInHierarchy) Call(m, "OnDisable"); StopRoutines(m); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			building++;
			GameObject copy;
			try { copy = CloneObject(src, null, map); } finally { building--; }
			copy.name = src.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				for (Type ty = pair.Key.GetType(); ty != typeof(Component); ty = ty.BaseType)
					foreach (var f in ty.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsNotSerialized) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
				((Component)pair.Value).OnCloned();
			}
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			WakeAll();
			return (Object)map[original];
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.SetActive(src.activeSelf);
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (var c in src.components.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform) CloneObject(child.gameObject, g.transform, map);
			return g;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object o && map.TryGetValue(o, out object m)) return m;
			if (value is Object[] array)
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array[i], map), i);
				return copy;
			}
			// Any other reference, such as a List, is shared by the original and the copy in this
			// stub, while Unity gives the copy its own serialized lists and arrays.
			return value;
		}

		internal static void Message(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
		{
			bool found = false;
			var args = value == null ? new object[0] : new[] { value };
			foreach (var g in targets.ToList())
				if (g.activeInHierarchy)
					foreach (var m in g.components.OfType<MonoBehaviour>().ToList()) found |= Call(m, method, args);
			if (!found && options == SendMessageOptions.RequireReceiver) Print("Error: SendMessage " + method + " has no receiver!");
		}

		// Calls a script's method by name, as the engine does for messages; an IEnumerator result runs
		// as a coroutine and an exception is logged, not thrown.
		public static bool Call(Component target, string method, params object[] args)
		{
			var key = (target.GetType(), method, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo mi))
			{
				for (Type ty = target.GetType(); mi == null && ty != null; ty = ty.BaseType)
				{
					var found = ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == method);
					mi = found.FirstOrDefault(x => x.GetParameters().Length == args.Length) ?? found.FirstOrDefault(x => x.GetParameters().Length == 0);
				}
				methods[key] = mi;
			}
			if (mi == null) return false;
			try
			{
				object result = mi.Invoke(target, mi.GetParameters().Length == 0 ? null : args);
				if (result is IEnumerator e && target is MonoBehaviour mb) StartRoutine(mb, e);
			}
			catch (TargetInvocationException ex) { Print("Error: " + ex.InnerException); }
			return true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { routine = routine, owner = owner };
			if (Step(co)) routines.Add(co);
			return co;
		}

		internal static void StopRoutines(MonoBehaviour owner) { routines.RemoveAll(c => c.owner == owner); }

		static bool Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) return false;
			}
			catch (Exception ex) { Print("Error: " + ex); return false; }
			// Any yielded value other than WaitForSeconds, including another Coroutine, resumes on
			// the next frame in this stub, unlike Unity, where yielding a Coroutine waits until it
			// finishes.
			co.resumeAt = Time.time + (co.routine.Current is WaitForSeconds w ? Math.Max(w.seconds, 0.01f) : 0.01f);
			return true;
		}
	}
}
