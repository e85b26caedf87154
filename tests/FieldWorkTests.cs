/*
 * End-to-end tests of the farming loop: ploughing, sowing, growth, harvesting, unloading the
 * harvester into a trailer, draining or selling the trailer, and filling it at the silo. Each test
 * starts a fresh game through Game.NewGame and drives it with typed commands through Game.Do,
 * where "enter" and "exit" name two objects by path, "frames n" runs n frames and "key", "press"
 * and "click" act as the player. Each test then reads component state looked up by scene path.
 * Each test ends with Game.NoErrors, so any exception a script logs during the run fails it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FieldWorkTests
{
	/// <summary>
	/// The combine's header, a clone parented under its body; both harvesting tests look up the
	/// Harvest component here.
	/// </summary>
	const string Header = "BizonHarvester/HarvesterBody/Capello_Quasar_F4/HasatAleti(Clone)";
	/// <summary>
	/// The combine's unloading pipe, whose Smoke child shows when it is unloading.
	/// </summary>
	const string Pipe = "BizonHarvester/HarvesterBody/Capello_Quasar_F4/Parçalar/Boru";

	/// <summary>Casei current, tarla1's Kare0 and Kare1 ploughed, a planter hitched with 0.15 seed.</summary>
	static void PloughAndSeed()
	{
		Game.NewGame();
		Game.Hitch("Casei", "Pulluk");
		// 61 frames outlasts the tractor's pause after ploughing, as the next test shows, so key K
		// can unhitch the plough and frames 1 applies it.
		Game.Do("click VehicleCam carSwitch.OnClick", "enter Casei/Pulluk tarla1/Kare0", "enter Casei/Pulluk tarla1/Kare1",
			"exit Casei/Pulluk tarla1", "frames 61", "key K", "frames 1");
		Game.Hitch("Casei", "Planter");
		// 30 frames at the seed station give 0.15, because the seed station test gets 0.1 in 20
		// frames: 0.005 per frame.
		Game.Do("enter Casei/Planter Tohumcu", "click Tohumcu EkinDoldur.OnClick", "frames 30", "exit Casei/Planter Tohumcu");
	}

	/// <summary>
	/// Looks the tile up by path from the scene root on every call, so it still finds the tile
	/// after objects are moved or cloned.
	/// </summary>
	static Transform Tile(int i) { return Player.Find("tarla1/Kare" + i).transform; }

	[Fact]
	public void PloughTurnsTheTileAndPausesTheTractor()
	{
		Game.NewGame();
		Game.Hitch("Casei", "Pulluk");
		var tractor = Game.Get<RCCCarControllerV2>("Casei");
		// pMat is read before ploughing so that Assert.Same can check the tile's material is that
		// same instance, not an equal copy.
		var pMat = Game.Get<Pullow>("Casei/Pulluk").pMat;
		Game.Do("enter Casei/Pulluk tarla1/Kare0");
		Assert.Same(pMat, Tile(0).GetComponent<Renderer>().sharedMaterial);
		Assert.True(Game.Get<ParticleSystem>("Casei/Pulluk/Smoke").isPlaying);
		Assert.True(Game.Get<AudioSource>("Casei/Pulluk").isPlaying);
		// While the plough works a tile, the engine is stopped and top speed is capped at 4;
		// exiting the tile gives back 35.
		Assert.False(tractor.engineRunning);
		Assert.Equal(4f, tractor.maxspeed);
		Game.Do("frames 61");
		Assert.True(tractor.engineRunning);
		Game.Do("exit Casei/Pulluk tarla1");
		Assert.Equal(35f, tractor.maxspeed);
		Assert.False(Game.Get<ParticleSystem>("Casei/Pulluk/Smoke").isPlaying);
		Assert.False(Game.Get<AudioSource>("Casei/Pulluk").isPlaying);
		Game.Do("key K", "frames 1");
		// After K the plough has no parent, a solid collider and a non-kinematic body; hitching
		// again parents it back to Casei.
		var plough = Player.Find("Pulluk");
		Assert.Null(plough.transform.parent);
		Assert.False(plough.GetComponent<Collider>().isTrigger);
		Assert.False(plough.GetComponent<Rigidbody>().isKinematic);
		Game.Hitch("Casei", "Pulluk");
		Assert.Equal("Casei", plough.transform.parent.name);
		Game.NoErrors();
	}

	[Fact]
	public void PlanterSowsOnlyPloughedEmptyTilesWhileItHasSeed()
	{
		Game.NewGame();
		Game.Hitch("Casei", "Pulluk");
		Game.Do("enter Casei/Pulluk tarla1/Kare0", "frames 61", "key K", "frames 1");
		Game.Hitch("Casei", "Planter");
		Game.Do("enter Casei/Planter tarla1/Kare0");
		// Without seed, entering a ploughed tile plants nothing.
		Assert.Equal(0, Tile(0).childCount);

		Game.Do("click VehicleCam carSwitch.OnClick", "enter Casei/Planter Tohumcu", "click Tohumcu EkinDoldur.OnClick", "frames 30",
			"exit Casei/Planter Tohumcu", "enter Casei/Planter tarla1/Kare0");
		var planter = Game.Get<Planter>("Casei/Planter");
		Assert.Equal("BugdaySv0(Clone)", Tile(0).GetChild(0).name);
		Assert.Same(planter.plantedmat, Tile(0).GetComponent<Renderer>().sharedMaterial);
		// 0.15 loaded minus one sowing of 0.05 leaves 0.1, and the Doluluk slider shows the same
		// amount.
		Assert.Equal(0.1f, planter.ekinmiktar, 3);
		Assert.Equal(planter.ekinmiktar, Game.Get<Slider>("RCCCanvas/Doluluk").value);

		// Kare0 is already sown and Kare1 was never ploughed in this test, so neither gets a plant
		// and no seed is used.
		Game.Do("enter Casei/Planter tarla1/Kare0", "enter Casei/Planter tarla1/Kare1");
		Assert.Equal(1, Tile(0).childCount);
		Assert.Equal(0, Tile(1).childCount);
		Assert.Equal(0.1f, planter.ekinmiktar, 3);
		Game.NoErrors();
	}

	[Fact]
	public void PlanterButtonSwitchesToCorn()
	{
		PloughAndSeed();
		// The Planter button switches the seed from wheat to corn, so the next tile gets a corn
		// sapling.
		Game.Do("press RCCCanvas/Planter", "enter Casei/Planter tarla1/Kare1");
		Assert.Equal("MisirSv0(Clone)", Tile(1).GetChild(0).name);
		Game.NoErrors();
	}

	[Fact]
	public void OlderPlanterHitchesOnHittingTheTractorAndSowsOnTheTile()
	{
		Game.NewGame();
		var prefab = Game.Get<EkimMak>("EkimMak").plant;
		Game.Do("hit EkimMak HurlimannH490", "enter HurlimannH490/EkimMak tarla1/Kare3");
		// The hit alone hitches the older planter (it now sits under HurlimannH490) and turns its
		// collider into a trigger.
		Assert.True(Game.Get<Collider>("HurlimannH490/EkimMak").isTrigger);
		var plant = Tile(3).GetChild(0);
		Assert.Equal("BugdaySv0(Clone)", plant.name);
		// The -0.27 offset is set on the clone only; the prefab keeps 0.
		Assert.Equal(-0.27f, plant.localPosition.y);
		Assert.Equal(0f, prefab.transform.localPosition.y);
		Game.NoErrors();
	}

	[Fact]
	public void CropsGrowStageByStageOnTheirTile()
	{
		PloughAndSeed();
		// Growth times as traced: wheat reaches stage 1 by frame 4810, stage 2 by 6620 (4810+1810)
		// and stage 4 by 10230; corn reaches stage 1 by 6620, stage 2 by 10230 and stage 3 by
		// 13840.
		Game.Do("enter Casei/Planter tarla1/Kare0", "press RCCCanvas/Planter", "enter Casei/Planter tarla1/Kare1", "frames 4810");
		Assert.Equal("BugdaySv1(Clone)", Tile(0).GetChild(0).name);
		Assert.Equal("MisirSv0(Clone)", Tile(1).GetChild(0).name);
		Game.Do("frames 1810");
		Assert.Equal("BugdaySv2(Clone)", Tile(0).GetChild(0).name);
		Assert.Equal("MisirSv1(Clone)", Tile(1).GetChild(0).name);
		Game.Do("frames 3610");
		Assert.Equal("BugdaySv4(Clone)", Tile(0).GetChild(0).name);
		Assert.Equal("MisirSv2(Clone)", Tile(1).GetChild(0).name);
		Game.Do("frames 3610");
		Assert.Equal("MisirSv3(Clone)", Tile(1).GetChild(0).name);
		// Each stage replaces the last, so every tile still holds exactly one plant.
		Assert.Equal(1, Tile(0).childCount);
		Assert.Equal(1, Tile(1).childCount);
		Game.NoErrors();
	}

	[Fact]
	public void HeaderTakesGrownWheatWhileTheBladesRun()
	{
		Game.NewGame();
		// 10300 frames is past the 10230 at which wheat reaches stage 4, whose plant has ten Bitki
		// parts.
		Game.Do("hit EkimMak HurlimannH490", "enter HurlimannH490/EkimMak tarla1/Kare3", "frames 10300");
		var harvest = Game.Get<Harvest>(Header);
		var grown = "tarla1/Kare3/BugdaySv4(Clone)/Bitki";
		Game.Do("enter " + Header + " " + grown + "0");
		// With the blades still off, touching a grown part stores nothing.
		Assert.Equal(0f, harvest.depo);

		Game.Do("click VehicleCam carSwitch.OnClick", "click VehicleCam carSwitch.OnClick", "click VehicleCam carSwitch.OnClick",
			"press RCCCanvas/Harvester");
		Assert.True(Game.Get<AudioSource>(Header).isPlaying);
		for (int i = 0; i < 10; i++) Game.Do("enter " + Header + " " + grown + i);
		// Ten parts raise the tank to 0.1 (0.01 each) and set its crop mode to wheat.
		Assert.Equal(0.1f, harvest.depo, 4);
		Assert.Equal("wheat", harvest.mod);
		Game.Do("frames 2");
		// Two frames later the stripped plant has gone from its tile.
		Assert.Equal(0, Tile(3).childCount);
		Game.NoErrors();
	}

	[Fact]
	public void HeaderRefusesTheOtherCropAndAFullTank()
	{
		Game.NewGame();
		Game.Do("click VehicleCam carSwitch.OnClick", "click VehicleCam carSwitch.OnClick", "click VehicleCam carSwitch.OnClick",
			"press RCCCanvas/Harvester");
		// Both plants are made from the planter's stage prefabs and parented onto the tiles
		// directly, so the test needs no growing time.
		var corn = (GameObject)Object.Instantiate(Game.Get<Planter>("Planter").misir.GetComponent<GrowUpMisir>().sv3);
		corn.transform.parent = Tile(0);
		Game.Do("enter " + Header + " tarla1/Kare0/MisirSv3(Clone)/Bitki0");
		var wheat = (GameObject)Object.Instantiate(Game.Get<Planter>("Planter").plant.GetComponent<GrowUp>().sv4);
		wheat.transform.parent = Tile(1);
		var harvest = Game.Get<Harvest>(Header);
		harvest.depo = 3.06f;
		Game.Do("enter " + Header + " tarla1/Kare1/BugdaySv4(Clone)/Bitki0", "frames 1");
		// The corn is refused because it is the other crop, and the wheat because 3.06 counts as a
		// full tank. The mode stays "none" and both plants keep all ten parts.
		Assert.Equal(3.06f, harvest.depo);
		Assert.Equal("none", harvest.mod);
		Assert.Equal(10, corn.transform.childCount);
		Assert.Equal(10, wheat.transform.childCount);
		Game.NoErrors();
	}

	[Fact]
	public void PipeOpensAndClosesButNotMidClip()
	{
		Game.NewGame();
		Game.Do("click VehicleCam carSwitch.OnClick", "click VehicleCam carSwitch.OnClick", "click VehicleCam carSwitch.OnClick",
			"press RCCCanvas/Boru");
		var body = Game.Get<Animation>("BizonHarvester/HarvesterBody");
		Assert.True(body.IsPlaying("Harvester_Boru_Acma"));
		Game.Do("frames 30", "press RCCCanvas/Boru");
		// A press while the opening clip is still playing is ignored. After 61 frames a press
		// starts the closing clip.
		Assert.True(body.IsPlaying("Harvester_Boru_Acma"));
		Game.Do("frames 31", "press RCCCanvas/Boru");
		Assert.True(body.IsPlaying("Harvester_Boru_Kapama"));
		Game.NoErrors();
	}

	[Fact]
	public void PipeUnloadsTheSameCropIntoTheTrailer()
	{
		Game.NewGame();
		var harvest = Game.Get<Harvest>(Header);
		harvest.depo = 0.5f;
		harvest.mod = "wheat";
		Game.Do("enter " + Pipe + " Trailer/Kasa/Ic/Ekin", "frames 140");
		var ekin = Game.Get<Ekin>("Trailer/Kasa/Ic/Ekin");
		Assert.Equal(0.21f, ekin.trailerDepo, 4);
		// In 140 frames 0.21 moved from the harvester to the trailer: 0.5 - 0.21 = 0.29. The
		// Doluluk slider follows the trailer.
		Assert.Equal(0.29f, harvest.depo, 4);
		Assert.Equal(ekin.trailerDepo, Game.Get<Slider>("RCCCanvas/Doluluk").value);
		Assert.True(Game.Get<ParticleSystem>(Pipe + "/Smoke").isPlaying);
		Game.Do("exit " + Pipe + " Trailer/Kasa/Ic/Ekin", "frames 10");
		Assert.Equal(0.21f, ekin.trailerDepo, 4);
		Assert.Equal("wheat", ekin.ekinmod);
		Assert.False(Game.Get<ParticleSystem>(Pipe + "/Smoke").isPlaying);

		ekin.ekinmod = "misir";
		ekin.transform.GetChild(0).localPosition = new Vector3(0, 1f, 0);
		Game.Do("enter " + Pipe + " Trailer/Kasa/Ic/Ekin", "frames 10");
		// With the trailer switched to corn and its fill child raised to 1, trailerDepo reads 1
		// and the harvester keeps its 0.29.
		Assert.Equal(1f, ekin.trailerDepo);
		Assert.Equal(0.29f, harvest.depo, 4);
		Game.NoErrors();
	}

	[Fact]
	public void TrailerDrainsIntoTheStoreAndCloses()
	{
		Game.NewGame();
		Game.LoadTrailer("Left", 100);
		var silo = Game.Get<Silolar>("Silolar/BugdaySilo");
		var ekin = Game.Get<Ekin>(Game.Ekin);
		var stock = silo.bugdayDepo;
		Game.Do("enter Depolama " + Game.Ekin, "press RCCCanvas/Trailer", "frames 60");
		// LoadTrailer leaves 0.5 in the trailer. 60 frames at 0.005 move 0.3 into the silo,
		// leaving 0.2; 45 more frames empty it, and the closing clip plays.
		Assert.Equal(0.2f, ekin.trailerDepo, 3);
		Assert.Equal(stock + 0.3f, silo.bugdayDepo, 3);
		Game.Do("frames 45");
		Assert.True(ekin.trailerDepo <= 0);
		Assert.True(Game.Get<Animation>("HurlimannH490/Trailer").IsPlaying("Romork_Kapama"));
		Game.NoErrors();
	}

	[Fact]
	public void TrailerClosesEarlyOnASecondPressAndTOpensItWithoutDraining()
	{
		Game.NewGame();
		Game.LoadTrailer("Left", 100);
		var trailer = Game.Get<Trailer>("HurlimannH490/Trailer");
		var ekin = Game.Get<Ekin>(Game.Ekin);
		Game.Do("enter Depolama " + Game.Ekin, "press RCCCanvas/Trailer", "frames 61", "press RCCCanvas/Trailer", "frames 10");
		Assert.False(trailer.canDrain);
		// The second press at frame 61 stops draining at 0.5 - 61 * 0.005 = 0.195, and key T then
		// opens the trailer without draining it further.
		Assert.Equal(0.195f, ekin.trailerDepo, 3);
		Game.Do("frames 60", "key T", "frames 30");
		Assert.True(Game.Get<Animation>("HurlimannH490/Trailer").IsPlaying("Romork_Acma"));
		Assert.False(trailer.canDrain);
		Assert.Equal(0.195f, ekin.trailerDepo, 3);
		Game.NoErrors();
	}

	[Fact]
	public void SaleEmptiesTheTrailerForMoney()
	{
		Game.NewGame();
		// The Right button loads corn, as the silo test below shows, and 10 frames of selling add
		// 80 to the starting 100000.
		Game.LoadTrailer("Right", 100);
		var log = Game.Get<GameLog>("VehicleCam");
		Game.Do("enter Satis " + Game.Ekin, "press RCCCanvas/Trailer", "frames 10");
		Assert.Equal(100000 + 10 * 8, log.money);
		Game.Do("frames 100");
		Assert.True(Game.Get<Ekin>(Game.Ekin).trailerDepo <= 0);
		Game.NoErrors();
	}

	[Fact]
	public void SiloFillsAnEmptyOrSameCropTrailerFromItsStock()
	{
		Game.NewGame();
		Game.Hitch("HurlimannH490", "Trailer");
		var silo = Game.Get<Silolar>("Silolar/BugdaySilo");
		var ekin = Game.Get<Ekin>(Game.Ekin);
		Game.Do("enter Silolar/BugdaySilo " + Game.Ekin);
		// Standing at the silo opens its panel. Left fills with wheat and Right with corn, so the
		// second request is refused: the fill stays 0.5 and corn stock stays 2.
		Assert.True(Player.Find("RCCCanvas/SiloPanel").activeSelf);
		Game.Do("click Silolar/BugdaySilo Silolar.Left", "click Silolar/BugdaySilo Silolar.Drain", "frames 100");
		Assert.Equal(0.5f, ekin.transform.GetChild(0).localPosition.y, 3);
		Assert.Equal(2.5f, silo.bugdayDepo, 3);
		Assert.Equal("wheat", ekin.ekinmod);

		Game.Do("click Silolar/BugdaySilo Silolar.Right", "click Silolar/BugdaySilo Silolar.Drain", "frames 10");
		Assert.Equal(0.5f, ekin.transform.GetChild(0).localPosition.y, 3);
		Assert.Equal(2f, silo.misirDepo);

		silo.bugdayDepo = 0.02f;
		Game.Do("click Silolar/BugdaySilo Silolar.Left", "click Silolar/BugdaySilo Silolar.Drain", "frames 10");
		// With only 0.02 wheat left, the fill rises just 0.02, from 0.5 to 0.52, and the stock
		// runs out.
		Assert.Equal(0.52f, ekin.transform.GetChild(0).localPosition.y, 3);
		Assert.True(silo.bugdayDepo <= 0);
		Game.NoErrors();
	}
}
