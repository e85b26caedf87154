using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the player as a new user would: a new run of the program, then typed commands.</summary>
static class Game
{
	/// <summary>A new run of the program, keeping its prefs in file (a new one when not given).</summary>
	public static void Start(string file = null)
	{
		PlayerPrefs.path = file ?? Path.GetTempFileName();
		carSwitch.sayi = 0;
		Boru.canHarvest = false;
		Player.Start();
	}

	/// <summary>A new run that starts a new game and shows the Map's first frame.</summary>
	public static void NewGame()
	{
		Start();
		Do("click Gamelog SaveSystem.NewGame", "click Gamelog SaveSystem.StartNewGame", "frames 1");
	}

	public static void Do(params string[] commands)
	{
		foreach (var c in commands) Player.Run(c);
	}

	/// <summary>The tractor's hitch meets the implement's AttachPoint, and the Attach button is pressed.</summary>
	public static void Hitch(string tractor, string implement)
	{
		Do("enter " + tractor + "/Attacher " + implement + "/AttachPoint", "press RCCCanvas/Attach", "frames 1");
	}

	/// <summary>HurlimannH490 (the current vehicle) with its Trailer hitched and filled from the silo.</summary>
	public static void LoadTrailer(string side, int frames)
	{
		Hitch("HurlimannH490", "Trailer");
		Do("enter Silolar/BugdaySilo " + Ekin, "click Silolar/BugdaySilo Silolar." + side, "click Silolar/BugdaySilo Silolar.Drain",
			"frames " + frames, "exit Silolar/BugdaySilo " + Ekin);
	}

	public const string Ekin = "HurlimannH490/Trailer/Kasa/Ic/Ekin";

	public static T Get<T>(string path) { return Player.Find(path).GetComponent<T>(); }

	/// <summary>How many interstitial ads the ad stand-in has shown in this run.</summary>
	public static int Ads() { return Engine.log.Count(l => l == "Interstitial ad shown: interstitial"); }

	public static void NoErrors() { Assert.Empty(Engine.errors); }
}
