// Stand-in for UnityEngine.UI and UnityEngine.Events: Text, Image and Button, whose onClick is a
// UnityEvent that the host invokes for a click.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : Component
	{
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}
}
