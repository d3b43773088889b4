// Stand-in for the Unity engine's frame loop and scene loading. The host (the start in example/)
// registers the scenes, loads the first one and calls Frame about 60 times a second; in between it
// feeds the input and clicks, types and slides through the GUI. The order of a frame is Unity's:
// Start, FixedUpdate, Update, coroutines, OnGUI, then the objects destroyed and the level loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> assets = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int levelToLoad = -1;
		static bool loading;

		/// <summary>True once the game has called Application.Quit.</summary>
		public static bool HasQuit { get; internal set; }
		/// <summary>The network stand-in holds back its messages while a level load is pending.</summary>
		internal static bool LevelLoadPending { get { return levelToLoad >= 0; } }

		public static void AddScene(string name, Action build)
		{
			sceneNames.Add(name);
			sceneBuilders[name] = build;
		}

		/// <summary>Turns an object and its children into an asset, as a prefab is: out of the scene, never updated, kept across loads.</summary>
		public static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			objects.Remove(go);
			if (ReferenceEquals(go.transform.parent, null)) assets.Add(go);
			foreach (Transform child in go.transform) MakeAsset(child.gameObject);
		}

		public static void LoadFirstScene()
		{
			levelToLoad = 0;
			LoadPendingLevel();
		}

		internal static int SceneIndex(string name) { return sceneNames.IndexOf(name); }

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= sceneNames.Count)
			{
				Debug.Log("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			levelToLoad = index;
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			Time.frameCount++;
			Input.BeginFrame();
			Network.Poll();

			foreach (MonoBehaviour b in Running())
			{
				if (!b.started)
				{
					b.started = true;
					Invoke(b, "Start", null);
				}
			}
			foreach (MonoBehaviour b in Running()) Invoke(b, "FixedUpdate", null);
			foreach (MonoBehaviour b in Running()) Invoke(b, "Update", null);
			RunCoroutines();

			GUI.BeginPass();
			foreach (MonoBehaviour b in Running()) Invoke(b, "OnGUI", null);
			GUI.EndPass();

			FlushDestroyed();
			LoadPendingLevel();
			Input.EndFrame();
		}

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> running = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in behaviours)
			{
				if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.isAsset) running.Add(b);
			}
			return running;
		}

		static void LoadPendingLevel()
		{
			if (levelToLoad < 0) return;
			int index = levelToLoad;
			levelToLoad = -1;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.transform.root.gameObject.persistent) DestroyNow(go);
			}
			Application.loadedLevel = index;
			Application.loadedLevelName = sceneNames[index];
			loading = true;
			sceneBuilders[sceneNames[index]]();
			loading = false;
			RunAwakes();
			FlushDestroyed();
			Broadcast("OnLevelWasLoaded", index);
		}

		/// <summary>Sends a message to every active object, as the engine does with its own messages.</summary>
		public static void Broadcast(string message, object value)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.activeInHierarchy) go.SendMessage(message, value);
			}
		}

		/// <summary>The prefab of that name, for the network stand-in to instantiate what another peer did.</summary>
		internal static GameObject FindAsset(string name)
		{
			return assets.Find(a => a.name == name);
		}

		internal static IEnumerable<GameObject> Live()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed) yield return go;
			}
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Created(Component c)
		{
			if (!(c is MonoBehaviour b)) return;
			behaviours.Add(b);
			awakeQueue.Add(b);
			if (!loading) RunAwakes();
		}

		static void RunAwakes()
		{
			List<MonoBehaviour> queued = new List<MonoBehaviour>(awakeQueue);
			awakeQueue.Clear();
			foreach (MonoBehaviour b in queued)
			{
				if (!b.destroyed && !b.gameObject.isAsset) Invoke(b, "Awake", null);
			}
		}

		// Finds a method of that name on the script's class or its bases, private ones too, taking no
		// argument or one. An exception from it is printed and the frame goes on.
		internal static void Invoke(Component target, string methodName, object value)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + methodName;
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = type; t != null && method == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == methodName && m.GetParameters().Length <= 1) { method = m; break; }
					}
				}
				methods[key] = method;
			}
			if (method == null) return;
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
			try
			{
				object result = method.Invoke(target, args);
				if (result is IEnumerator routine) StartCoroutine((MonoBehaviour)target, routine);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			catch (ArgumentException e)
			{
				Debug.Log(e.GetType().Name + ": " + methodName + ": " + e.Message);
			}
		}

		/// <summary>Prints an exception from a script, as Unity's console does; the frame goes on.</summary>
		internal static void Report(Exception e)
		{
			Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutine(IEnumerator routine)
		{
			coroutines.RemoveAll(c => c.routine == routine);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
				else if (Time.time >= c.resumeTime - 0.0001f && coroutines.Contains(c)) Step(c);
			}
		}

		// Runs a coroutine to its next yield: a number or null waits a frame, WaitForSeconds waits game time.
		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				coroutines.Remove(c);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeTime = wait != null ? Time.time + wait.seconds : Time.time + Time.deltaTime;
		}

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null)) destroyQueue.Add(obj);
		}

		static void FlushDestroyed()
		{
			List<Object> queued = new List<Object>(destroyQueue);
			destroyQueue.Clear();
			foreach (Object obj in queued) DestroyNow(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				foreach (Component c in go.components) DestroyNow(c);
				go.destroyed = true;
				objects.Remove(go);
				if (!ReferenceEquals(go.transform.parent, null)) go.transform.parent = null;
			}
			else if (obj is Component c)
			{
				c.destroyed = true;
				if (c is MonoBehaviour b)
				{
					behaviours.Remove(b);
					coroutines.RemoveAll(r => r.owner == b);
				}
			}
		}

		// A copy of the object with its children and the values of its components' public fields; a
		// field that points into the copied hierarchy points into the copy. Awake runs on the copy.
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> copies = new List<Component>();
			bool wasLoading = loading;
			loading = true;
			GameObject copy = CopyHierarchy(source, map, copies);
			copy.name = source.name + "(Clone)";
			foreach (Component c in copies)
			{
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped)) f.SetValue(c, mapped);
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			loading = wasLoading;
			if (!loading) RunAwakes();
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map, List<Component> copies)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component made = copy.AddComponent(c.GetType());
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (!f.IsInitOnly) f.SetValue(made, f.GetValue(c));
				}
				map[c] = made;
				copies.Add(made);
			}
			foreach (Transform child in source.transform)
			{
				GameObject childCopy = CopyHierarchy(child.gameObject, map, copies);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
			}
			return copy;
		}

		/// <summary>Clears every object, scene and input, so that a test starts as a new run does.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			awakeQueue.Clear();
			sceneNames.Clear();
			sceneBuilders.Clear();
			levelToLoad = -1;
			HasQuit = false;
			Network.Clear();
			Time.time = 0f;
			Time.frameCount = 0;
			Input.Clear();
			GUI.Clear();
			PlayerPrefs.Reload();
		}
	}

	public static class Time
	{
		public static float time;
		public static int frameCount;
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName = string.Empty;
		public static int targetFrameRate = -1;

		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index); }
		public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
		public static void Quit() { Engine.HasQuit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
	}
}
