// The engine stand-in's world and its host-facing surface: levels and resources registered by the
// host, the objects of the scene, messages, one frame in Unity's order, input and the screen as text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Where printed lines go (log:, error:, exception:, level:, open:, quit).</summary>
		public static Action<string> Output = Console.WriteLine;
		public static bool QuitRequested { get; internal set; }
		public static int FrameCount { get; private set; }
		public static List<string> LoadedLevels { get; private set; } = new List<string>();

		private static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		private static readonly Dictionary<string, Func<GameObject>> resources = new Dictionary<string, Func<GameObject>>();
		private static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
		private static readonly List<GameObject> scene = new List<GameObject>();
		private static readonly List<Object> pendingDestroy = new List<Object>();
		private static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static List<Action> nextFrame = new List<Action>();
		private static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
		private static HashSet<long> contacts = new HashSet<long>();
		private static bool buildingTemplate;
		private static List<Component> heldBack;

		internal static void Print(string line) { Output(line); }

		public static void RegisterLevel(string name, Action build) { levels[name] = build; }
		public static void RegisterResource(string path, Func<GameObject> build) { resources[path] = build; }

		/// <summary>Empties the world, input, storage and clock, for the next test or run.</summary>
		public static void Reset()
		{
			foreach (var g in scene.Concat(templates.Values)) MarkDestroyed(g);
			scene.Clear(); templates.Clear(); levels.Clear(); resources.Clear();
			pendingDestroy.Clear(); pendingLoads.Clear(); coroutines.Clear(); contacts.Clear(); nextFrame.Clear();
			LoadedLevels = new List<string>();
			Application.loadedLevelName = null;
			FrameCount = 0;
			QuitRequested = false;
			Input.touch = null; Input.buttons.Clear(); Input.keysDown.Clear(); Input.keysUp.Clear(); Input.axes.Clear();
			GUI.click = GUI.typedAt = null; GUI.pass = new List<string>(); GUI.LastPass = GUI.pass;
			PlayerPrefs.DeleteAll();
			Advertisement.initialized = false;
		}

		private static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			foreach (var c in g.components) c.destroyed = true;
		}

		public static IEnumerable<GameObject> SceneObjects { get { return scene.Where(g => !g.destroyed); } }

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			return type == typeof(GameObject) ? SceneObjects : SceneObjects.SelectMany(g => g.components).Where(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		internal static void Register(GameObject g)
		{
			if (buildingTemplate) g.isTemplate = true;
			else scene.Add(g);
		}

		internal static Component AddComponent(GameObject g, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = g;
			g.components.Add(c);
			if (g.isTemplate) return c;
			if (heldBack != null) heldBack.Add(c);
			else Awaken(new List<Component> { c });
			return c;
		}

		/// <summary>Awake for every component, even disabled ones, then OnEnable for the enabled.</summary>
		private static void Awaken(List<Component> components)
		{
			foreach (var c in components)
			{
				if (c.destroyed) continue;
				if (c is MonoBehaviour mb) { mb.awoken = true; Send(mb, "Awake"); }
				else if (c is AudioSource a && a.playOnAwake && a.enabled) a.Play();
			}
			foreach (var mb in components.OfType<MonoBehaviour>())
				if (!mb.destroyed && mb.enabled) Send(mb, "OnEnable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, b.enabled ? "OnEnable" : "OnDisable");
		}

		internal static GameObject Template(string path)
		{
			if (path == null) return null;
			if (templates.TryGetValue(path, out var t)) return t;
			if (!resources.TryGetValue(path, out var build)) return null;
			var outer = buildingTemplate;
			buildingTemplate = true;
			try { t = build(); }
			finally { buildingTemplate = outer; }
			return templates[path] = t;
		}

		/// <summary>
		/// Copies the hierarchy with each component's serialized fields (references inside the copy
		/// point into the copy), places it, then sends Awake and OnEnable before returning.
		/// </summary>
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var outerTemplate = buildingTemplate;
			buildingTemplate = false;
			GameObject copy = null;
			try
			{
				HoldingBackAwake(() =>
				{
					copy = Clone(source, null, map);
					copy.name = source.name + "(Clone)";
					foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
					if (position.HasValue) copy.transform.position = position.Value;
					if (rotation.HasValue) copy.transform.rotation = rotation.Value;
				});
			}
			finally
			{
				buildingTemplate = outerTemplate;
			}
			return original is GameObject ? copy : map[original];
		}

		/// <summary>
		/// Runs a build with Awake held back for the components it creates; then they wake, or, inside
		/// an outer build, join that build's components.
		/// </summary>
		private static void HoldingBackAwake(Action build)
		{
			var outer = heldBack;
			heldBack = new List<Component>();
			try { build(); }
			finally
			{
				var created = heldBack;
				heldBack = outer;
				if (outer != null) outer.AddRange(created);
				else Awaken(created);
			}
		}

		private static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.SetParentKeepLocal(parent);
			foreach (var c in source.components.Where(c => !c.destroyed && !(c is Transform)))
				map[c] = copy.AddComponent(c.GetType());
			foreach (var child in source.transform.children) Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
		{
			var engine = typeof(Engine).Assembly;
			for (var t = source.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (t.Assembly != engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					f.SetValue(target, Remap(f.GetValue(source), map));
				}
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
			if (value is Array array && !(value is string))
			{
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
				foreach (var c in g.components.ToList()) DestroyNow(c);
				g.destroyed = true;
				g.transform.SetParentKeepLocal(null);
				scene.Remove(g);
				return;
			}
			var component = (Component)obj;
			if (component is MonoBehaviour mb && mb.awoken && mb.enabled) Send(mb, "OnDisable");
			component.destroyed = true;
			if (!component.gameObject.destroyed && !(component is Transform)) component.gameObject.components.Remove(component);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		private static void Step(Coroutine co)
		{
			co.lastStepFrame = FrameCount;
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
				// Only WaitForSeconds delays the next step; any other yielded value resumes next
				// frame. This differs from Unity, where yielding a Coroutine waits for it to
				// finish and WaitForEndOfFrame waits for the frame's end.
				co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			}
			catch (Exception e)
			{
				co.done = true;
				Report(e);
			}
		}

		internal static void RequestLoad(string name, bool additive) { pendingLoads.Add(new KeyValuePair<string, bool>(name, additive)); }

		/// <summary>Loads a level now: what the host does at start.</summary>
		public static void LoadLevel(string name)
		{
			RequestLoad(name, false);
			ProcessLoads();
		}

		private static void ProcessLoads()
		{
			while (pendingLoads.Count > 0)
			{
				var load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				if (!levels.TryGetValue(load.Key, out var build))
				{
					Print("error: Level '" + load.Key + "' couldn't be loaded because it has not been added to the build settings.");
					continue;
				}
				if (!load.Value)
				{
					foreach (var g in scene.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList()) DestroyNow(g);
					LoadedLevels.Clear();
					Application.loadedLevelName = load.Key;
				}
				LoadedLevels.Add(load.Key);
				Print("level: " + load.Key);
				HoldingBackAwake(build);
			}
		}

		/// <summary>Sends a message to one script: the method of that name nearest its own class, private ones too.</summary>
		internal static void Send(MonoBehaviour target, string message, params object[] args)
		{
			var key = new KeyValuePair<Type, string>(target.GetType(), message);
			if (!messages.TryGetValue(key, out var method))
			{
				for (var t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == message);
				messages[key] = method;
			}
			if (method == null) return;
			try { method.Invoke(target, method.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		private static void Report(Exception e) { Print("exception: " + e.GetType().Name + ": " + e.Message + " " + FirstGameFrame(e)); }

		private static string FirstGameFrame(Exception e)
		{
			var line = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(" in ")) ?? (e.StackTrace ?? "").Split('\n').FirstOrDefault();
			return line == null ? "" : "(" + line.Trim() + ")";
		}

		private static void SendToObject(GameObject g, string message, params object[] args)
		{
			foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed) Send(mb, message, args);
		}

		private static List<MonoBehaviour> Behaviours() { return FindObjects(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList(); }

		/// <summary>Delivers an answer from outside the game, as an SDK's callback, at the start of the next frame.</summary>
		public static void NextFrame(Action answer) { nextFrame.Add(answer); }

		/// <summary>
		/// One frame: answers from outside, Start, rigidbodies, enter-contacts, Update, coroutines, visibility, OnGUI,
		/// pending destroys, pending level loads; then the clock and the one-frame input move on.
		/// </summary>
		public static void Frame()
		{
			var answers = nextFrame;
			nextFrame = new List<Action>();
			foreach (var answer in answers)
			{
				try { answer(); }
				catch (Exception e) { Report(e); }
			}

			foreach (var mb in Behaviours())
				if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed) { mb.started = true; Send(mb, "Start"); }

			// Each Rigidbody is only moved by velocity × deltaTime, with no gravity, drag or
			// collision response. In Unity a Rigidbody falls under gravity by default and is
			// pushed out of colliders.
			foreach (Rigidbody rb in FindObjects(typeof(Rigidbody)).ToList())
				rb.transform.position += rb.velocity * Time.deltaTime;

			Contacts();

			// Only Start, Update and OnGUI are called each frame here. FixedUpdate and LateUpdate
			// are never sent, unlike in Unity.
			foreach (var mb in Behaviours())
				if (mb.started && mb.enabled && !mb.destroyed) Send(mb, "Update");

			foreach (var co in coroutines.ToList())
			{
				if (co.owner.destroyed) co.done = true;
				else if (co.lastStepFrame < FrameCount && Time.time + 1e-6 >= co.resumeAt) Step(co);
			}
			coroutines.RemoveAll(c => c.done);

			var camera = Camera.main;
			foreach (Renderer r in FindObjects(typeof(Renderer)).ToList())
			{
				bool was = r.visible;
				r.visible = camera != null && r.enabled && r.ShowsSomething && r.bounds.Intersects(camera.View);
				// Only entering the view sends a message. A renderer leaving it gets no
				// OnBecameInvisible, which Unity sends.
				if (r.visible && !was) SendToObject(r.gameObject, "OnBecameVisible");
			}

			GUI.pass = new List<string>();
			foreach (var mb in Behaviours())
				if (mb.started && mb.enabled && !mb.destroyed) Send(mb, "OnGUI");
			GUI.LastPass = GUI.pass;

			for (int i = 0; i < pendingDestroy.Count; i++) DestroyNow(pendingDestroy[i]);
			pendingDestroy.Clear();
			ProcessLoads();

			FrameCount++;
			if (Input.touch.HasValue)
			{
				var t = Input.touch.Value;
				if (t.phase == TouchPhase.Ended) Input.touch = null;
				else { t.phase = TouchPhase.Stationary; Input.touch = t; }
			}
			Input.buttons.Clear();
			Input.keysUp.Clear();
			Input.keysUp.UnionWith(Input.keysDown);
			Input.keysDown.Clear();
			GUI.click = GUI.typedAt = null;
		}

		/// <summary>2D pairs send OnTriggerEnter2D to both sides when either is a trigger, else OnCollisionEnter2D; 3D pairs OnCollisionEnter.</summary>
		private static void Contacts()
		{
			// Only enter messages exist; pairs that stay or separate get no Stay or Exit message.
			// Any two enabled colliders count, with or without a rigidbody, whereas Unity needs a
			// rigidbody on one side before it sends contact messages.
			var now = new HashSet<long>();
			var entered = new List<Action>();
			var colliders2D = FindObjects(typeof(Collider2D)).Cast<Collider2D>().Where(c => c.enabled).ToList();
			for (int i = 0; i < colliders2D.Count; i++)
				for (int j = i + 1; j < colliders2D.Count; j++)
				{
					Collider2D a = colliders2D[i], b = colliders2D[j];
					if (!Touching(a.bounds, b.bounds, a, b, now)) continue;
					if (a.isTrigger || b.isTrigger)
						entered.Add(() => { SendToObject(a.gameObject, "OnTriggerEnter2D", b); SendToObject(b.gameObject, "OnTriggerEnter2D", a); });
					else
						entered.Add(() => { SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b }); SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a }); });
				}
			var colliders = FindObjects(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (Touching(a.bounds, b.bounds, a, b, now))
						entered.Add(() => { SendToObject(a.gameObject, "OnCollisionEnter", new Collision { collider = b }); SendToObject(b.gameObject, "OnCollisionEnter", new Collision { collider = a }); });
				}
			contacts = now;
			foreach (var enter in entered) enter();
		}

		/// <summary>True when the pair overlaps now and did not last frame.</summary>
		private static bool Touching(Bounds a, Bounds b, Object ca, Object cb, HashSet<long> now)
		{
			if (!a.Intersects(b)) return false;
			long key = (long)Math.Min(ca.id, cb.id) << 32 | (uint)Math.Max(ca.id, cb.id);
			now.Add(key);
			return !contacts.Contains(key);
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds * 60); n > 0 && !QuitRequested; n--) Frame();
		}

		// Input, as the host feeds it.
		public static void SetTouch(float x, float y, TouchPhase phase) { Input.touch = new Touch { position = new Vector2(x, y), phase = phase }; }
		public static void Release()
		{
			if (Input.touch.HasValue) { var t = Input.touch.Value; t.phase = TouchPhase.Ended; Input.touch = t; }
		}
		public static void PressButton(string name) { Input.buttons.Add(name); }
		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }
		public static void Type(float x, float y, string text) { GUI.typedAt = new Vector2(x, y); GUI.typed = text; }

		public static void Pause(bool paused)
		{
			foreach (var mb in Behaviours()) Send(mb, "OnApplicationPause", paused);
		}

		/// <summary>The screen as text: levels and time, visible renderers top to bottom, enabled GUITexts, playing sounds, the last GUI pass.</summary>
		public static List<string> Show()
		{
			var lines = new List<string> { "levels: " + string.Join(", ", LoadedLevels) + "  time: " + Time.time.ToString("F2") };
			var camera = Camera.main;
			foreach (var r in FindObjects(typeof(Renderer)).Cast<Renderer>().Where(r => r.visible).OrderByDescending(r => r.transform.position.y))
			{
				var p = r.transform.position;
				var s = camera.WorldToScreenPoint(p);
				var sprite = r as SpriteRenderer;
				lines.Add(string.Format("{0} {1} world ({2:F2}, {3:F2}) screen ({4:F0}, {5:F0}) {6}", sprite != null ? "sprite" : "shape", r.name, p.x, p.y, s.x, s.y,
					sprite != null ? sprite.sprite.name : r.material.color.ToString()));
			}
			foreach (var t in FindObjects(typeof(GUIText)).Cast<GUIText>().Where(t => t.enabled))
				lines.Add("text " + t.name + " \"" + t.text + "\"");
			foreach (var a in FindObjects(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.isPlaying))
				lines.Add("audio " + a.name + " " + a.clip.name + (a.mute ? " muted" : ""));
			lines.AddRange(GUI.LastPass);
			return lines;
		}
	}
}
