// A stand-in for the Unity engine, not the engine itself: the host calls that play the engine's
// part. LoadScene builds a scene, Step runs one frame, Prefab makes an object outside the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static bool loading;
		static int invocationOrder;

		/// <summary>Set by Application.Quit; the host ends when it sees it.</summary>
		public static bool QuitRequested { get; internal set; }

		/// <summary>Forgets every object and timer: a fresh start for the next scene.</summary>
		public static void Reset()
		{
			foreach (GameObject gameObject in objects)
			{
				gameObject.MarkDestroyed();
			}
			objects.Clear();
			destroyQueue.Clear();
			invocations.Clear();
			loading = false;
			QuitRequested = false;
			Time.deltaTime = 0f;
			Time.time = 0f;
			Time.frameCount = 0;
			Screen.width = 1920;
			Screen.height = 1080;
			Random.InitState(12345);
		}

		/// <summary>
		/// Builds a scene: objects made inside build get no Awake until it has run, then every
		/// component of every active scene object is awoken in creation order.
		/// </summary>
		public static void LoadScene(Action build)
		{
			loading = true;
			try
			{
				build();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject gameObject in objects.ToList())
			{
				if (!gameObject.IsPrefab && gameObject.activeInHierarchy)
				{
					gameObject.AwakeComponents();
				}
			}
		}

		/// <summary>Every object of the scene, inactive ones too, in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects() => objects.Where(o => !o.IsPrefab && o.IsLive).ToList();

		/// <summary>An object outside the scene: no Awake, no Update, not found; Instantiate copies it in.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.isPrefabRoot = true;
			return prefab;
		}

		/// <summary>
		/// One frame: Update on every enabled component of every active scene object, then the due
		/// Invoke calls, then animations and NavMesh agents, then the Destroys of the frame.
		/// </summary>
		public static void Step(float deltaTime = 1f / 60f)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;

			List<Component> components = SceneComponents().ToList();
			foreach (Component component in components)
			{
				if (component is MonoBehaviour behaviour && behaviour.awoken && behaviour.IsLive && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
				{
					Call(behaviour, "Update");
				}
			}

			while (true)
			{
				Invocation due = invocations.Where(i => i.time <= Time.time).OrderBy(i => i.time).ThenBy(i => i.order).FirstOrDefault();
				if (due == null)
				{
					break;
				}
				invocations.Remove(due);
				if (due.repeatRate > 0f)
				{
					Schedule(due.target, due.method, due.time + due.repeatRate, due.repeatRate);
				}
				if (due.target.IsLive)
				{
					Call(due.target, due.method);
				}
			}

			foreach (Component component in components)
			{
				if (component.IsLive && component.gameObject.activeInHierarchy)
				{
					component.Advance(deltaTime);
				}
			}

			FlushDestroys();
		}

		/// <summary>Calls a method by name, public or not, with the argument where it takes one.</summary>
		internal static bool Call(Component component, string method, object argument = null)
		{
			MethodInfo info = Find(component.GetType(), method, argument);
			if (info == null)
			{
				return false;
			}
			info.Invoke(component, info.GetParameters().Length == 0 ? null : new[] { argument });
			return true;
		}

		static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();

		internal static MethodInfo Find(Type type, string method, object argument)
		{
			(Type, string, Type) key = (type, method, argument?.GetType());
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				methods[key] = found = Search(type, method, argument);
			}
			return found;
		}

		static MethodInfo Search(Type type, string method, object argument)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == method && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).ToArray();
				foreach (MethodInfo candidate in candidates)
				{
					ParameterInfo[] parameters = candidate.GetParameters();
					if (parameters.Length == 0 || argument == null || parameters[0].ParameterType.IsInstanceOfType(argument))
					{
						return candidate;
					}
				}
			}
			return null;
		}

		internal static IEnumerable<Component> SceneComponents()
		{
			return objects.Where(o => !o.IsPrefab).SelectMany(o => o.components);
		}

		internal static bool Loading => loading;

		internal static void Schedule(MonoBehaviour target, string method, float time, float repeatRate)
		{
			invocations.Add(new Invocation { target = target, method = method, time = time, repeatRate = repeatRate, order = invocationOrder++ });
		}

		static void FlushDestroys()
		{
			List<Object> queue = destroyQueue.ToList();
			destroyQueue.Clear();
			foreach (Object dead in queue)
			{
				if (dead is GameObject gameObject)
				{
					gameObject.transform.SetParent(null, true);
					foreach (GameObject inner in gameObject.Hierarchy().ToList())
					{
						inner.MarkDestroyed();
						objects.Remove(inner);
					}
				}
				else if (dead is Component component && !(component is Transform))
				{
					component.gameObject.components.Remove(component);
					component.MarkDestroyed();
				}
			}
			invocations.RemoveAll(i => !i.target.IsLive);
		}

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeatRate;
			public int order;
		}
	}
}
