// Stand-in for the game engine (not the engine itself): animators play clips only from a small table.
using System.Collections.Generic;

namespace UnityEngine
{
	// The clip table: a trigger (or "Entry", the clip that starts the first time the state is read)
	// plays for some seconds, then ends in a state.
	public class RuntimeAnimatorController : Object
	{
		internal readonly Dictionary<string, (float seconds, string endState)> clips = new Dictionary<string, (float, string)> ();

		public RuntimeAnimatorController Clip (string trigger, float seconds, string endState)
		{
			clips [trigger] = (seconds, endState);
			return this;
		}
	}

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
	}

	public struct AnimatorStateInfo
	{
		public int shortNameHash;
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;

		internal Dictionary<string, int> integers;
		string state = "Entry";
		string playing;
		double endTime;
		bool entered;

		public void SetTrigger (string name)
		{
			entered = true;
			Play (name);
		}

		public void SetInteger (string name, int value)
		{
			integers = integers ?? new Dictionary<string, int> ();
			integers [name] = value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer)
		{
			if (!entered) {
				entered = true;
				Play ("Entry");
			}
			if (playing != null && Time.now >= endTime) {
				state = runtimeAnimatorController.clips [playing].endState;
				playing = null;
			}
			return new AnimatorStateInfo { shortNameHash = StringToHash (playing ?? state) };
		}

		public static int StringToHash (string name)
		{
			int hash = 17;
			foreach (char c in name) {
				hash = hash * 31 + c;
			}
			return hash;
		}

		void Play (string clip)
		{
			if (runtimeAnimatorController != null && runtimeAnimatorController.clips.ContainsKey (clip)) {
				playing = clip;
				endTime = Time.now + runtimeAnimatorController.clips [clip].seconds;
			}
		}
	}
}
