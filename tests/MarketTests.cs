/*
 * Tests of buying in the game: the tablet market, the fuel pump, the seed station and land signs.
 * Clicks name an object path, a component method and an optional argument. A new game starts with
 * 100000 money, and every purchase attempt shows one interstitial ad, counted from the log by
 * Game.Ads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MarketTests
{
	const string Market = "RCCCanvas/Tablet/Market";

	[Fact]
	public void MarketShowsEachCategoryAndSteps()
	{
		Game.NewGame();
		Game.Do("click " + Market + " Market.OpenMarket");
		Assert.True(Player.Find(Market).activeSelf);
		var market = Game.Get<Market>(Market);
		foreach (var category in new[] { "Tractors", "Harvesters", "Culcivators", "Seeders", "Trailers" })
		{
			Game.Do("click " + Market + " Market.Categories " + category);
			// Each of the five categories shows exactly one item at a time.
			Assert.Single(market.urunler, u => u.activeSelf);
		}
		Game.Do("click " + Market + " Market.Categories Tractors");
		Assert.True(market.tractorSprites[0].activeSelf);
		Assert.Equal("HurlimannH490", market.isim.text);
		// The price is formatted with the current culture's currency format, just as the expected
		// value is.
		Assert.Equal(25000.ToString("C2"), market.fiyat.text);
		// Two Next clicks from HurlimannH490 reach NewHolland, and a third wraps back, so the
		// tractor list holds three. Previous on the first item stays put, and only one item is
		// shown.
		Game.Do("click " + Market + " Market.ArttirAzalt Next", "click " + Market + " Market.ArttirAzalt Next");
		Assert.Equal("NewHolland", market.isim.text);
		Game.Do("click " + Market + " Market.ArttirAzalt Next");
		Assert.Equal("HurlimannH490", market.isim.text);
		Game.Do("click " + Market + " Market.ArttirAzalt Previous");
		Assert.Equal("HurlimannH490", market.isim.text);
		Assert.Single(market.urunler, u => u.activeSelf);
		Game.Do("click " + Market + " Market.CloseMarket");
		Assert.False(Player.Find(Market).activeSelf);
		Game.NoErrors();
	}

	[Fact]
	public void BuyingSpawnsTheItemWiredForTheGame()
	{
		Game.NewGame();
		var market = Game.Get<Market>(Market);
		var log = Game.Get<GameLog>("VehicleCam");
		log.money = 300000;
		// Picks a category, steps Next the given number of times, then buys the item shown.
		void Buy(string category, int next)
		{
			Game.Do("click " + Market + " Market.Categories " + category);
			for (int i = 0; i < next; i++) Game.Do("click " + Market + " Market.ArttirAzalt Next");
			Game.Do("click " + Market + " Market.Buy");
		}
		Buy("Tractors", 2);
		Assert.Equal(300000 - 45000, log.money);
		var tractor = Player.Find("NewHolland(Clone)");
		// The bought tractor stands at one of the market's slots, with its controller off, its
		// cockpit gauge wired to the shared Doluluk slider, and the vehicle list grown from 4 to
		// 5.
		Assert.Contains(market.slotlar, s => s.transform.position.z == tractor.transform.position.z);
		Assert.False(tractor.GetComponent<RCCCarControllerV2>().enabled);
		Assert.Same(market.doluluk, tractor.transform.Find("ekran/Canvas/Doluluk").GetComponent<CockpitStatsDol>().referans);
		Assert.Equal(5, Game.Get<carSwitch>("VehicleCam").vehicles.Length);

		Buy("Harvesters", 3);
		Assert.Same(market.attach, Player.Find("MisirAleti(Clone)").transform.Find("AttachPoint").GetComponent<Attacher>().attach);
		Buy("Culcivators", 1);
		Assert.Same(market.attach, Player.Find("BuyukPulluk(Clone)").transform.Find("AttachPoint").GetComponent<Attacher>().attach);
		Buy("Seeders", 0);
		var planter = Game.Get<Planter>("Planter(Clone)");
		Assert.Same(market.doluluk, planter.doluluk);
		Assert.Same(market.wheat, planter.wheatsprite);
		Assert.Same(market.misir, planter.misirsprite);
		Buy("Trailers", 1);
		Assert.Same(market.doluluk, Game.Get<Ekin>("DevTrailer(Clone)/Kasa/Ic/Ekin").doluluk);
		Buy("Harvesters", 1);
		Assert.Equal(6, Game.Get<carSwitch>("VehicleCam").vehicles.Length);
		// The six prices in buying order: 300000 - 45000 - 18000 - 9000 - 7000 - 12000 - 80000 =
		// 129000. Only the second harvester adds a vehicle, so the list has 6.
		Assert.Equal(300000 - 45000 - 18000 - 9000 - 7000 - 12000 - 80000, log.money);
		Assert.Equal(6, Game.Ads());
		// One frame runs with every bought object live, so errors in their first frame also fail
		// the test.
		Game.Do("frames 1");
		Game.NoErrors();
	}

	[Fact]
	public void BuyingNeedsMoreMoneyThanThePrice()
	{
		Game.NewGame();
		var log = Game.Get<GameLog>("VehicleCam");
		log.money = 25000;
		Game.Do("click " + Market + " Market.Categories Tractors", "click " + Market + " Market.Buy");
		// Money equal to the 25000 price is not enough, yet the ad is still shown.
		Assert.Equal(25000, log.money);
		Assert.Equal(4, Game.Get<carSwitch>("VehicleCam").vehicles.Length);
		Assert.Equal(1, Game.Ads());
		Game.NoErrors();
	}

	[Fact]
	public void PumpSellsFuelWhileTheButtonIsPressed()
	{
		Game.NewGame();
		var car = Game.Get<RCCCarControllerV2>("HurlimannH490");
		var log = Game.Get<GameLog>("VehicleCam");
		Game.Do("enter HurlimannH490 BenzinIstasyonu");
		Assert.True(Player.Find("RCCCanvas/BenzinButton").activeSelf);
		Game.Do("click BenzinIstasyonu BenzinDoldur.OnClick", "frames 10");
		// 10 paid frames cost 10 money and add 0.15 fuel, 0.015 per frame; after 3000 frames the
		// tank stops less than 0.02 above its maximum.
		Assert.Equal(60.15f, car.benzin, 3);
		Assert.Equal(100000 - 10, log.money);
		Assert.Equal(car.benzin, Game.Get<Slider>("RCCCanvas/Benzin").value);
		Assert.True(Game.Get<AudioSource>("BenzinIstasyonu").isPlaying);
		Game.Do("frames 3000");
		Assert.True(car.benzin > car.maxbenzin && car.benzin < car.maxbenzin + 0.02f);
		car.benzin = 10f;
		log.money = 5;
		Game.Do("frames 10");
		Assert.Equal(0, log.money);
		// With only 5 money left, five paid frames add 5 * 0.015 = 0.075, and filling stops at 0
		// money.
		Assert.Equal(10.075f, car.benzin, 3);
		Game.Do("exit HurlimannH490 BenzinIstasyonu", "frames 1");
		Assert.False(Player.Find("RCCCanvas/BenzinButton").activeSelf);
		Assert.False(Game.Get<AudioSource>("BenzinIstasyonu").isPlaying);
		Game.NoErrors();
	}

	[Fact]
	public void SeedStationFillsThePlanterUntilItLeaves()
	{
		Game.NewGame();
		Game.Hitch("Casei", "Planter");
		var planter = Game.Get<Planter>("Casei/Planter");
		Game.Do("enter Casei/Planter Tohumcu");
		Assert.True(Player.Find("RCCCanvas/EkinButton").activeSelf);
		Game.Do("click Tohumcu EkinDoldur.OnClick", "frames 20");
		Assert.Equal(0.1f, planter.ekinmiktar, 3);
		var log = Game.Get<GameLog>("VehicleCam");
		Assert.Equal(100000 - 20, log.money);
		log.money = 5;
		Game.Do("frames 20");
		Assert.Equal(0, log.money);
		// 20 frames give 0.1 seed for 20 money; with 5 money left only 0.025 more is added, the
		// sound stops, and leaving the station ends filling.
		Assert.Equal(0.125f, planter.ekinmiktar, 3);
		Assert.False(Game.Get<AudioSource>("Tohumcu").isPlaying);
		Game.Do("exit Casei/Planter Tohumcu", "frames 20");
		Assert.Equal(0.125f, planter.ekinmiktar, 3);
		Game.NoErrors();
	}

	[Fact]
	public void BuyingLandOpensTheFieldAndRemovesTheSign()
	{
		Game.NewGame();
		Game.Do("enter HurlimannH490 Tabela2/Satici");
		Assert.True(Player.Find("RCCCanvas/BuyButton").activeSelf);
		// The price label is the literal "$50.000", not the culture's currency format.
		Assert.Equal("$50.000", Game.Get<Text>("RCCCanvas/FiyatText").text);
		Game.Do("exit HurlimannH490 Tabela2/Satici");
		Assert.False(Player.Find("RCCCanvas/BuyButton").activeSelf);
		Assert.Equal("", Game.Get<Text>("RCCCanvas/FiyatText").text);
		var log = Game.Get<GameLog>("VehicleCam");
		log.money = 49999;
		Game.Do("click Tabela2/Satici BuyField.Buy", "frames 60");
		// At 49999 the purchase fails: the field stays solid, no money is taken, and the sign
		// remains after 60 frames.
		Assert.False(Game.Get<BoxCollider>("tarla2").isTrigger);
		Assert.Equal(49999, log.money);
		Assert.NotNull(Engine.Root("Tabela2"));
		log.money = 100000;

		// The car enters the sign again because it left earlier; this time the field opens, 50000
		// is charged and shown, one ad plays, and the sign is gone within 60 frames.
		Game.Do("enter HurlimannH490 Tabela2/Satici", "click Tabela2/Satici BuyField.Buy", "frames 1");
		Assert.True(Game.Get<BoxCollider>("tarla2").isTrigger);
		Assert.Equal(50000, Game.Get<GameLog>("VehicleCam").money);
		Assert.Equal(50000.ToString("C2"), Game.Get<Text>("RCCCanvas/Money").text);
		Assert.Equal(1, Game.Ads());
		Game.Do("frames 60");
		Assert.Null(Engine.Root("Tabela2"));
		Game.NoErrors();
	}
}
