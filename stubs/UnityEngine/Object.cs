// Stand-in for the Unity engine: scene objects and components, with only the members that the
// game's scripts, host/ and the tests call. Messages and life cycle run through Engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {

		/// <summary>
		/// As in Unity, a missing object reads as false.
		/// </summary>
		public static implicit operator bool (Object item) {

			return item != null;
		}
	}

	public class GameObject : Object {

		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		internal List<Component> components = new List<Component>();

		public GameObject (string name) {

			this.name = name;

			transform = new Transform();
			transform.gameObject = this;

			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {

			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Activating an object for the first time wakes its components, as Unity does.
		/// </summary>
		public void SetActive (bool value) {

			activeSelf = value;

			if (value && !Engine.building) {

				Engine.Awaken(this);
			}
		}

		public T AddComponent<T> () where T : Component, new() {

			T component = new T();

			component.gameObject = this;

			components.Add(component);

			Engine.components.Add(component);

			return component;
		}

		public T GetComponent<T> () where T : Component {

			foreach (Component item in components) {

				if (item is T) {

					return (T) item;
				}
			}

			return null;
		}

		/// <summary>
		/// Looks on this object, then on its active children.
		/// </summary>
		public T GetComponentInChildren<T> () where T : Component {

			T found = GetComponent<T>();

			foreach (Transform child in transform) {

				if (!found && child.gameObject.activeSelf) {

					found = child.gameObject.GetComponentInChildren<T>();
				}
			}

			return found;
		}

		public void SendMessage (string methodName) {

			Engine.Send(this, methodName, new object[0], false);
		}

		public void SendMessage (string methodName, object value) {

			Engine.Send(this, methodName, new object[] { value }, false);
		}

		public void SendMessageUpwards (string methodName, object value) {

			Engine.Send(this, methodName, new object[] { value }, true);
		}

		/// <summary>
		/// An active object of the loaded scene with this tag, or null.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {

			return Engine.objects.Find(item => item.tag == tag && item.activeInHierarchy);
		}

		public static GameObject Find (string name) {

			return Engine.objects.Find(item => item.name == name && item.activeInHierarchy);
		}
	}

	public class Component : Object {

		public GameObject gameObject;

		internal bool awoken;
		internal bool started;

		public Transform transform {

			get { return gameObject.transform; }
		}

		public string tag {

			get { return gameObject.tag; }
		}

		public Rigidbody rigidbody {

			get { return GetComponent<Rigidbody>(); }
		}

		public Camera camera {

			get { return GetComponent<Camera>(); }
		}

		public T GetComponent<T> () where T : Component {

			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T> () where T : Component {

			return gameObject.GetComponentInChildren<T>();
		}

		public void SendMessage (string methodName) {

			gameObject.SendMessage(methodName);
		}

		public void SendMessage (string methodName, object value) {

			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component {

		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		public void StartCoroutine (string methodName) {

			Engine.StartCoroutine(this, methodName, new object[0]);
		}

		public void StartCoroutine (string methodName, object value) {

			Engine.StartCoroutine(this, methodName, new object[] { value });
		}

		public void Invoke (string methodName, float time) {

			Engine.Invoke(this, methodName, time);
		}

		public void CancelInvoke (string methodName) {

			Engine.routines.RemoveAll(item => item.owner == this && item.invoke == methodName);
		}
	}

	/// <summary>
	/// A child keeps its place relative to its parent; rotations stay the object's own.
	/// </summary>
	public class Transform : Component, IEnumerable {

		public Quaternion rotation;

		private Vector3 localPosition;
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();

		public Transform parent {

			get { return parentTransform; }

			set {

				Vector3 place = position;

				parentTransform = value;

				value.children.Add(this);

				position = place;
			}
		}

		public Vector3 position {

			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }

			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles {

			get { return rotation.eulerAngles; }
		}

		public Vector3 forward {

			get { return rotation * new Vector3(0f, 0f, 1f); }
		}

		public Transform GetChild (int index) {

			return children[index];
		}

		public IEnumerator GetEnumerator () {

			return children.GetEnumerator();
		}
	}

	public class Rigidbody : Component {

		public Vector3 velocity;
		public bool freezeRotation;
	}

	public class Camera : Behaviour {
	}

	/// <summary>
	/// A sphere of radius round its object.
	/// </summary>
	public class Collider : Component {

		public bool isTrigger;
		public float radius = 0.5f;
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds (float seconds) {

			this.seconds = seconds;
		}
	}
}
