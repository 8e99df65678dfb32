using UnityEngine;
using UnityEngine.UI;

public class GameConsole : MonoBehaviour
{
	//for showing quick bits of text when things happen in game
	public static GameConsole instance = null;
	
	//assigned variables in editor
	public Text consoleText;
	
	//variables
	float decayTimer;
	/// <summary>
	/// Holds six rows, with index 0 as the newest; messages that drop past row 5 are lost.
	/// </summary>
	string[] messages = new string[6];
	float decayLength = 5f;
	
	void Awake ()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
		
		// Only row 0 is set; the other rows stay null until shifted, and both the decay check and
		// the display treat null as empty.
		messages[0] = string.Empty; //clear console
	}
	
	public void AddMessage(string newmessage) //adds a new message and moves all old ones one row up
	{
		// Each new message restarts the five-second wait before the next row is erased.
		decayTimer = decayLength + Time.time; //reset decay time each time a new message is put in
		
		//push messages back one line
		messages[5] = messages[4];
		messages[4] = messages[3];
		messages[3] = messages[2];
		messages[2] = messages[1];
		messages[1] = messages[0];
		
		//put new message in top row
		messages[0] = newmessage;
		
		ConsoleUpdate();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Time.time >= decayTimer)
		{
			//find last filled message spot and erase it
			int arraypos = -1;
			
			for (int i = 0; i <= 5; i++) //loop through all messages, count how many are filled
			{
				if (messages[i] != null && messages[i] != string.Empty)
				{
					// This counts the filled rows, so the result is the last filled index only if
					// the filled rows are contiguous from 0, which the shifting keeps true.
					arraypos++; //count up if message not empty, so we end up with the last filled spot
				}
			}
			
			if (arraypos > -1) //found a filled spot
			{
				messages[arraypos] = string.Empty; //empty last filled message
			}
			
			// One row is erased every five seconds while nothing new arrives.
			decayTimer = decayLength + Time.time;
			ConsoleUpdate();
		}
	}
	
	void ConsoleUpdate()
	{
		//update the display text with the whole message array
		consoleText.text = string.Empty; //clear it all first
		
		foreach (string message in messages) //put all messages back onto console
		{
			// No separator is added, so each message must carry its own line break.
			consoleText.text += message;
		}
	}
}
