// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform):
// a plain engine that runs the game's scripts outside Unity. Engine.cs drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model on plain C# objects. Each GameObject adds itself to
	/// Engine.objects when it is constructed. Components hang off an owner, and destruction, Awake
	/// and messages go through Engine.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		string objectName;
		internal bool destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : objectName; }
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj) Engine.doomed.Add(obj); }

		/// <summary>
		/// Only GameObjects can be cloned here, and any other original throws an
		/// InvalidCastException. Unity also instantiates components and assets.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object { return (T)(Object)Engine.Clone((GameObject)(Object)original); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Engine.Clone((GameObject)(Object)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)(Object)copy;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}

		internal Object Copy() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.owner = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.owner = this;
			components.Add(component);
			if (activeInHierarchy)
				Engine.Awake(this);
			return component;
		}

		/// <summary>Activating runs Awake of scripts that have not woken yet.</summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			if (activeInHierarchy)
				Engine.Awake(this);
		}

		/// <summary>
		/// The options argument is ignored, so nothing is reported when no script answers. Unity
		/// reports that case under RequireReceiver.
		/// </summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				Engine.Send(script, methodName);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		/// <summary>This object first, then the active children, depth first.</summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null && child.gameObject.activeSelf)
					found = child.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>Called on the copy that Instantiate makes, to drop the original's run state.</summary>
		internal virtual void OnCopied() { }
		/// <summary>Called once a frame for enabled components of active objects (animation, agents).</summary>
		internal virtual void Tick() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal override void OnCopied() { awoken = started = false; }

		/// <summary>Calls the named method after time seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, due = Engine.scaledTime + time }); }

		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null)); }

		/// <summary>Runs the routine at once up to its first yield.</summary>
		public void StartCoroutine(IEnumerator routine) { Engine.Step(new Engine.Routine { owner = this, body = routine }); }

		public static void print(object message) { Console.WriteLine(message); }
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// World position ignores the localScale of every parent. In Unity, a parent's scale also
		/// stretches its children's offsets.
		/// </summary>
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + Quaternion.Rotate(parentTransform.rotation, localPosition); }
			set { localPosition = parentTransform == null ? value : Quaternion.Rotate(Quaternion.Inverse(parentTransform.rotation), value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : Quaternion.Mul(parentTransform.rotation, localRotation); }
			set { localRotation = parentTransform == null ? value : Quaternion.Mul(Quaternion.Inverse(parentTransform.rotation), value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 right { get { return Quaternion.Rotate(rotation, new Vector3(1, 0, 0)); } }
		public Vector3 up { get { return Quaternion.Rotate(rotation, new Vector3(0, 1, 0)); } }
		public Vector3 forward { get { return Quaternion.Rotate(rotation, new Vector3(0, 0, 1)); } }

		/// <summary>Setting the parent keeps the world pose.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		/// <summary>Moves under the new parent keeping the local pose.</summary>
		internal void SetParent(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + Quaternion.Rotate(turn, position - point);
			rotation = Quaternion.Mul(turn, rotation);
		}

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

		public Transform GetChild(int index) { return children[index]; }
	}
}
