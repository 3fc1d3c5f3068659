// Stand-in for the Unity engine's player loop and scene manager: the host side that the example
// and the tests drive. Scenes are registered by name and built in code; a frame calls Start,
// Update, coroutines, Invoke and Destroy, then any scene load. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static Action<string> output = delegate { };
		public static float frameStep = 0.02f;
		public static string sceneName;
		public static bool quit;
		public static readonly List<string> openedURLs = new List<string>();

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool building;
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
		internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static string pendingScene;
		internal static AsyncOperation pendingLoad;

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// Starts afresh in the given scene, at time 0.
		public static void Start(string scene)
		{
			roots.Clear();
			destroys.Clear();
			invokes.Clear();
			routines.Clear();
			keys.Clear();
			openedURLs.Clear();
			quit = false;
			Time.time = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			pendingScene = scene;
			Load();
		}

		// Down for the next frame only.
		public static void PressKey(KeyCode key)
		{
			keys.Add(key);
		}

		// Takes an object out of the scene, as an asset to instantiate.
		public static GameObject Prefab(GameObject asset)
		{
			roots.Remove(asset);
			return asset;
		}

		public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

		// The components of type T on active objects, in scene order.
		public static List<T> Live<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject root in roots.ToArray())
				if (root.active)
					found.AddRange(root.GetComponentsInChildren<T>());
			return found;
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = frameStep * Time.timeScale;
			Time.time += Time.deltaTime;
			StartNew();
			foreach (Behaviour behaviour in Live<Behaviour>())
				if (behaviour && behaviour.enabled && behaviour.started && behaviour.gameObject.activeInHierarchy)
					Call(behaviour, "Update");
			keys.Clear();
			foreach (Routine routine in routines.ToArray())
				routine.Resume();
			foreach (var invoke in invokes.ToArray())
				if (Due(invoke.at))
				{
					invokes.Remove(invoke);
					if (invoke.owner)
						Call(invoke.owner, invoke.method);
				}
			foreach (var destroy in destroys.ToArray())
				if (Due(destroy.at))
				{
					destroys.Remove(destroy);
					DestroyNow(destroy.target);
				}
			if (pendingScene != null)
				Load();
			StartNew();
		}

		// Start runs before the first Update, and before the input that comes between frames.
		static void StartNew()
		{
			foreach (Behaviour behaviour in Live<Behaviour>())
				if (behaviour && behaviour.enabled && !behaviour.started && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
		}

		internal static bool Due(float at)
		{
			return Time.time + 1e-4f >= at;
		}

		// Calls the method of that name, public or not, as Unity calls Awake, Start, Update and
		// messages. Like Unity, an exception is printed and the game goes on.
		public static bool Call(Component target, string name, params object[] args)
		{
			var key = (target.GetType(), name, args.Length);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type type = target.GetType(); method == null && type != null; type = type.BaseType)
					method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			if (method == null)
				return false;
			Run(() => method.Invoke(target, args));
			return true;
		}

		internal static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException)
					e = e.InnerException;
				output(e.GetType().Name + ": " + e.Message);
			}
		}

		// Awake runs once, when a component's object is active in a scene that is not being built.
		internal static void Awaken(GameObject gameObject)
		{
			if (building || !gameObject.activeInHierarchy)
				return;
			foreach (Behaviour behaviour in gameObject.GetComponentsInChildren<Behaviour>())
				if (!behaviour.awoken)
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
		}

		// Copies the object with its children and components, pointing references inside the
		// copy at the copy.
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, copies);
			foreach (Object component in copies.Values)
				for (Type type = component.GetType(); component is Component && type != typeof(Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(component);
						Object reference = value as Object;
						Object[] references = value as Object[];
						if (reference != null && copies.ContainsKey(reference))
							field.SetValue(component, copies[reference]);
						else if (references != null)
						{
							references = (Object[])references.Clone();
							for (int i = 0; i < references.Length; i++)
								if (references[i] != null && copies.ContainsKey(references[i]))
									references[i] = copies[references[i]];
							field.SetValue(component, references);
						}
					}
			copy.name = original.name + "(Clone)";
			roots.Add(copy);
			Awaken(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name);
			roots.Remove(copy);
			copy.components.Clear();
			copy.active = original.active;
			copies[original] = copy;
			foreach (Component component in original.components)
			{
				Component part = (Component)component.Clone();
				part.gameObject = copy;
				Behaviour behaviour = part as Behaviour;
				if (behaviour != null)
					behaviour.awoken = behaviour.started = false;
				copy.components.Add(part);
				copies[component] = part;
			}
			copy.transform.parentTransform = null;
			copy.transform.children = new List<Transform>();
			foreach (Transform child in original.transform)
			{
				Transform childCopy = CopyTree(child.gameObject, copies).transform;
				childCopy.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy);
			}
			return copy;
		}

		static void DestroyNow(Object target)
		{
			if (!target)
				return;
			target.destroyed = true;
			GameObject gameObject = target as GameObject;
			if (gameObject == null)
			{
				((Component)target).gameObject.components.Remove((Component)target);
				Ended((Component)target);
				return;
			}
			if (gameObject.transform.parent != null)
				gameObject.transform.parent.children.Remove(gameObject.transform);
			roots.Remove(gameObject);
			foreach (Transform child in gameObject.transform)
				DestroyNow(child.gameObject);
			foreach (Component component in gameObject.components)
			{
				component.destroyed = true;
				Ended(component);
			}
		}

		// OnDestroy runs only for what was awake.
		static void Ended(Component component)
		{
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null && behaviour.awoken)
				Call(behaviour, "OnDestroy");
		}

		// Objects given to DontDestroyOnLoad stay; the rest go, and the new scene is built, then
		// woken.
		static void Load()
		{
			string name = pendingScene;
			pendingScene = null;
			if (!scenes.ContainsKey(name ?? ""))
			{
				output("Scene '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject root in roots.ToArray())
				if (!root.kept)
					DestroyNow(root);
			sceneName = name;
			output("Loaded scene " + name);
			building = true;
			scenes[name]();
			building = false;
			foreach (GameObject root in roots.ToArray())
				Awaken(root);
			if (pendingLoad != null)
				pendingLoad.isDone = true;
			pendingLoad = null;
		}
	}

	class Routine
	{
		internal MonoBehaviour owner;
		internal IEnumerator steps;
		object waitingFor;
		float until;

		// A coroutine stops with its object's destruction or deactivation.
		internal void Resume()
		{
			AsyncOperation load = waitingFor as AsyncOperation;
			if (!owner || !owner.gameObject.activeInHierarchy)
				Host.routines.Remove(this);
			else if ((waitingFor is WaitForSeconds) ? Host.Due(until) : load == null || load.isDone)
				Step();
		}

		internal void Step()
		{
			bool more = false;
			Host.Run(() => more = steps.MoveNext());
			if (!more)
			{
				Host.routines.Remove(this);
				return;
			}
			waitingFor = steps.Current;
			if (waitingFor is WaitForSeconds)
				until = Time.time + ((WaitForSeconds)waitingFor).seconds;
		}
	}
}
