// Stand-in for the Unity engine (UnityEngine): objects, components and the transform hierarchy,
// kept in memory. It draws nothing; Host runs the frame loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		/// <summary>
		/// Clones a GameObject with its children; each component is made anew and gets the original's
		/// public fields, then Awake runs on the clone's behaviours.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject clone = Clone((GameObject)(Object)original);
			clone.name = original.name + "(Clone)";
			foreach(GameObject go in clone.Tree()) {
				foreach(Component component in go.components.ToArray()) {
					Host.Call(component, "Awake");
				}
			}
			return (T)(Object)clone;
		}

		static GameObject Clone(GameObject original)
		{
			GameObject clone = new GameObject(original.name);
			clone.SetActive(original.activeSelf);
			CopyFields(original.transform, clone.transform);
			foreach(Component component in original.components) {
				if(component is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(component.GetType());
				CopyFields(component, copy);
				clone.Attach(copy);
			}
			foreach(Transform child in original.transform.children) {
				Clone(child.gameObject).transform.SetParent(clone.transform);
			}
			return clone;
		}

		static void CopyFields(object from, object to)
		{
			foreach(FieldInfo field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				field.SetValue(to, field.GetValue(from));
			}
		}

		/// <summary>
		/// Destroys a GameObject with its children, or one component; OnDestroy runs on each behaviour.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if(obj.destroyed) return;
			if(obj is GameObject go) {
				go.transform.SetParent(null);
				foreach(GameObject each in go.Tree()) {
					each.destroyed = true;
					Host.objects.Remove(each);
					foreach(Component component in each.components.ToArray()) {
						if(component is Transform) continue;
						Destroy(component);
					}
				}
			} else {
				Component component = (Component)obj;
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				Host.Call(component, "OnDestroy");
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component component in components) {
				if(component is T found) return found;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			Host.Call(component, "Awake");
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		/// <summary>
		/// Calls the named method, whatever its access, on every behaviour of this object that has it.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach(Component component in components.ToArray()) {
				Host.Call(component, methodName, value);
			}
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach(Transform child in transform.children.ToArray()) {
				foreach(GameObject go in child.gameObject.Tree()) {
					yield return go;
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	/// <summary>
	/// Local position, scale and rotation with the parent and the ordered children. Positions stay
	/// local: SetParent keeps the local values, and forward is kept as it was set.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;
		public Vector3 forward = new Vector3(0, 0, 1);

		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent { get { return parentTransform; } }

		public void SetParent(Transform newParent)
		{
			if(parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if(newParent != null) newParent.children.Add(this);
		}

		/// <summary>
		/// Finds a descendant by a path of names separated by '/', or null.
		/// </summary>
		public Transform FindChild(string path)
		{
			Transform current = this;
			foreach(string childName in path.Split('/')) {
				current = current.children.Find(child => child.gameObject.name == childName);
				if(current == null) return null;
			}
			return current;
		}

		public void SetSiblingIndex(int index)
		{
			if(parentTransform == null) return;
			List<Transform> siblings = parentTransform.children;
			siblings.Remove(this);
			siblings.Insert(Math.Clamp(index, 0, siblings.Count), this);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}
}
