// Stand-in for Unity's player loop, with the host-facing members Unity lacks: Launch builds the scene,
// Frame runs one frame (Start, FixedUpdate, a physics step, input, Update, coroutines, invokes, then the
// destroys and a scene reload), Tap and Wait drive it. Messages are found by name, private ones included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		const double Eps = 1e-6;
		static Action sceneBuilder;
		static bool reloadScene;
		static int building;
		static int frame;
		internal static double now;

		class Invocation
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double at;
			internal float repeat;
		}

		/// <summary>
		/// Starts the game as a fresh process does: the stand-ins forget what they held, the scene is
		/// built and woken, and no frame runs until the host asks for one.
		/// </summary>
		public static void Launch(Action buildScene)
		{
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components)
					c.destroyed = true;
				go.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			now = 0;
			frame = 0;
			reloadScene = false;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Social.Active = null;
			GooglePlayGames.PlayGamesPlatform.Reset();
			Soomla.Store.SoomlaStore.Reset();
			GoogleMobileAds.Api.AdScreen.Reset();
			iOS.NotificationServices.Reset();
			sceneBuilder = buildScene;
			BuildScene();
		}

		/// <summary>Runs one frame; input, if given, is the player's action in this frame.</summary>
		public static void Frame(Action input = null)
		{
			frame++;
			now += Time.deltaTime;
			for (int i = 0; i < behaviours.Count; i++)
			{
				MonoBehaviour mb = behaviours[i];
				if (mb.live && mb.enabled && !mb.started && !mb.destroyed)
				{
					mb.started = true;
					Send(mb, "Start");
				}
			}
			// FixedUpdate and the physics step run exactly once a frame here, whereas Unity runs
			// them as often as its fixed timestep fits the elapsed time, zero times included.
			SendToAll("FixedUpdate");
			Physics2D.Step();
			if (input != null)
				input();
			SendToAll("Update");
			Input.tap = null;
			RunCoroutines();
			RunInvokes();
			RunDestroys();
			if (reloadScene)
			{
				reloadScene = false;
				// Every root object is destroyed, unlike Unity's scene load, which keeps objects
				// marked DontDestroyOnLoad.
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parent == null)
						DestroyNow(go);
				BuildScene();
			}
		}

		/// <summary>A tap at screen pixels (x, y) in the next frame.</summary>
		public static void Tap(float x, float y)
		{
			Frame(() => Input.tap = new Vector3(x, y, 0));
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Wait(float seconds)
		{
			for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--)
				Frame();
		}

		internal static void ReloadAtEndOfFrame()
		{
			reloadScene = true;
		}

		static void BuildScene()
		{
			building++;
			sceneBuilder();
			building--;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					Activate(go);
		}

		internal static T[] Find<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (!c.destroyed && c is T)
							found.Add(c as T);
			return found.ToArray();
		}

		internal static GameObject Instantiate(GameObject original, Vector3? position)
		{
			building++;
			GameObject go;
			try { go = original.build(); }
			finally { building--; }
			go.name = original.name + "(Clone)";
			if (position.HasValue)
				go.transform.position = position.Value;
			if (building == 0)
				Activate(go);
			return go;
		}

		internal static void Attached(Component c)
		{
			if (c is MonoBehaviour)
				behaviours.Add((MonoBehaviour)c);
			if (building == 0)
				Activate(c.gameObject);
		}

		// Awake (once) and OnEnable for each behaviour that comes alive in this hierarchy.
		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.live)
					continue;
				mb.live = true;
				if (!mb.awoken)
				{
					mb.awoken = true;
					Send(mb, "Awake");
				}
				if (mb.enabled)
					Send(mb, "OnEnable");
			}
			foreach (Transform child in go.transform.children.ToArray())
				Activate(child.gameObject);
		}

		// OnDisable for each live behaviour of this hierarchy; their coroutines stop.
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb.live)
					continue;
				mb.live = false;
				Send(mb, "OnDisable");
				StopCoroutines(mb);
			}
			foreach (Transform child in go.transform.children.ToArray())
				Deactivate(child.gameObject);
		}

		internal static void Send(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null || mb.destroyed)
				return;
			try
			{
				m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		internal static void SendToObject(GameObject go, string name, object arg)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.live)
					Send(mb, name, arg);
			}
		}

		static void SendToAll(string name)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.live && mb.enabled && mb.started && !mb.destroyed)
					Send(mb, name);
		}

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
						found = m;
			methods[key] = found;
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		// Runs the coroutine to its next yield: null waits a frame, WaitForSeconds game time, WWW is done.
		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || c.stopped)
			{
				c.stopped = true;
				coroutines.Remove(c);
				return;
			}
			// Only WaitForSeconds delays; any other yield, a nested coroutine or WaitForEndOfFrame
			// included, resumes next frame, whereas Unity waits for a yielded coroutine to end.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.frame = frame + 1;
			c.at = wait == null ? 0 : now + wait.seconds;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.stopped && frame >= c.frame && now + Eps >= c.at)
					Step(c);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (ReferenceEquals(c.owner, owner))
				{
					c.stopped = true;
					coroutines.Remove(c);
				}
		}

		internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = now + time, repeat = repeat });
		}

		internal static void Cancel(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			while (true)
			{
				Invocation next = null;
				foreach (Invocation i in invokes)
					if (i.at <= now + Eps && (next == null || i.at < next.at))
						next = i;
				if (next == null)
					return;
				if (next.repeat > 0)
					next.at += next.repeat;
				else
					invokes.Remove(next);
				Send(next.owner, next.method);
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj != null)
				destroys.Add(new KeyValuePair<Object, double>(obj, now + t));
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, double> d in destroys.ToArray())
				if (d.Value <= now + Eps)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
			behaviours.RemoveAll(mb => mb.destroyed);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.live)
				{
					mb.live = false;
					Send(mb, "OnDisable");
				}
				Erase(c);
				c.gameObject.components.Remove(c);
				return;
			}
			if (go.activeInHierarchy)
				Deactivate(go);
			go.transform.Detach();
			Erase(go);
		}

		static void Erase(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				Erase(c);
			foreach (Transform child in go.transform.children.ToArray())
				Erase(child.gameObject);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void Erase(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (mb.awoken)
					Send(mb, "OnDestroy");
				StopCoroutines(mb);
				Cancel(mb, null);
			}
			c.destroyed = true;
		}
	}
}
