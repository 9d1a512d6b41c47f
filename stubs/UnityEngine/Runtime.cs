/*
 * Stand-in for the Unity engine: time, input, levels, resources, the log, coroutine waits, the
 * camera and audio. Input reads a state that the host sets; there is no sound device.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get { return fixedDeltaTime; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public enum KeyCode
	{
		R
	}

	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();

		public static float GetAxis (string axisName)
		{
			float value;
			axes.TryGetValue (axisName, out value);
			return value;
		}

		/// <summary>
		/// A button is held while its axis is not 0.
		/// </summary>
		public static bool GetButton (string buttonName)
		{
			return GetAxis (buttonName) != 0f;
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return keysDown.Contains (key);
		}

		// The host's side: axes and buttons stay as set, a key is down for the next frame only.
		public static void SetAxis (string axisName, float value)
		{
			axes[axisName] = value;
		}

		public static void ResetInputAxes ()
		{
			axes.Clear ();
		}

		public static void PressKey (KeyCode key)
		{
			keysDown.Add (key);
		}
	}

	public static class Application
	{
		internal static int levelToLoad = -1;

		public static int loadedLevel { get; internal set; }

		/// <summary>
		/// Clears the scene and builds the level again at the end of the frame.
		/// </summary>
		public static void LoadLevel (int index)
		{
			levelToLoad = index;
		}
	}

	public static class Resources
	{
		public static Object Load (string path)
		{
			GameObject prefab;
			Engine.resources.TryGetValue (path, out prefab);
			return prefab;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.Error.WriteLine (message);
		}

		// There is no renderer: a ray draws nothing.
		public static void DrawRay (Vector3 start, Vector3 dir, Color color, float duration = 0f)
		{
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Camera : Component
	{
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag ("MainCamera");
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play ()
		{
			isPlaying = true;
		}
	}
}
