// Stand-in for the Unity engine: Time, PlayerPrefs (held in memory), Application, Debug and Input
// (touches and keys set by Host).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		/// <summary>The fixed step: every step of the loop is 0.02 s.</summary>
		public static float deltaTime => 0.02f;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>Names the level at once; the current scene's objects go at the end of the step.</summary>
		public static void LoadLevel(string name) => Engine.LoadLevel(name);
		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum KeyCode { A, D, S, W, Space, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static Touch[] touches = new Touch[0];
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKey(KeyCode key) => held.Contains(key);
		/// <summary>True in the step where the key went down.</summary>
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		internal static void BeginStep() { down.UnionWith(pressed); pressed.Clear(); }
		internal static void EndStep() { down.Clear(); }
	}
}
