// Stand-in for the Unity engine: the built-in components that the scripts use. Sound, animation
// and rendering are not simulated; each keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class Animator : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		[NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetInteger(string name, int value) { ints[name] = value; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
	}

	public class Camera : Behaviour
	{
		public float depth { get; set; }
		public float fieldOfView { get; set; } = 60;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public enum ForceMode { Force, Impulse }

	/// <summary>No physics simulation: a force or impulse changes the velocity by force / mass.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public float mass { get; set; } = 1;
		public bool useGravity { get; set; } = true;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += force / mass; }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
	}

	public class Collider : Component { }

	/// <summary>A blank placeholder for the game's art.</summary>
	public class Sprite : Object { }
}
