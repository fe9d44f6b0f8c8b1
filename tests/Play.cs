using System;
using System.IO;
using UnityEngine;

/// <summary>Starts the example's scene as a fresh install and drives it with the player's commands.</summary>
static class Play
{
	public static GameManager game { get { return GameManager.instance; } }
	public static DataManager data { get { return DataManager.instance; } }

	public static void Start(int seed = 1)
	{
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(seed);
		Game.Start();
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Game.Command(command);
	}

	/// <summary>What the commands print.</summary>
	public static string Output(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { Do(commands); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	/// <summary>Waits for the next flying pet to reach x, then taps.</summary>
	public static void DropAt(float x)
	{
		for (int i = 0; i < 600; i++)
		{
			GameObject pet = game.curPet;
			if (pet != null && pet.GetComponent<SmoothMove>() != null && pet.GetComponent<Rigidbody2D>().gravityScale == 0 && Math.Abs(pet.transform.position.x - x) < 0.05f)
				break;
			Engine.Frame();
		}
		Do("tap");
	}

	/// <summary>The next pet crosses untouched, and the view that ends the round comes up.</summary>
	public static void CrossUntouched()
	{
		Do("wait 1", "wait 3.2", "wait 2.1");
	}

	public static bool Shows(string objectName)
	{
		return GameObject.Find(objectName) != null;
	}
}
