/*
 * Runs the game from a text console: Main starts it through Game.Start, then reads standard input
 * a line at a time until end of input or quit. Game.Command turns each line into engine frames or
 * a change of network reachability, and Game.Screen then prints what is active: views, buttons,
 * texts, sprites, board pets and ad state. Start must come first, since the commands and the
 * snapshot search the scene it builds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using GoogleMobileAds.Api;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the game in a console: reads commands, one a line, and prints the screen after each. No frame
/// runs before the first command, so "net off" as the first line starts the game offline.
/// </summary>
public static class Game
{
	public const string Help = "commands: tap [X Y], click NAME, wait [S], net on|off, closead, quit";
	/// <summary>
	/// URL of the started web service; null only before the first Start, so later Starts reuse it
	/// and register the prefabs once per process.
	/// </summary>
	static string service;

	/// <summary>Starts the web-service stand-in once, points the game at it and launches the scene.</summary>
	public static void Start()
	{
		if (service == null)
		{
			service = WebService.AdsService.Start();
			Scene.RegisterPrefabs();
		}
		ServiceConfig.SERVER_ADS_URL = service;
		// GameConfig copies SERVER_ADS_URL only when its static field is first initialized, so
		// setting the ads URL alone need not reach it; both are set before the scene is built.
		GameConfig.WEBSERVICE_URL = service;
		Engine.Launch(Scene.Build);
	}

	/// <summary>Runs one command; false once the player quits.</summary>
	public static bool Command(string line)
	{
		// RemoveEmptyEntries makes extra spaces harmless; a blank line gives no words, falls to
		// the default case and prints the help.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1] : "";
		switch (words.Length == 0 ? "" : words[0])
		{
		case "tap":
			// Both X and Y are needed; with fewer, e.g. "tap 100", the tap goes to the screen
			// centre.
			Engine.Tap(words.Length > 2 ? Number(words[1]) : UnityEngine.Screen.width / 2, words.Length > 2 ? Number(words[2]) : UnityEngine.Screen.height / 2);
			break;
		case "click":
			// A found button's listeners run as one frame's input, after that frame's Start calls,
			// FixedUpdate and physics step and before its Update.
			Button button = FindButton(argument);
			if (button == null)
				Console.WriteLine("no active button " + argument);
			else
				Engine.Frame(button.onClick.Invoke);
			break;
		case "wait":
			Engine.Wait(argument != "" ? Number(argument) : 1);
			break;
		case "net":
			Application.internetReachability = argument == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			break;
		case "closead":
			Engine.Frame(AdScreen.Close);
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine(Help);
			break;
		}
		return true;
	}

	static float Number(string word)
	{
		// The invariant culture makes "0.5" parse in every locale; a word that is not a number
		// throws FormatException, which nothing here catches.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	// The topmost active button of that name, or under a frame of that name.
	static Button FindButton(string name)
	{
		Button[] buttons = UnityEngine.Object.FindObjectsOfType<Button>();
		for (int i = buttons.Length - 1; i >= 0; i--)
			if (buttons[i].name == name || buttons[i].transform.parent.name == name)
				return buttons[i];
		return null;
	}

	public static string Screen()
	{
		StringBuilder screen = new StringBuilder();
		List<string> views = new List<string>(), buttons = new List<string>(), texts = new List<string>(), images = new List<string>(), pets = new List<string>();
		foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
			if (b is HomeView || b is PlayView || b is GameOverView || b is VictoryView || b is RankingView)
				views.Add(b.name);
		foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>())
		{
			Transform frame = b.transform.parent;
			// A button under a Button-tagged frame shows the frame's name and anchored position;
			// any other shows its own name, as btnBackdrop does.
			buttons.Add(frame.tag == "Button" ? frame.name + " " + ((RectTransform)frame).anchoredPosition : b.name);
		}
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			texts.Add(t.name + " \"" + t.text + "\"");
		foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>())
			if (i.sprite != null)
				images.Add(i.name + " " + i.sprite.name);
		GameManager game = GameManager.instance;
		for (int i = 0; game != null && i < game.mainBoard.childCount; i++)
		{
			Transform pet = game.mainBoard.GetChild(i);
			pets.Add(pet.name.Replace("(Clone)", "") + " " + (Vector2)pet.position + " " + pet.GetComponent<SkeletonAnimation>().state.current);
		}
		screen.AppendLine("views: " + string.Join(", ", views));
		screen.AppendLine("buttons: " + string.Join(", ", buttons));
		screen.AppendLine("texts: " + string.Join(", ", texts));
		screen.AppendLine("images: " + string.Join(", ", images));
		screen.AppendLine("pets: " + string.Join(", ", pets));
		screen.Append("ads: " + (AdScreen.bannerVisible ? "banner" : "no banner") + (AdScreen.onScreen == null ? "" : ", " + AdScreen.onScreen + " on screen (closead closes it)"));
		return screen.ToString();
	}
}

public static class Program
{
	public static void Main()
	{
		Game.Start();
		Console.WriteLine(Game.Help);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			if (!Game.Command(line))
				break;
			Console.WriteLine(Game.Screen());
		}
	}
}
