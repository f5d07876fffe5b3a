// Stand-in for the Unity engine (not Unity): the player loop, messages, coroutines, destruction and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static readonly List<Animation> animations = new List<Animation>();
		static readonly List<Coroutine> running = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static float fixedTime;
		internal static bool loadPending;
		internal static GameObject clicked;

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (c is Collider) colliders.Add((Collider)c);
			if (c is Rigidbody) bodies.Add((Rigidbody)c);
			if (c is Animation) animations.Add((Animation)c);
		}

		// ---------- the player loop ----------

		internal static void Frame()
		{
			Time.frameCount++;
			// Every frame here lasts exactly 0.02 s times timeScale, unlike Unity, where deltaTime
			// is the measured length of the previous frame; so at timeScale 1 each frame runs
			// exactly one fixed step.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			StartPending();
			fixedTime += Time.deltaTime;
			while (fixedTime >= 0.02f - 1e-6f && Time.timeScale > 0)
			{
				fixedTime -= 0.02f;
				Step("FixedUpdate");
				Physics.Step();
			}
			StartPending();
			if (clicked != null) Notify(clicked, "OnMouseDown", null);
			clicked = null;
			Step("Update");
			RunCoroutines();
			Step("LateUpdate");
			// Animations advance after LateUpdate here, whereas Unity evaluates them between
			// Update and LateUpdate, so a LateUpdate here sees the pose of the frame before.
			foreach (Animation a in animations.ToArray()) if (a) a.Advance(Time.deltaTime);
			DestroyDue();
			Input.EndFrame();
			if (loadPending) Host.LoadScene();
		}

		// a behaviour switched off earlier in the step is skipped when its turn comes
		static void Step(string message)
		{
			foreach (MonoBehaviour b in Live())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
		}

		static List<MonoBehaviour> Live()
		{
			behaviours.RemoveAll(b => b.destroyed);
			return behaviours.FindAll(b => b.enabled && b.gameObject.activeInHierarchy);
		}

		static void StartPending()
		{
			foreach (MonoBehaviour b in Live())
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
		}

		// ---------- messages ----------

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			string key = type.FullName + "." + name + "/" + argCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo fallback = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					if (m.GetParameters().Length == argCount) { found = m; break; }
					if (fallback == null) fallback = m;
				}
				if (found == null) found = fallback;
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		// calls a message handler with no argument; one that returns IEnumerator runs as a coroutine
		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), name, args.Length);
			if (m == null) return;
			Invoke(b, m, args);
		}

		static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { LogException(b, m.Name, e.InnerException); return; }
			if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result, m.Name);
		}

		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				MethodInfo m = FindMethod(b.GetType(), name, value == null ? 0 : 1);
				if (m == null) continue;
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				int given = value == null ? 0 : 1;
				if (ps.Length > given)
				{
					Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + "\nCalling function " + name +
						" with " + given + " parameter but the function requires " + ps.Length + ".");
					continue;
				}
				if (ps.Length == 1 && !ps[0].ParameterType.IsInstanceOfType(value))
				{
					Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + "\nCalling function " + name +
						" with a " + value.GetType().Name + " parameter but the function requires a " + ps[0].ParameterType.Name + ".");
					continue;
				}
				Invoke(b, m, new object[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// sends a physics or input message to every behaviour of the object, enabled or not, as Unity does
		internal static void Notify(GameObject go, string name, object arg)
		{
			if (!go || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) continue;
				MethodInfo m = FindMethod(b.GetType(), name, arg == null ? 0 : 1);
				if (m != null) Invoke(b, m, new object[] { arg });
			}
		}

		internal static void LogException(Object where, string handler, Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + where.GetType().Name + "." + handler + " of '" + where.name + "')");
		}

		// ---------- coroutines ----------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, methodName = name };
			c.stack.Push(routine);
			owner.coroutines.Add(c);
			running.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					LogException(c.owner, c.methodName ?? "coroutine", e);
					Finish(c);
					return;
				}
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object cur = top.Current;
				c.waitFrame = Time.frameCount + 1;
				c.waitUntil = 0;
				c.waitFor = null;
				if (cur is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)cur).seconds;
				else if (cur is Coroutine) c.waitFor = (Coroutine)cur;
				else if (cur is IEnumerator) { c.stack.Push((IEnumerator)cur); continue; }
				return;
			}
		}

		internal static void Finish(Coroutine c)
		{
			c.done = true;
			c.owner.coroutines.Remove(c);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { Finish(c); continue; }
				if (Time.frameCount < c.waitFrame || Time.time < c.waitUntil - 1e-5f) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				Step(c);
			}
			running.RemoveAll(c => c.done);
		}

		internal static void StopCoroutinesBelow(GameObject go)
		{
			foreach (Coroutine c in running)
				if (!c.done && (!c.owner || !c.owner.gameObject.activeInHierarchy)) Finish(c);
		}

		// ---------- destruction ----------

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void DestroyDue()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (Time.time >= d.Value - 1e-5f)
				{
					doomed.Remove(d);
					if (d.Key) DestroyNow(d.Key);
				}
		}

		/// <summary>
		/// Destroying here sends no OnDisable or OnDestroy to the behaviours, which Unity calls
		/// when an object or behaviour is destroyed.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
				StopCoroutinesBelow(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null && !(comp is Transform))
			{
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null) foreach (Coroutine c in b.coroutines.ToArray()) Finish(c);
				return;
			}
			obj.destroyed = true;
		}

		internal static void Clear()
		{
			foreach (GameObject go in objects.ToArray()) if (go && go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			bodies.Clear();
			animations.Clear();
			running.Clear();
			doomed.Clear();
			Physics.Clear();
		}
	}

	public static class Debug
	{
		/// <summary>
		/// These lines go to the host's log list and its OnLog callback, not to a Unity console,
		/// and an error here carries no stack trace.
		/// </summary>
		public static void Log(object message) { Host.Write("[Log] " + message); }
		public static void LogWarning(object message) { Host.Write("[Warning] " + message); }
		public static void LogError(object message) { Host.Write("[Error] " + message); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Read-only here and scaled with timeScale, unlike Unity, where fixedDeltaTime is settable
		/// and keeps its value when timeScale changes; the fixed steps in Frame use 0.02 s either
		/// way.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f * timeScale; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}
}
