/*
 * Builds every scene's objects in code and hands each builder to EngineLoop under its scene name,
 * so a scene load runs the matching Build method. RegisterAll must run before PlayIntro. PlayIntro
 * loads index 0, then calls the logo's clip events by hand until the main menu loads. Each builder
 * is put together from a few helpers: Panel makes a RectTransform object, Label and Button add
 * Text or Button to one, Prefab passes a finished object through EngineLoop.MakePrefab, and Clip
 * makes silent clips of a given length. Fields that the scripts would get from the inspector are
 * assigned right after each object is made.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine host's part: builds in code the objects each scene holds, with the fields the inspector sets and the
/// buttons' OnClick lists, and registers the scenes in build order.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each entry becomes a scene named with a Scene suffix, so SchoolYard gives SchoolYardScene,
    /// registered in this order between the main menu and InAppScene.
    /// </summary>
    public static readonly string[] Locations = { "BedRoom", "SchoolYard", "Classroom", "Cafeteria", "Hallway", "Bathroom", "Office", "Recess", "Closet", "Lair", "KostyaCave" };

    public static void RegisterAll()
    {
        // Registration order is the build order, so LogoScene comes first and is the scene
        // PlayIntro's LoadScene(0) loads.
        EngineLoop.RegisterScene("LogoScene", BuildLogo);
        EngineLoop.RegisterScene("MainMenuScene", BuildMainMenu);
        foreach (var location in Locations)
        {
            // Each lambda captures this per-iteration copy, so every scene's builder gets its own
            // location name.
            string name = location;
            EngineLoop.RegisterScene(name + "Scene", () => BuildLocation(name));
        }
        EngineLoop.RegisterScene("InAppScene", BuildInApp);
    }

    /// <summary>Loads the first scene and plays the intro clip's events in order, which ends in the main menu.</summary>
    public static void PlayIntro()
    {
        SceneManager.LoadScene(0);
        // The load takes place when a frame ends, so frames are run before the logo's objects can
        // be found.
        EngineLoop.RunFrames(2);
        var logo = UnityEngine.Object.FindObjectOfType<LogoAnimation>();
        // Move, Kick, Idle and LoadNewScene are called in that order with one simulated second
        // between them, the calls the intro clip makes as events.
        logo.Move();
        EngineLoop.RunSeconds(1);
        logo.Kick();
        EngineLoop.RunSeconds(1);
        logo.Idle();
        EngineLoop.RunSeconds(1);
        logo.LoadNewScene();
        // Five frames give the main-menu load time to happen before Program prints the scene.
        EngineLoop.RunFrames(5);
    }

    static void BuildLogo()
    {
        Camera();
        // GameControllers is built only here and in the main menu; location and in-app scenes make
        // none and reach it through GameControllers.instance.
        Controllers();
        var logo = new GameObject("Logo", typeof(LogoAnimation), typeof(AudioSource)).GetComponent<LogoAnimation>();
        new GameObject("DIED").transform.SetParent(logo.transform);
        string[] npcs = { "Teacher", "Ellie", "Sasha", "Yulia", "Dima", "Eric", "Kostya" };
        logo.NPCs = new GameObject[npcs.Length];
        // The seven NPCs go through EngineLoop.MakePrefab and are stored as prefabs, while player,
        // principal and monster are the objects Character built.
        for (int i = 0; i < npcs.Length; i++)
            logo.NPCs[i] = EngineLoop.MakePrefab(Character(npcs[i], typeof(CharactersManager)).gameObject);
        logo.player = Character("General", typeof(CharactersManager));
        // PrincipalManager and MonsterManager must derive from CharactersManager, since Character
        // casts the component it adds to that type.
        logo.principal = Character("Principal", typeof(PrincipalManager));
        logo.monster = Character("Monstermon", typeof(MonsterManager));
    }

    static void BuildMainMenu()
    {
        Camera();
        Controllers();
        var menu = new GameObject("MainMenu", typeof(MainMenuManager), typeof(AudioSource)).GetComponent<MainMenuManager>();
        Transform canvas = Panel("Canvas", null).transform;
        menu.pausePanel = Panel("Menu", canvas);
        Transform buttons = menu.pausePanel.transform;
        Button("Start", buttons, "start_game_text", menu.StartGame);
        Button("Hints", buttons, "hints_text", () => menu.ShowHints(true));
        // Both toggles use a child named Label and give no text, so their labels read SoundButton
        // and MusicButton.
        menu.soundButton = Button("SoundButton", buttons, "Label", menu.SetSoundLevel).gameObject;
        menu.musicButton = Button("MusicButton", buttons, "Label", menu.SetMusicLevel).gameObject;
        Button("MoreGames", buttons, "more_games_text", menu.MoreGames);
        Button("Donate", buttons, "donate_text", () => GameControllers.instance.ToDonaterInAppSceneLoad());
        var multiLang = menu.gameObject.AddComponent<MultiLang>();
        // Listeners run in the order they are added: the options panel shows first, then
        // MultiLang.LoadLang runs. The lambda reads menu.optionsPanel only when clicked, so
        // assigning that field below is soon enough.
        Button("Options", buttons, "options_text", () => menu.optionsPanel.SetActive(true)).onClick.AddListener(multiLang.LoadLang);
        // Exit works the same way: the exit panel shows, then menu.LoadLanguage runs. exitPanel is
        // read at click time and assigned below.
        Button("Exit", buttons, "exit_text", () => menu.exitPanel.SetActive(true)).onClick.AddListener(menu.LoadLanguage);
        // Options, Exit Panel and the hint panel start inactive; the Menu panel and Hint Unlocked
        // start active.
        menu.optionsPanel = Panel("Options", canvas, false);
        Label("options_text", menu.optionsPanel.transform);
        Button("Back", menu.optionsPanel.transform, "back_text", () => menu.optionsPanel.SetActive(false));
        menu.exitPanel = Panel("Exit Panel", canvas, false);
        Label("exit_question_text", menu.exitPanel.transform);
        Button("Yes", menu.exitPanel.transform, "yes_text", menu.ExitGame);
        Button("No", menu.exitPanel.transform, "no_text", () => menu.exitPanel.SetActive(false));
        // HintPanel returns the panel and hands back its Content object and Hint Title text
        // through the out parameters, filling three menu fields in one call.
        menu.hintPanel = HintPanel(canvas, () => menu.ShowHints(false), out menu.hintContent, out menu.hintText);
        menu.hintCharacterPrefab = HintCharacterPrefab();
        menu.hintPrefab = HintPrefab();
        menu.hintUnlocked = Panel("Hint Unlocked", canvas);
        menu.hintUnlocked.AddComponent<Animator>();
    }

    static void BuildLocation(string location)
    {
        Camera();
        // Every location scene gets the same HUD, pause, dialog, game-over, end-of-day, hint and
        // planner panels; only BedRoom adds objects of its own.
        var game = new GameObject("GameManager", typeof(GameManager), typeof(AudioSource)).GetComponent<GameManager>();
        game.clickOnUi = Clip("click", 0.1f);
        game.notCompleteAction = Clip("notComplete", 0.3f);
        game.completeAction = Clip("complete", 0.3f);
        game.buyCompleteAction = Clip("buyComplete", 0.3f);
        game.bell = Clip("bell", 1f);
        // No field points to this SpriteRenderer object; game.background is the Cover Image under
        // the canvas.
        new GameObject("Background", typeof(SpriteRenderer));
        Transform canvas = Panel("Canvas", null).transform;
        game.background = Panel("Cover", canvas).AddComponent<Image>();

        game.gamePanel = Panel("Game Panel", canvas);
        Transform gamePanel = game.gamePanel.transform;
        game.arrowsPanel = Panel("Arrows", gamePanel);
        // Program.Press finds these arrows by lowercasing their names and comparing them with
        // left, right, up or down, so renaming them breaks press commands. A click starts movement
        // on one axis, and Press stops it with MoveCharacterByX(0) or MoveCharacterByY(0).
        Button("Left", game.arrowsPanel.transform, "Label", () => game.MoveCharacterByX(-1), "<");
        Button("Right", game.arrowsPanel.transform, "Label", () => game.MoveCharacterByX(1), ">");
        Button("Up", game.arrowsPanel.transform, "Label", () => game.MoveCharacterByY(1), "^");
        Button("Down", game.arrowsPanel.transform, "Label", () => game.MoveCharacterByY(-1), "v");
        game.stickImage = Panel("Stick", game.arrowsPanel.transform).AddComponent<Image>();
        // Four pressed-stick sprites in the order right, left, up, down, plus stick_off for the
        // released stick.
        game.stickOn = new[] { new Sprite { name = "stick_right" }, new Sprite { name = "stick_left" }, new Sprite { name = "stick_up" }, new Sprite { name = "stick_down" } };
        game.stickOff = new Sprite { name = "stick_off" };
        game.moneyText = Label("Money Text", gamePanel);
        game.candyBlock = Panel("Candies", gamePanel).transform;
        game.invertoryPanel = Panel("Inventory", gamePanel).transform;
        Button("Pause", gamePanel, "Label", () => game.Pause(true), "||");
        game.candyPrefab = Prefab("Candy", typeof(Image), typeof(Button)).GetComponent<Image>();
        game.invertoryObjectPrefab = Prefab("Item", typeof(Image));

        game.pausePanel = Panel("Pause Panel", canvas);
        Transform pause = game.pausePanel.transform;
        Button("Resume", pause, "resume_text", () => game.Pause(false));
        Button("Hints", pause, "hints_text", () => game.ShowHints(true));
        Button("Planner", pause, "planner_text", () => game.ShowPlanner(true));
        Button("ToMenu", pause, "to_menu_text", game.ToMainMenu);
        Button("Shop", pause, "shop_text", () => GameControllers.instance.ToInAppSceneLoad());
        // No action is passed, so the Button gets no listener here. The IAPButton on the same
        // object supplies the purchase, and a completed one calls game.OnPurchaseMoney.
        var buyMoney = Button("BuyMoney", pause, "buy_money_text", null).gameObject.AddComponent<IAPButton>();
        buyMoney.productId = "buy_money";
        buyMoney.onPurchaseComplete.AddListener(game.OnPurchaseMoney);
        game.optionPanel = Panel("Option Panel", canvas);
        // GameManager.Init reads the toggles' labels after hiding the panels, so they stand outside them.
        Transform settings = Panel("Sound Settings", canvas).transform;
        game.soundButton = Button("SoundButton", settings, "Label", game.SetSoundLevel).gameObject;
        game.musicButton = Button("MusicButton", settings, "Label", game.SetMusicLevel).gameObject;

        // Only the dialog, hint and planner panels are created inactive; the pause, option,
        // game-over and end-day panels start active.
        game.dialogPanel = Panel("Dialog Panel", canvas, false);
        var dialogText = Panel("Dialog Text", game.dialogPanel.transform);
        dialogText.AddComponent<Text>();
        dialogText.AddComponent<AudioSource>();
        game.dialogText = dialogText.AddComponent<AutoText>();
        game.dialogText.endType = Clip("endType", 0.2f);
        game.dialogHead = Panel("Dialog Head", game.dialogPanel.transform).AddComponent<Image>();
        game.dialogButtonPanel = Panel("Options", game.dialogPanel.transform).transform;
        var option = Prefab("Option", typeof(Button), typeof(Image), typeof(IAPButton));
        // The option prefab's IAPButton is disabled, and PurchaseProduct returns at once while
        // disabled, so clicking a copy asks the store for nothing unless that copy's IAPButton is
        // enabled again.
        option.GetComponent<IAPButton>().enabled = false;
        // HelpImage and ObjectImage start hidden in each option, and the Label child starts with
        // empty text.
        Panel("HelpImage", option.transform, false).AddComponent<Image>();
        Panel("ObjectImage", option.transform, false).AddComponent<Image>();
        Label("Label", option.transform);
        game.dialogButtonPrefab = option;

        game.gameOverPanel = Panel("Game Over Panel", canvas);
        Label("game_over_text", game.gameOverPanel.transform);
        game.gameOverText = Label("Game Over Text", game.gameOverPanel.transform);
        Button("RestartLocation", game.gameOverPanel.transform, "restart_location_text", game.RestartLocation);
        Button("RestartDay", game.gameOverPanel.transform, "restart_day_text", game.RestartDay);
        Button("ToMenu", game.gameOverPanel.transform, "to_menu_text", game.ToMainMenu);

        game.endDayPanel = Panel("End Day Panel", canvas);
        Label("end_day_text", game.endDayPanel.transform);
        game.worthPanel = Panel("Worth", game.endDayPanel.transform).transform;
        // The first listener shows a Chartboost ad and the second starts the new day, in that
        // order. Program waits a quarter of a second after every click, which covers the ad and
        // the reload.
        Button("NewDay", game.endDayPanel.transform, "new_day_text", () => GameControllers.instance.ShowAdsChartboost()).onClick.AddListener(game.NewDay);
        game.worthPrefab = Prefab("Worth Item", typeof(Image));
        Label("new", game.worthPrefab.transform).text = "new";
        // The new marker gets its text while active and is then hidden, so each copy of the worth
        // prefab starts with it off. Find depends on the label's name, new.
        game.worthPrefab.transform.Find("new").gameObject.SetActive(false);

        game.hintPanel = HintPanel(canvas, () => game.ShowHints(false), out game.hintContent, out game.hintText);
        game.hintCharacterPrefab = HintCharacterPrefab();
        game.hintPrefab = HintPrefab();
        game.hintUnlocked = Panel("Hint Unlocked", canvas);
        game.hintUnlocked.AddComponent<Animator>();

        game.plannerPanel = Panel("Planner Panel", canvas, false);
        Panel("Plans", game.plannerPanel.transform);
        Button("Back", game.plannerPanel.transform, "Label", () => game.ShowPlanner(false), "Back");
        game.plannerPrefab = Prefab("Plan", typeof(Image));
        Label("Plan Text", game.plannerPrefab.transform);

        // Every location builds the money-box panel, but only BedRoom connects it to a MoneyBox.
        var moneyBoxPanel = Panel("MoneyBox Panel", canvas);
        Label("MoneyBox Text", moneyBoxPanel.transform);

        Player();

        if (location == "BedRoom")
            BedRoom(moneyBoxPanel);
    }

    static void BedRoom(GameObject moneyBoxPanel)
    {
        var bedRoom = new GameObject("BedRoom", typeof(BedRoomManager)).GetComponent<BedRoomManager>();
        bedRoom.circle = new GameObject("Circle").transform;
        var card = Prefab("Card", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(InteractiveManager));
        // Tag and isUnlockObject are set on the prefab, so every card made from it carries them.
        card.tag = "Interactive";
        card.GetComponent<InteractiveManager>().isUnlockObject = true;
        bedRoom.cardPrefab = card;

        // The exit to school sits 5 units right of the player's start at (0, 1.5), and the money
        // box sits 5 units left, at the same height.
        Interactive("GoToSchool", new Vector3(5, 1.5f, 0));

        var moneyBox = new GameObject("MoneyBox Stand", typeof(MoneyBox), typeof(AudioSource)).GetComponent<MoneyBox>();
        moneyBox.openMoneyBox = Clip("openMoneyBox", 0.3f);
        moneyBox.closeMoneyBox = Clip("closeMoneyBox", 0.3f);
        moneyBox.moneyBox = moneyBoxPanel;
        // Found by the name Label gave it in BuildLocation. If either name changes, Find returns
        // null and the GetComponent call throws.
        moneyBox.moneyInMoneyBoxText = moneyBoxPanel.transform.Find("MoneyBox Text").GetComponent<Text>();
        // The collider the player meets is a child of the stand, not the stand itself.
        Interactive("MoneyBox", new Vector3(-5, 1.5f, 0)).transform.SetParent(moneyBox.transform);
        // These labels are literal: +0.5, -0.5 and OK.
        Button("Take", moneyBoxPanel.transform, "Label", moneyBox.TakeMoreMoney, "+0.5");
        Button("Give", moneyBoxPanel.transform, "Label", moneyBox.GiveMoreMoney, "-0.5");
        Button("Done", moneyBoxPanel.transform, "Label", moneyBox.CompleteAction, "OK");
    }

    static void BuildInApp()
    {
        Camera();
        // The in-app scene holds only a camera and a Back button. No GameControllers is built
        // here, so the button relies on GameControllers.instance already being set.
        Button("Back", Panel("Canvas", null).transform, "Label", () => GameControllers.instance.ToLastScene());
    }

    /// <summary>An object the player can meet: a collider, tagged Interactive, with its dialog by name.</summary>
    public static InteractiveManager Interactive(string name, Vector3 position)
    {
        var gameObject = new GameObject(name, typeof(BoxCollider2D), typeof(InteractiveManager));
        gameObject.tag = "Interactive";
        gameObject.transform.position = position;
        return gameObject.GetComponent<InteractiveManager>();
    }

    /// <summary>A character: sprites under Neck/Head, an Animator, a body and a collider.</summary>
    public static CharactersManager Character(string name, Type manager)
    {
        // The head sprite is loaded from Resources at Sprites/Heroes/<name>/Head, for example
        // Sprites/Heroes/Ellie/Head for Ellie.
        var character = new GameObject(name, typeof(Animator), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource));
        var neck = new GameObject("Neck");
        neck.transform.SetParent(character.transform);
        var head = new GameObject("Head", typeof(SpriteRenderer));
        head.transform.SetParent(neck.transform);
        head.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Heroes/" + name + "/Head");
        // AddComponent returns a Component, and the cast throws InvalidCastException unless the
        // given type is CharactersManager or derives from it.
        return (CharactersManager)character.AddComponent(manager);
    }

    static void Player()
    {
        var general = Character("General", typeof(GeneralManager));
        // Tagged Player and placed at (0, 1.5), the height of the BedRoom interactives.
        general.tag = "Player";
        general.transform.position = new Vector3(0, 1.5f, 0);
        var player = general.gameObject.AddComponent<CharactersController>();
        player.showBaloon = Clip("showBaloon", 0.2f);
        player.slop = Clip("slop", 0.5f);
        player.knock = Clip("knock", 0.5f);
        // Program.Tap looks up the Message tag to aim its touch at the speech bubble, so the tag
        // must stay. The bubble's collider is a trigger, and its local position is 1.5 units up.
        player.messagePrefab = Prefab("Message", typeof(SpriteRenderer), typeof(BoxCollider2D));
        player.messagePrefab.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "message" };
        player.messagePrefab.tag = "Message";
        player.messagePrefab.GetComponent<BoxCollider2D>().isTrigger = true;
        player.messagePrefab.transform.localPosition = new Vector3(0, 1.5f, 0);
        player.bloodPrefab = Prefab("Blood", typeof(SpriteRenderer));
        player.bloodPrefab.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "blood" };
    }

    static void Controllers()
    {
        var controllers = new GameObject("GameControllers", typeof(GameControllers), typeof(AudioSource)).GetComponent<GameControllers>();
        // Each track is 90 s of silence at 44100 Hz, 3,969,000 samples; the death clip is 10 s.
        controllers.music = new[] { Clip("track0", 90), Clip("track1", 90), Clip("track2", 90) };
        controllers.deathMusic = Clip("death", 10);
        // A bare mixer named Master, with no exposed parameters set yet.
        controllers.masterMixer = new AudioMixer { name = "Master" };
    }

    static void Camera()
    {
        var camera = new GameObject("Main Camera", typeof(Camera));
        // Camera.main finds the MainCamera tag, and Program.Tap uses Camera.main to turn the
        // bubble's position into screen space. At z -10 the camera sits in front of objects placed
        // at z 0.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
    }

    static GameObject HintPanel(Transform canvas, UnityAction close, out GameObject content, out Text title)
    {
        // The hint panel starts hidden, and the close action is its Back button's only listener.
        var panel = Panel("Hint Panel", canvas, false);
        Panel("Characters", panel.transform);
        content = Panel("Content", panel.transform);
        title = Label("Hint Title", panel.transform);
        Button("Back", panel.transform, "Label", close, "Back");
        return panel;
    }

    static GameObject HintCharacterPrefab()
    {
        var character = Prefab("Hint Character", typeof(Button), typeof(Image));
        Panel("Character Image", character.transform).AddComponent<Image>();
        return character;
    }

    static GameObject HintPrefab()
    {
        var hint = Prefab("Hint", typeof(Button), typeof(Image));
        Label("Number Text", hint.transform);
        Label("Hint Text", hint.transform);
        Panel("Watch", hint.transform).AddComponent<Image>();
        return hint;
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        // RectTransform is added at creation, then each given component in order. The finished
        // object goes through EngineLoop.MakePrefab, and callers use the object it returns.
        var prefab = new GameObject(name, typeof(RectTransform));
        foreach (var component in components)
            prefab.AddComponent(component);
        return EngineLoop.MakePrefab(prefab);
    }

    static GameObject Panel(string name, Transform parent, bool active = true)
    {
        var panel = new GameObject(name, typeof(RectTransform));
        // With a null parent the panel stays at the scene root, as each Canvas does.
        if (parent != null)
            panel.transform.SetParent(parent);
        // Activity is set after parenting; pass false for panels a script shows later.
        panel.SetActive(active);
        return panel;
    }

    static Text Label(string name, Transform parent)
    {
        return Panel(name, parent).AddComponent<Text>();
    }

    /// <summary>A button with a child label; a label named by a language key is translated by the game.</summary>
    static Button Button(string name, Transform parent, string label, UnityAction onClick, string text = null)
    {
        var button = Panel(name, parent).AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        // Only a label named Label gets text: the given text, or else the button's name. So Back
        // with no text shows Back, and Left with < shows <. A label named by a language key starts
        // empty, and Program.Print then falls back to the button's name.
        Label(label, button.transform).text = label == "Label" ? text ?? name : string.Empty;
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    static AudioClip Clip(string name, float seconds)
    {
        // Mono, 44100 Hz, not streamed. The sample count is seconds times 44100, truncated, so 0.5
        // s gives 22050.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }
}
