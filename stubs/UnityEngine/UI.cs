// Stand-in for the Unity engine: the UI text and button, and the click event that host/ wires up
// as a scene's button would be.
using System.Collections.Generic;

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public class UnityEvent {

		private List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener (UnityAction call) {

			listeners.Add(call);
		}

		public void Invoke () {

			foreach (UnityAction call in listeners) {

				call();
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {

		public string text = "";
		public Color color;
	}

	public class Button : Behaviour {

		public bool interactable = true;
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
	}
}
