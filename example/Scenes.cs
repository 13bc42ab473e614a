// The host's part of the Unity project: builds each scene's objects in code, as the scene files
// would, with the game's own classes and every field they read. Art is a blank placeholder
// (no sprite, clip or animator controller).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// 1280 canvas units times 1/128 give 10 world units, twice the camera's orthographicSize of 5,
    /// so the canvas fills the screen's height. Its 720-unit width becomes 5.625 world units.
    /// </summary>
    public const float CanvasScale = 1f / 128;

    /// <summary>
    /// Each pair names two public fields read by reflection in Badges: the array that receives
    /// three badges and the int array that receives their thresholds. If a name is missing from
    /// AchivementManager or GameManager, GetField returns null and SetValue then throws. The ten
    /// pairs match the ten-entry ObjectInt and tempObjectInt arrays.
    /// </summary>
    static readonly (string badges, string steps)[] Counters =
    {
        ("zombie", "zombieInt"), ("dog", "dogInt"), ("fat", "fatInt"), ("scoreSurvivalMode", "scoreSurvivalInt"),
        ("scoretimeMode", "scoreTimeInt"), ("meat", "meatInt"), ("lighting", "lightingInt"), ("bomb", "bombInt"),
        ("ownBrain", "ownBrainInt"), ("useBrain", "useBrainInt"),
    };

    /// <summary>
    /// Each game mode gets its own closure. The foreach variable is fresh per iteration, so
    /// "Survival" runs BuildGame("Survival") rather than the last mode in the array.
    /// </summary>
    public static void Register()
    {
        UnityHost.RegisterScene("Start", BuildStart);
        foreach (var mode in new[] { "Level", "Survival", "TimeMode" }) UnityHost.RegisterScene(mode, () => BuildGame(mode));
    }

    // ---- the menu ----

    public static void BuildStart()
    {
        // The camera comes first and the UI canvas second, since every panel below is parented to
        // the canvas's transform.
        MainCamera();
        var c = UiCanvas("Canvas", "Canvas").transform;
        var uiObject = Make("UIManager");
        uiObject.AddComponent<AudioSource>();
        var ui = uiObject.AddComponent<UIManager>();
        ui.timeDelaySetactive = 0.5f;

        // Only the settings and start panels begin active; every later Panel call uses the hidden
        // default.
        ui.setting = Panel("Setting", c, true);
        ui.setting.tag = "Setting";
        // The three returned objects are the hidden Off overlays of BGMusic, Sound and Vibrate, in
        // that order.
        var sound = SettingButtons(ui.setting.transform);
        (ui.BgSoundChild, ui.BtbSoundChild, ui.VibrateChild) = (sound[0], sound[1], sound[2]);

        ui.start1 = Panel("StartScreen", c, true);
        // Each start button gets a hidden Pressed child. The buttons are added in array order,
        // which the GetChild call below relies on.
        foreach (var name in new[] { "Play", "Achievement", "HighScoreButton", "Help", "MoreGame", "Rate" })
            Make("Pressed", Button(name, ui.start1.transform).transform, null, false);
        // Child index 1 is the Achievement button, the second name in the array above. Reordering
        // that array changes what achive holds.
        ui.achive = ui.start1.transform.GetChild(1).gameObject;

        ui.chooseMode = Panel("ChooseMode", c);
        var modes = ui.chooseMode.transform;
        Make("Pressed", Button("LevelMode", modes).transform, null, false);
        // The Lock overlays start active on the Survival and TimeMode buttons, which carry those
        // tags. dialogKeep below holds the matching hidden dialogs in the same order.
        ui.keepMode = new[]
        {
            Make("Lock", Button("SurvivalMode", modes, "Survival").transform),
            Make("Lock", Button("TimeModeButton", modes, "TimeMode").transform),
        };
        ui.dialogKeep = new[] { Make("SurvivalLocked", c, null, false), Make("TimeLocked", c, null, false) };

        ui.tableLevel = Panel("TableLevel", c);
        var table = ui.tableLevel.AddComponent<ActiveLevelBtb>();
        // Sixty buttons are named "1" to "60". Each has a hidden Open child holding three hidden
        // stars, Star0 to Star2, and startlevel gets one zeroed entry per button.
        table.activedLevel = Enumerable.Range(1, 60).Select(i =>
        {
            var button = Button(i.ToString(), ui.tableLevel.transform);
            Children("Star", Make("Open", button.transform, null, false).transform, 3, false);
            return button;
        }).ToArray();
        table.startlevel = new int[60];

        ui.buyItemDialog = Panel("BuyItem", c);
        var buy = ui.buyItemDialog.transform;
        ui.countMeatTxt = Label("MeatCount", buy);
        ui.countLightingTxt = Label("LightingCount", buy);
        ui.countBombTxt = Label("BombCount", buy);
        ui.morebrain = Button("MoreBrain", buy);
        Make("Pressed", Button("Play", buy).transform, null, false);

        ui.shop = Panel("BrainShop", c);
        var shop = ui.shop.AddComponent<ShopBrainManager>();
        shop.currentBrainTxt = Label("Brains", ui.shop.transform);
        shop.dialogDonEnoughMoney = Make("NotEnough", ui.shop.transform, null, false);
        string[] amounts = { "x20", "x50", "x120", "x250", "x700", "x1200" };
        // Entry i gets the tag and name "buy" + (i + 1) and the price amounts[i]. For example, i =
        // 0 gives "buy1" labelled "x20", and i = 5 gives "buy6" labelled "x1200". Each entry also
        // has three active parts, Part0 to Part2.
        for (int i = 0; i < amounts.Length; i++)
        {
            var entry = Button("buy" + (i + 1), ui.shop.transform, "buy" + (i + 1));
            Children("Part", entry.transform, 3, true);
            Label("Amount", Make("Price", entry.transform).transform, amounts[i]);
        }

        ui.currentBrain = Label("BrainCount", c);
        ui.HelpDialog = Panel("HelpDialog", c);
        ui.doubleTab = Make("DoubleTap", c, null, false);
        ui.blind = Make("Blind", c, null, false);
        // set1 and set2 each carry their own AudioSource, separate from the one on the UIManager
        // object.
        ui.set1 = Make("Set1", c, null, false);
        ui.set1.AddComponent<AudioSource>();
        ui.set2 = Make("Set2", c, null, false);
        ui.set2.AddComponent<AudioSource>();

        ui.highscoreObj = Panel("HighScore", c);
        var scores = ui.highscoreObj.AddComponent<HighscoreManager>();
        scores.survialObj = Make("SurvivalTab", ui.highscoreObj.transform);
        scores.timeObj = Make("TimeTab", ui.highscoreObj.transform);
        // Five rows, Row1 to Row5, one for each entry of survivalInt and timeRushInt, which start
        // at zero.
        scores.listText = Enumerable.Range(1, 5).Select(i => Label("Row" + i, ui.highscoreObj.transform)).ToArray();
        scores.survivalInt = new int[5];
        scores.timeRushInt = new int[5];
        ui.back = Button("Back", c);

        // Two badge sets are built from the same Counters table: visible ones here under the
        // hidden Achievements panel, and hidden ones on the canvas through BadgeFlashes.
        var achievements = Panel("Achievements", c);
        Badges(achievements.AddComponent<AchivementManager>(), achievements.transform, true);
        BadgeFlashes(c);

        // Each service component sits on its own root object, outside the canvas.
        Make("Purchaser").AddComponent<Purchaser>();
        Make("Notifications").AddComponent<Assets.SimpleAndroidNotifications.NotificationExample>();
        Make("OneSignal").AddComponent<OneSignalNotifi>();
        Make("Ads").AddComponent<GoogleMobileAdsDemoScript>();
    }

    // Ten counters, each with three badges at 10, 50 and 100.
    static void Badges(MonoBehaviour manager, Transform parent, bool shown)
    {
        foreach (var (badges, steps) in Counters)
        {
            // GetType gives the runtime type, so the fields are looked up on AchivementManager or
            // GameManager, whichever is passed. For ("zombie", "zombieInt"), the zombie field gets
            // zombie0 to zombie2 and zombieInt gets { 10, 50, 100 }.
            manager.GetType().GetField(badges).SetValue(manager, Children(badges, parent, 3, shown));
            manager.GetType().GetField(steps).SetValue(manager, new[] { 10, 50, 100 });
        }
        // Ten zeroed counters, one per Counters pair.
        manager.GetType().GetField("ObjectInt").SetValue(manager, new int[10]);
    }

    // GameManager flashes a badge, hidden until then, when a counter reaches its threshold.
    static void BadgeFlashes(Transform canvas)
    {
        // GameManager takes a hidden badge set on the canvas, plus its own zeroed tempObjectInt
        // array next to ObjectInt.
        var game = Make("GameManager").AddComponent<GameManager>();
        Badges(game, canvas, false);
        game.tempObjectInt = new int[10];
    }

    // ---- Level, Survival and TimeMode ----

    public static void BuildGame(string mode)
    {
        // The game camera also carries the cam script, which the menu camera lacks.
        MainCamera().AddComponent<cam>();
        // BGCanvas holds only the background Image given to story.BG. Everything else goes on
        // Canvas, whose GameObject is also handed to CheckHeart as canvasMusic.
        var bg = UiCanvas("BGCanvas", "BGCanvas");
        var canvas = UiCanvas("Canvas", "Canvas");
        canvas.AddComponent<AudioSource>();
        var c = canvas.transform;
        // The walls sit at x = ±3.2, are 0.2 wide and 40 tall, and carry the Wall tag that DogBOSS
        // bounces on. The posX limit of 4 set by Bounded lies beyond them.
        Wall("WallLeft", -3.2f);
        Wall("WallRight", 3.2f);
        // CheckUp and CheckDown are bare tagged markers with no components.
        Make("CheckUp", null, "CheckUp");
        Make("CheckDown", null, "CheckDown");

        // Every enemy shares the cadaver, burnt cadaver and blood prefabs. Both cadavers get a
        // DestroyObject timer of 2, and the blood a DestroyBasic timer of 1.
        var cadaver = Prefab("Cadaver");
        cadaver.AddComponent<SpriteRenderer>();
        cadaver.AddComponent<DestroyObject>().timer = 2;
        var burnt = Prefab("LightingCadaver");
        burnt.AddComponent<SpriteRenderer>();
        burnt.AddComponent<DestroyObject>().timer = 2;
        var blood = Prefab("Blood");
        blood.AddComponent<DestroyBasic>().timer = 1;

        // Only the zombie and Huge get a fixed speed here; the dog reads its speed from the mode's
        // spawner in Start.
        var zombie = Bounded(Enemy<ZombieMovement>("Zombie", "Zombie"));
        (zombie.cadaver, zombie.blood, zombie.cadaverLighting, zombie.speed) = (cadaver, blood, burnt, 2);
        zombie.waringHaveMeat = Make("Warning", zombie.transform, null, false);
        var dog = Bounded(Enemy<DogBOSS>("Dog", "Dog"));
        (dog.cadaver, dog.blood, dog.cadaverLighting) = (cadaver, blood, burnt);
        // The ghost's x range of -2.5 to 2.5 matches the x range of the spawn slots below.
        var ghost = Hider(Enemy<GhostsBOSS>("Ghost", "Ghosts"), cadaver, blood, burnt);
        (ghost.minX, ghost.maxX) = (-2.5f, 2.5f);
        var cap = Hider(Enemy<CapYellowBOSS>("CapYellow", "CapYellow"), cadaver, blood, burnt);
        var childZombie = Faller(Enemy<ChildZombieBoss>("ChildZombie", "ChildZombie"), cadaver, blood, burnt);
        var child = Faller(Enemy<ChildBOSS>("Child", "Child"), cadaver, blood, burnt);
        var mother = Faller(Enemy<MotherChildBOSS>("Mother", "MotherChild"), cadaver, blood, burnt);
        // The mother's child is the child-zombie prefab, shown at the ChildPoint child created on
        // the next line.
        mother.child = childZombie.gameObject;
        mother.tranformShowChild = Make("ChildPoint", mother.transform).transform;
        // Huge's box is 1.6 across, twice the 0.8 default. Its hugeScore of 50 matches the value
        // CheckMultiTouch gets below.
        var huge = Bounded(Enemy<HugeBOSS>("Huge", "Huge", 1.6f));
        (huge.speed, huge.blood, huge.hugeScore) = (1.2f, blood, 50);
        Make("BloodPoint", huge.transform);
        // Huge can drop a Brain or a Time pickup, each tagged with its own name.
        huge.item = new[] { Pickup("Brain"), Pickup("Time") };

        // Slot0 sits at y = 20, above the posY limit of 12. Slots 1 to 30 form five rows of six,
        // with x = -2.5 + (i - 1) % 6 and y = 6 + (i - 1) / 6 using integer division. So slot 1 is
        // at (-2.5, 6), slot 6 at (2.5, 6), slot 7 at (-2.5, 7) and slot 30 at (2.5, 10).
        var grid = Make("ThenTranform");
        Make("Slot0", grid.transform).transform.position = new Vector3(0, 20, 0);
        for (int i = 1; i <= 30; i++)
            Make("Slot" + i, grid.transform).transform.position = new Vector3(-2.5f + (i - 1) % 6, 6 + (i - 1) / 6, 0);
        var zombies = new List<GameObject> { zombie.gameObject };
        // Each mode sets allBoss to this list plus a tail: Level and Survival add the dog and
        // Huge, while TimeMode adds only Huge.
        var bosses = new List<GameObject> { ghost.gameObject, cap.gameObject, mother.gameObject, childZombie.gameObject };

        // levelUp stays null outside Survival, so CheckHeart's levelNext is null in Level and
        // TimeMode.
        GameObject manager, levelUp = null;
        if (mode == "Level")
        {
            var levelManager = Make("LevelManager").AddComponent<LevelManager>();
            levelManager.txt = Label("LevelText", c);
            // In Level mode the spawner is the ReSpawm-tagged object itself, which is where
            // DogBOSS looks for SpawmTranformAuto. In the other modes the manager is a child of a
            // bare ReSpawm object and carries the Survival or TimeMode tag that DogBOSS searches
            // for.
            manager = Spawner(Make("ReSpawm", null, "ReSpawm"));
            var s = manager.AddComponent<SpawmTranformAuto>();
            (s.ThenTranform, s.levelM, s.dogObject, s.child) = (grid, levelManager.gameObject, dog.gameObject, child.gameObject);
            (s.allZombie, s.allBoss) = (zombies, bosses.Concat(new[] { dog.gameObject, huge.gameObject }).ToArray());
            (s.defaultThenTranform, s.tempList) = (new List<GameObject>(), new List<int>());
            // The final-wave banner starts hidden; the wave slider is visible from the start.
            s.finalWave = Make("FinalWave", c, null, false);
            s.waveSlider = Make("WaveSlider", c);
            s.waveSlider.AddComponent<Slider>();
        }
        else if (mode == "Survival")
        {
            manager = Spawner(Make("SurvivalManager", Make("ReSpawm", null, "ReSpawm").transform, "Survival"));
            var s = manager.AddComponent<SurvivalManager>();
            (s.ThenTranform, s.dogObject, s.child) = (grid, dog.gameObject, child.gameObject);
            (s.allZombie, s.allBoss) = (zombies, bosses.Concat(new[] { dog.gameObject, huge.gameObject }).ToArray());
            (s.defaultThenTranform, s.tempList) = (new List<GameObject>(), new List<int>());
            // The chained assignment keeps the same hidden LevelUp object in levelUp for
            // CheckHeart below.
            levelUp = s.levelNext = Make("LevelUp", c, null, false);
            s.currentLevelNext = Label("LevelUpText", levelUp.transform);
            s.currenLevelTxt = Label("LevelText", c);
        }
        else
        {
            manager = Spawner(Make("TimerModeManager", Make("ReSpawm", null, "ReSpawm").transform, "TimeMode"));
            // The TimeMode manager gets neither the child object nor a level manager. Survival
            // gets the child but no level manager.
            var s = manager.AddComponent<TimerModeManager>();
            (s.ThenTranform, s.dogObject) = (grid, dog.gameObject);
            (s.allZombie, s.allBoss) = (zombies, bosses.Concat(new[] { huge.gameObject }).ToArray());
            (s.defaultThenTranform, s.tempList) = (new List<GameObject>(), new List<int>());
        }

        // Tagged so that the boosters do not take the line for a burrowed (untagged) ghost.
        var heartLine = Make("CheckHeart", null, "CheckHeart");
        // The trigger box spans x from -4 to 4 and y from -4.8 to -4.2, wider than the walls at
        // ±3.2. The enemies' lower limit of -7 lies below it.
        heartLine.transform.position = new Vector3(0, -4.5f, 0);
        var line = heartLine.AddComponent<BoxCollider2D>();
        (line.size, line.isTrigger) = (new Vector2(8, 0.6f), true);
        heartLine.AddComponent<AudioSource>();
        var hearts = heartLine.AddComponent<CheckHeart>();
        hearts.gameOverLevelDialog = Panel("GameOver", c);
        hearts.levelClearDialog = Panel("LevelClear", c);
        (hearts.spawmm, hearts.levelNext, hearts.canvasMusic) = (manager, levelUp, canvas);
        // Three visible hearts, Heart0 to Heart2, each with its own Animator.
        hearts.heart = Children("Heart", c, 3, true);
        foreach (var h in hearts.heart) h.AddComponent<Animator>();
        hearts.scoreDead = Label("ScoreDead", hearts.levelClearDialog.transform);
        // The same X2Brain object is later given to UIStoryManager as x2brain.
        var x2brain = Make("X2Brain", hearts.levelClearDialog.transform);
        // The clear dialog's star clips light each star through Start1.SetAc.
        hearts.levelClearDialog.AddComponent<Start1>();
        // Three stars, each with an AudioSource and a hidden Lit child, assigned in order to
        // start11, start22 and start33.
        var stars = Children("Star", Make("Stars", hearts.levelClearDialog.transform).transform, 3, true);
        foreach (var star in stars)
        {
            star.AddComponent<AudioSource>();
            Make("Lit", star.transform, null, false);
        }
        (hearts.start11, hearts.start22, hearts.start33) = (stars[0], stars[1], stars[2]);
        hearts.timerTXT = Label("Timer", c);
        hearts.scoreNow = Label("ScoreNow", c);
        hearts.dialogBONUS = Make("Bonus", c, null, false);
        hearts.bonusTXT = Label("BonusText", hearts.dialogBONUS.transform);

        var multi = Make("MultiTouch", null, "MultiTouch");
        multi.AddComponent<AudioSource>();
        // CheckMultiTouch then gets points per enemy kind, from 5 for the child zombie to 50 for
        // Huge. audiClip gets five empty slots and circleRaycastVt four zero vectors, so only
        // their lengths are set here.
        var touch = multi.AddComponent<CheckMultiTouch>();
        (touch.capScore, touch.ghostsScore, touch.motherScore, touch.childZombieScore) = (15, 15, 20, 5);
        (touch.hugeScore, touch.zombieScore, touch.dogScore) = (50, 10, 12);
        (touch.audiClip, touch.circleRaycastVt, touch.offset) = (new AudioClip[5], new Vector3[4], 0.3f);
        touch.bonusTxt = Label("BonusBrains", c);
        // Ten hidden combo labels, Combo0 to Combo9, each holding a Count text.
        touch.combo = Enumerable.Range(0, 10).Select(i =>
        {
            var label = Make("Combo" + i, c, null, false);
            Label("Count", label.transform);
            // The label's pop clip hides it at its end.
            label.AddComponent<SetFalse>();
            return (RectTransform)label.transform;
        }).ToArray();

        // Score writes to a live label and to two labels inside the game-over dialog. Its
        // five-entry arrays match those of HighscoreManager in the menu.
        var score = Make("Score").AddComponent<Score>();
        score.txtScore = Label("ScoreText", c);
        score.txtScoreDie = Label("ScoreDie", hearts.gameOverLevelDialog.transform);
        score.txtHighScore = Label("HighScore", hearts.gameOverLevelDialog.transform);
        (score.survivalInt, score.timeRushInt, score.checkMulti) = (new int[5], new int[5], multi);

        var storyObject = Make("UIStoryManager");
        storyObject.AddComponent<AudioSource>();
        var story = storyObject.AddComponent<UIStoryManager>();
        // The pause button, like the menu buttons, holds a hidden Pressed child.
        Make("Pressed", Button("PauseButton", c).transform, null, false);
        story.pauseDialog = Panel("Pause", c);
        var sound = SettingButtons(story.pauseDialog.transform);
        (story.BgSoundChild, story.BtbSoundChild, story.VibrateChild) = (sound[0], sound[1], sound[2]);
        // The survival game-over dialog is the same panel CheckHeart uses for game over in every
        // mode.
        story.gameoverSurvival = hearts.gameOverLevelDialog;
        story.BG = Make("BG", bg.transform).AddComponent<Image>();
        // Seven hidden tutorial dialogs, Tutorial0 to Tutorial6.
        story.Dialog = Children("Tutorial", c, 7, false);
        story.missions = Make("Missions", c, null, false);
        story.x2brain = x2brain;
        story.lucky = Make("Lucky", c, null, false);
        story.BuyCoinsPopup = Make("BuyCoins", c, null, false);
        // The rate dialog asks for the store's rate prompt when it starts.
        story.rate = Make("RateDialog", c, null, false);
        story.rate.AddComponent<TestCode>();
        story.shop = Make("ShopDialog", c, null, false);

        var meatPoint = Make("MeatPoint");
        var bombEffect = Make("BombEffect", c, null, false);
        // The item buttons sit at canvas x -200, 0 and 200 and y -560. Scaled by 1/128, that is
        // about -1.56, 0 and 1.56 world units across and 4.375 below the canvas centre. chooseItem
        // is 1, 2 and 3 for Meatbtb, Lightingbtb and Bombbtb.
        var items = new[] { "Meatbtb", "Lightingbtb", "Bombbtb" }.Select((name, i) =>
        {
            var button = Make(name, c, name);
            button.transform.localPosition = new Vector3(-200 + 200 * i, -560, 0);
            button.AddComponent<AudioSource>();
            // Grey is added before Count, so Grey is child 0 and Count is child 1, which the
            // GetChild(1) lookup below depends on.
            Make("Grey", button.transform, null, false);
            Label("Count", button.transform);
            var item = button.AddComponent<EachItem>();
            item.chooseItem = i + 1;
            return item;
        }).ToArray();
        // counts[0], [1] and [2] are the Meatbtb, Lightingbtb and Bombbtb labels. Every item gets
        // all three, and all items share one bomb effect and one meat drop point.
        var counts = items.Select(i => i.transform.GetChild(1).GetComponent<Text>()).ToArray();
        foreach (var item in items)
        {
            (item.particleSystemBomb, item.timeDelaySetFalse, item.meatEndedDrag) = (bombEffect, 1.5f, meatPoint.transform);
            (item.currentMeatTxt, item.currentLightingTxt, item.currentBombTxt) = (counts[0], counts[1], counts[2]);
            item.audiClip = new AudioClip[3];
        }
        Make("ItemManager").AddComponent<ItemManager>();
        // The in-game shop and lucky dialogs buy through the scene's own Purchaser.
        Make("Purchaser").AddComponent<Purchaser>();
        Make("DialogCall").AddComponent<DialogCall>();
        Make("FortuneWheel").AddComponent<FortuneWheelManager>();
        // The game scenes get the same hidden badge set and counters as the menu.
        BadgeFlashes(c);
    }

    // ---- pieces ----

    static GameObject Make(string name, Transform parent = null, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Prefab builds an ordinary object, passes it to UnityHost.MakePrefab and returns whatever
    /// that call gives back.
    /// </summary>
    static GameObject Prefab(string name, string tag = null) => UnityHost.MakePrefab(Make(name, null, tag));

    /// <summary>
    /// Panels default to hidden, and each carries an Animator.
    /// </summary>
    static GameObject Panel(string name, Transform parent, bool active = false)
    {
        var go = Make(name, parent, null, active);
        go.AddComponent<Animator>();
        return go;
    }

    static GameObject Button(string name, Transform parent, string tag = null)
    {
        var go = Make(name, parent, tag);
        go.AddComponent<Button>();
        return go;
    }

    /// <summary>
    /// Labels start with empty text unless text is given, as with the shop prices.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Names are numbered from 0: Children("Heart", c, 3, true) gives Heart0, Heart1 and Heart2.
    /// </summary>
    static GameObject[] Children(string name, Transform parent, int count, bool active)
        => Enumerable.Range(0, count).Select(i => Make(name + i, parent, null, active)).ToArray();

    // The three settings buttons, each with the "off" overlay the settings methods switch.
    static GameObject[] SettingButtons(Transform parent)
        => new[] { "BGMusic", "Sound", "Vibrate" }.Select(n => Make("Off", Button(n, parent).transform, null, false)).ToArray();

    static GameObject MainCamera()
    {
        // The MainCamera tag lets Camera.main find it. z = -10 puts it in front of the z = 0 plane
        // where everything else lies.
        var camera = Make("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    // A camera canvas 720 x 1280 units across the 10 world units of the screen's height.
    static GameObject UiCanvas(string name, string tag)
    {
        var canvas = Make(name, null, tag);
        canvas.AddComponent<Canvas>();
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(720, 1280);
        canvas.transform.localScale = new Vector3(CanvasScale, CanvasScale, 1);
        return canvas;
    }

    static void Wall(string name, float x)
    {
        var wall = Make(name, null, "Wall");
        wall.transform.position = new Vector3(x, 0, 0);
        wall.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 40);
    }

    static GameObject Spawner(GameObject go)
    {
        // Each spawner has its own AudioSource, plus a ChildCue child with a second AudioSource.
        go.AddComponent<AudioSource>();
        Make("ChildCue", go.transform).AddComponent<AudioSource>();
        return go;
    }

    static T Enemy<T>(string name, string tag, float size = 0.8f) where T : Component
    {
        // Animator, AudioSource and Rigidbody2D are added before the script T, so that its Awake,
        // which in DogBOSS reads the Animator, can find them. gravityScale 0 keeps enemies from
        // falling; DogBOSS, for one, moves by Translate.
        var go = Prefab(name, tag);
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return go.AddComponent<T>();
    }

    // Enemies leave the field below the heart line, above the spawn rows or beyond the walls.
    static T Bounded<T>(T enemy)
    {
        // typeof(T) is the static type passed, for example GhostsBOSS when called through Hider.
        // Each of pos, posX and posY must be a public field on that type or one it inherits;
        // otherwise GetField returns null and SetValue throws.
        foreach (var (field, value) in new[] { ("pos", -7f), ("posX", 4f), ("posY", 12f) })
            typeof(T).GetField(field).SetValue(enemy, value);
        return enemy;
    }

    /// <summary>
    /// The constraint means GhostsBOSS must be a CapYellowBOSS type for the ghost call to compile.
    /// Both hiders get minValue -1, maxValue 2 and timerDelay 1.5.
    /// </summary>
    static T Hider<T>(T enemy, GameObject cadaver, GameObject blood, GameObject burnt) where T : CapYellowBOSS
    {
        (enemy.cadaver, enemy.blood, enemy.cadaverLighting) = (cadaver, blood, burnt);
        (enemy.minValue, enemy.maxValue, enemy.timerDelay) = (-1, 2, 1.5f);
        return Bounded(enemy);
    }

    /// <summary>
    /// Likewise, ChildZombieBoss, ChildBOSS and MotherChildBOSS must all be MotherChildBOSS types
    /// for these calls to compile. Faller only wires the shared prefabs and the bounds.
    /// </summary>
    static T Faller<T>(T enemy, GameObject cadaver, GameObject blood, GameObject burnt) where T : MotherChildBOSS
    {
        (enemy.cadaver, enemy.blood, enemy.cadaverLighting) = (cadaver, blood, burnt);
        return Bounded(enemy);
    }

    static GameObject Pickup(string tag)
    {
        // The tag and the name are the same, "Brain" or "Time". The trigger box is 0.8 across, the
        // pickup floats with strength 0.1, and DestroyBasic removes it with timer 4.
        var pickup = Prefab(tag, tag);
        var box = pickup.AddComponent<BoxCollider2D>();
        (box.size, box.isTrigger) = (new Vector2(0.8f, 0.8f), true);
        pickup.AddComponent<FloatBehavior>().floatStrength = 0.1f;
        pickup.AddComponent<DestroyBasic>().timer = 4;
        return pickup;
    }
}
