// The host's scenes: what Unity's scene 0 (menu) and scene 1 (gameplay) hold, built in code with
// only the objects, names, tags, children and field values that the scripts look up.
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using TMPro;
using UniStorm;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static partial class Host
{
    // The objects of the scene being built, inactive ones included, for "show".
    public static readonly List<GameObject> Made = new List<GameObject>();
    /// <summary>
    /// True only while Scene runs a builder. Place records objects in Made only then, so prefabs
    /// built outside a scene build are not listed.
    /// </summary>
    static bool inScene;

    /// <summary>
    /// Prefabs are registered first because the scene builders call Resources.Load; MainMenuScreen
    /// loads "UI/RatePopUp". The scenes are then registered by index and scene 0 is loaded.
    /// </summary>
    public static void Start()
    {
        RegisterPrefabs();
        // Index 0 is the menu and 1 the gameplay. Each registration wraps its builder in Scene, so
        // Made is reset first.
        EngineHost.RegisterScene(0, () => Scene(MenuScene));
        EngineHost.RegisterScene(1, () => Scene(GameScene));
        EngineHost.LoadScene(0);
    }

    static void Scene(System.Action build)
    {
        // Made is emptied before the build, so afterwards it holds only the objects of the scene
        // last built.
        Made.Clear();
        inScene = true;
        build();
        inScene = false;
    }

    // ---- helpers ----

    static GameObject Obj(string name, Transform parent = null, string tag = null, Vector3 at = default)
    {
        // A plain object with a Transform; all placement goes through Place.
        return Place(new GameObject(name), parent, tag, at);
    }

    static GameObject Ui(string name, Transform parent = null, string tag = null)
    {
        // UI objects get a RectTransform at creation and no tag unless one is given. Their local
        // position is always zero.
        return Place(new GameObject(name, typeof(RectTransform)), parent, tag, default);
    }

    static GameObject Place(GameObject g, Transform parent, string tag, Vector3 at)
    {
        // Unity's bool test treats null as no parent, which leaves the object at the root.
        // SetParent with false keeps the local values, and localPosition is set after parenting,
        // so at is relative to the parent, or to the world when there is none.
        if (parent)
        {
            g.transform.SetParent(parent, false);
        }
        g.transform.localPosition = at;
        // A null tag leaves the object's default tag.
        if (tag != null)
        {
            g.tag = tag;
        }
        if (inScene)
        {
            Made.Add(g);
        }
        return g;
    }

    static T Add<T>(GameObject g) where T : Component
    {
        return g.AddComponent<T>();
    }

    static GameObject Off(GameObject g)
    {
        // Returns the same object so calls can nest, as in Off(Ui(...)) or init.MainMenu =
        // Off(...).
        g.SetActive(false);
        return g;
    }

    static Text Label(string name, Transform parent)
    {
        // A Text on a new UI child named name.
        return Add<Text>(Ui(name, parent));
    }

    static GameObject Button(string name, Transform parent, Object target = null, string method = null, string argument = null)
    {
        // Every button has an Image and a Button. An OnClick is added only when a target is given;
        // a method or argument on its own does nothing.
        GameObject g = Ui(name, parent);
        Add<Image>(g);
        Add<Button>(g);
        if (target)
        {
            Click(g, target, method, argument);
        }
        return g;
    }

    static void Click(GameObject button, Object target, string method, string argument = null)
    {
        // Each call adds another OnClick component. Calling Click twice on one button, as the
        // level buttons and Toggle do, stacks two entries rather than replacing the first.
        OnClick c = Add<OnClick>(button);
        c.Target = target;
        c.Method = method;
        c.Argument = argument;
    }

    // SettingUI and PopUp show the switch that names the state ("SoundOn" while on); its touch sets the other.
    static string Other(string id) => id.EndsWith("On") ? id.Replace("On", "Off") : id.Replace("Off", "On");

    // A switch that shows its opposite once pressed, as the editor wires the On/Off pairs.
    static void Toggle(GameObject on, GameObject off)
    {
        // For a touch on the on switch, on is hidden and off is shown. OnClick finds
        // GameObject.SetActive with one parameter, and since bool is primitive it turns "false"
        // into false with Convert.ChangeType. The off switch does the reverse.
        Click(on, on, "SetActive", "false");
        Click(on, off, "SetActive", "true");
        Click(off, off, "SetActive", "false");
        Click(off, on, "SetActive", "true");
    }

    static Sprite[] Sprites(params string[] names)
    {
        // One Sprite per name, in order, named after it; these carry only names.
        return System.Array.ConvertAll(names, n => new Sprite { name = n });
    }

    static GameObject Trigger(string name, Transform parent, string tag, Vector3 at)
    {
        GameObject g = Obj(name, parent, tag, at);
        // Box trigger colliders; callers tag them for the scripts that look them up.
        Add<BoxCollider>(g).isTrigger = true;
        return g;
    }

    static Camera CameraObj(string name, string tag)
    {
        // The camera's object takes the tag. skyCam passes null and keeps the default tag.
        return Add<Camera>(Obj(name, null, tag));
    }

    // ---- scene 0: the menu ----

    static void MenuScene()
    {
        // The menu scene holds an initManager, the main menu and a DailyReward child, both of
        // those inactive, and a camera tagged "MainCamera". Because MainMenuScreen runs inside
        // Scene, its objects go into Made, and its RateUs button loads the popup already
        // registered.
        initManager init = Add<initManager>(Obj("initManager"));
        init.MainMenu = Off(MainMenuScreen());
        init.DailyReward = Off(Obj("DailyReward", init.transform));
        CameraObj("Main Camera", "MainCamera");
    }

    // ---- scene 1: the gameplay ----

    static readonly string[] Kinds = { "BullDog", "Cat", "Dalmatian", "GermanShephard" };

    static void GameScene()
    {
        // One "LevelManager" object carries the save data, the quality setting, the level system
        // and the level manager. PlayerStartPosition is its child, at local zero.
        GameObject level = Obj("LevelManager", null, "LevelManager");
        PlyerSaveData save = Add<PlyerSaveData>(level);
        save.PlayerStartPosition = Obj("PlayerStartPosition", level.transform).transform;
        Add<QualitySetting>(level);
        Add<LevelSystemManager>(level);
        Add<LevelManager>(level);

        // The main camera also carries the follow and touch scripts and a night vision effect that
        // starts disabled. EffectReferance.NightVision points at this camera's object, and skyCam
        // has no tag.
        Camera main = CameraObj("Main Camera", "MainCamera");
        Add<SmoothFollow>(main.gameObject);
        Add<TouchCamera>(main.gameObject);
        Add<AdvancedNightVision.DemoAdvancedNightVision>(main.gameObject).enabled = false;
        CameraObj("skyCam", null);
        Add<UniStormMobileWeatherSystem_C>(Obj("UniStormSystemEditor", null, "UniStorm"));
        EffectReferance effects = Add<EffectReferance>(Obj("Effects"));
        // Effects holds one effect, DustStorm, which starts inactive.
        effects.Effects = new[] { Off(Obj("DustStorm", effects.transform)) };
        effects.NightVision = main.gameObject;

        // The HUD: the action buttons under "Controlls", the splashes, the menu and pause buttons.
        GameObject hud = Ui("HUD", null, "InGameHud");
        GameObject controls = Ui("Controlls", hud.transform);
        Add<CanvasGroup>(controls);
        ControllerUi ui = Add<ControllerUi>(controls);
        // Attack calls AttackButton with no argument. Each of the nine ids below passes its own
        // name to onButtonPress.
        Button("Attack", controls.transform, ui, "AttackButton");
        foreach (string id in new[] { "JumpAttack", "Sprint", "Sneak", "Pee", "Roar", "Grab", "Mate", "Sleep", "JoinClan" })
        {
            Button(id, controls.transform, ui, "onButtonPress", id);
        }
        CurrentPower power = Add<CurrentPower>(controls);
        // Both special attacks start available. Each button is a SpecialAttack with a hidden lock
        // and a Count label.
        power.PowerAttack = power.ElectricAttack = true;
        power.PowerAttackButton = SpecialAttack("PowerAttack", controls.transform, ui).GetComponent<Button>();
        power.ElectricAttackButton = SpecialAttack("ElectricAttack", controls.transform, ui).GetComponent<Button>();
        // Eat and Dig have no OnClick, and only Dig's Icon2 child gets an extra Animator.
        GameObject eat = HoldButton("Eat", controls.transform);
        GameObject dig = HoldButton("Dig", controls.transform);
        Add<Animator>(Ui("Icon2", dig.transform));
        // NightVision calls EffectReferance.ActiveNightVision with no argument.
        Button("NightVision", controls.transform, effects, "ActiveNightVision");
        // Runs after every control exists, since FindChild looks them up by name. Sneak, Dig and
        // JoinClan start hidden.
        foreach (string id in new[] { "Sneak", "Dig", "JoinClan" })
        {
            Off(controls.transform.FindChild(id).gameObject);
        }
        // The order here is the order of refs.Buttons. The ten control images come first, Eat at 0
        // and ElectricAttack at 9, then the four splashes at 10 to 13, which start inactive under
        // the HUD root.
        List<Image> buttons = new List<Image>();
        foreach (string id in new[] { "Eat", "Dig", "Mate", "Pee", "Sleep", "JoinClan", "Sneak", "Sprint", "PowerAttack", "ElectricAttack" })
        {
            buttons.Add(controls.transform.FindChild(id).GetComponent<Image>());
        }
        foreach (string id in new[] { "BloodSplash", "ClawSplash1", "ClawSplash2", "ClawSplash3" })
        {
            buttons.Add(Add<Image>(Off(Ui(id, hud.transform))));
        }

        // The mode UIs: a stats area for the HUD cards and the top stats bar of each mode.
        ModeSelectionManager modes = Add<ModeSelectionManager>(Obj("ModeSelection"));
        // Both modes and their UIs start inactive. Each UI gets a PlayerStatsArea and a TopStats.
        modes.CareerMode = Off(Obj("CareerMode", modes.transform));
        modes.FreeMode = Off(Obj("FreeMode", modes.transform));
        modes.CareerModeUI = Off(Ui("CareerModeUI", modes.transform));
        modes.FreeModeUI = Off(Ui("FreeModeUI", modes.transform));
        GameObject careerStats = TopStats(modes.CareerModeUI.transform);
        GameObject freeStats = TopStats(modes.FreeModeUI.transform);
        // Only free mode's UI has a Level child with a Text.
        Label("Text", Ui("Level", modes.FreeModeUI.transform).transform);

        // The tutorial: one hint per step from WELCOME to HEALTH, the last being the top stats bar.
        TutorialManager tutorial = Add<TutorialManager>(Ui("TutorialManager", null, "TutorialManager"));
        // There are seven steps: the six hints in order, each with an Animator, then career mode's
        // TopStats as the last.
        List<GameObject> steps = new List<GameObject>();
        foreach (string id in new[] { "WelcomeHint", "JoystickHint", "AttackHint", "SprintHint", "ThirstHint", "HungerHint" })
        {
            GameObject hint = Ui(id, tutorial.transform);
            Add<Animator>(hint);
            steps.Add(hint);
        }
        steps.Add(careerStats);
        tutorial.setObjectActive = steps.ToArray();
        // Drink and Grab are the Eat and Dig hold buttons.
        tutorial.Drink = eat;
        tutorial.Grab = dig;
        tutorial.TutorialPanel = Add<Image>(Ui("Panel", tutorial.transform));
        tutorial.TutorialPanelText = Add<TextMeshProUGUI>(Ui("Text", tutorial.TutorialPanel.transform));
        // Next calls ShowTutorial. MenuTutorial is a HUD button that calls MenuTutorialIsSeen.
        Button("Next", tutorial.transform, tutorial, "ShowTutorial");
        tutorial.MenuTutorial = Button("MenuTutorial", hud.transform, tutorial, "MenuTutorialIsSeen");
        // Only Callout is switched off; TutorialOverlay itself stays active at the scene root.
        Off(Ui("Callout", Ui("TutorialOverlay").transform));

        // The in-game menu is built before the HUD's Menu button, which needs it as its target.
        GameObject menu = GameMenu();
        // The menu's Start is called on each opening (as PopUp "BuyGems" does): it pauses and picks a tab.
        GameObject menuButton = Button("Menu", hud.transform, menu, "SetActive", "true");
        // The Menu button's first OnClick activates the menu object and this second one runs its
        // Start. GetComponent finds the one MainMenu that GameMenu adds.
        Click(menuButton, menu.GetComponent<MainMenu>(), "Start");

        UIReferenceManager refs = Add<UIReferenceManager>(Obj("UIReferenceManager"));
        refs.Buttons = buttons.ToArray();
        // Huds holds the controls, then the career and free mode TopStats.
        refs.Huds = new[] { controls, careerStats, freeStats };
        refs.MainMenuReferance = menu;
        // Four sprites: an up and a pressed state for sprint and for electric attack.
        refs.SpriteStates = Sprites("sprint-up", "sprint-p", "electric-attack-up", "electric-attack-p");

        // The world.
        Transform terrain = Obj("Terrain", null, null, new Vector3(-350, 0, -250)).transform;
        // The terrain's origin is at (-350, 0, -250). The map panel's LevelMap gets it, and the
        // panel is found by name among the menu's children.
        menu.transform.FindChild("MapPanel").GetComponent<LevelMap>().TerrainObject = terrain;
        // All world animals go under AllAnimals, which starts inactive and is kept in
        // PlyerSaveData.
        GameObject animals = Off(Obj("AllAnimals"));
        save.AllAnimals = animals;
        Vector3[] places = { new Vector3(0, 0, 1.5f), new Vector3(10, 0, 10), new Vector3(-10, 0, 15), new Vector3(15, 0, -10) };
        for (int i = 0; i < Kinds.Length; i++)
        {
            Enemy(Kinds[i], animals.transform, places[i]);
            // Each kind gets an Area-tagged object at its place whose name matches Enemy's
            // WalkAreaName, such as "CatArea" at (10, 0, 10), with a Point child offset (5, 0, 5).
            // Kinds and places both have four entries.
            Obj("Point", Obj(Kinds[i] + "Area", null, "Area", places[i]).transform, null, new Vector3(5, 0, 5));
        }
        // The rival goes under AllAnimals at (0, 0, -2.5).
        Rival(animals.transform, new Vector3(0, 0, -2.5f));
        // The cub's walk area: a trigger whose name is the WalkAreaName the Cub prefab is given.
        Obj("Point", Trigger("Cub Area", null, "Area", new Vector3(0, 0, -20)).transform, null, new Vector3(5, 0, 5));

        // Food returns the EatObject, and each item sets exactly one of Milk, Meat and Food.
        Food("Milk", new Vector3(-3, 0, 3)).Milk = true;
        Food("Meat", new Vector3(3, 0, 3)).Meat = true;
        Food("Food", new Vector3(0, 0, -4)).Food = true;
        Add<FindObject>(Trigger("Bone", null, null, new Vector3(5, 0, -5))).Bone = true;
        // The bag is a trigger. Its GangsterBag is a separate root object at the same place.
        FindObject bag = Add<FindObject>(Trigger("Bag", null, null, new Vector3(-5, 0, -5)));
        bag.Bag = true;
        bag.GangsterBag = Obj("GangsterBag", null, null, new Vector3(-5, 0, -5));
        // The den is tagged "DenArea" and has the id "1".
        DenScript den = Add<DenScript>(Trigger("Den", null, "DenArea", new Vector3(0, 0, -15)));
        den.DenID = "1";
        den.DenName = "Old Yard";
        // These three are bare tagged triggers with no script.
        Trigger("SneakArea", null, "SneakArea", new Vector3(8, 0, 0));
        Trigger("PowerAttackPickup", null, "PowerAttack", new Vector3(-8, 0, 0));
        Trigger("ElectricAttackPickup", null, "ElectricAttack", new Vector3(0, 0, 8));
        // Three weather triggers, each with its own WeatherChanger and no tag.
        Add<WeatherChanger>(Trigger("SnowTrigger", null, null, new Vector3(20, 0, 20)));
        Add<WeatherChanger>(Trigger("RainTrigger", null, null, new Vector3(-20, 0, 20)));
        Add<WeatherChanger>(Trigger("WeatherChange", null, null, new Vector3(0, 0, 25)));
        Trigger("Graveyard", null, "Graveyard", new Vector3(25, 0, 0));
        // The log is a trigger with a WoodLogController and a kinematic Rigidbody.
        GameObject log = Trigger("Log", null, null, new Vector3(-25, 0, 0));
        Add<WoodLogController>(log);
        Add<Rigidbody>(log).isKinematic = true;
        Carcass(new Vector3(2, 0, -2));

        // A second of each career goal, out of the electric attack's reach, for the levels that ask for two.
        for (int i = 0; i < Kinds.Length; i++)
        {
            // Each second goal is its first moved 150 along x and named kind plus "2", such as
            // "Cat2" at (160, 0, 10). Enemy still takes its WalkAreaName from kind, so Cat2 keeps
            // "CatArea".
            Enemy(Kinds[i], animals.transform, places[i] + new Vector3(150, 0, 0), Kinds[i] + "2");
        }
        // The second food, bone and bag also lie near x 150. Bag2 has no GangsterBag.
        Food("Milk2", new Vector3(147, 0, 3)).Milk = true;
        Food("Meat2", new Vector3(153, 0, 3)).Meat = true;
        Food("Food2", new Vector3(150, 0, -4)).Food = true;
        Add<FindObject>(Trigger("Bone2", null, null, new Vector3(155, 0, -5))).Bone = true;
        Add<FindObject>(Trigger("Bag2", null, null, new Vector3(145, 0, -5))).Bag = true;
    }

    static GameObject SpecialAttack(string id, Transform parent, ControllerUi ui)
    {
        // The button passes its own id to onButtonPress. Its "lock" child, hidden from the start,
        // passes the same id to OnLockButtonPress.
        GameObject g = Button(id, parent, ui, "onButtonPress", id);
        Button("lock", g.transform, ui, "OnLockButtonPress", id).SetActive(false);
        Label("Count", g.transform);
        return g;
    }

    // Eat and Dig are held (CrossPlatformInput buttons): a fill bar, and an icon the tutorial animates.
    static GameObject HoldButton(string id, Transform parent)
    {
        // Built with no target, so it has no OnClick. Both Animators start disabled and the fill
        // starts empty.
        GameObject g = Button(id, parent);
        Add<Animator>(g).enabled = false;
        Add<Image>(Ui("FillAmount", g.transform)).fillAmount = 0;
        Add<Animator>(Ui("Icon", g.transform)).enabled = false;
        return g;
    }

    static GameObject TopStats(Transform modeUi)
    {
        // PlayerStatsArea is made as a sibling and not returned. Only TopStats is returned, with
        // the four stat images as its children.
        Ui("PlayerStatsArea", modeUi);
        GameObject g = Ui("TopStats", modeUi);
        Add<CanvasGroup>(g);
        Add<Animator>(g);
        PlayerSelectionSystem stats = Add<PlayerSelectionSystem>(g);
        stats.Speed = Add<Image>(Ui("Speed", g.transform));
        stats.Health = Add<Image>(Ui("Health", g.transform));
        stats.Hunger = Add<Image>(Ui("Hunger", g.transform));
        stats.Thirst = Add<Image>(Ui("Thirst", g.transform));
        return g;
    }

    // The pause menu (MainMenuReferance): one panel per tab, the mission panel and the tab buttons.
    static GameObject GameMenu()
    {
        // Built inactive; the HUD's Menu button activates it.
        GameObject g = Off(Ui("InGameMenu"));
        MainMenu menu = Add<MainMenu>(g);
        menu.CurrentLevelText = Label("CurrentLevel", g.transform);
        string[] tabs = { "Evolve", "Map", "Customization", "Store", "Settings", "Info", "Pride" };
        List<Button> tabButtons = new List<Button>();
        foreach (string id in tabs)
        {
            // One tab button per name, each passing its name to MainMenu.OnButtonPress.
            tabButtons.Add(Button(id, g.transform, menu, "OnButtonPress", id).GetComponent<Button>());
        }
        menu.MenuButtons = tabButtons.ToArray();
        // Selected and UnSelected run parallel to MenuButtons: index 0 is "Evolve-p" and
        // "Evolve-up", and index 6 is "Pride-p" and "Pride-up".
        menu.UnSelected = Sprites(System.Array.ConvertAll(tabs, t => t + "-up"));
        menu.Selected = Sprites(System.Array.ConvertAll(tabs, t => t + "-p"));
        // ExitMenu and LoadMainMenu take no argument.
        Button("ExitMenu", g.transform, menu, "ExitMenu");
        Button("Home", g.transform, menu, "LoadMainMenu");

        menu.Evolove = EvolvePanel(g.transform);
        menu.Map = MapPanel(g.transform);
        menu.Setting = SettingsPanel(g.transform);
        // Customization and Store are bare inactive panels; the others come from their own
        // builders.
        menu.Customization = Off(Ui("CustomizationPanel", g.transform));
        menu.Store = Off(Ui("StorePanel", g.transform));
        menu.Info = InfoPanel(g.transform);
        GameObject pride = Off(Ui("PridePanel", g.transform));
        Add<Pride>(pride);
        // Three members, Member1 to Member3, each with a CanvasGroup, a name label and a health
        // image, all under PridePanel.
        for (int i = 1; i <= 3; i++)
        {
            GameObject member = Ui("Member" + i, pride.transform);
            Add<CanvasGroup>(member);
            PrideStats stats = Add<PrideStats>(member);
            stats.Name = Label("Name", member.transform);
            stats.PlayerStats.Health = Add<Image>(Ui("Health", member.transform));
        }
        menu.Pride = pride;

        QuestStats quests = Add<QuestStats>(Ui("Missions", g.transform));
        // Three mission rows of the same shape under the Missions panel.
        quests.Mission1 = Mission("Mission1", quests.transform);
        quests.Mission2 = Mission("Mission2", quests.transform);
        quests.Mission3 = Mission("Mission3", quests.transform);
        return g;
    }

    static GameObject Mission(string name, Transform parent)
    {
        GameObject g = Ui(name, parent);
        Label("Discription", g.transform);
        // Data groups the Prize and Number labels under each mission.
        Transform data = Ui("Data", g.transform).transform;
        Label("Prize", data);
        Label("Number", data);
        return g;
    }

    static GameObject EvolvePanel(Transform parent)
    {
        GameObject g = Off(Ui("EvolvePanel", parent));
        Evolve evolve = Add<Evolve>(g);
        evolve.EvolveText = Label("EvolveText", g.transform);
        evolve.EvolveValue = Label("EvolveValue", g.transform);
        // All three volumes are evolve bars, so each gets a Cost label.
        evolve.AgilityVolume = Volume("Agility", g.transform, true);
        evolve.DexterityVolume = Volume("Dexterity", g.transform, true);
        evolve.VitalityVolume = Volume("Vitality", g.transform, true);
        foreach (string stat in new[] { "Agility", "Dexterity", "Vitality" })
        {
            // Each Increase button calls the method of the same name, such as IncreaseAgility,
            // with no argument.
            Button("Increase" + stat, g.transform, evolve, "Increase" + stat);
        }
        return g;
    }

    // A bar of MaxVolume + 1 steps (IncreaseInVolume lights AllBars[MaxVolume]).
    static VolumeSetting Volume(string name, Transform parent, bool evolve)
    {
        GameObject g = Ui(name, parent);
        VolumeSetting volume = Add<VolumeSetting>(g);
        volume.Evolve = evolve;
        volume.FillBar = Ui("FillBar", g.transform);
        // MaxVolume is read after the component is added, so the bar count follows the component's
        // own value. For a MaxVolume of 5 the loop makes Bar0 to Bar5, which is six bars.
        for (int i = 0; i <= volume.MaxVolume; i++)
        {
            Add<CanvasGroup>(Ui("Bar" + i, volume.FillBar.transform));
        }
        if (evolve)
        {
            // Only evolve bars get the Cost label.
            volume.UpgradText = Label("Cost", g.transform);
        }
        return volume;
    }

    static GameObject MapPanel(Transform parent)
    {
        GameObject g = Off(Ui("MapPanel", parent));
        LevelMap map = Add<LevelMap>(g);
        GameObject scroll = Ui("MapScroll", g.transform);
        Add<ScrollRect>(scroll);
        GameObject image = Ui("MapImage", scroll.transform);
        map.Map = (RectTransform)image.transform;
        // The map image is 1400 by 1000. Every blip is its child, so the blips move with the image
        // inside the scroll.
        map.Map.sizeDelta = new Vector2(1400, 1000);
        map.MapParentReferance = image;
        map.PlayerBlip = (RectTransform)Ui("PlayerBlip", image.transform).transform;
        // The player's blip carries an Arrow child.
        Ui("Arrow", map.PlayerBlip);
        RectTransform Blip(string name) => (RectTransform)Ui(name, image.transform).transform;
        map.MilkBlip = Blip("MilkBlip");
        map.MeatBlip = Blip("MeatBlip");
        map.FoodBlip = Blip("FoodBlip");
        map.BagBlip = Blip("BagBlip");
        map.BonesBlip = Blip("BonesBlip");
        map.BulldogBlip = Blip("BulldogBlip");
        map.CatBlip = Blip("CatBlip");
        map.DalimaitonDogBlip = Blip("DalmatianBlip");
        map.GangsterBlip = Blip("GangsterBlip");
        map.PetdogBlip = Blip("PetdogBlip");
        map.GermanShaperdBlip = Blip("GermanShepherdBlip");
        return g;
    }

    static GameObject SettingsPanel(Transform parent)
    {
        GameObject g = Off(Ui("SettingsPanel", parent));
        SettingUI settings = Add<SettingUI>(g);
        // Not an evolve bar, so it gets no Cost label.
        VolumeSetting volume = Volume("Volume", g.transform, false);
        settings.VolumeController = volume.gameObject;
        GameObject Switch(string id)
        {
            // Each switch passes the other state's name to OnButtonPress, then calls SetState with
            // no argument. Unlike the popup's switches, these get no SetActive pair.
            GameObject b = Button(id, g.transform, settings, "OnButtonPress", Other(id));
            Click(b, settings, "SetState");
            return b;
        }
        settings.SoundOn = Switch("SoundOn");
        settings.SoundOff = Switch("SoundOff");
        settings.MusicOn = Switch("MusicOn");
        settings.MusicOff = Switch("MusicOff");
        settings.BloodOn = Switch("BloodOn");
        settings.BloodOff = Switch("BloodOff");
        settings.ShadowOn = Switch("ShadowOn");
        settings.ShadowOff = Switch("ShadowOff");
        // Each choice passes its own id, and Choice hands back the button's Image.
        Image Choice(string id) => Button(id, g.transform, settings, "OnButtonPress", id).GetComponent<Image>();
        settings.Free = Choice("Free");
        settings.locked = Choice("Locked");
        settings.high = Choice("High");
        settings.medium = Choice("Medium");
        settings.low = Choice("Low");
        // The sprites come in pairs, pressed then up: s[0] "free-p" is FreeSelected and s[1]
        // "free-up" is FreeUnSelected, and so on to Low.
        Sprite[] s = Sprites("free-p", "free-up", "lock-p", "lock-up", "high-p", "high-up", "medium-p", "medium-up", "low-p", "low-up");
        settings.FreeSelected = s[0];
        settings.FreeUnSelected = s[1];
        settings.LockSelected = s[2];
        settings.LockUnSelected = s[3];
        settings.HighSelected = s[4];
        settings.HighUnSelected = s[5];
        settings.MediumSelected = s[6];
        settings.MediumUnSelected = s[7];
        settings.LowSelected = s[8];
        settings.LowUnSelected = s[9];
        // Each volume button has two OnClicks: first the VolumeSetting step, then OnVolumeButton
        // with "add" or "less".
        GameObject up = Button("VolumeUp", g.transform, volume, "IncreaseInVolume");
        Click(up, settings, "OnVolumeButton", "add");
        GameObject down = Button("VolumeDown", g.transform, volume, "DescreaseInVolume");
        Click(down, settings, "OnVolumeButton", "less");
        return g;
    }

    static GameObject InfoPanel(Transform parent)
    {
        GameObject g = Off(Ui("InfoPanel", parent));
        InfoMenu info = Add<InfoMenu>(g);
        string[] tabs = { "General", "Controls", "Upgrades", "Bonding", "Breeding" };
        // The panels are named tab plus "Info", all start inactive and follow the order of tabs,
        // so panels[3] is BondingInfo.
        GameObject[] panels = System.Array.ConvertAll(tabs, t => Off(Ui(t + "Info", g.transform)));
        info.General = panels[0];
        info.Controls = panels[1];
        info.Upgrades = panels[2];
        info.Bonding = panels[3];
        info.Breeding = panels[4];
        // The tab buttons pass their tab name to InfoMenu.OnButtonPress, and the sprite arrays
        // follow the same order.
        info.MenuButtons = System.Array.ConvertAll(tabs, t => Button(t, g.transform, info, "OnButtonPress", t).GetComponent<Button>());
        info.UnSelected = Sprites(System.Array.ConvertAll(tabs, t => t + "-up"));
        info.Selected = Sprites(System.Array.ConvertAll(tabs, t => t + "-p"));
        return g;
    }

    // ---- the world's animals and things ----

    static GameObject Enemy(string kind, Transform parent, Vector3 at, string name = null)
    {
        // Named after kind unless a name is given, while the area name always comes from kind.
        // Every enemy is tagged "Enemy" and has Health 30, damge 5 and speed 3.
        GameObject g = Obj(name ?? kind, parent, "Enemy", at);
        Charactor c = Add<Charactor>(g);
        c.Health = 30;
        c.damge = 5;
        c.speed = 3;
        c.WalkAreaName = kind + "Area";
        // The Dalmatian carries one health pack: it dies only when its health empties twice.
        c.HealthPack = kind == "Dalmatian" ? 1 : 0;
        // The BehaviorTree is added but not assigned to any field here.
        Add<BehaviorTree>(g);
        Add<Animator>(g);
        Add<NavMeshAgent>(g);
        Add<CapsuleCollider>(g);
        Add<Rigidbody>(g);
        return g;
    }

    // A rival dog: an enemy Charactor with a Controller, so that once defeated it can join the pack
    // (a female, who can then mate in the den).
    static void Rival(Transform parent, Vector3 at)
    {
        // One BehaviorTree serves as the Controller's EnemeyAI and PartnerAI and as the
        // Charactor's EnemeyAI.
        GameObject g = Obj("RivalDog", parent, "Enemy", at);
        BehaviorTree tree = Add<BehaviorTree>(g);
        Controller c = Add<Controller>(g);
        // The Controller's numbers match a dog's, and the Charactor's match an enemy's.
        c.IsEnemy = true;
        c.isFemale = true;
        c.Health = 100;
        c.speed = 5;
        c.damge = 10;
        c.EnemeyAI = c.PartnerAI = tree;
        Charactor enemy = Add<Charactor>(g);
        enemy.Health = 30;
        enemy.damge = 5;
        enemy.speed = 3;
        enemy.EnemeyAI = tree;
        // PlayerStatsSystem and NavMeshObstacle start disabled, while the NavMeshAgent and a
        // non-kinematic Rigidbody stay on.
        Add<PlayerStatsSystem>(g).enabled = false;
        Add<Animator>(g);
        Add<NavMeshAgent>(g);
        Add<NavMeshObstacle>(g).enabled = false;
        Add<CapsuleCollider>(g);
        Add<Rigidbody>(g);
    }

    static EatObject Food(string name, Vector3 at)
    {
        // Every food is a trigger tagged "Dead" with a Bowl child; the caller sets which kind it
        // is.
        GameObject g = Trigger(name, null, "Dead", at);
        Obj("Bowl", g.transform);
        return Add<EatObject>(g);
    }

    // A body to carry (Grab): it is found as food (tag Dead) and has the joints GrabObject links.
    static void Carcass(Vector3 at)
    {
        EatObject food = Food("Carcass", at);
        // The carcass is food with Meat set. Its GrabObject is on the same object, and its
        // PlayerObject is the carcass itself.
        food.Meat = true;
        GameObject g = food.gameObject;
        GrabObject grab = Add<GrabObject>(g);
        grab.PlayerObject = g;
        grab.ObjectAnimator = Add<Animator>(g);
        Add<BehaviorTree>(g);
        // A kinematic Rigidbody and a capsule collider sit on the carcass root.
        Add<Rigidbody>(g).isKinematic = true;
        Add<CapsuleCollider>(g);
        // The Pelvis and Neck children start inactive and carry the CharacterJoints: PelvisisJoint
        // on Pelvis and GrabJoin on Neck.
        grab.PelvisisObject = Off(Obj("Pelvis", g.transform));
        grab.PelvisisJoint = Add<CharacterJoint>(grab.PelvisisObject);
        grab.GrabJoin = Add<CharacterJoint>(Off(Obj("Neck", g.transform)));
    }
}
