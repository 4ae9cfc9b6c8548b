// The run ("Main"): the goat, camera, game logic, HUD canvas, spawners and the pickups and crates they spawn; and the
// pooled area scenes' roots. People prefabs (People), the post-game screen (PostGame) and area scenery (Scenery) are
// composed by their own hooks on what is published here.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// The run's canvas, named "UI" (HUD, "Time", "TouchGoat", the post-game screen's object).
    internal static GameObject RunCanvas;
    /// "PostGameStatsScreen" under RunCanvas, inactive during the run (References.UI; shown at game over).
    internal static GameObject RunPostGameScreen;
    /// The goat (tag "Goat") and the object holding References, UICurryGoat and the spawners (References.gameLogic).
    internal static GameObject RunGoat, RunLogic;
    /// Its prefab arrays are People()'s to fill: mandems by character index, chackins = { crossy chicken, miss hen }.
    internal static MansSpawner RunMansSpawner;

    static GameObject Node(string name, GameObject parent, Vector3 at, params Type[] components)
    {
        var g = Build.Obj(name, parent, components);
        g.transform.localPosition = at;
        return g;
    }

    static GameObject Off(GameObject g) { g.SetActive(false); return g; }

    static Animation Clips(GameObject g, params (string name, float length)[] clips)
    {
        var a = g.GetComponent<Animation>() ?? g.AddComponent<Animation>();
        foreach (var c in clips) Build.Clip(a, c.name, c.length);
        return a;
    }

    static AudioClip[] Sounds(string name, int n) { return Build.Many(n, i => new AudioClip { name = name + i, length = 1f }); }

    static T Collide<T>(GameObject g, Vector3 size, bool trigger = false) where T : Collider
    {
        var c = g.AddComponent<T>();
        c.isTrigger = trigger;
        if (c is BoxCollider b) b.size = size;
        if (c is SphereCollider s) s.radius = size.x;
        return c;
    }

    static Rigidbody Body(GameObject g, bool kinematic)
    {
        var r = g.AddComponent<Rigidbody>();
        r.isKinematic = kinematic;
        r.useGravity = false;
        return r;
    }

    static partial void MainRun()
    {
        // The intro first: the tutorial prefab (instantiated in References.Awake) reads its static in its own Awake.
        var introGO = Build.Obj("GameStartIntro", (Transform)null, typeof(GameStartIntro));
        var intro = introGO.GetComponent<GameStartIntro>();
        var introAnim = Clips(introGO, ("IntroRun", 3f), ("IntroRunRetry", 1f));
        intro.introAnimationComponent = introAnim;
        intro.animations = new[] { introAnim.GetClip("IntroRun"), introAnim.GetClip("IntroRunRetry") };
        intro.coin3DSpinning = Off(Build.Obj("Coin3DSpinning", introGO));

        // The goat: body, camera rig (the capsule the tutorial turns off), model, outfit attach points, magnet trigger.
        var goat = RunGoat = Build.Obj("Goat", (Transform)null);
        goat.tag = "Goat";
        var goatBody = Body(goat, false);
        goatBody.mass = 100f;
        goatBody.drag = 5f;
        goatBody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        var capsule = goat.AddComponent<CapsuleCollider>();
        capsule.center = new Vector3(0, 0.3f, 0.29f);
        goat.AddComponent<AudioSource>();
        var cam = Node("Main Camer", goat, new Vector3(0, 4, -6), typeof(Camera), typeof(AudioListener));
        cam.tag = "MainCamera";
        cam.GetComponent<Camera>().fieldOfView = 70f;
        var model = Node("GoatModel", goat, Vector3.zero, typeof(Animator));
        var head = Node("GoatHead", model, new Vector3(0, 0.8f, 2.5f));
        var headBody = Body(head, true);
        var attach = Build.Many(36, i => Build.Obj("Garm" + i, model).transform);
        var magnetField = Off(Build.Obj("GoatMagnet", goat, typeof(GoatMagnetAI)));
        // The field reaches across the road ahead of the goat (not sideways onto the barriers beside it).
        Collide<BoxCollider>(magnetField, new Vector3(24, 4, 24), true).center = new Vector3(0, 0, 13);
        var haloRespawn = Off(Build.Obj("HaloRespawnPFX", goat, typeof(ParticleSystem)));
        var techWatch = Off(Node("IntellyWoch", goat, new Vector3(0.4f, 0.5f, 0.5f), typeof(IntellyWoch)));
        var watch = techWatch.GetComponent<IntellyWoch>();
        watch.disRan = Build.Text(techWatch, "Distance");
        watch.lolGO = Off(Build.Obj("Lol", techWatch));
        watch.lolAnim = Clips(watch.lolGO, ("Lol", 3f));

        // The world around the goat: spawn lines ahead, the van the crates come from, recyclers behind, side barriers.
        var world = Build.Obj("World", (Transform)null);
        GameObject P(string n, float x, float y, float z) { return Node(n, world, new Vector3(x, y, z)); }
        var leftSpawn = P("LeftSpawn", -7, 0, 90); var rightSpawn = P("RightSpawn", 7, 0, 90);
        var van = P("Van", 0, 0, 95);
        Clips(van, ("VanDriving", 1f), ("VanDrivingOff", 1.5f));
        van.GetComponent<Animation>()["VanDriving"].wrapMode = WrapMode.Loop;
        van.GetComponent<Animation>().Play("VanDriving");
        var sun = P("Sun", 0, 20, 0); sun.AddComponent<Light>();
        var nightLight = Off(Node("GoatNightLight", goat, new Vector3(0, 3, 0), typeof(Light)));
        var recycleAreas = P("RecycleAreas", 0, 0, -20);
        Collide<BoxCollider>(recycleAreas, new Vector3(400, 50, 1), true); Body(recycleAreas, true);
        var recycleMans = P("RecycleMans", 0, 0, -15);
        Collide<BoxCollider>(recycleMans, new Vector3(400, 50, 1), true); Body(recycleMans, true);
        Transform leftReset = P("LeftReset", -10.5f, 0, 0).transform, rightReset = P("RightReset", 10.5f, 0, 0).transform;
        foreach (var side in new[] { "LeftBarrier", "RightBarrier" })
        {
            var b = P(side, side == "LeftBarrier" ? -12f : 12f, 0.5f, 0);
            Collide<BoxCollider>(b, new Vector3(1, 4, 0.4f), true);
            var bounds = b.AddComponent<Boundaries>();
            bounds._left = leftReset; bounds._right = rightReset;
        }

        // The HUD canvas "UI": score ("Time"), combo, points pop-ups, power-up bars, challenge box, arcade buttons,
        // the police "TouchGoat" button and the post-game screen's object (R3 fills it).
        var ui = RunCanvas = Build.Obj("UI", (Transform)null, typeof(Canvas));
        var time = Build.Obj("Time", ui);
        var score = Build.Text(time, "Score");
        var combo = Build.Text(time, "ComboMetre");
        Clips(combo.gameObject, ("UIComboAlpha", 1f));
        var points = Build.Many(5, i => { var t = Build.Text(ui, "Points" + i); t.gameObject.AddComponent<GridPointsAI>(); Off(t.gameObject); return t; });
        GameObject Bar(string n, out Image fill) { var g = Off(Build.Obj(n, ui)); fill = Build.Child<Image>(g, n + "Fill"); return g; }
        var magnamUI = Bar("RampageUI", out var powerFG);
        var magnetUI = Bar("MagnetUI", out var magnetFill);
        var hayUI = Bar("MagicHayUI", out var hayFill);
        var challenge = Off(Build.Obj("Challenge", ui, typeof(ChallengesInitialiseAndRun)));
        var ch = challenge.GetComponent<ChallengesInitialiseAndRun>();
        ch.animateChallengeBox = Clips(challenge, ("NewChallenge", 1f), ("ChallengeComprete", 1f));
        ch.challengeText = Build.Text(challenge, "ChallengeText");
        ch.rewardText = Build.Text(challenge, "RewardText");
        ch.challengeNumber = Build.Text(challenge, "ChallengeNumber");
        intro.challengesGO = challenge;
        intro.arcadeButtons = Off(Build.Obj("ArcadeButtons", ui));
        Off(Build.Obj("TouchGoat", ui, typeof(Button), typeof(PoliceGoatSirenAI)));
        RunPostGameScreen = Off(Build.Obj("PostGameStatsScreen", ui));

        // The game logic object (References.gameLogic): References first, then the HUD logic and the spawners, which wait
        // (disabled) for the intro. It comes before the sound and settings object, whose Awake applies the player's frame
        // rate over References.Awake's default.
        var logic = RunLogic = Build.Obj("GameLogic", (Transform)null, typeof(References), typeof(UICurryGoat), typeof(ObstacleSpawner),
            typeof(Coins), typeof(MansSpawner), typeof(MagnetSpawner), typeof(ParticleEffectsSpawner));

        // The sound and settings object.
        var sound = Build.Obj("SoundHandler", (Transform)null, typeof(SoundHandler), typeof(ApplySettingsToMainGame), typeof(AudioReverbFilter));
        var sh = sound.GetComponent<SoundHandler>();
        AudioSource Src(string n) { return Build.Child<AudioSource>(sound, n); }
        sh._thisAudio = Src("GoatVoice"); sh.musicAudioSource = sh.mainMusicSource = Src("Music");
        sh.magnetSFXSource = Src("MagnetWahWah"); sh.goatAndPeopleSayingsAudioCache = Src("Sayings");
        sh.soundTrackStrings = new[] { "Music/Soundtrack1", "Music/Soundtrack2" };
        sh.woodBreaking = Sounds("Wood", 2); sh.rampageTime = Sounds("Rampage", 2); sh.goatPositive = Sounds("Positive", 2);
        sh.goatNegative = Sounds("Negative", 2); sh.goatMixed = Sounds("Mixed", 2); sh.audioMen = Sounds("Man", 2); sh.audioWomen = Sounds("Woman", 2);
        sh.biggaD = sh.clintonBlack = sh.dexterArmstrong = sh.garfieldDavis = sh.marionTaylor = sh.mistyAnnePalmer = sh.patriciaPenfold = Sounds("Saying", 2);
        var settings = sound.GetComponent<ApplySettingsToMainGame>();
        settings.musicAudio = sh.musicAudioSource;
        settings.soundFXAudio = sh._thisAudio; settings.soundFXAudio2 = Src("FX2"); settings.soundFXAudio3 = Src("FX3"); settings.soundFXAudio4 = Src("FX4");
        sound.GetComponent<AudioReverbFilter>().enabled = false;

        // The game logic object's wiring.
        var refs = logic.GetComponent<References>();
        refs._leftSpawn = leftSpawn; refs._rightSpawn = rightSpawn; refs._goat = goat; refs._UI = RunPostGameScreen; refs._van = van;
        refs._cam = cam.GetComponent<Camera>(); refs._coinCollect = new AudioClip { name = "CoinCollect", length = 0.3f };
        refs._mandemsLeftSpawn = P("MandemsLeftSpawn", -9, 0, 80); refs._mandemsRightSpawn = P("MandemsRightSpawn", 9, 0, 80);
        refs._mandemsLeftMobSpawn = P("MandemsLeftMobSpawn", -12, 0, 85); refs._mandemsRightMobSpawn = P("MandemsRightMobSpawn", 12, 0, 85);
        refs._mandemsLeftCheckpoint = P("MandemsLeftCheckpoint", -4, 0, 60); refs._mandemsRightCheckpoint = P("MandemsRightCheckpoint", 4, 0, 60);
        refs._uiPoints = ui;
        refs._gotBruckedFX = Build.Many(2, i => Build.Child<ParticleSystem>(goat, "GotBruckedFX" + i));
        refs._bruckMansUpFX = Build.Many(2, i => Build.Child<ParticleSystem>(goat, "BruckMansUpFX" + i));
        refs.directionalLightSun = sun; refs.goatNightLight = nightLight; refs.techWatch = techWatch;
        refs._soundFXSource = settings; refs._soundhandler = sh;

        var hud = logic.GetComponent<UICurryGoat>();
        hud.scoreText = score; hud.comboMetre = combo; hud.comboMetreAnimation = combo.GetComponent<Animation>(); hud.gridPoints = points;
        hud.powerFG = powerFG; hud.magnamUI = magnamUI; hud.goatCollider = capsule;
        hud.magnamFX = Off(Build.Obj("RampageFX", goat, typeof(MeshRenderer)));
        hud.magnamFXMaterial = hud.magnamFX.GetComponent<MeshRenderer>();
        hud.magnamFirePFX = Build.Child<ParticleSystem>(hud.magnamFX, "Fire");

        var mans = RunMansSpawner = logic.GetComponent<MansSpawner>();
        mans.mandems = new GameObject[0]; mans.chackins = new GameObject[2];
        Transform[] Points(string n, float x) { return Build.Many(5, i => P(n + i, x + Math.Sign(x) * i, 0, 70 + 4 * i).transform); }
        mans.groupSpawnPointsLEFT = Points("GroupLeft", -10); mans.groupSpawnPointsRIGHT = Points("GroupRight", 10);
        mans.groupLeftCentre = P("GroupLeftCentre", -12, 0, 78).transform; mans.groupRightCentre = P("GroupRightCentre", 12, 0, 78).transform;
        mans.walkSpawnPoints = new[] { P("WalkLeft", -11, 0, 90).transform, P("WalkRight", 11, 0, 90).transform };
        mans.crossRoadpawnPoints = new[] { P("CrossLeft", -14, 0, 75).transform, P("CrossRight", 14, 0, 75).transform };

        var magnets = logic.GetComponent<MagnetSpawner>();
        magnets.magnetPrefab = PowerUpPrefab().transform;
        magnets.magnetFill = magnetFill; magnets.magicHayFill = hayFill; magnets.magnetUI = magnetUI; magnets.magicHayUI = hayUI;
        magnets.magnetAIScriptCache = magnetField;
        magnets.particleFX = Off(Build.Obj("MagnetFX", goat, typeof(ParticleSystem)));
        magnets.pFX = magnets.particleFX.GetComponent<ParticleSystem>();
        magnets.thisReverb = sound.GetComponent<AudioReverbFilter>();
        logic.GetComponent<Coins>().coinCache = new[] { CoinPrefab("Coin"), CoinPrefab("CoinRow") };
        logic.GetComponent<ObstacleSpawner>().obstacleCache = Build.Many(3, i => CratePrefab("Crate" + i));
        logic.GetComponent<ParticleEffectsSpawner>().pfxSmoke = Build.Prefab("SmokePuff", typeof(ParticleSystem));
        foreach (var b in new Behaviour[] { logic.GetComponent<ObstacleSpawner>(), logic.GetComponent<Coins>(), mans, magnets }) b.enabled = false;

        var car = goat.AddComponent<CarHandler>();
        car.turnLerpSpeed = 0.1f; car.getBruckInYourHead = Sounds("Bruck", 6); car.bruckMansUp = Sounds("BruckMansUp", 5);
        car.goatModel = model; car.goatAnimator = model.GetComponent<Animator>(); car.thisRigidbodyCache = goatBody;
        car.audioSourceCache = goat.GetComponent<AudioSource>(); car.audioSourceMusicCache = sh.musicAudioSource; car.haloRespawnPFX = haloRespawn;
        var hit = goat.AddComponent<GoatCollisionHandler>();
        hit.goatHeadPos = head.transform; hit.goatHeadRigidbody = headBody;
        magnetField.GetComponent<GoatMagnetAI>().magnetSpawnerCache = magnets;

        // The outfit and horn models the code instantiates by index onto the goat's attach points.
        var items = Build.Obj("SaveAndLoadItemsChosen", (Transform)null, typeof(SaveAndLoadItemsChosen), typeof(GoldCoinMidasTouchBounceEffect), typeof(ApplyGarmsAndItemsToMainGame));
        var chosen = items.GetComponent<SaveAndLoadItemsChosen>();
        chosen.garmAdditionalModelTransforms = attach;
        chosen.garmAdditionalModels = Build.Many(36, OutfitPrefab);
        var midas = Build.Prefab("MidasCoin", typeof(GoldCoinMidasTouchBounceAI));
        midas.GetComponent<GoldCoinMidasTouchBounceAI>().thisRigidbody = Body(midas, false);
        items.GetComponent<GoldCoinMidasTouchBounceEffect>().coinPrefab = midas;

        // The areas (each pooled area scene registers its root here), and the story/tutorial prefab References loads.
        var areas = Build.Obj("AreaSpawner", (Transform)null, typeof(AreaSpawner));
        var spawner = areas.GetComponent<AreaSpawner>();
        spawner.pooledAreas = new GameObject[8];
        spawner.pooledAreaSceneNames = Build.Many(AreaCount, AreaSceneName);
        recycleAreas.AddComponent<RecycleArea>().GameLogic = areas;
        recycleMans.AddComponent<RecycleMans>().GameLogic = areas;
        Resources.Register("IntroStoryAndTutorial", TutorialPrefab());

        intro.obstacleSpawner = logic.GetComponent<ObstacleSpawner>(); intro.coins = logic.GetComponent<Coins>();
        intro.mansSpawner = mans; intro.magnetSpawner = magnets;
    }

    static GameObject CoinPrefab(string name)
    {
        var coin = Build.Prefab(name, typeof(CoinAI), typeof(AreaMovement));
        coin.tag = "Coin";
        Collide<SphereCollider>(coin, new Vector3(0.6f, 0, 0));
        coin.GetComponent<CoinAI>().thisAreaMovement = coin.GetComponent<AreaMovement>();
        return coin;
    }

    static GameObject CratePrefab(string name)
    {
        var crate = Build.Prefab(name, typeof(ObstacleAI));
        crate.tag = "Enemy";
        Body(crate, false);
        // Tall enough to stand for the crate's fall onto the road (the stand-in physics has no gravity).
        Collide<BoxCollider>(crate, new Vector3(2, 9, 2));
        return crate;
    }

    /// The power-up the magnet spawner drops: the super drink at the root, the magnet on a child and the magic hay on a
    /// grandchild (each pickup despawns that root), side by side across the road.
    static GameObject PowerUpPrefab()
    {
        var drink = Build.Prefab("PowerUps", typeof(MagnamAI), typeof(AreaMovement));
        drink.tag = "Magnum";
        Collide<BoxCollider>(drink, new Vector3(1.2f, 1.5f, 1.2f));
        var magnet = Node("Magnet", drink, new Vector3(-3, 0, 0), typeof(MagnetAI));
        magnet.tag = "Magnet";
        Collide<BoxCollider>(magnet, new Vector3(1.2f, 1.5f, 1.2f));
        var hay = Node("MagicHay", Node("MagicHayBale", drink, new Vector3(3, 0, 0)), Vector3.zero, typeof(MagicHay));
        hay.tag = "Magnet";
        Collide<BoxCollider>(hay, new Vector3(1.2f, 1.5f, 1.2f));
        return drink;
    }

    /// Outfit/horn model i: the football kit (0, 1) and iron armour (35) fall off as bodies; the impaling horn (13) is
    /// a body; the halo horns (8) hold "AngelHorns/Halo"; the police hat (17) sounds its siren and holds "PoliceLight/A".
    static GameObject OutfitPrefab(int i)
    {
        var g = Build.Prefab("Garm" + i);
        if (i == 0 || i == 1 || i == 35 || i == 13)
        {
            Body(g, true);
            if (i != 13) Collide<SphereCollider>(g, new Vector3(0.5f, 0, 0)).enabled = false;
        }
        if (i == 8)
        {
            var halo = Build.Obj("Halo", Build.Obj("AngelHorns", g), typeof(HaloRingMoveUp));
            var ring = halo.GetComponent<HaloRingMoveUp>();
            ring.thisTransform = halo.transform;
            ring.drizzableThisAnim = Clips(halo, ("HaloSpin", 1f));
            ring.enabled = false;
        }
        if (i == 17)
        {
            g.AddComponent<AudioSource>();
            Build.Obj("A", Build.Obj("PoliceLight", g));
        }
        return g;
    }

    static GameObject TutorialPrefab()
    {
        var tut = Build.Prefab("IntroStoryAndTutorial", typeof(IntroStoryAndTutorial), typeof(AudioSource));
        var t = tut.GetComponent<IntroStoryAndTutorial>();
        t.goatTalkingText = Build.Text(tut, "GoatTalkingText");
        t.continueText = Off(Build.Text(tut, "ContinueText", "Tap to continue").gameObject);
        t.fullScreenCollisionBox = Build.Obj("FullScreenCollisionBox", tut);
        t.leftSide = Build.Obj("LeftSide", tut);
        t.rightSide = Build.Obj("RightSide", tut);
        t.colliderContinue = Build.Child<Button>(tut, "ColliderContinue");
        t.bgCollider = Build.Child<Button>(tut, "BgCollider");
        t._thisAudioSource = tut.GetComponent<AudioSource>();
        t._thisAnimation = Clips(tut, ("GoatHeadMoveUp", 1f), ("GoatHeadMoveUp1", 1f), ("GoatHeadMoveUp2", 1f), ("GoatHeadMoveUp3", 1f),
            ("GoatHeadMoveUp4", 1f), ("GoatHeadMoveUp5", 1f), ("LeftFlash", 1f), ("RightFlash", 1f));
        return tut;
    }

    /// A pooled area scene: its root (named as the scene) registers with the AreaSpawner and is placed by it; the
    /// "Recycle" marker at its far end tells the recycler behind the goat when the area has been run through.
    static partial void Area(int index)
    {
        var root = Build.Obj(AreaSceneName(index), (Transform)null, typeof(AreaLoadEvents), typeof(AreaMovement));
        var ground = Node("Ground", root, new Vector3(100, -0.5f, 100));
        ground.tag = "OptimisedGround";
        Collide<BoxCollider>(ground, new Vector3(200, 1, 200));
        var recycle = Node("Recycle", root, new Vector3(100, 0, 200));
        recycle.tag = "Recycle";
        Collide<BoxCollider>(recycle, new Vector3(40, 4, 1));
        Scenery(root, index);
    }
}
