/*
 * Exercises the vehicles and the in-game HUD after Game.NewGame: switching control, hitching and
 * unhitching tools with the Attach button, a planter bought from the market, the cockpit view, the
 * pedal, the dashboard text, the save banner, the tablet and map panels, and the Sun and Capa.
 * Icons turns carSwitch.icons into a bool array, so each hitch is checked against the exact set of
 * visible HUD icons. Several tests compare Game.Ads with the number of preceding actions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class VehicleTests
{
	/// <summary>
	/// The arrays below are positional and follow the order of carSwitch.icons: for example, index
	/// 3 lights for Trailer, and indexes 4 and 5 for Planter on Casei.
	/// </summary>
	static bool[] Icons() { return Game.Get<carSwitch>("VehicleCam").icons.Select(i => i.activeSelf).ToArray(); }

	[Fact]
	public void SwitchingMovesControlAndTheHudFollowsTheVehicle()
	{
		Game.NewGame();
		var load = Game.Get<Slider>("RCCCanvas/Doluluk");
		Assert.All(Icons(), Assert.False);
		Game.Hitch("HurlimannH490", "Trailer");
		Assert.Equal(new[] { false, false, false, true, false, false, false }, Icons());
		// With Trailer hitched, the Doluluk maximum becomes 5.
		Assert.Equal(5f, load.maxValue);

		// Setting benzin on Casei before the switch shows that the Benzin slider reads the newly
		// controlled vehicle rather than the previous one.
		Game.Get<RCCCarControllerV2>("Casei").benzin = 42f;
		Game.Do("click VehicleCam carSwitch.OnClick");
		Assert.Equal(42f, Game.Get<Slider>("RCCCanvas/Benzin").value);
		Assert.True(Game.Get<RCCCarControllerV2>("Casei").enabled);
		Assert.False(Game.Get<RCCCarControllerV2>("HurlimannH490").enabled);
		Assert.Equal(1, Game.Ads());
		Game.Hitch("Casei", "Planter");
		Assert.Equal(new[] { false, false, false, false, true, true, false }, Icons());
		Assert.True(Player.Find("RCCCanvas/Attach").activeSelf);

		Game.Do("click VehicleCam carSwitch.OnClick");
		Game.Hitch("NewHolland", "Pulluk");
		Assert.Equal(new[] { true, false, false, false, false, false, false }, Icons());
		// The fourth vehicle in the cycle lights icons 1 and 2 and sets the Doluluk maximum to
		// 3.05; one more click wraps back to HurlimannH490.
		Game.Do("click VehicleCam carSwitch.OnClick", "frames 1");
		Assert.Equal(new[] { false, true, true, false, false, false, false }, Icons());
		Assert.Equal(3.05f, load.maxValue);
		Game.Do("click VehicleCam carSwitch.OnClick");
		Assert.Equal("HurlimannH490", Game.Get<RCCCarCamera>("VehicleCam").playerCar.name);
		Game.NoErrors();
	}

	[Fact]
	public void AttachButtonHitchesAndUnhitchesEachKind()
	{
		Game.NewGame();
		// The Attach button shows only while an Attacher is inside an AttachPoint.
		Game.Do("enter Casei/Attacher Planter/AttachPoint");
		Assert.True(Player.Find("RCCCanvas/Attach").activeSelf);
		Game.Do("exit Casei/Attacher Planter/AttachPoint");
		Assert.False(Player.Find("RCCCanvas/Attach").activeSelf);

		Game.Hitch("HurlimannH490", "Trailer");
		var trailer = Game.Get<Rigidbody>("HurlimannH490/Trailer");
		// While hitched, Trailer is a child of HurlimannH490 with mass 5 and drag 75, jointed to
		// the tractor's Rigidbody. Unhitching unparents it and sets mass 500 and drag 25.
		Assert.Equal(5f, trailer.mass);
		Assert.Equal(75f, trailer.drag);
		Assert.Same(Game.Get<Rigidbody>("HurlimannH490"), trailer.GetComponent<ConfigurableJoint>().connectedBody);
		Assert.True(Game.Get<AudioSource>("RCCCanvas/Attach").isPlaying);
		Game.Do("press RCCCanvas/Attach");
		Assert.Null(trailer.transform.parent);
		Assert.Equal(500f, trailer.mass);
		Assert.Equal(25f, trailer.drag);

		Game.Hitch("Casei", "Planter");
		var planter = Player.Find("Casei/Planter");
		// Planter becomes a kinematic trigger at local z -1.479 rather than being jointed.
		// Unhitching drops it at world (22, -1.204, -2), makes it solid and dynamic, and sets
		// Casei's maxspeed to 25.
		Assert.True(planter.GetComponent<Collider>().isTrigger && planter.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(-1.479f, planter.transform.localPosition.z);
		Game.Do("press RCCCanvas/Attach");
		Assert.Null(planter.transform.parent);
		// The positions are compared as Vector3 formatted text, not as exact floats.
		Assert.Equal(new Vector3(22f, -1.204f, -2f).ToString(), planter.transform.position.ToString());
		Assert.False(planter.GetComponent<Collider>().isTrigger || planter.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(25f, Game.Get<RCCCarControllerV2>("Casei").maxspeed);

		Game.Hitch("NewHolland", "Pulluk");
		Assert.Equal(-1.929f, Game.Get<Transform>("NewHolland/Pulluk").localPosition.z);
		Game.Do("enter Casei/Attacher MisirAleti(Clone)/AttachPoint", "press RCCCanvas/Attach");
		Assert.Null(Player.Find("MisirAleti(Clone)").transform.parent);

		const string Quasar = "BizonHarvester/HarvesterBody/Capello_Quasar_F4";
		// Two presses end with HasatAleti unparented, so the second press undoes the first. On the
		// Capello head, MisirAleti(Clone) becomes kinematic.
		Game.Do("enter " + Quasar + "/Attacher " + Quasar + "/HasatAleti(Clone)/AttachPoint", "press RCCCanvas/Attach", "press RCCCanvas/Attach");
		Assert.Null(Player.Find("HasatAleti(Clone)").transform.parent);
		Game.Do("enter " + Quasar + "/Attacher MisirAleti(Clone)/AttachPoint", "press RCCCanvas/Attach");
		Assert.True(Game.Get<Rigidbody>(Quasar + "/MisirAleti(Clone)").isKinematic);
		Game.NoErrors();
	}

	[Fact]
	public void BoughtPlanterHitchesAndTheHudFollowsIt()
	{
		Game.NewGame();
		const string Market = "RCCCanvas/Tablet/Market";
		// One Next in Seeders picks the item bought here. Two switches move control from
		// HurlimannH490 through Casei to NewHolland, which then hitches it.
		Game.Do("click " + Market + " Market.Categories Seeders", "click " + Market + " Market.ArttirAzalt Next", "click " + Market + " Market.Buy",
			"click VehicleCam carSwitch.OnClick", "click VehicleCam carSwitch.OnClick");
		Game.Hitch("NewHolland", "DevPlanter(Clone)");
		// DevPlanter sits at local z -3.15, further back than Planter's -1.479, and its Planter
		// button lights icons 4 and 6.
		Assert.Equal(-3.15f, Game.Get<Transform>("NewHolland/DevPlanter(Clone)").localPosition.z);
		Game.Do("press RCCCanvas/Planter", "frames 1");
		Assert.Equal(new[] { false, false, false, false, true, false, true }, Icons());
		Game.NoErrors();
	}

	[Fact]
	public void CockpitViewSwapsTheCameraAndTheUi()
	{
		Game.NewGame();
		Game.Do("click NewHolland/AracCanvas/CamButton CamSwitch.OnClick");
		Assert.True(Player.Find("NewHolland/CockpitCam").activeSelf);
		Assert.True(Player.Find("NewHolland/ekran").activeSelf);
		Assert.False(Player.Find("NewHolland/AracCanvas/CamButton").activeSelf);
		Assert.False(Player.Find("RCCCanvas/Dashboard").activeSelf);
		var load = Game.Get<Slider>("RCCCanvas/Doluluk");
		// Values set on the main Doluluk slider reach the cockpit screen's copy after one frame.
		load.maxValue = 5f;
		load.value = 2f;
		Game.Do("frames 1");
		var gauge = Game.Get<Slider>("NewHolland/ekran/Canvas/Doluluk");
		Assert.Equal(5f, gauge.maxValue);
		Assert.Equal(2f, gauge.value);
		Game.Do("click NewHolland/AracCanvas/CamButton CamSwitch.OnClick");
		Assert.False(Player.Find("NewHolland/CockpitCam").activeSelf);
		Assert.False(Player.Find("NewHolland/ekran").activeSelf);
		Assert.True(Player.Find("NewHolland/AracCanvas/CamButton").activeSelf);
		Assert.True(Player.Find("RCCCanvas/Dashboard").activeSelf);
		Game.NoErrors();
	}

	[Fact]
	public void PedalClimbsWhilePressedAndFallsWhenReleased()
	{
		Game.NewGame();
		var gas = Game.Get<RCCUIController>("RCCCanvas/Gas");
		// While held, input reaches 0.5 in 10 frames and 1 by 30. After release it falls back to
		// 0.5 in 10 frames, about 0.05 per frame each way.
		Game.Do("press RCCCanvas/Gas", "frames 10");
		Assert.Equal(0.5f, gas.input, 3);
		Game.Do("frames 20");
		Assert.Equal(1f, gas.input);
		Game.Do("release RCCCanvas/Gas", "frames 10");
		Assert.Equal(0.5f, gas.input, 3);
		Game.NoErrors();
	}

	[Fact]
	public void DashboardShowsRoundedValuesAndReverse()
	{
		Game.NewGame();
		var inputs = Game.Get<RCCDashboardInputs>("RCCCanvas/Dashboard");
		// 1234.4 shows as 1234 and 56.6 as 57, which is rounding to the nearest. Gear 2 shows as
		// 3, one above the field, and Gear -1 shows R.
		inputs.RPM = 1234.4f;
		inputs.KMH = 56.6f;
		inputs.Gear = 2f;
		Game.Do("frames 1");
		Assert.Equal("1234", Game.Get<Text>("RCCCanvas/Dashboard/RPM").text);
		Assert.Equal("57", Game.Get<Text>("RCCCanvas/Dashboard/KMH").text);
		Assert.Equal("3", Game.Get<Text>("RCCCanvas/Dashboard/Gear").text);
		inputs.Gear = -1f;
		Game.Do("frames 1");
		Assert.Equal("R", Game.Get<Text>("RCCCanvas/Dashboard/Gear").text);
		Game.NoErrors();
	}

	[Fact]
	public void SaveButtonShowsTheBannerForThreeSeconds()
	{
		Game.NewGame();
		// The banner is visible one frame after the press and hidden 180 frames later, and the
		// save counts one ad.
		Game.Do("press RCCCanvas/Save", "frames 1");
		Assert.True(Player.Find("RCCCanvas/GameSaved").activeSelf);
		Assert.Equal(1, Game.Ads());
		Game.Do("frames 180");
		Assert.False(Player.Find("RCCCanvas/GameSaved").activeSelf);
		Game.NoErrors();
	}

	[Fact]
	public void TabletAndBigMapToggle()
	{
		Game.NewGame();
		Assert.False(Player.Find("RCCCanvas/BuyukHarita").activeSelf);
		Game.Do("click RCCCanvas/TabletButton TabletPC.OnClick");
		Assert.True(Player.Find("RCCCanvas/Tablet").activeSelf);
		// Of the four clicks (tablet open and close, map open and close), Game.Ads counts 2.
		Game.Do("click RCCCanvas/TabletButton TabletPC.OnClick", "click RCCCanvas/MapButton Map.OnClick");
		Assert.False(Player.Find("RCCCanvas/Tablet").activeSelf);
		Assert.True(Player.Find("RCCCanvas/BuyukHarita").activeSelf);
		Game.Do("click RCCCanvas/MapButton Map.OnClick");
		Assert.False(Player.Find("RCCCanvas/BuyukHarita").activeSelf);
		Assert.Equal(2, Game.Ads());
		Game.NoErrors();
	}

	[Fact]
	public void SunTurnsAndCapaTakesItsTextOnlyFromTheVan()
	{
		Game.NewGame();
		Game.Do("frames 10");
		// After 10 frames the Sun's x angle is 11. Capa's material stays null after a hit from
		// HurlimannH490 and becomes capatext only after a hit from Van.
		Assert.Equal(11f, Game.Get<Transform>("Sun").localEulerAngles.x);
		var capa = Game.Get<Capa>("Capa");
		Game.Do("hit Capa HurlimannH490");
		Assert.Null(capa.GetComponent<Renderer>().sharedMaterial);
		Game.Do("hit Capa Van");
		Assert.Same(capa.capatext, capa.GetComponent<Renderer>().sharedMaterial);
		Game.NoErrors();
	}
}
