/*
 * Builds the game's three scenes and its prefabs in code through Engine. Register makes the
 * placeholder art, builds every prefab array through Engine.Prefab so they stay as assets, and
 * then registers one build action per scene, which Engine.Load runs each time that scene loads.
 * The scene builders read the prefab arrays and art from the static fields, so Register has to run
 * before the first Load. All objects are made with the small helpers at the end: Obj names, tags,
 * parents and places an object, Add attaches a component and sets its inspector values, and
 * Hidden, Place and Trigger adjust what they return.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes (Menu 0, Map 1, Tutorial 2) and prefabs, built in code in place of Unity's scene
/// and prefab files: the objects, names, tags, components and inspector values that the scripts look
/// up. Art is a blank placeholder: a named Material or Sprite.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Set once per Register and then read by every later scene build, so each load of Map reuses
	/// the same prefab objects and materials.
	/// </summary>
	static Material ground, ploughed, planted, wheatLoad, cornLoad, capaText;
	static Sprite soundOn, soundOff;
	static GameObject[] wheat, corn, harvesters, tractors, trailers, culcivators, seeders;

	public static void Register()
	{
		ground = Art("Toprak"); ploughed = Art("Surulmus"); planted = Art("Ekili");
		wheatLoad = Art("BugdayYuk"); cornLoad = Art("MisirYuk"); capaText = Art("CapaYazi");
		soundOn = new Sprite { name = "SesAcik" };
		soundOff = new Sprite { name = "SesKapali" };
		// Must come before the scenes are registered and loaded, because Menu and Map read wheat,
		// corn and the vehicle arrays.
		Prefabs();
		Engine.Register("Menu", 0, Menu);
		Engine.Register("Map", 1, Map);
		Engine.Register("Tutorial", 2, Tutorial);
	}

	static void Menu()
	{
		var gamelog = Obj("Gamelog");
		// Load calls Awake on the scene's scripts only after the whole build action returns, so
		// values set in these lambdas, and objects made later in the same build, are in place when
		// Awake runs.
		Add<SaveSystem>(gamelog, s =>
		{
			s.sesacik = soundOn; s.seskapali = soundOff; s.pted = planted;
			s.bsv0 = wheat[0]; s.bsv1 = wheat[1]; s.bsv2 = wheat[2]; s.bsv3 = wheat[3]; s.bsv4 = wheat[4];
			s.msv0 = corn[0]; s.msv1 = corn[1]; s.msv2 = corn[2]; s.msv3 = corn[3];
		});
		Add<ReklamInterstitial>(gamelog, r => r.adUnitId = "interstitial");
		Add<AudioSource>(gamelog).Play();
		var canvas = Obj("Canvas");
		// The panel starts inactive, so its two buttons are inactive until something shows it;
		// Player.Find still reaches them by path.
		var panel = Hidden(Obj("GoesToTutorial", canvas));
		Add<Button>(Obj("Basla", panel));
		Add<Button>(Obj("Egitim", panel));
		var ses = Obj("ses", canvas);
		Add<Image>(ses, i => i.sprite = soundOn);
		Add<Button>(ses);
		Add<Button>(Obj("YeniOyun", canvas));
		Add<Button>(Obj("Devam", canvas));
	}

	static void Tutorial()
	{
		var canvas = Obj("Canvas");
		// Each picture is a root-level child of the canvas at the given x: Next at -100, Back at
		// 100 and Temple at 200.
		Image Picture(string name, float x) { return Add<Image>(Obj(name, canvas, "Untagged", x)); }
		Add<BasicSlideShow>(Obj("SlideShow", canvas), s =>
		{
			s.mainBig = Picture("MainBig", 0); s.mainSmall = Picture("MainSmall", 0); s.nextImg = Picture("Next", -100);
			s.backImg = Picture("Back", 100); s.templeImg = Picture("Temple", 200);
			// Range(1, 5) yields 1 to 5, so the pages are Sayfa1 through Sayfa5.
			s.sprites = Enumerable.Range(1, 5).Select(i => new Sprite { name = "Sayfa" + i }).ToList();
		});
		Add<Button>(Obj("NextButton", canvas));
		Add<Button>(Obj("BackButton", canvas));
		Add<Button>(Obj("Basla", canvas));
	}

	static void Map()
	{
		var ui = Obj("RCCCanvas");
		var moneyText = Add<Text>(Obj("Money", ui));
		var load = Add<Slider>(Obj("Doluluk", ui));
		var fuel = Add<Slider>(Obj("Benzin", ui));
		RCCUIController Pedal(string name) { return Add<RCCUIController>(Obj(name, ui)); }
		var gas = Pedal("Gas"); var brake = Pedal("Brake"); var handbrake = Pedal("Handbrake"); var left = Pedal("Left"); var right = Pedal("Right");
		var dash = Obj("Dashboard", ui);
		Add<RCCDashboardInputs>(dash);
		Add<RCCUIDashboardDisplay>(dash, d =>
		{
			d.RPMLabel = Add<Text>(Obj("RPM", dash)); d.KMHLabel = Add<Text>(Obj("KMH", dash)); d.GearLabel = Add<Text>(Obj("Gear", dash));
		});
		// Every control gets both a Button and a ButtonControls.
		GameObject Control(string name) { var b = Obj(name, ui); Add<Button>(b); Add<ButtonControls>(b); return b; }
		var pipe = Control("Boru"); var blades = Control("Harvester"); var tipper = Control("Trailer"); var seeder = Control("Planter");
		Control("Save");
		Hidden(Obj("GameSaved", ui));
		var ploughIcon = Obj("PullukIcon", ui); var wheatIcon = Obj("BugdayIcon", ui); var cornIcon = Obj("MisirIcon", ui);
		var attach = Obj("Attach", ui);
		Add<AttachButton>(attach, a => a.doluluk = load);
		Add<AudioSource>(attach);
		Add<Button>(Obj("AracDegistir", ui));
		var tablet = Hidden(Obj("Tablet", ui));
		Add<TabletPC>(Obj("TabletButton", ui), t => t.tablet = tablet);
		var bigMap = Obj("BuyukHarita", ui);
		Add<Map>(Obj("MapButton", ui), m => m.buyuk = bigMap);
		var loading = Obj("Loading", ui);
		Add<Slider>(Obj("Bar", loading));
		Add<Loading>(loading);
		var fuelButton = Hidden(Obj("BenzinButton", ui)); var seedButton = Hidden(Obj("EkinButton", ui)); var buyButton = Obj("BuyButton", ui);
		var priceText = Add<Text>(Obj("FiyatText", ui));
		var siloPanel = Hidden(Obj("SiloPanel", ui));
		foreach (var name in new[] { "Left", "Right", "Drain" }) Add<Button>(Obj(name, siloPanel));
		var wheatSprite = Obj("BugdaySprite", siloPanel); var cornSprite = Hidden(Obj("MisirSprite", siloPanel));

		var cam = Obj("VehicleCam");
		Add<GameLog>(cam, g => { g.money = 100000; g.moneyText = moneyText; });
		Add<carSwitch>(cam, c =>
		{
			c.icons = new[] { ploughIcon, pipe, blades, tipper, seeder, wheatIcon, cornIcon };
			c.attach = attach; c.gas = gas; c.brake = brake; c.handbrake = handbrake; c.left = left; c.right = right;
			c.doluluk = load; c.benzin = fuel;
		});
		Add<RCCCarCamera>(cam);

		// Market sits under the hidden Tablet and is itself hidden, so it stays inactive even once
		// Tablet is shown.
		var market = Hidden(Obj("Market", tablet));
		Add<AudioSource>(market);
		// One hidden market entry per prefab, named as the prefab, so each sprite array lines up
		// by index with its prefab array.
		GameObject[] Items(GameObject[] prefabs) { return prefabs.Select(p => Hidden(Obj(p.name, market))).ToArray(); }
		Add<Market>(market, m =>
		{
			m.harvesterSprites = Items(harvesters); m.tractorSprites = Items(tractors); m.TrailerSprites = Items(trailers);
			m.cultivatorSprites = Items(culcivators); m.SeederSprites = Items(seeders);
			// The catalogue is 4 harvesters, 3 tractors, 2 trailers, 2 cultivators and 2 seeders,
			// giving 13 entries in that order.
			m.urunler = m.harvesterSprites.Concat(m.tractorSprites).Concat(m.TrailerSprites).Concat(m.cultivatorSprites).Concat(m.SeederSprites).ToArray();
			m.harvesters = harvesters; m.tractors = tractors; m.trailers = trailers; m.culcivators = culcivators; m.seeders = seeders;
			// Prices line up by index with the prefab arrays: for example, harvesterfiyat[2] =
			// 15000 is the price of harvesters[2], HasatAleti.
			m.harvesterfiyat = new[] { 60000, 80000, 15000, 18000 }; m.tractorfiyat = new[] { 25000, 30000, 45000 };
			m.trailerfiyat = new[] { 8000, 12000 }; m.culcivatorfiyat = new[] { 5000, 9000 }; m.seederfiyat = new[] { 7000, 11000 };
			m.fiyat = Add<Text>(Obj("Fiyat", market)); m.isim = Add<Text>(Obj("Isim", market));
			m.camera = cam; m.doluluk = load; m.wheat = wheatIcon; m.misir = cornIcon; m.attach = attach;
			// Slotlar is a scene root at x -30, and its three slots sit at local z 0, 10 and 20.
			var slots = Obj("Slotlar", null, "Untagged", -30, 0, 0);
			m.slotlar = Enumerable.Range(0, 3).Select(i => Obj("Slot" + i, slots, "Untagged", 0, 0, i * 10)).ToArray();
		});

		// Vehicles; each implement is placed beside the vehicle that uses it.
		var uilar = new[] { dash, fuel.gameObject };
		// Tractors are built again from the prefab names instead of being copied, so the scene has
		// HurlimannH490, Casei and NewHolland at x 0, 20 and 40.
		for (int i = 0; i < 3; i++) Vehicle(Tractor(tractors[i].name), uilar, load, 20 * i);
		var bizon = Vehicle(Harvester("BizonHarvester"), uilar, load, 60);
		// This path follows the hierarchy that Harvester builds.
		var quasar = bizon.transform.Find("HarvesterBody/Capello_Quasar_F4");
		var header = (GameObject)UnityEngine.Object.Instantiate(harvesters[2]);
		header.transform.parent = quasar;
		// As a child of quasar, the header takes the Attacher's local position, (0, 0, 4), so it
		// sits on the mount.
		header.transform.localPosition = quasar.Find("Attacher").localPosition;
		// A trigger collider on a kinematic body keeps the mounted header riding with the
		// harvester instead of colliding with it.
		header.GetComponent<Collider>().isTrigger = true;
		header.GetComponent<Rigidbody>().isKinematic = true;
		// The corn header starts loose at world (66, 0, 8), beside Bizon at x 60.
		var misirAleti = (GameObject)UnityEngine.Object.Instantiate(harvesters[3], new Vector3(66, 0, 8), Quaternion.identity);
		var trailer = Place(Trailer("Trailer"), 0, -8);
		trailer.GetComponentInChildren<Ekin>().doluluk = load;
		var planter = Place(Seeder("Planter"), 20, -8);
		var planterScript = planter.GetComponent<Planter>();
		planterScript.doluluk = load; planterScript.wheatsprite = wheatIcon; planterScript.misirsprite = cornIcon;
		var plough = Place(Plough("Pulluk"), 26, -8);
		// All five were built with AttachPoint, directly or through Implement, so this lookup
		// finds one on each.
		foreach (var implement in new[] { header, misirAleti, trailer, planter, plough })
			implement.transform.Find("AttachPoint").GetComponent<Attacher>().attach = attach;
		var ekimMak = Place(Obj("EkimMak"), -6, -4);
		Add<EkimMak>(ekimMak, e => { e.plant = wheat[0]; e.plantedmat = planted; });
		Add<BoxCollider>(ekimMak);

		// Fields: tarla1 is owned (its collider a trigger), tarla2 and tarla3 are for sale.
		var fields = new[] { "tarla1", "tarla2", "tarla3" }.Select((name, i) =>
		{
			// Fields sit at x 0, 40 and 80, at z 50, tagged Tarla.
			var field = Obj(name, null, "Tarla", 40 * i, 0, 50);
			// Only tarla1 (i == 0) gets a trigger collider.
			Add<BoxCollider>(field, c => c.isTrigger = i == 0);
			for (int k = 0; k < 4; k++)
			{
				// Four tiles, Kare0 to Kare3, at local x 0, 4, 8 and 12, tagged Farm and starting
				// with bare ground.
				var tile = Obj("Kare" + k, field, "Farm", 4 * k);
				Add<Renderer>(tile, r => r.material = ground);
				Add<BoxCollider>(tile);
			}
			return field;
		}).ToArray();
		// Only tarla2 and tarla3 get a sign: Tabela2 at x 40 and Tabela3 at x 80, each placed in
		// front of its field at z 40.
		for (int i = 1; i < 3; i++)
		{
			var sign = Obj("Tabela" + (i + 1), null, "Untagged", 40 * i, 0, 40);
			var seller = Obj("Satici", sign);
			var field = fields[i];
			// The lambda runs at once inside Add, so the field it sets is this iteration's field;
			// each field costs 50000.
			Add<BuyField>(seller, b => { b.arsa = field; b.buton = buyButton; b.fiyat = 50000; b.txt = priceText; b.vehiclecam = cam; });
			Add<AudioSource>(seller);
			Trigger(seller);
		}

		// Places
		var pump = Place(Obj("BenzinIstasyonu"), -20, 20);
		Add<BenzinDoldur>(pump, b => { b.buton = fuelButton; b.vehiclecam = cam; b.benzindol = fuel; });
		var seedStation = Place(Obj("Tohumcu"), -20, 30);
		Add<EkinDoldur>(seedStation, e => { e.buton = seedButton; e.vehiclecam = cam; });
		// The silo is a child of Silolar at local zero, so it stands at world (-40, 0, 0).
		var silo = Obj("BugdaySilo", Place(Obj("Silolar"), -40, 0));
		Add<Silolar>(silo, s => { s.ekran = siloPanel; s.wheatsprite = wheatSprite; s.misirsprite = cornSprite; s.bugdayDepo = 3f; s.misirDepo = 2f; });
		Add<ParticleSystem>(Obj("Akis", silo));
		var store = Place(Obj("Depolama"), -40, 20);
		Add<Depolama>(store, d => d.bugdaySilo = silo);
		var sale = Place(Obj("Satis"), -40, 40);
		Add<Selling>(sale);
		// Every place, including the silo, gets a sound and a trigger collider.
		foreach (var place in new[] { pump, seedStation, silo, store, sale })
		{
			Add<AudioSource>(place);
			Trigger(place);
		}
		Add<GeceGunduz>(Obj("Sun", null, "Untagged", 0, 100));
		var capa = Place(Obj("Capa"), 10, 20);
		Add<Capa>(capa, c => c.capatext = capaText);
		Add<Renderer>(capa);
		Add<BoxCollider>(capa);
		Add<BoxCollider>(Place(Obj("Van"), 14, 20));
	}

	/// <summary>A scene vehicle: its cam button's UI list, NewHolland's cockpit gauge, its place.</summary>
	static GameObject Vehicle(GameObject built, GameObject[] uilar, Slider load, float x)
	{
		// Places the vehicle at (x, 0, 0) and gives its cam button the shared dashboard and fuel
		// slider.
		var v = Place(built, x, 0);
		v.GetComponentInChildren<CamSwitch>().uilar = uilar;
		// Only NewHolland builds ekran/Canvas/Doluluk, so for the other vehicles gauge is null and
		// nothing is set.
		var gauge = v.transform.Find("ekran/Canvas/Doluluk");
		if (gauge != null) gauge.GetComponent<CockpitStatsDol>().referans = load;
		return v;
	}

	static void Prefabs()
	{
		// Wheat has five stages, BugdaySv0 to BugdaySv4, and only the last holds plants, tagged
		// Plant. Corn has four stages, and only MisirSv3 holds plants, tagged Misir.
		wheat = Enumerable.Range(0, 5).Select(i => Engine.Prefab(() => Crop("BugdaySv" + i, i == 4 ? "Plant" : null))).ToArray();
		corn = Enumerable.Range(0, 4).Select(i => Engine.Prefab(() => Crop("MisirSv" + i, i == 3 ? "Misir" : null))).ToArray();
		// GrowUp is added only after the whole array exists, because every stage refers to all
		// five stages.
		foreach (var stage in wheat)
			Add<GrowUp>(stage, g => { g.sv0 = wheat[0]; g.sv1 = wheat[1]; g.sv2 = wheat[2]; g.sv3 = wheat[3]; g.sv4 = wheat[4]; });
		// Only the first three corn stages get GrowUpMisir, so MisirSv3 has none.
		foreach (var stage in corn.Take(3))
			Add<GrowUpMisir>(stage, g => { g.sv0 = corn[0]; g.sv1 = corn[1]; g.sv2 = corn[2]; g.sv3 = corn[3]; });
		// Map depends on this order: index 2 is the wheat header it mounts on Bizon, and index 3
		// is the corn header it places loose.
		harvesters = new[] { Engine.Prefab(() => Harvester("BizonHarvester")), Engine.Prefab(() => Harvester("CapelloHarvester")),
			Engine.Prefab(() => Header("HasatAleti", "HasatBaslik")), Engine.Prefab(() => Header("MisirAleti", "MisirBaslik")) };
		tractors = new[] { "HurlimannH490", "Casei", "NewHolland" }.Select(n => Engine.Prefab(() => Tractor(n))).ToArray();
		trailers = new[] { "Trailer", "DevTrailer" }.Select(n => Engine.Prefab(() => Trailer(n))).ToArray();
		culcivators = new[] { "Pulluk", "BuyukPulluk" }.Select(n => Engine.Prefab(() => Plough(n))).ToArray();
		// Seeder reads wheat[0] and corn[0], so these must be built after the crop arrays.
		seeders = new[] { "Planter", "DevPlanter" }.Select(n => Engine.Prefab(() => Seeder(n))).ToArray();
	}

	/// <summary>A crop stage; the last stage holds the plants a header takes, tagged plantTag.</summary>
	static GameObject Crop(string name, string plantTag)
	{
		var crop = Obj(name);
		if (plantTag != null)
			for (int i = 0; i < 10; i++) Add<BoxCollider>(Obj("Bitki" + i, crop, plantTag, i * 0.2f));
		return crop;
	}

	static GameObject Drivable(string name, string tag)
	{
		var v = Obj(name, null, tag);
		Add<Rigidbody>(v, r => r.mass = 3000f);
		// Starts with 60 fuel.
		Add<RCCCarControllerV2>(v, c => c.benzin = 60f);
		Add<AudioSource>(v);
		Add<BoxCollider>(v);
		// KameraYeri is tagged VehicleCam and sits 3 up and 6 behind the vehicle.
		Obj("KameraYeri", v, "VehicleCam", 0, 3, -6);
		Hidden(Obj("CockpitCam", v, "Untagged", 0, 2, 1));
		Add<CamSwitch>(Obj("CamButton", Obj("AracCanvas", v)));
		return v;
	}

	static GameObject Tractor(string name)
	{
		var t = Drivable(name, "Tractor");
		// The tractor's Attacher sits low at the back, at (0, -1, -2.5), and is solid, not a
		// trigger.
		Add<BoxCollider>(Obj("Attacher", t, "Untagged", 0, -1, -2.5f));
		if (name == "NewHolland")
		{
			// The gauge sits under a hidden ekran, so it starts inactive.
			var gauge = Obj("Doluluk", Obj("Canvas", Hidden(Obj("ekran", t))));
			Add<Slider>(gauge);
			Add<CockpitStatsDol>(gauge);
		}
		return t;
	}

	static GameObject Harvester(string name)
	{
		var h = Drivable(name, "Harvester");
		var body = Obj("HarvesterBody", h);
		Add<Boru>(body);
		Add<Animation>(body);
		Add<AudioSource>(body);
		var quasar = Obj("Capello_Quasar_F4", body);
		// The pipe's trigger sits at local (4, 4) under Parçalar, with its Smoke below it.
		var pipe = Obj("Boru", Obj("Parçalar", quasar), "Untagged", 4, 4);
		Trigger(pipe);
		Add<ParticleSystem>(Obj("Smoke", pipe));
		Trigger(Obj("Attacher", quasar, "Untagged", 0, 0, 4));
		return h;
	}

	static GameObject Header(string name, string tag)
	{
		var h = Implement(name, tag);
		Add<Harvest>(h);
		Obj("Bicaklar", h);
		return h;
	}

	static GameObject Plough(string name)
	{
		var p = Implement(name, "Untagged");
		Add<Pullow>(p, c => c.pMat = ploughed);
		Add<ParticleSystem>(Obj("Smoke", p));
		return p;
	}

	static GameObject Seeder(string name)
	{
		var p = Implement(name, "Planter");
		Add<Planter>(p, c => { c.plant = wheat[0]; c.misir = corn[0]; c.plantedmat = planted; c.pMat = ploughed; });
		Add<Renderer>(p);
		return p;
	}

	static GameObject Trailer(string name)
	{
		var t = Obj(name);
		Add<Trailer>(t);
		Add<Animation>(t);
		Add<AudioSource>(t);
		// Mass 500 and drag 25.
		Add<Rigidbody>(t, r => { r.mass = 500f; r.drag = 25f; });
		Add<ConfigurableJoint>(t);
		Add<ParticleSystem>(Obj("Dokulme", t));
		// The load trigger is nested as Kasa/Ic/Ekin, which is the path Map reaches through
		// GetComponentInChildren.
		var ekin = Obj("Ekin", Obj("Ic", Obj("Kasa", t)));
		Add<Ekin>(ekin, e => { e.wheat = wheatLoad; e.misir = cornLoad; });
		Trigger(ekin);
		Add<Renderer>(Obj("Yuk", ekin));
		AttachPoint(t);
		return t;
	}

	/// <summary>A hitched tool: collider, rigidbody, sound and its AttachPoint.</summary>
	static GameObject Implement(string name, string tag)
	{
		var i = Obj(name, null, tag);
		Add<BoxCollider>(i);
		Add<Rigidbody>(i);
		Add<AudioSource>(i);
		AttachPoint(i);
		return i;
	}

	static void AttachPoint(GameObject implement)
	{
		// The hitch trigger sits 2 ahead of the implement and carries the Attacher that Map links
		// to the Attach button.
		var point = Obj("AttachPoint", implement, "Untagged", 0, 0, 2);
		Trigger(point);
		Add<Attacher>(point);
	}

	static GameObject Place(GameObject g, float x, float z)
	{
		// Sets world position and forces y to 0; it is used on scene roots.
		g.transform.position = new Vector3(x, 0, z);
		return g;
	}

	static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
	{
		// Without a parent, the local position given here is the object's world position.
		var g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Hidden(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
	{
		var c = g.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	static void Trigger(GameObject g) { Add<BoxCollider>(g, c => c.isTrigger = true); }

	/// <summary>
	/// A placeholder that carries only a name.
	/// </summary>
	static Material Art(string name) { return new Material { name = name }; }
}
