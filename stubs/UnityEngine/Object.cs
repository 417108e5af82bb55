// A stand-in for the Unity engine, not the engine itself: objects, components and the scene
// hierarchy, with Unity's rules for Awake, Destroy, Instantiate and the search by name or tag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		internal bool IsLive => !destroyed;

		internal virtual void MarkDestroyed()
		{
			destroyed = true;
		}

		/// <summary>A destroyed object compares equal to null, as in Unity.</summary>
		public static bool operator ==(Object first, Object second)
		{
			bool firstIsNull = first is null || first.destroyed;
			bool secondIsNull = second is null || second.destroyed;
			if (firstIsNull || secondIsNull)
			{
				return firstIsNull && secondIsNull;
			}
			return ReferenceEquals(first, second);
		}

		public static bool operator !=(Object first, Object second) => !(first == second);

		public static implicit operator bool(Object value) => !(value is null) && !value.destroyed;

		public override bool Equals(object other) => other is Object value ? this == value : other is null && destroyed;

		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

		public override string ToString() => name;

		/// <summary>Destroys the object at the end of the frame; a GameObject takes its children with it.</summary>
		public static void Destroy(Object value)
		{
			if (value && !Engine.destroyQueue.Contains(value))
			{
				Engine.destroyQueue.Add(value);
			}
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Clone(original, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Clone(original, position, rotation);
		}

		/// <summary>
		/// Copies the original's whole hierarchy: fields are copied, arrays and lists are copied
		/// rather than shared, and references into the original's hierarchy point at the copy.
		/// </summary>
		static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			if (!original)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original is Component component ? component.gameObject : (GameObject)(Object)original;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyObjects(source, map);
			foreach (KeyValuePair<object, object> pair in map.ToList())
			{
				if (pair.Key is Component from)
				{
					((Component)pair.Value).CopyFrom(from, value => CopyValue(value, map));
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			copy.AwakeComponents();
			return (T)map[original];
		}

		static GameObject CopyObjects(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.activeSelf;
			if (source.transform is RectTransform)
			{
				copy.UseRectTransform();
			}
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.components.Skip(1))
			{
				map[component] = copy.Attach(component.GetType());
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CopyObjects(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		internal static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
			{
				return value;
			}
			if (value is Object unityObject)
			{
				return map.TryGetValue(unityObject, out object mapped) ? mapped : value;
			}
			if (value is Array array)
			{
				Array arrayCopy = (Array)array.Clone();
				for (int i = 0; i < arrayCopy.Length; i++)
				{
					arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return arrayCopy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList listCopy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					listCopy.Add(CopyValue(item, map));
				}
				return listCopy;
			}
			if (value.GetType().IsValueType || value.GetType().Assembly == typeof(Object).Assembly)
			{
				object copy = value.GetType().IsValueType ? value : typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
				foreach (FieldInfo field in Fields(value.GetType()))
				{
					field.SetValue(copy, CopyValue(field.GetValue(value), map));
				}
				return copy;
			}
			return value;
		}

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				// Private fields are copied too unless marked NonSerialized. Unity's Instantiate
				// copies only serialized fields and leaves other private fields at their defaults.
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsDefined(typeof(NonSerializedAttribute))))
				{
					yield return field;
				}
			}
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool isPrefabRoot;

		/// <summary>
		/// Any string is accepted here, while Unity throws when a tag that is not defined in the
		/// project is assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public GameObject gameObject => this;

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		internal bool IsPrefab => transform.root.gameObject.isPrefabRoot;

		/// <summary>Activating an object awakes the components that have not been awoken yet.</summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value)
			{
				AwakeComponents();
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>On an active scene object outside a scene load, the new component awakes at once.</summary>
		public Component AddComponent(Type type)
		{
			Component component = Attach(type);
			AwakeComponents();
			return component;
		}

		internal Component Attach(Type type)
		{
			if (typeof(UI.Graphic).IsAssignableFrom(type))
			{
				UseRectTransform();
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>UI components sit on objects whose transform is a RectTransform.</summary>
		internal void UseRectTransform()
		{
			if (transform is RectTransform)
			{
				return;
			}
			Transform old = transform;
			RectTransform rect = new RectTransform { gameObject = this, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale };
			components[0] = rect;
			Transform parent = old.parent;
			foreach (Transform child in old.children.ToList())
			{
				child.SetParent(rect, false);
			}
			if (parent != null)
			{
				parent.children[parent.children.IndexOf(old)] = rect;
				rect.parentTransform = parent;
			}
		}

		/// <summary>The first component assignable to T.</summary>
		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T match)
				{
					return match;
				}
			}
			return default;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>The components of this object and all below it, in hierarchy order.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Hierarchy().Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();

		/// <summary>Calls the method on every component, with the value where the method takes a parameter.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToList())
			{
				Engine.Call(component, methodName, value);
			}
		}

		internal void AwakeComponents()
		{
			if (Engine.Loading || IsPrefab || !activeInHierarchy)
			{
				return;
			}
			foreach (GameObject inner in Hierarchy().ToList())
			{
				if (!inner.activeInHierarchy)
				{
					continue;
				}
				foreach (Component component in inner.components.ToList())
				{
					if (component is MonoBehaviour behaviour && !behaviour.awoken && behaviour.IsLive)
					{
						behaviour.awoken = true;
						Engine.Call(behaviour, "Awake");
					}
				}
			}
		}

		internal IEnumerable<GameObject> Hierarchy()
		{
			yield return this;
			foreach (Transform child in transform.children.ToList())
			{
				foreach (GameObject inner in child.gameObject.Hierarchy())
				{
					yield return inner;
				}
			}
		}

		internal override void MarkDestroyed()
		{
			base.MarkDestroyed();
			foreach (Component component in components)
			{
				component.MarkDestroyed();
			}
		}

		static IEnumerable<GameObject> Scene() => Engine.objects.Where(o => !o.IsPrefab && o.activeInHierarchy).ToList();

		/// <summary>The first active scene object with this name.</summary>
		public static GameObject Find(string name) => Scene().FirstOrDefault(o => o.name == name);

		/// <summary>
		/// A tag that no object carries simply gives null here, while Unity throws when the tag is
		/// not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Scene().FirstOrDefault(o => o.tag == tag);

		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Scene().Where(o => o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		GameObject owner;

		public GameObject gameObject { get => owner; internal set => owner = value; }

		public Transform transform => gameObject.transform;

		public string tag => gameObject.tag;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		/// <summary>Takes the original's fields, each passed through copy.</summary>
		internal virtual void CopyFrom(Component original, Func<object, object> copy)
		{
			foreach (FieldInfo field in Fields(GetType()))
			{
				field.SetValue(this, copy(field.GetValue(original)));
			}
		}

		/// <summary>The component's own work at the end of each frame (animations, agents).</summary>
		internal virtual void Advance(float deltaTime)
		{
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				isEnabled = value;
				EnabledChanged(value);
			}
		}

		public bool isActiveAndEnabled => IsLive && isEnabled && gameObject.activeInHierarchy;

		internal virtual void EnabledChanged(bool value)
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized]
		internal bool awoken;

		/// <summary>Calls the method by name after the given seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(this, methodName, Time.time + time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Schedule(this, methodName, Time.time + time, repeatRate);
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Children follow their parent: a child's place is its parent's plus its own, turned with the parent.</summary>
		public Vector3 position
		{
			// Parent scale is ignored here, unlike Unity, where a child's local position is also
			// scaled by its parent's scale.
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 right => rotation * Vector3.right;

		public Transform parent { get => parentTransform; set => SetParent(value, true); }

		public Transform root => parentTransform == null ? this : parentTransform.root;

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		/// <summary>Keeps the world position and rotation when worldPositionStays.</summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		/// <summary>Turns the forward axis toward the point, with the world's up kept up.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			if (worldPosition - position != Vector3.zero)
			{
				rotation = Quaternion.LookRotation(worldPosition - position);
			}
		}

		/// <summary>Moves in the object's own space.</summary>
		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		internal override void CopyFrom(Component original, Func<object, object> copy)
		{
			Transform from = (Transform)original;
			localPosition = from.localPosition;
			localRotation = from.localRotation;
			localScale = from.localScale;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;

		internal override void CopyFrom(Component original, Func<object, object> copy)
		{
			base.CopyFrom(original, copy);
			anchoredPosition = ((RectTransform)original).anchoredPosition;
		}
	}

	public sealed class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header)
		{
			this.header = header;
		}
	}
}
