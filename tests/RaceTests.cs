/*
 * Starts races straight from saved prefs with StartRace, or through the menus, and checks the
 * player car, controls, rails, road pieces, traffic and spawners, difficulty, scoring, crashes and
 * payouts, ads, sharing, sound and pickups. Player and PlayerAt read the PlayerControl2 in the
 * scene, Traffic clones TrafficCar1 at a point, and Crash clears traffic and drops a clone 3 units
 * ahead so the next frames bring a hit. Most tests call NoTraffic first so only the cars they
 * place affect the outcome, then step the game with Frames or timed waits.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnitySampleAssets.Vehicles.Car;
using Xunit;

public class RaceTests : GameTest
{
    static PlayerControl2 Player { get { return Get<PlayerControl2>(); } }
    static Vector3 PlayerAt { get { return Player.transform.position; } }

    /// <summary>A first launch, then the race with the given prefs, as a device and a garage would leave them.</summary>
    static void StartRace(params (string key, object value)[] prefs)
    {
        Boot("MM");
        // car and Level get values after the first boot so a race can start without the garage;
        // the pairs passed in may override them.
        PlayerPrefs.SetInt("car", 1);
        PlayerPrefs.SetString("Level", "Hills");
        // An int goes through SetInt and any other value is cast to string, so a value of another
        // type throws.
        foreach (var (key, value) in prefs)
            if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
        Boot("Level1");
        // A test begins two frames into the race.
        Frames(2);
    }

    static GameObject Traffic(Vector3 at)
    {
        return Object.Instantiate(Obj("TrafficCar1"), at, Quaternion.identity);
    }

    static void Crash()
    {
        NoTraffic();
        // Same x as the player and 3 ahead in z, so the player reaches it within the two frames
        // that follow.
        Traffic(PlayerAt + new Vector3(0, 0, 3));
        Frames(2);
    }

    [Fact]
    public void RaceBuildsTheSavedCarWithItsTuningAndEngineSound()
    {
        // From these prefs the race must build car 3 in green with Rim6, hold 32 in viteze[4] and
        // report Endless as its mode.
        StartRace(("car", 3), ("color3", "verde"), ("rim", 6), ("Car3SpeedNO", 1), ("Type", "Endless"));
        var car = Obj("CarHolder").transform.GetChild(0).gameObject;
        Assert.Equal("RaceCar3", car.name);
        Assert.Equal(Color.green, car.GetComponentsInChildren<Renderer>().First(r => r.name == "Body").material.color);
        Assert.Equal("Taillights", Player.faruri.name);
        for (int i = 0; i < 4; i++) Assert.Equal("Rim6", Obj("RimPoint" + i).transform.GetChild(0).name);
        Assert.Equal(32f, Player.viteze[4]);
        Assert.Equal("Endless", Get<ModeManager>().Mode);
        NoTraffic();
        // Forty frames on an empty road must bring up both the turbo and the high-acceleration
        // sound.
        Frames(40);
        Assert.True(car.GetComponent<CarAudio>().TurboSource.isPlaying);
        Assert.True(car.GetComponent<CarAudio>().highAccel.isPlaying);
    }

    [Fact]
    public void ButtonsAccelerateCoastBrakeAndSteer()
    {
        StartRace(("car", 3), ("Control", 1), ("Accel", 1));
        NoTraffic();
        // Held for 450 waits, the rpm reaches 30, shown as 128 KMH.
        Do("down Accelerate", "wait 450");
        Assert.Equal(30f, Player.rpm);
        Assert.Equal("128 KMH", TextOf("Speed"));
        // Released, the rpm falls only slightly over 100 waits, to between 29.3 and 29.5.
        Do("up Accelerate", "wait 100");
        Assert.InRange(Player.rpm, 29.3f, 29.5f);
        float before = Player.rpm;
        Do("down Brake", "wait 9");
        Assert.InRange(before - Player.rpm, 0.6f, 0.7f); // 4/60 a step, 10 steps
        // Braking turns the faruri renderer red, and releasing turns it white again.
        Assert.Equal(Color.red, Player.faruri.GetComponent<Renderer>().material.color);
        Do("up Brake");
        Assert.Equal(Color.white, Player.faruri.GetComponent<Renderer>().material.color);
        float x = PlayerAt.x;
        Do("down Left", "wait 10", "up Left");
        Assert.True(PlayerAt.x < x);
        // The label shows z in thousands with one decimal, e.g. z 1234 gives 1.2.
        Assert.Equal((PlayerAt.z / 1000).ToString("F1"), TextOf("Distance"));
    }

    [Fact]
    public void RailBouncesTheCarBackWithCrashSoundAndShake()
    {
        StartRace(("Control", 1), ("Accel", 1));
        NoTraffic();
        var camera = Obj("Main Camera").transform;
        Vector3 home = camera.localPosition;
        // Right is held into the rail: the first loop runs until x passes 5.3 and the second until
        // x is held at exactly 5.4.
        Do("down Right");
        while (PlayerAt.x < 5.3f) Frames(1);
        while (PlayerAt.x != 5.4f) Frames(1);
        var emitter = Player.GetComponent<AudioSource>();
        Assert.Equal("crash", emitter.clip.name);
        Assert.True(emitter.isPlaying);
        // At the hit the camera is off its rest position, and ten frames later it is back there.
        Assert.NotEqual(home, camera.localPosition);
        Frames(10);
        Assert.Equal(home, camera.localPosition);
        Assert.Equal(5.4f, PlayerAt.x);
    }

    [Fact]
    public void TiltSteersTurnsAndLeansOutsideTheDeadZone()
    {
        StartRace(("Control", 0), ("Accel", 0));
        NoTraffic();
        Assert.False(Obj("Accelerate").activeSelf);
        // 0.2 lies outside the dead zone: after 30 waits the car has sped up, moved right, turns
        // and leans right, and the holder's yaw lies between 60 and 80.1.
        Do("tilt 0.2", "wait 30");
        Assert.True(Player.rpm > 5);
        Assert.True(PlayerAt.x > 0);
        Assert.True(Player.rotateParent1.MoveDreapta);
        Assert.True(Player.lean1.LeanDreapta);
        Assert.InRange(Obj("CarHolder").transform.eulerAngles.y, 60, 80.1f);
        // 0.05 lies inside the dead zone and clears both right flags.
        Do("tilt 0.05");
        Assert.False(Player.rotateParent1.MoveDreapta);
        Assert.False(Player.lean1.LeanDreapta);
        Do("tilt -0.2");
        Assert.True(Player.rotateParent2.MoveStanga);
        Assert.True(Player.lean1.LeanStanga);

        var camera = Obj("Main Camera").transform;
        Vector3 home = camera.localPosition;
        // A full left tilt for 100 waits drives the car into the left rail; it stays right of x -9
        // and the camera has settled.
        Do("tilt -1", "wait 100", "tilt 0", "wait 20"); // held level against the left rail
        Assert.Equal("crash", Player.GetComponent<AudioSource>().clip.name);
        Assert.True(PlayerAt.x > -9);
        Assert.Equal(home, camera.localPosition);
    }

    [Fact]
    public void RoadJoinsAheadAndPassedPiecesGo()
    {
        StartRace();
        NoTraffic();
        var decor = Obj("Decor").transform;
        // Road pieces under Decor are named by their z, and lane cars held there are left out.
        string[] Pieces() { return decor.Cast<Transform>().Where(t => !t.name.StartsWith("LaneCar")).Select(t => t.name).ToArray(); }
        Assert.Equal(new[] { "-100", "100" }, Pieces());
        float rail = Obj("railing0").transform.localPosition.z;
        // After 150 frames a piece at 500 has been added ahead, the one at -100 removed and the
        // railing moved forward.
        Frames(150);
        Assert.Contains("500", Pieces());
        Assert.DoesNotContain("-100", Pieces());
        Assert.True(Obj("railing0").transform.localPosition.z > rail);
        Assert.Equal(1.2f, Get<Light>("Lumina").intensity);

        // A second race in the same test, on Snow, shows Zapada and hides Ploaie.
        StartRace(("Level", "Snow"));
        Assert.True(Obj("Zapada").activeSelf);
        Assert.False(Obj("Ploaie").activeSelf);
    }

    [Fact]
    public void SpawnersSendTrafficThatQuickensOverTime()
    {
        StartRace();
        var spawner = Get<AI2>("AI2_1");
        Frames(450);
        // The car furthest ahead after 450 frames must come from spawner AI2_1.
        var cars = Engine.SceneObjects.Where(o => o.name == "TrafficCar1" && o.activeInHierarchy).OrderByDescending(o => o.transform.position.z).ToList();
        Assert.NotEmpty(cars);
        Assert.Same(spawner, cars[0].GetComponent<CarAIScript>().AIParent);
        float z = cars[0].transform.position.z;
        Frames(1);
        // Traffic moves one unit of z per frame, and by now one difficulty step of 0.35 has cut
        // the minimum spawn interval from 5 to 4.65.
        Assert.Equal(z + 1, cars[0].transform.position.z, 3);
        Assert.Equal(5f - 0.35f, spawner.spawnIntervalMin, 3);
    }

    [Fact]
    public void DifficultyStopsAfterThirteenSteps()
    {
        StartRace();
        var dm = Get<DifficultyManager>();
        // Setting timer to 5 before each of 20 frames calls for a step every frame, yet only 13
        // apply: the minimum goes from 5 to 0.45 and the maximum from 8 to 3.45.
        for (int i = 0; i < 20; i++) { dm.timer = 5; Frames(1); }
        Assert.Equal(5f - 13 * 0.35f, Get<AI2>("AI2_0").spawnIntervalMin, 3);
        Assert.Equal(8f - 13 * 0.35f, Get<AI2>("AI2_0").spawnIntervalMax, 3);
    }

    [Fact]
    public void CarBehindBrakesWithLightsAndSpeedsUpWhenClear()
    {
        StartRace();
        NoTraffic();
        // Two clones 5 apart in one lane, 100 ahead of the player, so the one behind has the other
        // right in front of it.
        var back = Traffic(PlayerAt + new Vector3(2, 0, 100));
        var front = Traffic(PlayerAt + new Vector3(2, 0, 105));
        Frames(1);
        var ai = back.GetComponent<CarAIScript>();
        var sensor = back.GetComponentInChildren<FrontSensor>();
        Assert.True(ai.Speed < 1);
        Assert.True(sensor.frana1.activeSelf);
        // Moving the front car 100 further clears the way, so the back car returns to speed 1 and
        // its brake light goes out.
        front.transform.position += new Vector3(0, 0, 100);
        Frames(1);
        Assert.Equal(1f, ai.Speed);
        Assert.False(sensor.frana1.activeSelf);
    }

    [Fact]
    public void LaneCarKeepsOutOfAnOccupiedLaneAndRestarts()
    {
        StartRace();
        NoTraffic();
        var car = Obj("LaneCar0");
        var neighbour = Obj("LaneCar1");
        car.SetActive(true);
        neighbour.SetActive(true);
        neighbour.GetComponent<AI_Car_Script>().enabled = false;
        var ai = car.GetComponent<AI_Car_Script>();
        // Placed 40 behind the player; the neighbour, with its script off, is then kept 3.75 to
        // its left every frame.
        car.transform.position = PlayerAt + new Vector3(0, 0, -40);
        Frames(1);
        neighbour.transform.position = car.transform.position + new Vector3(-3.75f, 0, 0);
        Frames(1);
        float x = car.transform.position.x;
        for (int i = 0; i < 100; i++)
        {
            neighbour.transform.position = car.transform.position + new Vector3(-3.75f, 0, 0);
            Frames(1);
            Assert.True(ai.cantSwapLeft);
            // Over 100 frames the car may never drift left by more than 0.01.
            Assert.True(car.transform.position.x >= x - 0.01f);
        }
        var second = Obj("LaneCar2");
        second.SetActive(true);
        second.GetComponent<AI_Car_Script>().enabled = false;
        // The second car sits 3.75 left and 2 ahead, so removing the first neighbour still leaves
        // the left side blocked.
        second.transform.position = car.transform.position + new Vector3(-3.75f, 0, 2);
        Frames(1);
        neighbour.SetActive(false);
        Frames(2);
        Assert.True(ai.cantSwapLeft); // the second car is still beside it
        second.SetActive(false);
        Frames(2);
        Assert.False(ai.cantSwapLeft);

        // Put back 40 behind the player, the car is moved on to a point more than 200 ahead of it.
        car.transform.position = PlayerAt + new Vector3(0, 0, -40);
        Frames(1);
        Assert.True(car.transform.position.z > PlayerAt.z + 200);
    }

    [Fact]
    public void NearMissAtSpeedScoresWithPopupAndCombo()
    {
        StartRace(("Control", 0), ("Accel", 0));
        NoTraffic();
        // 400 frames of automatic acceleration build up speed before the pass, since a near miss
        // needs more than 60.
        Frames(400);
        var score = Get<ScoreManager>();
        float before = score.Scor;
        // A car 3 to the side and level with the player passes close without a hit: nearMiss
        // becomes 1, the score rises by at least 100 and the popup and combo show.
        Traffic(PlayerAt + new Vector3(3, 0, 0));
        Frames(20);
        Assert.Equal(1f, Player.nearMiss);
        Assert.True(score.Scor - before >= 100);
        Assert.True(Obj("NearMissPopup").activeSelf);
        Assert.True(Get<NearMiss>().comboCount >= 1);
    }

    [Fact]
    public void NearMissBelowSixtyDoesNotCount()
    {
        StartRace(("Control", 1), ("Accel", 1));
        NoTraffic();
        // The same pass at starting speed counts no near miss.
        Traffic(PlayerAt + new Vector3(3, 0, 0));
        Frames(20);
        Assert.Equal(0f, Player.nearMiss);
    }

    [Fact]
    public void ScoreTicksFromSpeedDoublingAtHundredAndOppositeLaneAddsTen()
    {
        StartRace(("Type", "Endless2"));
        NoTraffic();
        // With PlayerControl2 disabled the rpm the test sets stays put, so each tick depends only
        // on it and on the lane.
        Player.enabled = false;
        var score = Get<ScoreManager>();
        // Waits for the next score change and returns its size.
        float Tick() { float s = score.Scor; while (score.Scor == s) Frames(1); return score.Scor - s; }
        Player.rpm = 20;
        Tick();
        // At rpm 20 a tick adds 28 and at rpm 25 it adds 96 with the label turning green; at x -3
        // the opposite-lane 10 makes it 106.
        Assert.Equal(28f, Tick());
        Player.rpm = 25;
        Assert.Equal(96f, Tick());
        Assert.Equal(Color.green, Get<UnityEngine.UI.Text>("Score").color);
        Player.transform.position = new Vector3(-3, 0, PlayerAt.z);
        Assert.Equal(106f, Tick());
        Assert.True(Obj("OppositeLane").activeSelf);
    }

    [Fact]
    public void CrashEndsTheRunAndResultsPayCoins()
    {
        StartRace(("Level", "Snow"), ("Type", "Endless"));
        Frames(100);
        Crash();
        Assert.False(Obj("HUD").activeSelf);
        Assert.True(Obj("GameOver").activeSelf);
        Assert.True(Player.GetComponent<AudioSource>().isPlaying);
        Assert.NotNull(Player.transform.Cast<Transform>().FirstOrDefault(t => t.name == "Explozie"));

        Do("click Results");
        // 12 per unit of distance rounded up, 5 per speedAbove100 and 10 per near miss, then 20
        // percent more: e.g. 100 + 10 + 20 = 130 becomes 156.
        float sum = Mathf.Ceil(Player.distance * 12) + Player.speedAbove100 * 5 + Player.nearMiss * 10;
        sum += sum * 20 / 100;
        Assert.Equal(1000m + (decimal)sum, Coins);
        Assert.Equal(sum.ToString("F0"), TextOf("TotalPrize"));
        // The results screen pauses the game, and the score goes to the endless leaderboard
        // through Play Games.
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("[Play Games] score", Log);
        Assert.Contains("LEADERBOARD_ID_ENDLESS", Log);
    }

    [Fact]
    public void PayoutDoublesForCityAndDoublerThenAddsTheMapBonus()
    {
        Unibiller.SetPurchaseCountForTest("CoinDoubler", 1);
        StartRace(("Level", "City"), ("Type", "City"));
        NoTraffic();
        Frames(2);
        Player.enabled = false;
        // These give 120 + 20 + 30 = 170, doubled for City and again for the doubler to 680, plus
        // 272, a 40 percent map bonus, which is the expected 952.
        Player.distance = 10; Player.speedAbove100 = 4; Player.nearMiss = 3;
        // GameOver is shown directly instead of through a crash.
        Obj("GameOver").SetActive(true);
        Frames(1);
        Do("click Results");
        Assert.Equal(1000m + 952m, Coins);
    }

    [Fact]
    public void TimedHitOnlyStopsTheCarForThreeSeconds()
    {
        StartRace();
        // In timed play a hit only stops the car: it holds still for 100 frames with no game over
        // and is moving again 60 frames later.
        Player.TIMED = true;
        Frames(20);
        Crash();
        Assert.Equal(0f, Player.rpm);
        float z = PlayerAt.z;
        Frames(100);
        Assert.Equal(z, PlayerAt.z);
        Assert.False(Obj("GameOver").activeSelf);
        Frames(60);
        Assert.True(PlayerAt.z > z);
    }

    [Fact]
    public void ResultsButtonsLeaveAndEveryThirdExitShowsAnAd()
    {
        FirstLaunchTo("Level1");
        Crash();
        // Again reloads the race and sets time scale back to 1 after the results pause.
        Do("click Results", "click Again");
        Assert.Equal("Level1", Scene);
        Assert.Equal(1f, Time.timeScale);
        Crash();
        Do("click Results", "click Garage");
        Assert.Equal("garaj2", Scene);
        Assert.DoesNotContain(" shows ", Log);
        Do("click Play", "click Hills");
        Crash();
        // The third exit, to the menu, shows an ad and sets ShowAd back to 0; the first two exits
        // show none.
        Do("click Results", "click Menu");
        Assert.Equal("MM", Scene);
        Assert.Contains(" shows ", Log);
        Assert.Equal(0, PlayerPrefs.GetInt("ShowAd"));
    }

    [Fact]
    public void NoAdsOnceRemoveAdsIsOwned()
    {
        Unibiller.SetPurchaseCountForTest("RemoveAds", 1);
        StartRace();
        // With RemoveAds owned, a counter of 2 at an exit neither shows an ad nor changes.
        PlayerPrefs.SetInt("ShowAd", 2);
        Crash();
        Do("click Menu");
        Assert.DoesNotContain(" shows ", Log);
        Assert.Equal(2, PlayerPrefs.GetInt("ShowAd"));
    }

    [Fact]
    public void ShareSendsTheScoreAndWritesAScreenshot()
    {
        StartRace();
        Frames(50);
        Crash();
        // The message carries the rounded score, and one screenshot appears in the test's data
        // folder, checked by its leading four bytes.
        Do("click Share");
        Assert.Contains("[Share] Can you beat my score? " + Mathf.Round(Get<GameOverManager>().score), Log);
        var shot = Directory.GetFiles(data, "Screenshot__*.png").Single();
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(shot).Take(4).ToArray());
    }

    [Fact]
    public void RaceSoundControlsReachMusicTrafficAndEngine()
    {
        StartRace();
        Frames(2);
        var decor = Get<DecorScript>();
        var music = Get<SFXManagerAP>().sunete[0];
        Assert.Equal(3, decor.AICars.Count);
        // Moving a lane car onto DestroyTraffic removes it, and its sound, from the AICars list.
        Obj("LaneCar0").transform.position = Obj("DestroyTraffic").transform.position;
        Frames(2);
        Assert.Equal(2, decor.AICars.Count);
        // Volume 0.6 is saved as Sound, and music plays at 0.2, each traffic car at 0.6 and the
        // engine at 0.3.
        Do("slide Volume 0.6");
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("Sound"));
        Assert.Equal(0.2f, music.volume, 4);
        Assert.All(decor.AICars, a => Assert.Equal(0.6f, a.volume));
        Assert.Equal(0.3f, Player.audioCarScript.highAccel.volume, 4);
        // Off mutes and on unmutes; turning traffic sound back on leaves each car at 0.18.
        Do("click Mute off");
        Assert.True(music.mute);
        Do("click Mute on");
        Assert.False(music.mute);
        Do("click TrafficSound off");
        Assert.All(decor.AICars, a => Assert.True(a.mute));
        Do("click TrafficSound on");
        Assert.All(decor.AICars, a => Assert.Equal(0.18f, a.volume, 4));
    }

    [Fact]
    public void ObstaclesAndPowerupsSpawnInTurnMoveAndGo()
    {
        StartRace();
        GameObject[] Live(string name) { return Engine.SceneObjects.Where(o => o.name == name && o.activeInHierarchy).ToArray(); }
        // Pickups come in turn: after 30 frames one powerup and no obstacle, after 25 more one
        // obstacle.
        Frames(30);
        var powerup = Live("Powerup").Single();
        Assert.Empty(Live("Obstacle"));
        Frames(25);
        Assert.Single(Live("Obstacle"));
        float z = powerup.transform.position.z;
        Frames(1);
        // A powerup moves half a unit back in z each frame and is destroyed within 100 more;
        // Unity's == reports a destroyed object as null.
        Assert.Equal(z - 0.5f, powerup.transform.position.z, 3);
        Frames(100);
        Assert.True(powerup == null);
    }
}
