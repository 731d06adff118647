// The start: loads the Menu scene, runs the frames, takes typed commands as touches and
// button presses, and answers each with the screen drawn as text and the music playing.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	const string List = "commands: play, rate, help, ok, sound (menu); left N, right N, wait N, pause (game);"
		+ " resume, restart, home (pause panel); again, continue, menu (end panel); quit";

	static bool InMenu => Application.loadedLevel == 0;
	static bool Ended => Application.loadedLevel == 1 && GameManager.instance.endPanel.activeSelf;
	static bool Paused => Application.loadedLevel == 1 && GameManager.instance.pausePanel.activeSelf;
	static bool Playing => Application.loadedLevel == 1 && !Ended && !Paused;

	// Each command: when its button or touch is on the screen, and what it does.
	static readonly Dictionary<string, (Func<bool> shown, Action<int> act)> commands = new Dictionary<string, (Func<bool>, Action<int>)>
	{
		["play"] = (() => InMenu, Button(() => Menu.instance.PlayGame(0))),
		["rate"] = (() => InMenu, Button(() => Menu.instance.PlayGame(1))),
		["help"] = (() => InMenu, Button(() => Menu.instance.Help(0))),
		["ok"] = (() => InMenu && Menu.instance.helpObject.activeSelf, Button(() => Menu.instance.Help(1))),
		["sound"] = (() => InMenu, Button(() => Menu.instance.Sound())),
		["left"] = (() => Application.loadedLevel == 1, n => Touch(Screen.width / 4f, n)),
		["right"] = (() => Application.loadedLevel == 1, n => Touch(Screen.width * 3 / 4f, n)),
		["wait"] = (() => true, Frames),
		["pause"] = (() => Playing, Button(() => GameManager.instance.Pause(0))),
		["resume"] = (() => Paused, Button(() => { GameManager.instance.Pause(1); GameManager.instance.EndPause(); })),
		["restart"] = (() => Paused, Button(() => GameManager.instance.Pause(2))),
		["home"] = (() => Paused, Button(() => GameManager.instance.Pause(3))),
		["again"] = (() => Ended, Button(() => GameManager.instance.EndGame(0))),
		["continue"] = (() => Ended, Button(() => GameManager.instance.EndGame(1))),
		["menu"] = (() => Ended, Button(() => GameManager.instance.EndGame(2))),
	};

	static Program()
	{
		Scenes.Register();
	}

	public static void Main()
	{
		Console.WriteLine(Start());
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
			Console.WriteLine(Run(line));
	}

	public static string Start()
	{
		Application.LoadLevel(0);
		Engine.Frame();
		return Show();
	}

	public static string Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || !commands.TryGetValue(words[0], out var command))
			return List;
		if (!command.shown())
			return "'" + words[0] + "' is not on this screen\n" + List;
		command.act(words.Length > 1 && int.TryParse(words[1], out int n) ? n : 1);
		return Show();
	}

	// A button press, then a sixth of a second of frames; a scene asked for loads at the first one's end.
	static Action<int> Button(Action press) => _ => { press(); Frames(10); };

	static void Touch(float x, int frames)
	{
		Input.mousePosition = new Vector3(x, Screen.height / 2f);
		Input.touching = true;
		Frames(frames);
		Input.touching = false;
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame();
	}

	static string Show()
	{
		AudioSource music = SoundManager.instance?.source;
		return Engine.Draw() + "music: " + music?.clip?.name + ", volume " + music?.volume + (music?.isPlaying == true ? ", playing" : ", stopped");
	}
}
