// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, MonoBehaviour):
// only the members that the game, the example and the tests call. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Gone(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
		/// <summary>
		/// Only a GameObject can be copied here, as any other Object fails the cast; Unity also
		/// clones components and assets.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Instantiate((GameObject)original, null); }
		/// <summary>
		/// The rotation argument is ignored.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate((GameObject)original, position); }
		public static T FindObjectOfType<T>() where T : Object { T[] found = Engine.Find<T>(); return found.Length > 0 ? found[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Find<T>(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly Func<GameObject> build;
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name = "GameObject", params Type[] types)
		{
			this.name = name;
			Attach(Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
			Engine.objects.Add(this);
			foreach (Type t in types)
				if (t != typeof(RectTransform))
					Attach((Component)Activator.CreateInstance(t));
		}

		// A prefab: kept out of the scene, Instantiate runs its builder for each copy.
		internal GameObject(string name, Func<GameObject> build)
		{
			this.name = name;
			this.build = build;
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				Engine.Activate(this);
			else if (was && !activeInHierarchy)
				Engine.Deactivate(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T)
					return c as T;
			return null;
		}

		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

		Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.Attached(c);
			return c;
		}

		/// <summary>
		/// Only a whole name matches; Unity's GameObject.Find also takes a path with slashes.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.Find(go => go.activeInHierarchy && go.name == name); }

		public void SendMessage(string methodName) { Engine.SendToObject(this, methodName, null); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// A plain field that neither position nor any child uses; in Unity it is the world
		/// rotation and turns the children.
		/// </summary>
		public Vector3 eulerAngles;

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set { localPosition = parent == null ? value : Vector3.Divide(value - parent.position, parent.lossyScale); }
		}

		// Setting the parent keeps the world position and scale.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Detach();
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				localScale = value == null ? s : Vector3.Divide(s, value.lossyScale);
			}
		}

		internal void Detach()
		{
			if (!ReferenceEquals(parentTransform, null))
				parentTransform.children.Remove(this);
			parentTransform = null;
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only direct children match, by whole name; Unity's Transform.Find also follows a path
		/// with slashes.
		/// </summary>
		public Transform Find(string childName) { return children.Find(c => c.name == childName); }
	}

	// Anchors sit at the parent's centre, so the anchored position is the local position.
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 offsetMin;
		public Vector2 offsetMax;
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field whose setting calls nothing here; Unity runs OnEnable or OnDisable on a
		/// MonoBehaviour.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
		public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.Cancel(this, methodName); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double at;
		internal bool stopped;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute
	{
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}
}
