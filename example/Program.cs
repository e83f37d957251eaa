// The start: does the scene's part (the objects the scripts look up, the inspector's fields filled with
// blank placeholder textures) and the host's part (the frame loop in real time, the player's typed commands).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	private const string Usage = "Commands: click LABEL, key NAME (Right, Left, Up, Down, Spacebar, w, a, s, d, space), type TEXT, wait SECONDS";

	//Builds the objects the scripts look up; singlePlayer is the inspector's checkbox.
	public static void BuildScene(bool singlePlayer)
	{
		GameObject managerObject = Tagged("Manager");
		Manager manager = managerObject.AddComponent<Manager>();
		GUIManager guiManager = managerObject.AddComponent<GUIManager>();
		LoadingImage loadingImage = managerObject.AddComponent<LoadingImage>();
		managerObject.AddComponent<NetworkView>();
		manager.singlePlayer = singlePlayer;
		manager.moveObjectBlueTexture = Blank("Blue");
		manager.moveObjectRedTexture = Blank("Red");
		manager.moveObjectNeutralTexture = Blank("Neutral");
		manager.gridTexture = Blank("Grid");
		manager.goalTexture = Blank("Goal");
		guiManager.guiskin = new GUISkin();
		for(int i = 0; i < guiManager.imageNotificationTextures.Length; i++)
		{
			guiManager.imageNotificationTextures[i] = Blank("Banner " + i);
		}
		loadingImage.loadingTextures = new Texture2D[] { Blank("Loading 1"), Blank("Loading 2"), Blank("Loading 3"), Blank("Loading 4") };
		Tagged("InformationText").AddComponent<GUIText>();
		Tagged("GameText").AddComponent<GUIText>();
		Tagged("BackgroundCamera").AddComponent<Camera>().backgroundColor = Color.white;
	}

	private static GameObject Tagged(string tag)
	{
		GameObject o = new GameObject(tag);
		o.tag = tag;
		return o;
	}

	private static Texture2D Blank(string name)
	{
		Texture2D texture = new Texture2D();
		texture.name = name;
		return texture;
	}

	//Hands one typed command (other than wait) to the engine for the next frame; false when it is none.
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch(words[0])
		{
			case "click":
				GUI.Click(argument);
				return true;
			case "type":
				GUI.Type(argument);
				return true;
			case "key":
				switch(argument)
				{
					case "d": argument = "Right"; break;
					case "a": argument = "Left"; break;
					case "w": argument = "Up"; break;
					case "s": argument = "Down"; break;
					case "space": argument = "Spacebar"; break;
				}
				Input.Press(argument);
				return true;
		}
		return false;
	}

	//Runs the frame loop at about 30 frames a second; prints the screen after each command and each network event.
	public static void Main(string[] args)
	{
		BuildScene(Array.IndexOf(args, "--single") >= 0);
		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while((line = Console.ReadLine()) != null)
			{
				lines.Add(line);
			}
			lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();
		Stopwatch clock = Stopwatch.StartNew();
		double last = 0, waitUntil = 0;
		//A click is taken in the frame after the command, and its effect is drawn in the frame after that.
		int frames = 0;
		bool shown = false;
		while(Engine.running)
		{
			Thread.Sleep(33);
			double now = clock.Elapsed.TotalSeconds;
			bool arrived = Engine.Frame((float)(now - last));
			last = now;
			bool due = !shown && ++frames >= 2 && now >= waitUntil;
			if(arrived || due)
			{
				Console.Write(Engine.screen + "----- " + now.ToString("F2", CultureInfo.InvariantCulture) + " s -----\n");
			}
			if(!shown && !due)
			{
				continue;
			}
			shown = true;
			string command;
			if(lines.TryTake(out command))
			{
				shown = false;
				frames = 0;
				double seconds;
				if(command.StartsWith("wait ") && double.TryParse(command.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					waitUntil = now + seconds;
				}
				else if(!Command(command))
				{
					Console.WriteLine(Usage);
				}
			}
			else if(lines.IsCompleted)
			{
				break;
			}
		}
	}
}
