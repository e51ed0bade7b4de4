// The host's Resources: every prefab the scripts load with Resources.Load, registered as templates.
using System.Reflection;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Pairs each Resources path with a builder that makes the object from scratch. Start runs this
    /// before any scene is registered or loaded, so the Resources.Load calls inside the scene
    /// builders find their templates. Objects a builder makes are added to Made only while Scene is
    /// running, because Place checks inScene.
    /// </summary>
    static void RegisterPrefabs()
    {
        EngineHost.RegisterPrefab("Level/SoundManager", SoundManagerPrefab);
        // One object tagged "Manager" carries GameManager, AdsManager and GAManager together.
        EngineHost.RegisterPrefab("Level/GameManager", () =>
        {
            GameObject g = Obj("GameManager", null, "Manager");
            Add<GameManager>(g);
            Add<AdsManager>(g);
            Add<GAManager>(g);
            return g;
        });
        // The foreach variable is a fresh variable on each pass, so each of the three lambdas
        // keeps its own name: "Effects/FightEffect" builds an object named "FightEffect". Each
        // effect is a bare object with no components.
        foreach (string effect in new[] { "RunEffect", "FightEffect", "bloodSpread" })
        {
            EngineHost.RegisterPrefab("Effects/" + effect, () => Obj(effect));
        }

        // The rate ask, made anew by each touch on the main menu's RateUs.
        EngineHost.RegisterPrefab("UI/RatePopUp", () => Popup("RatePopUp", null, "Yes", "Later", "No").gameObject);
        // MenuScene also calls this builder directly, so the prefab and the menu scene's main menu
        // are built alike.
        EngineHost.RegisterPrefab("UI/Main Menu", MainMenuScreen);
        EngineHost.RegisterPrefab("UI/ModeSelection", ModeSelectionScreen);
        EngineHost.RegisterPrefab("UI/LevelSelection", LevelSelectionScreen);
        EngineHost.RegisterPrefab("UI/PlayerSelection", PlayerSelectionScreen);
        EngineHost.RegisterPrefab("UI/Settings", SettingsPopup);
        // Popup makes the Buy and Cancle buttons first. Xp and Gem are then added as further
        // children, and Gem starts inactive because Off hands back the object it switched off.
        EngineHost.RegisterPrefab("UI/Buy", () =>
        {
            PopUp p = Popup("Buy", null, "Buy", "Cancle");
            p.Xp = Label("Text", p.transform);
            p.Gem = Off(Ui("Gem", p.transform));
            return p.gameObject;
        });
        // The revive flag is set on the PopUp component, not on any of its three buttons.
        EngineHost.RegisterPrefab("UI/Revive", () =>
        {
            PopUp p = Popup("Revive", null, "WatchVideo", "StartOver", "Exit");
            p.revive = true;
            return p.gameObject;
        });
        // Opened by GameManager when the game goes to the background during play.
        EngineHost.RegisterPrefab("UI/Pause", () => Popup("Pause", null, "Resume").gameObject);
        // Each of these four is a plain Popup. Every listed id becomes a button whose OnClick
        // passes that same id to PopUp.OnButtonPress, so "BuyGems" passes "BuyGems".
        EngineHost.RegisterPrefab("UI/ShortOfCoins", () => Popup("ShortOfCoins", null, "OK", "BuyGems").gameObject);
        EngineHost.RegisterPrefab("UI/SkipLevel", () => Popup("SkipLevel", null, "CoinUnlock", "OK").gameObject);
        EngineHost.RegisterPrefab("UI/LevelUnlock", () => Popup("LevelUnlock", null, "OpenCoinPanel", "VideoUnlock", "OK").gameObject);
        EngineHost.RegisterPrefab("UI/Unlocked Successfully", () => Popup("Unlocked Successfully", null, "OK").gameObject);
        EngineHost.RegisterPrefab("UI/RateUs", () =>
        {
            PopUp p = Popup("RateUs", null, "Later");
            // RateUs sits on the same object as PopUp, so Later goes to PopUp.OnButtonPress while
            // the stars go to RateUs.
            RateUs rate = Add<RateUs>(p.gameObject);
            rate.Stars = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                // Star i+1 passes the text of its number, so Stars[2] passes "3". OnClick.Convert
                // hands that over as text for a string parameter, or parses it with the invariant
                // culture for a primitive one. Each star gets an "On" child that starts inactive.
                rate.Stars[i] = Button("Star" + (i + 1), p.transform, rate, "SetStar", (i + 1).ToString());
                Off(Ui("On", rate.Stars[i].transform));
            }
            return p.gameObject;
        });
        EngineHost.RegisterPrefab("UI/LevelUp", () =>
        {
            // Its OK closes with "BackButton", which shows the HUD again.
            PopUp p = Popup("LevelUp", null);
            // Popup is called with no ids, so OK is the only button, and its argument differs from
            // its name.
            Button("OK", p.transform, p, "OnButtonPress", "BackButton");
            p.XpPopUp = true;
            p.Xp = Label("Xp", p.transform);
            p.CurrentLevel = Label("CurrentLevel", p.transform);
            return p.gameObject;
        });
        EngineHost.RegisterPrefab("UI/MissionBriefing", () =>
        {
            // Tagged "PopUp" like the popups but with no PopUp component. Its Ok button calls
            // MissionBriefing's lower-case onButtonPress.
            GameObject g = Ui("MissionBriefing", null, "PopUp");
            MissionBriefing briefing = Add<MissionBriefing>(g);
            briefing.BriefingText = Label("Text", g.transform);
            Button("Ok", g.transform, briefing, "onButtonPress", "Ok");
            return g;
        });
        EngineHost.RegisterPrefab("UI/LevelComplete", () =>
        {
            PopUp p = Popup("LevelComplete", null, "Next", "Restart", "Home");
            p.LevelCompletePopup = true;
            // Found by name among the children Popup just made; it exists because "Next" is among
            // the ids passed above.
            p.NextButton = p.transform.FindChild("Next").gameObject;
            return p.gameObject;
        });

        EngineHost.RegisterPrefab("UIPrefabs/Player1", HudCard);
        // A bare UI object carrying only an Image.
        EngineHost.RegisterPrefab("UIPrefabs/Cub", () => Add<Image>(Ui("Cub")).gameObject);
        EngineHost.RegisterPrefab("UIPrefabs/EnemyHealthBar", () =>
        {
            // The billboard is on the root. HealthSystem is on the Bar child, with a fill image
            // and two point images, Point1 then Point2.
            GameObject g = Ui("EnemyHealthBar");
            Add<CameraFacingBillboard>(g);
            GameObject bar = Ui("Bar", g.transform);
            HealthSystem health = Add<HealthSystem>(bar);
            health.HealthBarFillImage = Add<Image>(Ui("Fill", bar.transform));
            health.Points = new[] { Add<Image>(Ui("Point1", bar.transform)), Add<Image>(Ui("Point2", bar.transform)) };
            return g;
        });
        EngineHost.RegisterPrefab("UIPrefabs/ElectricTarget", () =>
        {
            // Button is given no target here, so it adds no OnClick. The Click after the tag adds
            // the only one, calling OnTargetPress on the component just added; both target prefabs
            // are built this way and differ only in name and script.
            GameObject g = Button("ElectricTarget", null);
            g.tag = "Target";
            Click(g, Add<ElectricAttakMarkTarget>(g), "OnTargetPress");
            return g;
        });
        EngineHost.RegisterPrefab("UIPrefabs/PowerAttackTarget", () =>
        {
            GameObject g = Button("PowerAttackTarget", null);
            g.tag = "Target";
            Click(g, Add<PowerAttackTarget>(g), "OnTargetPress");
            return g;
        });

        // Only the three player dogs pass leader true. The partners are tagged "PlayerPartner",
        // and of them only WolfFemalePartner is female.
        EngineHost.RegisterPrefab("Prefabs/Player_Dalmation_Dog", () => Dog("Player_Dalmation_Dog", "Player", true, false));
        EngineHost.RegisterPrefab("Prefabs/Player_Sheep_Dog", () => Dog("Player_Sheep_Dog", "Player", true, false));
        EngineHost.RegisterPrefab("Prefabs/Player_German_Dog", () => Dog("Player_German_Dog", "Player", true, false));
        EngineHost.RegisterPrefab("WolfPrefabsRagdoll/WolfMalePartner", () => Dog("WolfMalePartner", "PlayerPartner", false, false));
        EngineHost.RegisterPrefab("WolfPrefabsRagdoll/WolfFemalePartner", () => Dog("WolfFemalePartner", "PlayerPartner", false, true));
        EngineHost.RegisterPrefab("WolfPrefabsRagdoll/Cub", () =>
        {
            // A pack member not led by the player: its HUD card reads its Controller.
            GameObject g = Obj("Cub", null, "Cub");
            // The area name matches the "Cub Area" trigger that GameScene places.
            Add<Cub>(g).WalkAreaName = "Cub Area";
            // The cub's Controller has Health 50 and speed 3, and gets no damge, WalkSpeed or
            // SprintSpeed here. Its BehaviorTree is on the same object.
            Controller c = Add<Controller>(g);
            c.Health = 50;
            c.speed = 3;
            c.PartnerAI = Add<BehaviorTree>(g);
            Add<PlayerStatsSystem>(g).isCub = true;
            Add<Animator>(g);
            Add<NavMeshAgent>(g);
            Add<CapsuleCollider>(g);
            Add<Rigidbody>(g).isKinematic = true;
            return g;
        });
        // Each kind gets its own path, such as "WolfPrefabsRagdoll/Cat". The fresh per-pass
        // variable keeps each kind for its lambda, and the enemy is built at the origin with no
        // parent and named after its kind.
        foreach (string kind in Kinds)
        {
            EngineHost.RegisterPrefab("WolfPrefabsRagdoll/" + kind, () => Enemy(kind, null, Vector3.zero));
        }
    }

    /// <summary>
    /// Builds a "PopUp"-tagged UI object with a PopUp component and one child button per id, in the
    /// given order. Each button's name is also the text its OnClick passes to OnButtonPress. With
    /// no ids the popup has no buttons, and the caller adds its own.
    /// </summary>
    static PopUp Popup(string name, Transform parent, params string[] buttons)
    {
        GameObject g = Ui(name, parent, "PopUp");
        PopUp popUp = Add<PopUp>(g);
        foreach (string id in buttons)
        {
            Button(id, g.transform, popUp, "OnButtonPress", id);
        }
        return popUp;
    }

    static GameObject SoundManagerPrefab()
    {
        GameObject g = Obj("SoundManager", null, "SoundManager");
        SoundManager sound = Add<SoundManager>(g);
        // GetFields with no flags lists the public fields. Each one of type AudioClip gets a clip
        // named after the field, made of 44100 samples in one channel at 44100 Hz, so one second
        // long. Fields of other types are left as they are.
        foreach (FieldInfo f in typeof(SoundManager).GetFields())
        {
            if (f.FieldType == typeof(AudioClip))
            {
                f.SetValue(sound, AudioClip.Create(f.Name, 44100, 1, 44100, false));
            }
        }
        // Four separate AudioSources, each on its own child object.
        sound.gamePlayEffectsSource = Add<AudioSource>(Obj("GamePlayEffectsSource", g.transform));
        sound.EffectsSource = Add<AudioSource>(Obj("EffectsSource", g.transform));
        sound.RunAudioSource = Add<AudioSource>(Obj("RunSource", g.transform));
        sound.BackgroundSoundSource = Add<AudioSource>(Obj("Music", g.transform));
        return g;
    }

    // ---- the menu's screens ----

    static GameObject MainMenuScreen()
    {
        // Tagged "InGameHud". isMainMenu marks this MainMenu as the menu screen's, unlike those on
        // the other screens.
        GameObject g = Ui("Main Menu", null, "InGameHud");
        MainMenu menu = Add<MainMenu>(g);
        menu.isMainMenu = true;
        menu.Cash = Label("Cash", g.transform);
        foreach (string id in new[] { "Play", "Settings", "MoreGames", "facebook", "twitter" })
        {
            Button(id, g.transform, menu, "MainMenuButtonPress", id);
        }
        // The target is the Object that Resources.Load returns for the registered RatePopUp.
        // "Instantiate" is the one method name OnClick does not look up: it copies Target instead.
        // The load runs when this builder runs, which is after RegisterPrefabs has finished.
        Button("RateUs", g.transform, Resources.Load("UI/RatePopUp"), "Instantiate");
        return g;
    }

    static GameObject ModeSelectionScreen()
    {
        GameObject g = Ui("ModeSelection", null, "InGameHud");
        MainMenu menu = Add<MainMenu>(g);
        // Every id here goes to MainMenu.MainMenuButtonPress with the id as its argument.
        foreach (string id in new[] { "CareerMode", "FreeMode", "LoadCurrentLevel", "ModeSelectionBack" })
        {
            Button(id, g.transform, menu, "MainMenuButtonPress", id);
        }
        return g;
    }

    // 24 level buttons named by their number, each with its Lock (over it while locked) and Glow.
    static GameObject LevelSelectionScreen()
    {
        GameObject g = Ui("LevelSelection", null, "InGameHud");
        MainMenu menu = Add<MainMenu>(g);
        LoadLevelManager levels = Add<LoadLevelManager>(g);
        GameObject scroll = Ui("Levels", g.transform);
        levels.VerticalScrollRect = Add<ScrollRect>(scroll);
        // The first level sits at x 0 and each next one 150 further on. The last, index 23, is
        // therefore at 150 * 23 = 3450, the value LastPosition holds.
        levels.LastPosition = 150 * 23;
        levels.LevelsArray = new RectTransform[24];
        for (int i = 0; i < 24; i++)
        {
            string number = (i + 1).ToString();
            // Each level button gets two OnClicks. The first passes its number, such as "7", to
            // SetCurrentCareerLevel, and the second asks MainMenuButtonPress to load the current
            // level, so the level is set before it is loaded when entries run in the order added.
            GameObject level = Button(number, scroll.transform, menu, "SetCurrentCareerLevel", number);
            Click(level, menu, "MainMenuButtonPress", "LoadCurrentLevel");
            levels.LevelsArray[i] = (RectTransform)level.transform;
            levels.LevelsArray[i].anchoredPosition = new Vector2(150 * i, 0);
            // The Lock child is itself a button routed to LoadLevelManager.OnLockPress. Glow
            // starts inactive.
            Button("Lock", level.transform, levels, "OnLockPress", "Lock");
            Off(Ui("Glow", level.transform));
        }
        Button("CareerModeBack", g.transform, menu, "MainMenuButtonPress", "CareerModeBack");
        return g;
    }

    // The dog cards on a three-slot carousel: Card1 in the centre, Card2 right, Card3 left.
    static GameObject PlayerSelectionScreen()
    {
        GameObject g = Ui("PlayerSelection", null, "InGameHud");
        MainMenu menu = Add<MainMenu>(g);
        PlayerSelctionSystem cards = Add<PlayerSelctionSystem>(g);
        PlayerSelectionUI carousel = Add<PlayerSelectionUI>(g);
        cards.CurrencyText = Label("Gems", g.transform);
        // A local function closed over g that makes a named slot child at the given x.
        RectTransform Slot(string name, float x)
        {
            RectTransform t = (RectTransform)Ui(name, g.transform).transform;
            t.anchoredPosition = new Vector2(x, 0);
            return t;
        }
        carousel.Position1 = Slot("Position1", -400);
        carousel.Position2 = Slot("Position2", 0);
        carousel.Position3 = Slot("Position3", 400);
        // This sets the cards' starting slots: Card1 takes Position2 (x 0), Card2 takes Position3
        // (x 400) and Card3 takes Position1 (x -400).
        RectTransform[] slots = { carousel.Position2, carousel.Position3, carousel.Position1 };
        carousel.AllCards = new PlayerSelectionUI.Cards[3];
        for (int n = 1; n <= 3; n++)
        {
            GameObject card = Ui("Card" + n, g.transform);
            RectTransform rect = (RectTransform)card.transform;
            rect.anchoredPosition = slots[n - 1].anchoredPosition;
            CanvasGroup group = Add<CanvasGroup>(card);
            // Only the centre card starts at full size. The side cards are at alpha 0.6, not
            // interactable, and at 0.8 scale.
            if (n > 1)
            {
                group.alpha = 0.6f;
                group.interactable = false;
                rect.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            carousel.AllCards[n - 1] = new PlayerSelectionUI.Cards { CardImage = Add<Image>(card), CurrentPosition = rect };
            GameObject gems = Button("UnlockWithGems", card.transform);
            GameObject video = Button("UnlockWithVideo", card.transform);
            // Card1's unlock buttons get no OnClick. Card2 passes "Player2" and "VideoCard1", and
            // Card3 passes "Player3" and "VideoCard2".
            if (n > 1)
            {
                Click(gems, cards, "PurchaseWithCoin", "Player" + n);
                Click(video, cards, "OnButtonPress", "VideoCard" + (n - 1));
            }
            // Every card's Play button starts inactive and passes "Card1", "Card2" or "Card3".
            Off(Button("Play", card.transform, cards, "OnButtonPress", "Card" + n));
        }
        // Looked up after the loop, because the cards exist only once it has run.
        cards.Card1 = g.transform.FindChild("Card1").gameObject;
        cards.Card2 = g.transform.FindChild("Card2").gameObject;
        cards.Card3 = g.transform.FindChild("Card3").gameObject;
        // MoveLeft and MoveRight are called with no argument.
        Button("Left", g.transform, carousel, "MoveLeft");
        Button("Right", g.transform, carousel, "MoveRight");
        Button("PlayerSelectioBack", g.transform, menu, "MainMenuButtonPress", "PlayerSelectioBack");
        return g;
    }

    // The menu's settings popup: the On/Off button shown names the current state; a touch sets the other.
    static GameObject SettingsPopup()
    {
        PopUp p = Popup("Settings", null, "OK");
        p.SettingPanel = true;
        // Each switch passes the other state's name to OnButtonPress, so SoundOn passes
        // "SoundOff".
        GameObject Switch(string id) => Button(id, p.transform, p, "OnButtonPress", Other(id));
        p.SoundOn = Switch("SoundOn");
        p.SoundOff = Switch("SoundOff");
        p.MusicOn = Switch("MusicOn");
        p.MusicOff = Switch("MusicOff");
        // Toggle adds two more OnClicks to each switch after its OnButtonPress one. A touch on
        // SoundOn hides SoundOn and shows SoundOff, and the reverse happens for SoundOff. Both
        // switches of each pair start active here.
        Toggle(p.SoundOn, p.SoundOff);
        Toggle(p.MusicOn, p.MusicOff);
        return p.gameObject;
    }

    // ---- the gameplay's animals and HUD card ----

    // A dog: the player's (leader) or a partner, with the children the scripts find.
    static GameObject Dog(string name, string tag, bool leader, bool female)
    {
        GameObject g = Obj(name, null, tag);
        Controller c = Add<Controller>(g);
        c.isActive = leader;
        c.isFemale = female;
        c.Health = 100;
        c.speed = 5;
        c.damge = 10;
        c.WalkSpeed = 3;
        c.SprintSpeed = 6;
        // The BehaviorTree, the NavMeshAgent and a kinematic Rigidbody are on only for a partner,
        // and the NavMeshObstacle only for the leader. Each dog therefore has exactly one of agent
        // and obstacle enabled.
        c.PartnerAI = Add<BehaviorTree>(g);
        c.PartnerAI.enabled = !leader;
        Add<PlayerCollisionSystem>(g);
        Add<PlayerStatsSystem>(g).isActivePlayer = leader;
        Add<Animator>(g);
        Add<Rigidbody>(g).isKinematic = !leader;
        Add<CapsuleCollider>(g);
        Add<NavMeshAgent>(g).enabled = !leader;
        Add<NavMeshObstacle>(g).enabled = leader;
        // Marker children sit at fixed local offsets: FollowTarget 1 up, BloodPoint 0.5 up and 0.8
        // ahead, MatePosition 1 behind, DragPoint ahead, and PointA, PointB and PointC at 1 to the
        // left, right and ahead.
        Obj("FollowTarget", g.transform, null, new Vector3(0, 1, 0));
        Obj("BloodPoint", g.transform, null, new Vector3(0, 0.5f, 0.8f));
        Obj("MatePosition", g.transform, null, new Vector3(0, 0, -1));
        Obj("DragPoint", g.transform, null, new Vector3(0, 0.3f, 1));
        Obj("PointA", g.transform, null, new Vector3(-1, 0, 0));
        Obj("PointB", g.transform, null, new Vector3(1, 0, 0));
        Obj("PointC", g.transform, null, new Vector3(0, 0, 1));
        // foot carries a ParticleSystem and a dust child with its own. WaterEffect, ColorCamera
        // and both effects start inactive, and the two effect objects are kept on the Controller.
        GameObject foot = Obj("foot", g.transform);
        Add<ParticleSystem>(foot);
        Add<ParticleSystem>(Obj("dust", foot.transform));
        Off(Obj("WaterEffect", g.transform));
        Off(Obj("ColorCamera", g.transform));
        Add<SkinnedMeshRenderer>(Obj("wolf_Wolf_polySurface1", g.transform));
        c.PeeEffect = Off(Obj("PeeEffect", g.transform));
        c.MateEffect = Off(Obj("MateEffect", g.transform));
        return g;
    }

    // A pack member's HUD card: a touch makes it the leader; it can be renamed or sent away.
    static GameObject HudCard()
    {
        // The card's root is itself a button with no target. Its only OnClick is the one added
        // below, which calls OnButtonPress with no argument.
        GameObject g = Button("Player1", null);
        PlayerHealthSystem card = Add<PlayerHealthSystem>(g);
        Click(g, card, "OnButtonPress");
        card.LionName = Label("Name", g.transform);
        card.DeathTimerText = Label("DeathTimer", g.transform);
        Add<InputField>(Ui("NameField", g.transform));
        // Rename runs ChangeName with "NameField", then SaveData. If ChangeName takes an object,
        // OnClick resolves the name by searching from the Rename button up through its parents, so
        // it reaches this card's own NameField before any other card's.
        GameObject rename = Button("Rename", g.transform, card, "ChangeName", "NameField");
        Click(rename, card, "SaveData");
        // Remove calls RemoveFromClan with no argument.
        Button("Remove", g.transform, card, "RemoveFromClan");
        return g;
    }
}
