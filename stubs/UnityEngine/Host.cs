// Stand-in for the Unity 4 player that hosts the scripts: the scene's objects, the frame loop
// (Awake, OnEnable, Start, Update, Invoke, coroutines, LateUpdate, OnGUI), scene loading and the
// input a host gives for a frame. Not part of Unity's API: example/ and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		private static readonly List<GameObject> scene = new List<GameObject>();
		private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		private static readonly List<MonoBehaviour> deferredWake = new List<MonoBehaviour>();
		private static readonly List<Invocation> invokes = new List<Invocation>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static bool buildingScene;
		private static string pendingLoad;

		/// <summary>Every line that Debug.Log wrote, in order.</summary>
		public static readonly List<string> Logs = new List<string>();
		/// <summary>Raised after a scene is loaded, with its name.</summary>
		public static event Action<string> SceneLoaded;
		public static int frameCount { get; private set; }

		private class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

		/// <summary>Clears the scene, the loop and the registered scenes, for a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject g in scene.ToList()) Destroy(g);
			scene.Clear(); behaviours.Clear(); sceneBuilders.Clear(); deferredWake.Clear();
			invokes.Clear(); coroutines.Clear(); asyncLoads.Clear(); Logs.Clear();
			pendingLoad = null; SceneLoaded = null; frameCount = 0;
			Time.Reset(); Input.EndFrame(); GUI.Reset();
			Application.loadedLevelName = string.Empty;
		}

		/// <summary>Registers what the scene file of that name would hold, built in code.</summary>
		public static void AddScene(string name, Action build) { sceneBuilders[name] = build; }

		/// <summary>Loads a scene now, as the player does with the first scene.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject g in scene.Where(g => g.transform.parent == null && !g.transform.root.gameObject.keepOnLoad).ToList())
				Destroy(g);
			Application.loadedLevelName = name;
			if (sceneBuilders.TryGetValue(name, out Action build)) BuildScene(build);
			SceneLoaded?.Invoke(name);
		}

		/// <summary>Runs the builder with Awake held back until every object of it exists, as a scene load does.</summary>
		public static void BuildScene(Action build)
		{
			bool outer = !buildingScene;
			buildingScene = true;
			try { build(); }
			finally { if (outer) buildingScene = false; }
			if (outer) WakeHeldBack();
		}

		private static void WakeHeldBack()
		{
			List<MonoBehaviour> wake = deferredWake.ToList();
			deferredWake.Clear();
			foreach (MonoBehaviour mb in wake) Wake(mb);
		}

		/// <summary>A prefab: an asset outside the scene, for Instantiate. Its children are parented to it.</summary>
		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.isPrefab = true;
			Reparented(go);
			return go;
		}

		// Input for the next frame.
		public static void SetScreen(int width, int height, float dpi) { Screen.width = width; Screen.height = height; Screen.dpi = dpi; }
		public static void MouseDown(Vector2 position) { Input.mousePosition = position; Input.mouseDown = Input.mouseHeld = true; }
		public static void MouseHeld(Vector2 position) { Input.mousePosition = position; Input.mouseHeld = true; }
		public static void MouseUp(Vector2 position) { Input.mousePosition = position; Input.mouseUp = true; }
		public static void KeyDown(KeyCode key) { Input.keysDown.Add(key); }
		public static void KeyUp(KeyCode key) { Input.keysUp.Add(key); }
		public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
		/// <summary>Presses the Nth GUILayout.Button drawn in the next OnGUI pass.</summary>
		public static void PressGuiButton(int index) { GUI.pressedButton = index; }

		/// <summary>A touch on a screen point: pressed in one frame, released in the next.</summary>
		public static void Tap(Vector2 position)
		{
			MouseDown(position); Frame();
			MouseUp(position); Frame();
		}

		/// <summary>One frame of the player's loop; deltaTime is dt times Time.timeScale.</summary>
		public static void Frame(float dt = 1f / 60f)
		{
			ApplyPendingLoad();
			frameCount++;
			Time.Advance(dt);
			foreach (MonoBehaviour mb in Live())
				if (!mb.started)
				{
					mb.started = true;
					if (Find(mb.GetType(), "Start") is MethodInfo start && start.Invoke(mb, null) is IEnumerator routine)
						StartCoroutine(mb, routine);
				}
			foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "Update", null);
			RunInvokes();
			RunCoroutines();
			foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "LateUpdate", null);
			GUI.BeginFrame();
			// OnGUI runs once a frame here, whereas Unity calls it several times a frame, once for
			// each GUI event such as layout and repaint.
			foreach (MonoBehaviour mb in Live()) if (mb.started) Call(mb, "OnGUI", null);
			GUI.pressedButton = -1;
			foreach (AsyncOperation op in asyncLoads.ToList())
			{
				// Each async load gains a fixed quarter per pass, so every load finishes on its
				// fourth pass through this loop whatever the scene; Unity's progress follows the
				// actual loading.
				op.progress = Mathf.Min(1f, op.progress + 0.25f);
				if (op.progress < 1f) continue;
				asyncLoads.Remove(op);
				LoadScene(op.sceneName);
				op.isDone = true;
			}
			Input.EndFrame();
			ApplyPendingLoad();
		}

		/// <summary>Runs frames until the condition holds; false if it did not within the count.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 600, float dt = 1f / 60f, int sleepMs = 0)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				if (sleepMs > 0) System.Threading.Thread.Sleep(sleepMs);
				Frame(dt);
			}
			return condition();
		}

		internal static void RequestLoad(string name) { pendingLoad = name; }
		internal static AsyncOperation RequestLoadAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { sceneName = name };
			asyncLoads.Add(op);
			return op;
		}

		private static void ApplyPendingLoad()
		{
			if (pendingLoad == null) return;
			string name = pendingLoad;
			pendingLoad = null;
			LoadScene(name);
		}

		private static List<MonoBehaviour> Live()
		{
			return behaviours.Where(mb => mb && mb.enabled && mb.gameObject.activeInHierarchy).ToList();
		}

		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => g).ToList(); }

		internal static bool InScene(GameObject go) { return !go.transform.root.gameObject.isPrefab; }

		internal static void Register(GameObject go) { scene.Add(go); }

		internal static void Reparented(GameObject go)
		{
			bool inScene = InScene(go);
			foreach (Transform t in go.transform.Tree())
			{
				scene.Remove(t.gameObject);
				behaviours.RemoveAll(mb => mb.gameObject == t.gameObject);
				if (!inScene) continue;
				scene.Add(t.gameObject);
				behaviours.AddRange(t.gameObject.components.OfType<MonoBehaviour>());
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!go.GetComponent(req.type)) AddComponent(go, req.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = go;
			// Unity's serializer gives every serializable field an instance, such as a GUIStyle.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null && f.FieldType.IsClass && f.FieldType.IsSerializable && !typeof(Object).IsAssignableFrom(f.FieldType)
					&& f.FieldType != typeof(string) && !f.FieldType.IsArray && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			go.components.Add(c);
			if (c is MonoBehaviour mb && InScene(go))
			{
				behaviours.Add(mb);
				if (go.activeInHierarchy) Wake(mb);
			}
			return c;
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (!InScene(go)) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
			{
				if (nowActive) Wake(mb);
				else if (mb.awoken && mb.enabled) Call(mb, "OnDisable", null);
			}
		}

		private static void Wake(MonoBehaviour mb)
		{
			if (!mb || !mb.gameObject.activeInHierarchy) return;
			if (buildingScene && !mb.awoken) { if (!deferredWake.Contains(mb)) deferredWake.Add(mb); return; }
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
			if (mb && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
		}

		/// <summary>
		/// Destruction takes effect at once: the object tests false right after the call and leaves
		/// the scene and behaviour lists. Neither OnDisable nor OnDestroy is called. Unity defers
		/// destruction until after the current Update loop and calls both.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			if (!obj) return;
			if (obj is GameObject go)
			{
				foreach (Transform t in go.transform.Tree().ToList())
				{
					foreach (Component c in t.gameObject.components) c.destroyed = true;
					t.gameObject.destroyed = true;
					scene.Remove(t.gameObject);
				}
				behaviours.RemoveAll(mb => !mb);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				behaviours.RemoveAll(mb => !mb);
			}
			else obj.destroyed = true;
		}

		/// <summary>Copies a hierarchy with its components; references inside it point at the copies.</summary>
		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> copies = new List<Component>();
			GameObject copy = null;
			BuildScene(() =>
			{
				copy = CloneTree(source.transform, null, map, copies).gameObject;
				copy.name = source.name + "(Clone)";
				foreach (Component c in copies) Remap(c, map);
			});
			return original is GameObject ? copy : (Object)map[original];
		}

		private static Transform CloneTree(Transform source, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
		{
			GameObject go = new GameObject(source.gameObject.name) { layer = source.gameObject.layer, tag = source.gameObject.tag };
			go.isActive = source.gameObject.isActive;
			map[source.gameObject] = go;
			map[source] = go.transform;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = source.localPosition;
			go.transform.localScale = source.localScale;
			foreach (Component c in source.gameObject.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies every field, private ones too, and the copy shares lists
				// and other class instances with the original. Unity's Instantiate copies only
				// serialized fields and gives the clone its own copies of them.
				Component copy = (Component)c.ShallowCopy();
				copy.gameObject = go;
				map[c] = copy;
				copies.Add(copy);
				go.components.Add(copy);
				if (copy is MonoBehaviour mb)
				{
					mb.awoken = false;
					mb.started = false;
					behaviours.Add(mb);
					if (go.activeInHierarchy) Wake(mb);
				}
			}
			foreach (Transform child in source.children.ToList()) CloneTree(child, go.transform, map, copies);
			return go.transform;
		}

		private static void Remap(Component c, Dictionary<Object, Object> map)
		{
			// Only fields holding an Object or an array of Objects are pointed at the copies, so a
			// List of Objects still refers to the original's members; Unity remaps references in
			// serialized lists too.
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (value is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
					{
						Array copy = Array.CreateInstance(f.FieldType.GetElementType(), array.Length);
						for (int i = 0; i < array.Length; i++)
							copy.SetValue(array[i] != null && map.TryGetValue(array[i], out Object m) ? m : array[i], i);
						f.SetValue(c, copy);
					}
				}
		}

		private static MethodInfo Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}

		/// <summary>Calls a method by name, private too, with its one argument or none.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay, float rate)
		{
			invokes.Add(new Invocation { owner = mb, method = method, due = Time.time + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method));
		}

		private static void RunInvokes()
		{
			foreach (Invocation i in invokes.OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(i)) continue;
				if (!i.owner) { invokes.Remove(i); continue; }
				if (i.due > Time.time) continue;
				if (i.rate < 0) invokes.Remove(i); else i.due += i.rate;
				Call(i.owner, i.method, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = mb };
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		private static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				bool ready = c.waitingOn switch
				{
					WaitForSeconds _ => Time.time >= c.resumeAt,
					WWW w => w.isDone,
					AsyncOperation op => op.isDone,
					Coroutine other => other.done,
					_ => frameCount > c.resumeFrame,
				};
				if (ready) Step(c);
			}
		}

		private static void Step(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				if (!top.MoveNext()) { c.stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitingOn = current;
				c.resumeFrame = frameCount;
				if (current is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}
	}
}
