// The scenes, as Unity's scene files would hold them: each builds the game's own classes with just
// the objects their fields need and wires buttons, sliders and toggles to the methods a scene calls.
// Art and sound are blank placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.Vehicles.Car;

public static class Scenes
{
    public static void Register()
    {
        // Each name is bound to a builder that creates that scene's objects. Loading and Share
        // each build a single object.
        Engine.RegisterScene("MM", MainMenu);
        Engine.RegisterScene("Loading", () => { Obj("Loading").AddComponent<Loading>(); Txt("LoadingText", null, "Loading..."); });
        Engine.RegisterScene("garaj2", Garage);
        Engine.RegisterScene("GameMode", GameMode);
        Engine.RegisterScene("Level1", Race);
        Engine.RegisterScene("Share", () => Obj("Share").AddComponent<ShareSceneController>());
    }

    // ---- building blocks
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // The object is parented before SetActive, so an inactive flag applies to it under its
        // parent.
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }
    static GameObject At(string name, GameObject parent, float x, float y, float z)
    {
        var go = Obj(name, parent);
        // The position is local to the parent, so pieces placed under the player keep their offset
        // from it as it moves.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }
    static Text Txt(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }
    static Button Btn(string name, GameObject parent, Action onClick)
    {
        // Buttons get a RectTransform at creation. A null onClick leaves the button without
        // listeners, so the caller can wire a component's method after adding that component.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.parent = parent.transform;
        var b = go.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(() => onClick());
        return b;
    }
    static Slider Sld(string name, GameObject parent, float max, float value, Action changed)
    {
        // A parent is required here. The value is set before the listener is added, so the
        // starting value never calls changed. The listener ignores the new value, and each changed
        // method reads its slider itself.
        var s = new GameObject(name, typeof(RectTransform)).AddComponent<Slider>();
        s.transform.parent = parent.transform;
        s.maxValue = max;
        s.value = value;
        s.onValueChanged.AddListener(v => changed());
        return s;
    }
    /// <summary>
    /// A click with no third word leaves Arg null and counts as on.
    /// </summary>
    static bool On { get { return Host.Arg != "off"; } }
    /// <summary>
    /// One-channel clips at 44100 samples per second. For example, 0.3 seconds gives (int)(0.3 ×
    /// 44100) = 13230 samples.
    /// </summary>
    static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }
    static AudioSource Src(GameObject go, string clip, float seconds = 1)
    {
        var a = go.AddComponent<AudioSource>();
        a.clip = Clip(clip, seconds);
        return a;
    }
    static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger, float cz = 0)
    {
        var c = go.AddComponent<BoxCollider>();
        c.size = new Vector3(sx, sy, sz);
        // Only the z offset of the collider's centre can be moved.
        c.center = new Vector3(0, 0, cz);
        c.isTrigger = trigger;
        return c;
    }
    /// <summary>
    /// The MeshRenderer gives the object a Renderer, which the garage reads for a car body.
    /// </summary>
    static GameObject Shown(string name, GameObject parent) { var go = Obj(name, parent); go.AddComponent<MeshRenderer>(); return go; }
    static GoogleAnalyticsV4 Analytics() { return Obj("GoogleAnalytics").AddComponent<GoogleAnalyticsV4>(); }
    /// <summary>
    /// The holder is created inactive, so templates parented to it stay out of Find and Show.
    /// </summary>
    static GameObject Prefabs() { return Obj("Prefabs", null, false); }

    // ---- MM
    static void MainMenu()
    {
        // The one analytics component of the main menu, handed to the shop.
        var gav = Analytics();
        Obj("FirstLaunch").AddComponent<FirstLaunch>();
        var canvas = Obj("Canvas");
        var shop = Obj("Shop").AddComponent<ShopInit>();
        shop.gav = gav;
        shop.RemoveAds = Btn("RemoveAds", canvas, shop.PurchaseRemoveAds).gameObject;
        // The RemoveAds button is built hidden.
        shop.RemoveAds.SetActive(false);
        var mm = Obj("MMsoundManager").AddComponent<MMsoundManager>();
        // A single click source is shared by the menu's sound manager and the SFX manager. Its
        // clip is 0.3 seconds long, and the music's clip is 120 seconds long and loops.
        var click = Src(mm.gameObject, "click", 0.3f);
        mm.sunete = new[] { click };
        var music = Src(Obj("Music"), "music", 120);
        music.loop = true;
        var sfx = Obj("SFXManager").AddComponent<SFXManager>();
        sfx.sunete = new[] { click, music };
        sfx.mgr = mm;
        // The sound slider runs from 0 to 1 and starts at 0. Because of how Sld wires it,
        // SoundChange fires only when the slider moves.
        sfx.sl = Sld("SoundSlider", canvas, 1, 0, sfx.SoundChange);
        // "click SoundToggle off" passes false, and any other click passes true.
        Btn("SoundToggle", canvas, () => sfx.SoundToggleOff(On));
        var modes = Obj("GameModeManager").AddComponent<GameModeManager>();
        Btn("Play", canvas, modes.GoToGarage);
    }

    // ---- garaj2
    static readonly string[] culori = { "galben", "albastru", "rosu", "verde", "mov", "negru", "gri" };

    static void Garage()
    {
        var gav = Analytics();
        var prefabs = Prefabs();
        // The array has eleven slots so rims can be indexed by their numbers 1 to 10. Slot 0 stays
        // null. The car, rim button and rim panel arrays follow the same scheme.
        var rims = new GameObject[11];
        for (int r = 1; r <= 10; r++) rims[r] = Shown("Rim" + r, prefabs);
        // Camera, Platforma and the Canvas start inactive. GarajInit receives them along with the
        // loading text.
        var kamera = Obj("Camera", null, false);
        var platforma = Obj("Platforma", null, false);
        var loadingText = Txt("LoadingText", null, "Loading...").gameObject;
        var canvas = Obj("Canvas", null, false);
        var init = Obj("GarajInit").AddComponent<GarajInit>();
        init.LoadingText = loadingText; init.platforma = platforma; init._Canvas = canvas;

        var garajObj = Obj("Garaj");
        var garaj = garajObj.AddComponent<GarajManager>();
        var colors = garajObj.AddComponent<ColorManager>();
        var wheels = garajObj.AddComponent<WheelManager>();
        colors.garaj = garaj; wheels.garaj = garaj; wheels.roti = rims;
        garaj.gav = gav; garaj.Kamera = kamera; garaj.CarColor = colors; garaj.CarWheel = wheels;

        // The shop panel, opened from the garage or by a purchase short of coins.
        var coins = Txt("Coins", canvas);
        var shopPanel = Obj("ShopPanel", canvas, false);
        var shop = Obj("ShopManager", canvas).AddComponent<ShopManager>();
        var free = shop.gameObject.AddComponent<FreeCash>();
        shop.gav = gav; free.gav = gav; free.shop = shop;
        shop.CoinText = coins;
        // ShopPanel assigns shop.Bani, so it has to run before FreeCash copies Bani on the next
        // line.
        ShopPanel(shop, canvas, shopPanel);
        free.bani = shop.Bani;
        Btn("WatchAd", shopPanel, free.ShowVideoAd);
        Btn("Facebook", shopPanel, () => free.OpenSNS("fb"));
        Btn("Twitter", shopPanel, () => free.OpenSNS("twitter"));

        // One set of colour and rim buttons, with their purchase panels, for every car.
        var buttons = new Button[culori.Length];
        var colorPanels = new ColorPurchase[culori.Length];
        for (int i = 0; i < culori.Length; i++)
        {
            // The colour is copied into a local inside the for loop. Without that, every lambda
            // would share i and read it after the loop ended.
            string culoare = culori[i];
            buttons[i] = Btn(culoare, canvas, () => colors.ChangeColor(culoare));
            // The first three colours have no buy button. Each colour from the fourth on gets a
            // Buy child priced at 2000, plus a Lacat child under its colour button.
            if (i < 3) continue;
            // The listener is added after the ColorPurchase exists, because the method group
            // cp.PurchaseColor needs a non-null cp.
            var cp = Btn("Buy" + culoare, buttons[i].gameObject, null).gameObject.AddComponent<ColorPurchase>();
            cp.GetComponent<Button>().onClick.AddListener(cp.PurchaseColor);
            cp.gav = gav; cp.garaj = garaj; cp.culoare = culoare; cp.price = 2000; cp.ShopPanel = shopPanel;
            cp.Lacat = Obj("Lacat", buttons[i].gameObject);
            colorPanels[i] = cp;
        }
        var rimButtons = new Button[11];
        var rimPanels = new RimPurchase[11];
        for (int r = 1; r <= 10; r++)
        {
            // As with colours, rim is copied per pass so each rim button captures its own number.
            int rim = r;
            rimButtons[r] = Btn("rim" + r, canvas, () => wheels.ChangeRim(rim));
            // Rims 1 to 4 are free. From rim 5 the price is 1000 + 250 × r, so rim 5 costs 2250
            // and rim 10 costs 3500. The rim number is stored in culoare.
            if (r < 5) continue;
            var rp = Btn("Buyrim" + r, rimButtons[r].gameObject, null).gameObject.AddComponent<RimPurchase>();
            rp.GetComponent<Button>().onClick.AddListener(rp.PurchaseColor);
            rp.gav = gav; rp.garaj = garaj; rp.culoare = r; rp.price = 1000 + 250 * r; rp.ShopPanel = shopPanel;
            rp.Lacat = Obj("Lacat", rimButtons[r].gameObject);
            rimPanels[r] = rp;
        }

        garaj.car = new GarajCarID[11];
        for (int n = 1; n <= 10; n++)
        {
            // Cars are built inactive with their GarajCarID disabled.
            var carGo = Obj("Car" + n, garajObj, false);
            var id = carGo.AddComponent<GarajCarID>();
            id.enabled = false;
            id.CarID = n;
            id.caroserie = Shown("Body", carGo).GetComponent<Renderer>();
            id.roti = new Transform[4];
            // Wheel point x is -0.9 for even i and 0.9 for odd i, and z is 1.4 for i below 2 and
            // -1.4 otherwise. So point 0 sits at (-0.9, 0.3, 1.4) and point 3 at (0.9, 0.3, -1.4).
            for (int i = 0; i < 4; i++) id.roti[i] = At("WheelPoint" + i, carGo, i % 2 == 0 ? -0.9f : 0.9f, 0.3f, i < 2 ? 1.4f : -1.4f).transform;
            id.Roata = rims[1];
            // Every car is handed the same colour buttons, rim buttons and panels. Only the panels
            // from the fourth colour and fifth rim on exist. The lower slots of those arrays stay
            // null and are never assigned.
            id.galben = buttons[0]; id.albastru = buttons[1]; id.rosu = buttons[2]; id.verde = buttons[3];
            id.mov = buttons[4]; id.negru = buttons[5]; id.gri = buttons[6];
            id.Color4 = colorPanels[3]; id.Color5 = colorPanels[4]; id.Color6 = colorPanels[5]; id.Color7 = colorPanels[6];
            id.rim1 = rimButtons[1]; id.rim2 = rimButtons[2]; id.rim3 = rimButtons[3]; id.rim4 = rimButtons[4];
            id.rim5 = rimButtons[5]; id.rim6 = rimButtons[6]; id.rim7 = rimButtons[7]; id.rim8 = rimButtons[8];
            id.rim9 = rimButtons[9]; id.rim10 = rimButtons[10];
            id.r5 = rimPanels[5]; id.r6 = rimPanels[6]; id.r7 = rimPanels[7]; id.r8 = rimPanels[8]; id.r9 = rimPanels[9]; id.r10 = rimPanels[10];
            garaj.car[n] = id;
        }

        var stats = Obj("GarajStats").AddComponent<GarajStats>();
        stats.speetT = Txt("SpeedValue", canvas); stats.handlingT = Txt("HandlingValue", canvas); stats.breakingT = Txt("BreakingValue", canvas);
        // Each stat slider runs from 0 to 100, starts at 0, and is stored both on the garage
        // manager and on GarajStats.
        garaj.SpeedSlider = stats.speed = Sld("SpeedSlider", canvas, 100, 0, stats.ChangeSpeed);
        garaj.HandlingSlider = stats.handling = Sld("HandlingSlider", canvas, 100, 0, stats.ChangeHandling);
        garaj.BreakingSlider = stats.breaking = Sld("BreakingSlider", canvas, 100, 0, stats.ChangeBreaking);
        garaj.speedGaraj = Upgrade("SpeedUpgrade", canvas, garaj, "Speed");
        garaj.handlingGaraj = Upgrade("HandlingUpgrade", canvas, garaj, "Handling");
        garaj.breakingGaraj = Upgrade("BreakingUpgrade", canvas, garaj, "Breaking");

        // The locked-car panel starts hidden and shows the car's name above a fixed "is locked"
        // label.
        garaj.LockedPanel = Obj("LockedPanel", canvas, false);
        var locked = garaj.LockedPanel.AddComponent<LockedCarGarajScript>();
        locked.garaj = garaj;
        locked.Nume = Txt("LockedCar", garaj.LockedPanel);
        Txt("LockedLabel", garaj.LockedPanel, "is locked");

        Btn("Right", canvas, garaj.changeRightWrapper);
        Btn("Left", canvas, garaj.changeLeftWrapper);
        garaj._Play = Btn("Play", canvas, garaj.GameMode);
        Btn("Back", canvas, garaj.BackToMM);

        var sfx = Obj("SFXManagerGaraj").AddComponent<SFXManagerGaraj>();
        // The sound order is garage music first, then click.
        sfx.sunete = new[] { Src(sfx.gameObject, "garage music", 120), Src(sfx.gameObject, "click", 0.3f) };
    }

    /// <summary>The coin shop's prices and buttons, the same in the garage's ShopManager and the map choice's GameModeShopManager.</summary>
    static void ShopPanel(dynamic shop, GameObject canvas, GameObject panel)
    {
        shop.Bani = Txt("Bani", panel);
        shop.Cash1 = Txt("Cash1", panel); shop.Cash2 = Txt("Cash2", panel); shop.Cash3 = Txt("Cash3", panel);
        shop.Cash4 = Txt("Cash4", panel); shop.CashDouble = Txt("CashDouble", panel); shop.RemoveAds = Txt("RemoveAdsPrice", panel);
        shop.RemoveAdsPanel = Obj("RemoveAdsPanel", panel);
        shop.CashDoublerPanel = Obj("CashDoublerPanel", panel);
        // Each pass of foreach captures its own id. All four packs, RemoveAds and CoinDoubler go
        // through PurchaseCoinPack1 with their id.
        foreach (var id in new[] { "CoinPack1", "CoinPack2", "CoinPack3", "CoinPack4" }) Btn(id, panel, () => shop.PurchaseCoinPack1(id));
        // The cast gives Btn a static GameObject argument in place of a dynamic value.
        Btn("RemoveAds", (GameObject)shop.RemoveAdsPanel, () => shop.PurchaseCoinPack1("RemoveAds"));
        Btn("CoinDoubler", (GameObject)shop.CashDoublerPanel, () => shop.PurchaseCoinPack1("CoinDoubler"));
        Btn("Restore", panel, () => shop.Restore());
        // Closing and opening only toggle the panel. The OpenShop button sits on the canvas, so it
        // stays tappable while the panel is hidden.
        Btn("CloseShop", panel, () => panel.SetActive(false));
        Btn("OpenShop", canvas, () => panel.SetActive(true));
    }

    static UpgradeGaraj Upgrade(string name, GameObject parent, GarajManager garaj, string stat)
    {
        var u = Obj(name, parent).AddComponent<UpgradeGaraj>();
        u.garaj = garaj;
        u.Stat = stat;
        return u;
    }

    // ---- GameMode
    static void GameMode()
    {
        var gav = Analytics();
        var canvas = Obj("Canvas");
        var modes = Obj("GameModeManager").AddComponent<GameModeManager>();
        // Each mode button passes its own type string to GameType.
        foreach (var type in new[] { "Endless", "Endless2", "TimeTrial", "Free", "Police", "Daily", "City" })
            Btn("Mode" + type, canvas, () => modes.GameType(type));
        Btn("Hills", canvas, modes.HillStart);
        Btn("Desert", canvas, modes.DesertStart);
        // The Rain, Snow and City buttons are kept so the shop and their Lock buy buttons can
        // refer to them.
        var rain = Btn("Rain", canvas, modes.RainStart);
        var snow = Btn("Snow", canvas, modes.SnowStart);
        var city = Btn("City", canvas, modes.CityStart);
        Btn("Garage", canvas, modes.GoToGarage);

        var shopPanel = Obj("ShopPanel", canvas, false);
        var shop = Obj("GameModeShopManager").AddComponent<GameModeShopManager>();
        shop.gav = gav;
        shop.CoinText = Txt("Coins", canvas);
        ShopPanel(shop, canvas, shopPanel);
        shop.RainButton = rain; shop.SnowButton = snow; shop.CityButton = city;
        shop.RainLock = Lock("Rain", rain, shop, shopPanel, gav);
        shop.SnowLock = Lock("Snow", snow, shop, shopPanel, gav);
        shop.CityLock = Lock("City", city, shop, shopPanel, gav);
    }

    static GameObject Lock(string track, Button map, GameModeShopManager shop, GameObject shopPanel, GoogleAnalyticsV4 gav)
    {
        // The buy button becomes a sibling of the map button under that button's parent, not a
        // child of it. It is built inactive and returned as the shop's lock for that track.
        var b = Btn("Buy" + track, map.transform.parent.gameObject, null);
        var pt = b.gameObject.AddComponent<PurchaseTrack>();
        // The listener is added after the PurchaseTrack exists, since the lambda calls pt.
        b.onClick.AddListener(() => pt.purchaseTrack(track));
        pt.gmsm = shop; pt.ShopPanel = shopPanel; pt.ObjectButton = map; pt.CoinText = shop.CoinText; pt.gav = gav;
        b.gameObject.SetActive(false);
        return b.gameObject;
    }

    // ---- Level1
    static AudioSource EngineSound(GameObject go) { var a = Src(go, "engine", 2); a.loop = true; a.Play(); return a; }

    static GameObject RoadPiece(string map, GameObject prefabs)
    {
        var piece = Obj(map + "Road", prefabs);
        Shown("Asphalt", piece);
        // The spawner sits 100 units ahead of the piece's origin and is tagged "Spawner" inside a
        // trigger box measuring 40 × 30 × 20.
        var spawner = At("Spawner", piece, 0, 10.9f, 100);
        spawner.tag = "Spawner";
        Box(spawner, 40, 30, 20, true);
        return piece;
    }

    static GameObject TrafficCar(GameObject prefabs, string name, float speed)
    {
        var car = Obj(name, prefabs);
        car.tag = "AI";
        // Both the car root, tagged AI, and its Body, tagged Car, carry a 2 × 1.5 × 4 trigger box.
        Box(car, 2, 1.5f, 4, true);
        var ai = car.AddComponent<CarAIScript>();
        ai.Speed = speed;
        var body = Shown("Body", car);
        body.tag = "Car";
        Box(body, 2, 1.5f, 4, true);
        Sensor(car);
        // The front sensor sits at z 6 and is 6 long, so it covers z 3 to 9 ahead of the car's
        // origin.
        var front = At("FrontSensor", car, 0, 0, 6);
        Box(front, 1.5f, 1, 6, true);
        var fs = front.AddComponent<FrontSensor>();
        fs.masina = ai;
        fs.frana1 = BrakeLight("Frana1", car);
        fs.frana2 = BrakeLight("Frana2", car);
        return car;
    }

    // The near-miss zone around a car, which side sensors also watch.
    static void Sensor(GameObject car)
    {
        // A 5 × 1.5 × 6 trigger, wider than the car's own 2-wide box.
        var sensor = Obj("Sensor", car);
        sensor.tag = "Sensor";
        Box(sensor, 5, 1.5f, 6, true);
    }

    static GameObject BrakeLight(string name, GameObject car)
    {
        var go = Shown(name, car);
        // Brake lights are Semnalizare with braking set and start hidden. Blinkers below use the
        // same component without braking.
        go.AddComponent<Semnalizare>().braking = true;
        go.SetActive(false);
        return go;
    }

    static GameObject LaneModel(string name, GameObject laneCar)
    {
        // Each model is built inactive.
        var model = Obj(name, laneCar, false);
        Shown("Body", model);
        Sensor(model);
        // The side sensors sit 3.5 to each side, are 2 wide and 10 long, and each owns a hidden
        // blinker. The left sensor covers x -4.5 to -2.5.
        var left = At("LeftSensor", model, -3.5f, 0, 0);
        Box(left, 2, 1.5f, 10, true);
        left.AddComponent<LeftSensor>().semnalizare = Blinker("BlinkerL", model);
        var right = At("RightSensor", model, 3.5f, 0, 0);
        Box(right, 2, 1.5f, 10, true);
        right.AddComponent<RightSensor>().semnalizare = Blinker("BlinkerR", model);
        return model;
    }

    static GameObject Blinker(string name, GameObject model)
    {
        var go = Shown(name, model);
        go.AddComponent<Semnalizare>();
        go.SetActive(false);
        return go;
    }

    static void Race()
    {
        var gav = Analytics();
        var prefabs = Prefabs();
        var sounds = Obj("SoundManager").AddComponent<SoundManager>();
        sounds.suneteObj = new[] { Clip("crash", 1.5f) };
        var explozie = Shown("Explozie", prefabs);
        var canvas = Obj("Canvas");
        var hud = Obj("HUD", canvas);

        // The player's car: its model and rims come from the saved choice at Start.
        var playerGo = Obj("Player");
        playerGo.tag = "Player";
        var player = playerGo.AddComponent<PlayerControl2>();
        // The crash source doesn't start on awake.
        Src(playerGo, "crash", 1.5f).playOnAwake = false;
        // The player's box is the only solid (non-trigger) box on a car.
        Box(playerGo, 2, 1.5f, 4, false);
        player.soundManager = sounds;
        player.explozie = explozie;
        // The torque keys are 0 at 0, 40 at 5, and 160 at 75.
        player.torque = new AnimationCurve(new Keyframe(0, 0), new Keyframe(5, 40), new Keyframe(75, 160));
        player.steerSpeed = 0.3f;

        var holder = Obj("CarHolder", playerGo);
        var getCar = holder.AddComponent<GetCarAP>();
        getCar.ParentScript2 = player;
        getCar.CUBE = Obj("CUBE", playerGo);
        // The eleven slots let cars be indexed 1 to 10, and each model is kept as a template under
        // the inactive Prefabs holder.
        getCar.Cars = new GameObject[11];
        for (int n = 1; n <= 10; n++)
        {
            var model = Obj("RaceCar" + n, prefabs);
            var audio = model.AddComponent<CarAudio>();
            audio.Turbo = Clip("turbo", 0.8f);
            audio.lowAccelClip = Clip("low accel", 2); audio.lowDecelClip = Clip("low decel", 2);
            audio.highAccelClip = Clip("high accel", 2); audio.highDecelClip = Clip("high decel", 2);
            Shown("Body", model);
            Shown("Taillights", model);
            for (int i = 0; i < 4; i++) At("Wheel" + i, model, i % 2 == 0 ? -0.9f : 0.9f, 0.3f, i < 2 ? 1.4f : -1.4f);
            getCar.Cars[n] = model;
        }
        var roti = Obj("Roti", playerGo);
        var setWheels = roti.AddComponent<SetWheels>();
        getCar.RotiParent = roti;
        setWheels.WheelPrefab = new GameObject[11];
        for (int r = 1; r <= 10; r++) setWheels.WheelPrefab[r] = Shown("Rim" + r, prefabs);
        setWheels.ChildWheelPos = new Transform[4];
        // The four rim points are left at Roti's origin.
        for (int i = 0; i < 4; i++) setWheels.ChildWheelPos[i] = Obj("RimPoint" + i, roti).transform;
        // The holder and Roti each get their own RotateParent and Lean, and the player holds
        // references to both.
        player.rotateParent1 = holder.AddComponent<RotateParent>();
        player.rotateParent2 = roti.AddComponent<RotateParent>();
        player.lean1 = holder.AddComponent<Lean>();
        player.lean2 = roti.AddComponent<Lean>();

        // The camera is a child of the player, 3 units up and 7 behind, so it follows the car.
        var cameraGo = At("Main Camera", playerGo, 0, 3, -7);
        cameraGo.tag = "MainCamera";
        cameraGo.AddComponent<Camera>();
        player.kamera = cameraGo.AddComponent<CameraGiggle>();

        // HUD and driving buttons.
        player.SpeedText = Txt("Speed", hud);
        player.DistanceText = Txt("Distance", hud);
        player.sageataVitesa = Obj("SpeedArrow", hud, false);
        player.Burnout = Obj("Burnout", playerGo, false);
        // The driving buttons have no click listeners, so a click on them does nothing. Steering,
        // accelerating and braking come only through the press and release pairs registered with
        // Host.Hold.
        player.SteerLeft = Btn("Left", hud, null);
        player.SteerRight = Btn("Right", hud, null);
        player.AcceleratieBtn = Btn("Accelerate", hud, null);
        player.BreakBtn = Btn("Brake", hud, null);
        Host.Hold(player.SteerLeft, player.Stanga, player.StangaStop);
        Host.Hold(player.SteerRight, player.Dreapta, player.DreaptaStop);
        Host.Hold(player.AcceleratieBtn, player.Acceleration, player.AccelStop);
        Host.Hold(player.BreakBtn, player.Brake, player.BrakeStop);
        player.DeactivateUI = new[] { hud };

        // Road, weather and light.
        var decorGo = Obj("Decor");
        var decor = decorGo.AddComponent<DecorScript>();
        // The AI sound list starts empty.
        decor.AICars = new System.Collections.Generic.List<AudioSource>();
        decor.childHills = new[] { RoadPiece("Hills", prefabs) };
        decor.childDesert = new[] { RoadPiece("Desert", prefabs) };
        decor.childCity = new[] { RoadPiece("City", prefabs) };
        decor.childRain = new[] { RoadPiece("Rain", prefabs) };
        decor.childSnow = new[] { RoadPiece("Snow", prefabs) };
        decor.ploaie1 = Obj("Ploaie", null, false);
        decor.zapada = Obj("Zapada", null, false);
        var sun = Obj("Lumina");
        decor.lumina = sun.AddComponent<Light>();
        // The front spawner rides 200 units ahead of the player.
        decor.FrontSpawner = At("FrontSpawner", playerGo, 0, 0, 200);
        player.decor = decor;

        // Triggers trail the player at fixed distances. Anything falling behind passes Restarter
        // at -40 first, then DestroyTraffic at -100, then Destroyer at -150.
        var destroyer = At("Destroyer", playerGo, 0, 0, -150);
        Box(destroyer, 60, 60, 10, true);
        destroyer.AddComponent<DestroyDecor>().deco = decor;
        decor.Destroyer = destroyer;
        var restarter = At("Restarter", playerGo, 0, 0, -40);
        restarter.tag = "Restarter";
        Box(restarter, 60, 20, 2, true);
        var destroyTraffic = At("DestroyTraffic", playerGo, 0, 0, -100);
        Box(destroyTraffic, 60, 20, 2, true);
        destroyTraffic.AddComponent<DestroyTraffic>().deco = decor;

        // Railings that run beside the car and wrap.
        var rails = Obj("Railings", playerGo);
        for (int i = 0; i < 2; i++)
        {
            // The railings sit at x -10 and 6.5 and are tagged Parapet. WallControl also gets a
            // RailEnd point at z 0.6.
            var rail = At("railing" + i, rails, i == 0 ? -10 : 6.5f, 0, -0.6f);
            rail.tag = "Parapet";
        }
        var walls = rails.AddComponent<WallControl>();
        walls.destroyer = At("RailEnd", rails, 0, 0, 0.6f).transform;

        // Traffic: lane cars that change lanes, and spawners whose cars go straight.
        // Lane cars keep to x -2..3.5 and spawned cars to lanes outside it: a FrontSensor takes any
        // car tagged AI ahead of it for a CarAIScript car or the player.
        var lanes = new GameObject[2];
        // The lane points sit at x -1 and 2.5, 250 ahead of the player.
        for (int i = 0; i < 2; i++) lanes[i] = At("Lane" + i, playerGo, -1 + 3.5f * i, 0, 250);
        for (int k = 0; k < 3; k++)
        {
            // Lane cars are parented to Decor, not to the player, so they don't move with it. Each
            // has a Rigidbody and a looping engine sound. Its speed is 40 to 70, it swaps lanes
            // every 3 to 6 seconds, and its first swap comes at 4 seconds.
            var laneCar = Obj("LaneCar" + k, decorGo);
            laneCar.tag = "AI";
            Box(laneCar, 2, 1.5f, 4, true);
            laneCar.AddComponent<Rigidbody>();
            EngineSound(laneCar);
            var ai = laneCar.AddComponent<AI_Car_Script>();
            ai.spawnPoint = lanes;
            ai.minSpeed = 40; ai.maxSpeed = 70; ai.steerSpeed = 0.1f;
            ai.minSwapTime = 3; ai.maxSwapTime = 6; ai.timeToSwap = 4;
            ai.car = new[] { LaneModel("Model0", laneCar), LaneModel("Model1", laneCar) };
        }
        var spawners = new AI2[2];
        for (int i = 0; i < 2; i++)
        {
            // The spawners sit 300 ahead at x -7 and x 4.5, both outside the lane cars' range. The
            // one at -7 is turned 180 degrees.
            var s = At("AI2_" + i, playerGo, i == 0 ? -7 : 4.5f, 0, 300);
            if (i == 0) s.transform.rotation = Quaternion.Euler(0, 180, 0);
            spawners[i] = s.AddComponent<AI2>();
            spawners[i].masini = new[] { TrafficCar(prefabs, "TrafficCar" + i, 1) };
        }
        Obj("DifficultyManager").AddComponent<DifficultyManager>().aiParents = spawners;

        // Scoring.
        var nearMissGo = Obj("NearMiss", playerGo);
        // An 8 × 2 × 8 trigger around the player, with a combo window of 2.
        Box(nearMissGo, 8, 2, 8, true);
        nearMissGo.AddComponent<NearMiss>().timeToCombo = 2;
        var score = Obj("ScoreManager").AddComponent<ScoreManager>();
        score.player = player;
        score.ScoreBoard = Txt("Score", hud, "0");
        score.sageata = Obj("ScoreArrow", hud, false);
        // Both score popups are built and then hidden.
        score.nearmiss = Txt("NearMissPopup", hud, "NEAR MISS +100").gameObject;
        score.nearmiss.SetActive(false);
        score.opposite = Txt("OppositeLane", hud, "OPPOSITE LANE +10").gameObject;
        score.opposite.SetActive(false);

        // Sound controls.
        var sfx = Obj("SFXManagerAP").AddComponent<SFXManagerAP>();
        sfx.sunete = new[] { Src(sfx.gameObject, "race music", 120) };
        // The volume slider runs from 0 to 1 and starts at 1. Each move updates the SFX manager,
        // then the decor's AI cars, then the player.
        sfx.SFXVol = Sld("Volume", hud, 1, 1, () => { sfx.SetVolume(); decor.ChangeVolumeAI(); player.ChangeVolume(); });
        Btn("Mute", hud, () => sfx.MuteSFX(On));
        // With on, the traffic sound is set through SetSFX. With "off", it is muted through
        // muteSFX.
        Btn("TrafficSound", hud, () => { if (On) decor.SetSFX(); else decor.muteSFX(); });

        // Obstacles and powerups.
        var spawn = Obj("SpawnScript").AddComponent<SpawnScript>();
        spawn.spawnCycle = 0.5f;
        // The obstacle and powerup templates sit 50 up and 60 ahead under the inactive Prefabs
        // holder, and the obstacle is turned 90 degrees about x.
        spawn.obstacle = At("Obstacle", prefabs, 0, 50, 60);
        spawn.obstacle.transform.rotation = Quaternion.Euler(90, 0, 0);
        spawn.obstacle.AddComponent<ObstacleScript>();
        Box(spawn.obstacle, 1, 1, 1, false);
        spawn.powerup = At("Powerup", prefabs, 0, 50, 60);
        spawn.powerup.AddComponent<PowerupScript>();
        Box(spawn.powerup, 1, 1, 1, false);
        // The object destroyer is a root object, so it stays fixed in the world rather than
        // following the player.
        var objectDestroyer = At("ObjectDestroyer", null, 0, 50, 20);
        Box(objectDestroyer, 20, 4, 2, true);
        objectDestroyer.AddComponent<ObjectDestroyer>();

        // The game-over screen with its results.
        var mode = Obj("ModeManager").AddComponent<ModeManager>();
        // The game-over screen is built inactive and handed to the player. The same ModeManager
        // fills both mode and theMode.
        var over = Obj("GameOver", canvas, false);
        player.GameOverScreen = over;
        var gom = over.AddComponent<GameOverManager>();
        gom.gav = gav; gom.player = player; gom.scor = score; gom.mode = mode; gom.theMode = mode;
        gom.camera1 = cameraGo; gom.decor = decorGo; gom.masina = playerGo; gom.lumina = sun;
        gom.lightning1 = Obj("Lightning"); gom.particles = Obj("Particles"); gom.nearmiss = nearMissGo;
        gom.distance = Txt("DistanceResult", over); gom.speedAbove100 = Txt("Above100Result", over);
        gom.nearMiss = Txt("NearMissResult", over); gom.distancePrize = Txt("DistancePrize", over);
        gom.speedAbove100Prize = Txt("Above100Prize", over); gom.nearMissPrize = Txt("NearMissPrize", over);
        gom.totalPrize = Txt("TotalPrize", over); gom.Cash = Txt("Cash", over); gom.ScoreBoard = Txt("FinalScore", over);
        var share = over.AddComponent<Share>();
        share.gmo = gom;
        var results = over.AddComponent<ResultsManager>();
        results.gav = gav;
        Btn("Results", over, gom.GameOver1);
        // Share runs the game-over manager's Share before the Share component's shareText.
        Btn("Share", over, () => { gom.Share(); share.shareText(); });
        Btn("Menu", over, results.GoToMM);
        Btn("Again", over, results.PlayAgain);
        Btn("Garage", over, results.GoToGaraj);
    }
}
