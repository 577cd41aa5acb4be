// Stand-in for the rest of the UnityEngine API that the game calls: time, saved values, application,
// input, immediate-mode GUI, gizmos, yield instructions, rendering, camera, audio and the inspector
// attributes. Nothing is drawn or played: sounds, links and quitting print one line each.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;

		/// <summary>Frames run 30 a second of scaled time.</summary>
		public static float deltaTime { get { return timeScale / Engine.FramesPerSecond; } }
	}

	public static class PlayerPrefs
	{
		public static int GetInt(string key, int defaultValue = 0) { return Engine.prefs.TryGetValue(key, out int value) ? value : defaultValue; }
		public static void SetInt(string key, int value) { Engine.prefs[key] = value; }
	}

	public static class Application
	{
		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}

		public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
	}

	public static class Input
	{
		public static float GetAxis(string axisName) { return Engine.axes.TryGetValue(axisName, out float value) ? value : 0; }
		public static bool GetMouseButton(int button) { return Engine.mouse; }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	/// <summary>A button records its text and is true in the frame after the host clicked that text.</summary>
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return GUILayout.Button(text); }
	}

	public static class GUILayout
	{
		public static void Label(string text) { Engine.gui.Add("label: " + text); }

		public static bool Button(string text)
		{
			Engine.gui.Add("button: " + text);
			return text == Engine.click;
		}

		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
	}

	public class WaitForEndOfFrame { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public class Material : Object { }

	public class Renderer : Component
	{
		public Material material;
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[2];

		internal override void OnCopied() { positions = (Vector3[])positions.Clone(); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera of an active object.</summary>
		public static Camera main { get { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); } }
	}

	public class Canvas : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool loop;
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
