// Stand-in for the game engine (not the engine itself): the UI text and button.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent
		{
			readonly List<Action> listeners = new List<Action> ();

			public void AddListener (Action listener)
			{
				listeners.Add (listener);
			}

			public void Invoke ()
			{
				foreach (Action listener in listeners) {
					listener ();
				}
			}
		}
	}
}
