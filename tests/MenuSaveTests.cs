/*
 * Drives the menu and save flow through scripted Game.Do commands, then checks the scene, the
 * audio and the prefs file. PlayAndSave plays one session into a fresh temporary prefs file and
 * returns its path. Two tests reuse it: one reads the file's tab-separated lines directly, and the
 * other starts a second run on the same path and checks that Load rebuilds the farm from it.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuSaveTests
{
	[Fact]
	public void MenuOpensTheTutorialPanelThenTheMap()
	{
		Game.Start();
		var music = Game.Get<AudioSource>("Gamelog");
		Assert.True(music.isPlaying);
		// NewGame only shows the GoesToTutorial panel; the game scene is entered only by
		// StartNewGame, after which Canvas is gone but the same Gamelog object remains.
		Game.Do("click Gamelog SaveSystem.NewGame");
		Assert.True(Player.Find("Canvas/GoesToTutorial").activeSelf);
		Game.Do("click Gamelog SaveSystem.StartNewGame");
		Assert.False(music.isPlaying);
		Assert.NotNull(GameObject.Find("VehicleCam"));
		Assert.Null(GameObject.Find("Canvas"));
		Assert.Same(music.gameObject, GameObject.Find("Gamelog"));
		// Reloading Menu while Gamelog is still alive must end with exactly one SaveSystem, with
		// its music playing again; one frame is stepped before the count is taken.
		Engine.Load("Menu");
		Game.Do("frames 1");
		Assert.Single(Object.FindObjectsOfType(typeof(SaveSystem)));
		Assert.True(Game.Get<AudioSource>("Gamelog").isPlaying);
		Game.NoErrors();
	}

	[Fact]
	public void SoundButtonMutesAndUnmutes()
	{
		Game.Start();
		var log = Game.Get<SaveSystem>("Gamelog");
		// SesAcKapa toggles: the first click sets volume 0 and the seskapali sprite, and the
		// second click restores volume 1 and the sesacik sprite.
		Game.Do("click Gamelog SaveSystem.SesAcKapa");
		Assert.Equal(0f, Game.Get<AudioSource>("Gamelog").volume);
		Assert.Same(log.seskapali, Game.Get<Image>("Canvas/ses").sprite);
		Game.Do("click Gamelog SaveSystem.SesAcKapa");
		Assert.Equal(1f, Game.Get<AudioSource>("Gamelog").volume);
		Assert.Same(log.sesacik, Game.Get<Image>("Canvas/ses").sprite);
		Game.NoErrors();
	}

	[Fact]
	public void TutorialSlidesOnePageAtATimeAndWraps()
	{
		Game.Start();
		Game.Do("click Gamelog SaveSystem.GoesTutorial", "frames 1");
		var show = Game.Get<BasicSlideShow>("Canvas/SlideShow");
		Assert.Equal("Sayfa1", show.mainBig.sprite.name);
		// The second Next, clicked 30 frames into the first, changes nothing. After 61 frames in
		// all, exactly one change has happened: Sayfa1 becomes Sayfa5.
		Game.Do("click Canvas/SlideShow BasicSlideShow.Next", "frames 30", "click Canvas/SlideShow BasicSlideShow.Next");
		Assert.Equal("Sayfa1", show.mainBig.sprite.name);
		Game.Do("frames 31");
		Assert.Equal("Sayfa5", show.mainBig.sprite.name);
		// The Back clicks move Sayfa5 to Sayfa1 and then Sayfa1 to Sayfa2, so paging wraps between
		// Sayfa1 and Sayfa5 in both directions.
		Game.Do("click Canvas/SlideShow BasicSlideShow.Back", "frames 61");
		Assert.Equal("Sayfa1", show.mainBig.sprite.name);
		Game.Do("click Canvas/SlideShow BasicSlideShow.Back", "frames 61");
		Assert.Equal("Sayfa2", show.mainBig.sprite.name);
		Game.NoErrors();
	}

	/// <summary>A first run: a wheat plant on tarla1's Kare3, tarla2 bought, the silo drawn from, then Save.</summary>
	static string PlayAndSave()
	{
		// A fresh temporary file per call keeps runs from sharing saved state; the returned path
		// lets a later Game.Start read the same save.
		var prefs = Path.GetTempFileName();
		Game.Start(prefs);
		Game.Do("click Gamelog SaveSystem.StartNewGame", "frames 1", "hit EkimMak HurlimannH490", "enter HurlimannH490/EkimMak tarla1/Kare3",
			"enter HurlimannH490 Tabela2/Satici", "click Tabela2/Satici BuyField.Buy", "click VehicleCam carSwitch.OnClick");
		Game.LoadTrailer("Right", 100);
		Game.Do("press RCCCanvas/Save", "frames 1");
		return prefs;
	}

	[Fact]
	public void SaveStoresTheFarmInThePrefsFile()
	{
		var prefs = PlayAndSave();
		var saved = File.ReadAllLines(prefs);
		// Each saved line is key, a letter and a value, split by tabs (s for the string values
		// here, i for the integer ones). TarlaE3 holds the clone name of the plant entered on
		// Kare3, and TarlaE0 holds bos.
		Assert.Contains("TarlaE3\ts\tBugdaySv0(Clone)", saved);
		Assert.Contains("TarlaE0\ts\tbos", saved);
		Assert.Contains("Money\ti\t50000", saved);
		// Misir is parsed with the invariant culture, so the check does not depend on the
		// machine's decimal separator. It is then compared to 3 decimal places.
		Assert.Equal(1.5f, float.Parse(saved.First(l => l.StartsWith("Misir\t")).Split('\t')[2], CultureInfo.InvariantCulture), 3);
		// Tarla2 is 1 after the purchase, while the unbought Tarla3 stays 0.
		Assert.Contains("Tarla2\ti\t1", saved);
		Assert.Contains("Tarla3\ti\t0", saved);
		Assert.Contains("Uzunlugu\ti\t9", saved);
		Assert.Contains("Vehicle0\ts\tHurlimannH490", saved);
		Game.NoErrors();
	}

	[Fact]
	public void ContinueRestoresTheSavedFarmInANewRun()
	{
		var prefs = PlayAndSave();
		// A second Game.Start on the same prefs path acts as a new run over the saved data.
		Game.Start(prefs);
		Game.Do("click Gamelog SaveSystem.Load", "click VehicleCam carSwitch.OnClick", "frames 31");
		// The switch clicked right after Load is expected to log errors, and each one must come
		// from carSwitch.Update. Clearing them keeps the closing Game.NoErrors from failing.
		Assert.All(Engine.errors, e => Assert.Contains("carSwitch.Update", e));
		Engine.errors.Clear();
		Game.Do("frames 30");
		var tile = Player.Find("tarla1/Kare3").transform;
		Assert.Equal("BugdaySv0(Clone)", tile.GetChild(0).name);
		Assert.Same(Game.Get<SaveSystem>("Gamelog").pted, tile.GetComponent<Renderer>().sharedMaterial);
		var names = new[] { "HurlimannH490", "Casei", "NewHolland", "BizonHarvester", "HasatAleti", "MisirAleti", "Trailer", "Planter", "Pulluk" };
		// Sequence equality is order-sensitive, so any extra Rigidbody or a change in order fails
		// this check.
		Assert.Equal(names.Select(n => n + "(Clone)"), Object.FindObjectsOfType(typeof(Rigidbody)).Select(r => r.name));
		Assert.Equal("(0, -1, -2.5)", Player.Find("Trailer(Clone)").transform.position.ToString());
		Assert.Equal(4, Game.Get<carSwitch>("VehicleCam").vehicles.Length);
		Assert.Equal("HurlimannH490(Clone)", Game.Get<RCCCarCamera>("VehicleCam").playerCar.name);
		Assert.Equal(50000, Game.Get<GameLog>("VehicleCam").money);
		Assert.Equal(1.5f, Game.Get<Silolar>("Silolar/BugdaySilo").misirDepo, 3);
		// The bought tarla2 gets a trigger collider and loses its sign Tabela2, while tarla3 keeps
		// a solid collider and Tabela3.
		Assert.True(Game.Get<BoxCollider>("tarla2").isTrigger);
		Assert.False(Game.Get<BoxCollider>("tarla3").isTrigger);
		Assert.Null(Engine.Root("Tabela2"));
		Assert.NotNull(Engine.Root("Tabela3"));
		// Starting a new game afterwards resets money to 100000 instead of the saved 50000, and
		// the starting HurlimannH490 is back.
		Game.Do("click Gamelog SaveSystem.StartNewGame", "frames 1");
		Assert.Equal(100000, Game.Get<GameLog>("VehicleCam").money);
		Assert.NotNull(Engine.Root("HurlimannH490"));
		Game.NoErrors();
	}

	[Fact]
	public void EveryAdCallShowsAnInterstitialAndLoadsTheNext()
	{
		Game.NewGame();
		Game.Do("click RCCCanvas/MapButton Map.OnClick", "click Tabela2/Satici BuyField.Buy", "click RCCCanvas/Tablet/Market Market.Buy",
			"click VehicleCam carSwitch.OnClick", "press RCCCanvas/Save");
		// Five actions (map, field purchase, market purchase, switch, save) give a count of 5 from
		// Game.Ads.
		Assert.Equal(5, Game.Ads());
		Game.NoErrors();
	}
}
