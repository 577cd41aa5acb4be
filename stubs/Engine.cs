// Stand-in for Unity's player loop and editor: frames, Invoke and coroutines, destruction, scenes and the
// input and OnGUI clicks that a host hands in. Not Unity's code: a plain behaviour of its own.
// The host-side calls (Reset, AddScene, Load, Frame, Run, Find and the input state) are here alone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Call { internal MonoBehaviour owner; internal string method; internal double due; }
		internal class Routine { internal MonoBehaviour owner; internal IEnumerator body; internal object wait; internal int frame; internal double due; }

		internal const int FramesPerSecond = 30;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Call> invokes = new List<Call>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int scene = -1, pendingScene = -1, frame;
		internal static AsyncOperation pendingLoad;
		internal static double scaledTime;
		internal static bool building, quit;

		// What the host hands in: buttons down for the next frame, held axes, the mouse button, a clicked OnGUI text.
		internal static readonly HashSet<string> pressed = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool mouse;
		internal static string click;
		internal static readonly List<string> gui = new List<string>();
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

		/// <summary>Back to a new engine with no scenes, for the next test.</summary>
		internal static void Reset()
		{
			Clear();
			scenes.Clear();
			prefs.Clear();
			axes.Clear();
			pressed.Clear();
			gui.Clear();
			doomed.Clear();
			mouse = quit = false;
			click = null;
			scene = pendingScene = -1;
			frame = 0;
			scaledTime = 0;
			Time.timeScale = 1;
			Random.source = new System.Random(1);
		}

		internal static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

		/// <summary>Destroys the scene's objects, builds the scene and then wakes what it made active.</summary>
		internal static void Load(int index)
		{
			Clear();
			scene = index;
			Console.WriteLine("scene: " + scenes[index].Key);
			building = true;
			scenes[index].Value();
			building = false;
			foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList())
				if (o.activeInHierarchy)
					Awake(o);
		}

		static void Clear()
		{
			foreach (GameObject o in objects)
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
			}
			objects.Clear();
			invokes.Clear();
			routines.Clear();
		}

		internal static GameObject Find(string name) { return objects.FirstOrDefault(o => o.name == name); }

		internal static void Run(float seconds)
		{
			// A wait is rounded to whole frames at a fixed 30 per second: 1.5 s gives 45 frames
			// and 0.01 s gives none. Unity has no fixed frame count per second.
			for (int i = (int)Math.Round(seconds * FramesPerSecond); i > 0 && !quit; i--)
				Frame();
		}

		internal static void Frame()
		{
			frame++;
			scaledTime += Time.deltaTime;
			List<MonoBehaviour> scripts = Running().OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour script in scripts.Where(s => !s.started))
				if (Runs(script))
				{
					script.started = true;
					Send(script, "Start");
				}
			Each(scripts, "Update");
			foreach (Call call in invokes.Where(c => scaledTime >= c.due - 1e-6).ToList())
			{
				invokes.Remove(call);
				if (!call.owner.destroyed)
					Send(call.owner, call.method);
			}
			foreach (Routine routine in routines.ToList())
				if (!(routine.wait is WaitForEndOfFrame) && (routine.wait is WaitForSeconds ? scaledTime >= routine.due - 1e-6 : routine.frame < frame))
					Step(routine);
			foreach (Component component in Running().ToList())
				component.Tick();
			// Physics.Triggers is called once per frame, after Update and the coroutines, whereas
			// Unity runs physics and its trigger messages in the fixed-step loop ahead of Update.
			Physics.Triggers();
			Each(scripts, "LateUpdate");
			// WaitForEndOfFrame coroutines resume here before OnGUI, whereas Unity resumes them
			// after rendering and OnGUI.
			foreach (Routine routine in routines.Where(r => r.wait is WaitForEndOfFrame).ToList())
				Step(routine);
			gui.Clear();
			Each(scripts, "OnGUI");
			foreach (Object o in doomed.ToList())
				Kill(o);
			doomed.Clear();
			if (pendingScene >= 0)
			{
				int next = pendingScene;
				pendingScene = -1;
				Load(next);
				if (pendingLoad != null)
					pendingLoad.isDone = true;
				pendingLoad = null;
			}
			pressed.Clear();
			click = null;
		}

		static IEnumerable<Component> Running()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => !(c is Behaviour b) || b.enabled);
		}

		static bool Runs(MonoBehaviour script) { return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy; }

		static void Each(List<MonoBehaviour> scripts, string method)
		{
			foreach (MonoBehaviour script in scripts)
				if (script.started && Runs(script))
					Send(script, method);
		}

		/// <summary>Awake, once, for the scripts of an active hierarchy; a scene build wakes its objects at its end.</summary>
		internal static void Awake(GameObject o)
		{
			if (building)
				return;
			foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().Where(s => !s.awoken).ToList())
			{
				script.awoken = true;
				Send(script, "Awake");
			}
			foreach (Transform child in o.transform.children.ToList())
				if (child.gameObject.activeSelf)
					Awake(child.gameObject);
		}

		/// <summary>A method of the script's class or a base class, private ones too, found by name.</summary>
		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
				methods[key] = found;
			}
			return found;
		}

		/// <summary>Calls the method if the script has it; an exception is printed, as Unity logs it, and play goes on.</summary>
		internal static bool Send(MonoBehaviour script, string method, params object[] args)
		{
			MethodInfo m = Method(script.GetType(), method, args.Length);
			if (m == null)
				return false;
			try
			{
				m.Invoke(script, args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("error: " + e.InnerException);
			}
			return true;
		}

		internal static void Step(Routine routine)
		{
			bool alive = !routine.owner.destroyed && routine.owner.gameObject.activeInHierarchy;
			try
			{
				alive = alive && routine.body.MoveNext();
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e);
				alive = false;
			}
			routines.Remove(routine);
			if (!alive)
				return;
			routine.wait = routine.body.Current;
			routine.frame = frame;
			if (routine.wait is WaitForSeconds wait)
				routine.due = scaledTime + wait.seconds;
			routines.Add(routine);
		}

		static void Kill(Object o)
		{
			if (o is GameObject g)
			{
				foreach (Transform child in g.transform.children.ToList())
					Kill(child.gameObject);
				g.components.ForEach(c => c.destroyed = true);
				g.transform.SetParent(null);
				objects.Remove(g);
			}
			else if (o is Component c)
				c.owner.components.Remove(c);
			o.destroyed = true;
		}

		/// <summary>Copies the hierarchy; fields that point into the original's hierarchy point into the copy's.</summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Component component in map.Values.OfType<Component>())
				for (Type t = component.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.GetValue(component) is Object target && map.TryGetValue(target, out Object moved))
							field.SetValue(component, moved);
			// The copy is always made active here, unlike Unity's Instantiate, which keeps the
			// original's active state.
			copy.SetActive(true);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { activeSelf = false, layer = original.layer };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				Component made = (Component)component.Copy();
				made.OnCopied();
				copy.components.Add(made);
				map[component] = made;
			}
			foreach (Transform child in original.transform.children)
				CopyTree(child.gameObject, copy.transform, map);
			copy.activeSelf = parent != null && original.activeSelf;
			return copy;
		}
	}
}
