// Stand-in for the game engine (not the engine itself): time, keys, coroutines, levels, log and sound.
namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		internal static double realNow;

		public static float timeScale = 1;

		// Scaled by timeScale.
		public static float time => (float)now;
		public static float deltaTime { get; internal set; }

		// The sum of unscaled frame times, not the wall clock.
		public static float realtimeSinceStartup => (float)realNow;
	}

	public enum KeyCode
	{
		Q, W, E, M, P, LeftArrow, RightArrow, UpArrow, DownArrow
	}

	public static class Input
	{
		public static bool GetKey (KeyCode key) => Host.IsHeld (key);
	}

	// Resumes a coroutine after this many scaled seconds.
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Application
	{
		// The scene is replaced at the end of the frame.
		public static void LoadLevel (string name)
		{
			Host.pendingLevel = name;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.WriteLine (message);
		}
	}

	public class HideInInspector : System.Attribute
	{
	}

	public class AudioClip : Object
	{
	}

	// Plays nothing audible.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play ()
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}
