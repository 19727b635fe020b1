/*
 * Runs the in-scene game flow for one location: the UI panels, the dialog choices, the hints, the
 * planner, and the pause, game-over and end-of-day screens. Start records the component in the
 * static instance field, finds the player's CharactersController and runs Init. Init resets the
 * panels, snapshots inventory and currency, loads every interactive's dialog and hides characters
 * and retags doors for the current location. After that, ClickOnMessage opens a dialog through
 * ShowDialogWindow and UpdateDialog, and SelectDialog pays an option's costs and then either moves
 * to the next node or closes. The shared gameState field (GAME, DIALOG, GAME_OVER) decides how
 * clicks and per-frame checks behave.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

#pragma warning disable 0649
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so any code that reads it before this component's Start
    /// has run sees null.
    /// </summary>
    public static GameManager instance = null;

    /// <summary>
    /// Found once in Start. Movement, ClickOnMessage and every dialog method dereference it, so the
    /// scene must contain a CharactersController.
    /// </summary>
    private CharactersController character = null;

    /// <summary>
    /// GAME lets ClickOnMessage start interactions and lets Update run its zero-fruit check. DIALOG
    /// sends clicks to the dialog-closing branch. GAME_OVER, set by GameOver and EndDay, blocks
    /// both.
    /// </summary>
    public GameState gameState = GameState.GAME;

    public Image background;

    /// <summary>
    /// Latch that makes the zero-fruit reaction in Update (the bell, and the Closet kill) fire only
    /// once per scene load.
    /// </summary>
    private bool called = false;

    [Header("Звуки")]
    AudioSource source;
    public AudioClip clickOnUi;
    public AudioClip notCompleteAction;
    public AudioClip completeAction;
    public AudioClip buyCompleteAction;
    public AudioClip bell;

    [Header("Панель паузы")]
    public GameObject optionPanel;
    public GameObject pausePanel;
    public GameObject musicButton;
    public GameObject soundButton;

    [Header("Игровая панель")]
    public GameObject gamePanel;
    public Transform invertoryPanel;
    public GameObject invertoryObjectPrefab;
    public GameObject arrowsPanel;

    public Text moneyText;

    public Transform candyBlock;
    public Image candyPrefab;

    public Image stickImage;
    public Sprite[] stickOn;
    public Sprite stickOff;

    [Header("Диалоги")]
    public GameObject dialogPanel;
    public AutoText dialogText;
    public Image dialogHead;
    public GameObject dialogButtonPrefab;
    public Transform dialogButtonPanel;

    [Header("Поражение")]
    public GameObject gameOverPanel;
    public Text gameOverText;

    [Header("Конец дня")]
    public GameObject endDayPanel;
    public Transform worthPanel;
    public GameObject worthPrefab;

    [Header("Подсказки")]
    public GameObject hintPanel;
    public GameObject hintCharacterPrefab;
    public GameObject hintContent;
    public GameObject hintPrefab;
    public GameObject hintUnlocked;
    public Text hintText;
    
    [Header("Задания")]
    public GameObject plannerPanel;
    public GameObject plannerPrefab;
    
    /// <summary>
    /// Node currently shown. Both SelectDialog and MayShowDialog index its questions list, so it
    /// must be set by UpdateDialog before either runs.
    /// </summary>
    private DialogueNode currentDialog;

    /// <summary>
    /// Kept so that a completed in-app purchase can rebuild the same node with
    /// UpdateDialog(currentDialogID).
    /// </summary>
    private int currentDialogID;

    private void Start()
    {
        instance = this;

        source = GetComponent<AudioSource>();

        character = FindObjectOfType<CharactersController>();

        StartCoroutine(Init());
    }

    /// <summary>
    /// Runs once from Start. It puts the scene into its starting state, waits briefly, wires up
    /// dialogs and inventory, adjusts objects for the location and sub-location, and only then
    /// lifts the background cover.
    /// </summary>
    IEnumerator Init()
    {
        gameState = GameState.GAME;
        GameControllers.instance.LoadAllText();
        gameOverPanel.SetActive(false);
        pausePanel.SetActive(false);
        // GameObject.Find only returns active objects, so this panel is looked up by name while it
        // is still active and is hidden here.
        GameObject.Find("MoneyBox Panel").SetActive(false);
        endDayPanel.SetActive(false);
        optionPanel.SetActive(false);
        hintPanel.SetActive(false);
        // Pause sets timeScale to 0, so the scene may have been left while frozen. This restores
        // normal time for the new scene.
        Time.timeScale = 1;
        // Passing true takes a snapshot of currency and inventory as they were on entering the
        // location. RestartLoc passes false later to roll back to that snapshot.
        GameControllers.instance.valutes.SaveOrRestoreLocation(true);
        GameControllers.instance.inventory.SaveOrRestoreLocation(true);
        // A stored value of -80 selects the "off" label; any other value, including the default 0,
        // selects "on".
        musicButton.GetComponentInChildren<Text>().text = GameControllers.instance.GetWordOfCurrentLanguage(PlayerPrefs.GetInt("music", 0) == -80 ? "music_off_text" : "music_on_text");
        soundButton.GetComponentInChildren<Text>().text = GameControllers.instance.GetWordOfCurrentLanguage(PlayerPrefs.GetInt("sound", 0) == -80 ? "sound_off_text" : "sound_on_text");

        // WaitForSecondsRealtime counts unscaled time, so this delay still ends if timeScale is 0.
        yield return new WaitForSecondsRealtime(Time.deltaTime);

        LoadDialogs();
        UpdateInventory();

        // Удаляем лишних персонажей
        switch (GameControllers.instance.currentLocation)
        {
            // In the Hallway, the location the player came from decides which doors are tagged
            // "Door". ClickOnMessage then treats those doors as exits through DoorManager.
            case "Hallway":

                switch (GameControllers.instance.lastBaseLocation)
                {
                    case "Classroom":
                        GameObject.Find("ClassRoomDoorHallway").tag = "Door";
                        GameObject.Find("JanitorHallwayDoor").tag = "Door";
                        break;
                    case "Cafeteria":
                        GameObject.Find("CafeteriaDoorHallway").tag = "Door";
                        break;
                }

                // Once the EllieHallway mission exists, Ellie is moved 8 units along negative x.
                // Translate defaults to local space.
                if (GameControllers.instance.missions.ContainsKey("EllieHallway"))
                {
                    GameObject.Find("Ellie").transform.Translate(-8f, 0f, 0f);
                }

                break;
            case "Classroom":

                // Sub-locations "1" and "2" remove the same breakfast and distraction objects,
                // while "Lunch" removes the five classmates instead.
                switch (GameControllers.instance.currentLocationSubName)
                {
                    case "1":
                        GameObject.Find("Breakfast").SetActive(false);
                        GameObject.Find("DistractionTrigger1").SetActive(false);
                        GameObject.Find("DistractionTrigger2").SetActive(false);
                        break;
                    case "2":
                        GameObject.Find("Breakfast").SetActive(false);
                        GameObject.Find("DistractionTrigger1").SetActive(false);
                        GameObject.Find("DistractionTrigger2").SetActive(false);
                        break;
                    case "Lunch":
                        GameObject.Find("Ellie").SetActive(false);
                        GameObject.Find("Sasha").SetActive(false);
                        GameObject.Find("Yulia").SetActive(false);
                        GameObject.Find("Dima").SetActive(false);
                        GameObject.Find("Eric").SetActive(false);
                        break;
                }

                break;
            case "SchoolYard":

                switch (GameControllers.instance.currentLocationSubName)
                {
                    case "Ellie":
                        GameObject.Find("Janitor").SetActive(false);
                        break;
                    case "EndDay":
                        GameObject.Find("Janitor").SetActive(false);
                        break;
                }

                break;
            case "Bathroom":

                switch (GameControllers.instance.currentLocationSubName)
                {
                    // Matches only an empty sub-name. Other Bathroom sub-names leave the Janitor
                    // and Ellie in place.
                    case "":
                        GameObject.Find("Janitor").SetActive(false);
                        GameObject.Find("Ellie").SetActive(false);
                        break;
                }


                break;
            case "Office":

                // In the Office the extra string decides who stays. "Yulia" hides Ellie, "Ellie"
                // hides Yulia, and the item and story keys hide both.
                switch (GameControllers.instance.dopString)
                {
                    case "Yulia":
                        GameObject.Find("Ellie").SetActive(false);
                        break;
                    case "Ellie":
                        GameObject.Find("Yulia").SetActive(false);
                        break;
                    case "NoItems":
                    case "Cigs":
                    case "Knife":
                    case "Pass":
                    case "Phone":
                    case "Key":
                    case "Kostya":
                    case "Hatch":
                    case "Hallmonitor":
                    case "Statue":
                    case "Bathroom":
                        GameObject.Find("Ellie").SetActive(false);
                        GameObject.Find("Yulia").SetActive(false);
                        break;
                    // EnterOffice passes no extra string, so dopString holds "Hallway"; the
                    // office door becomes an interactive object rather than a way out.
                    case "":
                    case "Hallway":
                        GameObject.Find("Principal").SetActive(false);
                        GameObject.Find("Yulia").SetActive(false);
                        GameObject.Find("OfficeDoor").tag = "Interactive";
                        break;
                }

                break;
        }

        // This uses scaled time, unlike the earlier wait. The background image covers the scene
        // while objects are moved and disabled above.
        yield return new WaitForSeconds(2 * Time.deltaTime);
        background.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each InteractiveManager in the scene loads its own dialog data. This must happen before
    /// ClickOnMessage calls GetDialogNode on one of them.
    /// </summary>
    void LoadDialogs()
    {
        InteractiveManager[] array = FindObjectsOfType<InteractiveManager>();
        foreach (var item in array)
        {
            item.LoadDialog();
        }
    }

    private void Update()
    {
        // Escape pauses in any game state, including during a dialog or after game over.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Pause(true);
        }

        // Runs only in GAME state. Fruits reaching zero during a dialog triggers the reaction
        // later, after the dialog returns the state to GAME.
        if (!called && GameControllers.instance.valutes.fruits == 0 && instance.CurrentStateIs(GameState.GAME))
        {
            called = true;
            switch (GameControllers.instance.currentLocation)
            {
                case "Closet":
                    // Only the Closet location has an extra consequence; everywhere else just the
                    // bell plays.
                    GameObject.Find("Janitor").GetComponent<JanitorManager>().KillInCloset();
                    break;
            }
            source.PlayOneShot(bell);
        }

        // Rewritten every frame, so currency changes made anywhere show up without an explicit
        // refresh.
        moneyText.text = GameControllers.instance.valutes.money.ToString();

        // Only the first touch, in its Began phase, counts. A raycast with a zero direction acts
        // as a point test at the touched world position, and only a collider tagged "Message"
        // triggers ClickOnMessage.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position), Vector2.zero);
            if (hit.collider)
            {
                if (hit.collider.CompareTag("Message"))
                {
                    ClickOnMessage();
                }
            }
        }
    }

    /// <summary>
    /// In GAME state, the current interactive is dispatched in a fixed order: Bird tag, then Door
    /// tag, then the name MoneyBox, then any other object with resolutionID of 0 or more opens a
    /// dialog at that node. In DIALOG state, a click closes the window only when the node has no
    /// options, or exactly one option whose full check fails. For example, a single option that
    /// needs a fruit closes the window when fruits is 0. With two or more options the click does
    /// nothing, and choices go through SelectDialog.
    /// </summary>
    public void ClickOnMessage()
    {
        if (CurrentStateIs(GameState.GAME))
        {
            if (character.currentInteractive)
            {
                if (character.currentInteractive.CompareTag("Bird"))
                {
                    character.currentInteractive.GetComponent<HorseController>().ClickOnHorse();
                }
                else if (character.currentInteractive.CompareTag("Door"))
                {
                    character.currentInteractive.GetComponent<DoorManager>().ToLocation();
                }
                else if (character.currentInteractive.name == "MoneyBox")
                {
                    character.currentInteractive.GetComponentInParent<MoneyBox>().StartAction();
                }
                else if (character.currentInteractive.resolutionID >= 0)
                {
                    ShowDialogWindow(true);
                    UpdateDialog(character.currentInteractive.resolutionID);
                }
            }
        }
        else if (CurrentStateIs(GameState.DIALOG))
        {
            if (currentDialog.questions.Count == 0 || (currentDialog.questions.Count == 1 && !MayShowDialog(0, true)))
            {
                ShowDialogWindow(false);
            }
        }
    }

    /// Вызов при управлении игроком с панели
    #region Управление панелью игрока

    public void MoveCharacterByX(int direction)
    {
        // Direction 0 shows the idle stick. In MoveCharacterByX, 1 picks stickOn[0] and any other
        // nonzero value picks stickOn[1]. The Y axis uses indexes 2 and 3, so stickOn needs at
        // least four sprites.
        if (direction == 0)
        {
            stickImage.sprite = stickOff;
        }
        else
        {
            stickImage.sprite = direction == 1 ? stickOn[0] : stickOn[1];
        }

        // The input is only stored on the character; the movement itself is applied from
        // moveControl by the character.
        character.moveControl.x = direction;
    }

    public void MoveCharacterByY(int direction)
    {
        if (direction == 0)
        {
            stickImage.sprite = stickOff;
        }
        else
        {
            stickImage.sprite = direction == 1 ? stickOn[2] : stickOn[3];
        }

        character.moveControl.y = direction;
    }
    #endregion

    /// <summary>
    /// Обновить содержимое инвентаря
    /// </summary>
    public void UpdateInventory()
    {
        // Удаляем конфеты с панели
        foreach (Transform item in candyBlock)
        {
            // Destroy is deferred to the end of the frame, so the old children remain until then
            // while the new ones are appended after them.
            Destroy(item.gameObject);
        }

        // Заполняем конфетами согласно количеству, которое есть у игрока
        for (int i = 0; i < GameControllers.instance.valutes.fruits; i++)
        {
            // One candy icon per fruit. Clicking any of them spends a fruit through SkipAction.
            var image = Instantiate(candyPrefab, candyBlock);
            image.GetComponent<Button>().onClick.AddListener(() => { SkipAction(); });
        }

        // Заполнение панели инвентаря
        // Удаляем все со старой панели
        foreach (Transform item in invertoryPanel)
        {
            Destroy(item.gameObject);
        }

        // Заполняем панель инвентаря найденными предметами
        foreach (var item in GameControllers.instance.inventory.objects.Keys)
        {
            // One icon per unit held, not per item type. For example, a count of 2 for "Key" adds
            // two icons, both using the sprite at Sprites/Invertory/Key.
            for (int i = 0; i < GameControllers.instance.inventory.objects[item]; i++)
            {
                GameObject objectImage = Instantiate(invertoryObjectPrefab, invertoryPanel);
                objectImage.GetComponent<Image>().sprite = Resources.Load<Sprite>($"Sprites/Invertory/{item}");
            }
        }
    }

    /// <summary>
    /// Выделяет указанный предмет
    /// Остальные предметы красятся в серый
    /// </summary>
    /// <param name="name">Имя предмета, выбранного в данный момент</param>
    public void SelectInInventory(string name)
    {
        // n walks the same key order and unit counts that UpdateInventory used to create the
        // icons, so n is the child index of each unit's icon. Non-matching icons turn black, and
        // colours are only reset when UpdateInventory rebuilds the panel.
        int n = 0;
        foreach (var item in GameControllers.instance.inventory.objects.Keys)
        {
            for (int i = 0; i < GameControllers.instance.inventory.objects[item]; i++)
            {
                if (item != name) invertoryPanel.GetChild(n).GetComponent<Image>().color = Color.black;
                n++;
            }
        }
    }

    /// <summary>
    /// Вызвает действие, если оно возможно
    /// </summary>
    public void SkipAction()
    {
        // With no fruits this does nothing and plays no sound. Otherwise one fruit becomes 0.25
        // through ChangePoints, and the panel is rebuilt so the candy count matches.
        if (GameControllers.instance.valutes.fruits > 0)
        {
            source.PlayOneShot(buyCompleteAction);
            GameControllers.instance.valutes.fruits--;
            GameControllers.instance.valutes.ChangePoints(0.25f);
            UpdateInventory();
        }
    }

    /// <summary>
    /// Проверяет, является ли переданное состояние, текущим
    /// </summary>
    /// <param name="state">Состояние, которое проверяем</param>
    /// <returns>True - разрешить, False - не разрешать</returns>
    public bool CurrentStateIs(GameState state)
    {
        return state == gameState;
    }

    /// <summary>
    /// Конролирует работу кнопок управления Игроком
    /// </summary>
    /// <param name="deactive">Состояние кнопок, true - деактивировать, false - активировать</param>
    public void DeactiveMoveButtons(bool deactive)
    {
        // Only the Button components are disabled, so the arrows stay visible but ignore clicks.
        // ShowDialogWindow calls this to lock movement during dialogs.
        var buttons = arrowsPanel.GetComponentsInChildren<Button>();
        foreach (Button item in buttons)
        {
            item.enabled = !deactive;
        }
    }

    public void ShowHints(bool show)
    {
        // Play starts the AudioSource's assigned clip, unlike the PlayOneShot calls elsewhere.
        source.Play();
        // Hints and the pause menu swap places, so closing hints returns to the pause panel.
        pausePanel.SetActive(!show);
        hintPanel.SetActive(show);
        GameControllers.instance.LoadAllText();
        if (show)
        {
            Transform charactersPanel = hintPanel.transform.Find("Characters");

            foreach (Transform child in charactersPanel)
            {
                Destroy(child.gameObject);
            }

            // Builds one head button per distinct NPC, in order of first appearance in the hint
            // list. The set stops duplicates when an NPC has several hints.
            HashSet<string> characters = new HashSet<string>();

            foreach (Hint hint in GameControllers.instance.hints.hints)
            {
                if (!characters.Contains(hint.NPC))
                {
                    characters.Add(hint.NPC);

                    GameObject characterImage = Instantiate(hintCharacterPrefab, charactersPanel);
                    // Copied to a local so that each button's lambda keeps its own NPC name.
                    string name = hint.NPC;
                    characterImage.transform.Find("Character Image").GetComponent<Image>().sprite = Resources.Load<Sprite>($"Sprites/Heroes/{hint.NPC}/Head");
                    characterImage.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ShowHintPanel(name);
                    });
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the hint list for one NPC. Hints that are unlocked show their text, and locked ones
    /// offer an ad that unlocks them.
    /// </summary>
    private void ShowHintPanel(string NPCName)
    {
        Transform panel = hintContent.transform;

        foreach (Transform child in panel)
        {
            Destroy(child.gameObject);
        }

        foreach (Hint hint in GameControllers.instance.hints.hints)
        {
            if (hint.NPC == NPCName)
            {
                GameObject newHint = Instantiate(hintPrefab, panel);
                newHint.transform.Find("Number Text").GetComponent<Text>().text = hint.Number.ToString();

                string key = string.Empty;
                // Maps the NPC name to its localisation prefix. "Eric" maps to "erik" and
                // "Monstermon" to "cards". Names not listed leave the key empty.
                switch(hint.NPC) 
                {
                    case "General":
                        key = "general";
                        break;
                    case "Teacher":
                        key = "teacher";
                        break;
                    case "Ellie":
                        key = "ellie";
                    break;
                    case "Sasha":
                        key = "sasha";
                    break;
                    case "Yulia":
                        key = "yulia";
                    break;
                    case "Dima":
                        key = "dima";
                    break;
                    case "Eric":
                        key = "erik";
                    break;
                    case "Kostya":
                        key = "kostya";
                    break;
                    case "Monstermon":
                        key = "cards";
                    break;
                }

                // The header is rewritten on every matching hint, but the result is the same each
                // time because all of them share one NPC.
                hintText.text = GameControllers.instance.GetWordOfCurrentLanguage("hint_text") + ": " + GameControllers.instance.GetWordOfCurrentLanguage($"{key}_text");

                // A stored 1 under the key ending in "locked" is the mark that UnlockHint sets to
                // make a hint available. UnlockedByDefault skips that check.
                if (PlayerPrefs.GetInt($"hint{hint.NPC}{hint.Number}locked", 0) == 1 || hint.UnlockedByDefault)
                {
                    // A hint that has never been clicked shows its number in red. The click
                    // handler below records the "showed" flag, and the number turns plain on the
                    // next rebuild.
                    if(PlayerPrefs.GetInt($"hint{hint.NPC}{hint.Number}showed", 0) == 0)
                    {
                        newHint.transform.Find("Number Text").GetComponent<Text>().text = $"<color=#ff0000ff>{hint.Number}</color>";
                    }
                    else
                    {
                        newHint.transform.Find("Number Text").GetComponent<Text>().text = hint.Number.ToString();
                    }
                    newHint.transform.Find("Hint Text").GetComponent<Text>().text = hint.Description;
                    newHint.transform.Find("Watch").gameObject.SetActive(false);

                    newHint.GetComponent<Button>().onClick.AddListener(() => {
                        PlayerPrefs.SetInt($"hint{hint.NPC}{hint.Number}showed", 1);
                        PlayerPrefs.Save();
                    });
                }
                else
                {
                    newHint.GetComponent<Image>().color = Color.black;
                    newHint.transform.Find("Hint Text").GetComponent<Text>().text = GameControllers.instance.GetWordOfCurrentLanguage("not_hint_text");
                    // Locals copied so that the ad callback unlocks this particular hint rather
                    // than the last one in the loop.
                    string name = hint.NPC;
                    int number = hint.Number;
                    newHint.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // Показываем рекламу и снимаем карточку, если объявление досмотрели     
                        GameControllers.instance.ShowAdsVideo();
                        // The callback is stored on the shared controller. A later ad started
                        // elsewhere (RestartLocation, for example) replaces it.
                        GameControllers.instance.awardAction = (success) =>
                        {
                            UnlockHintForAds(success, name, number);
                        };
                    });
                }
            }
        }
    }

    /// <summary>
    /// A failed or skipped ad leaves the hint locked. On success the panel is rebuilt so the
    /// unlocked text appears right away.
    /// </summary>
    private void UnlockHintForAds(bool success, string name, int number)
    {
        if (success)
        {
            UnlockHint(name, number);
            ShowHintPanel(name);
        }
    }

    public void UnlockHint(string name, int number) 
    {
        // Only the first unlock writes the flag and plays the "show" animation, so repeated calls,
        // such as from story events, stay silent.
        if (PlayerPrefs.GetInt($"hint{name}{number}locked", 0) == 0)
        {
            PlayerPrefs.SetInt($"hint{name}{number}locked", 1);
            PlayerPrefs.Save(); 
            hintUnlocked.GetComponent<Animator>().SetTrigger("show");
        }
    }

    public void ShowPlanner(bool show)
    {
        plannerPanel.SetActive(show);
        if (show)
        {
            // Entries live under the panel's first child, which is cleared and refilled on every
            // open.
            Transform panel = plannerPanel.transform.GetChild(0);

            foreach (Transform child in panel)
            {
                Destroy(child.gameObject);
            }
            foreach (var plan in GameControllers.instance.planners)
            {
                GameObject newPlan = Instantiate(plannerPrefab, panel);
                newPlan.GetComponentInChildren<Text>().text = plan.text;
                // GetComponentInChildren checks newPlan itself before its children, so the tint
                // goes to the first Image found there. Green marks a completed plan and red any
                // other.
                newPlan.GetComponentInChildren<Image>().color = plan.success ? Color.green : Color.red;
            }
        }
    }

    /// <summary>
    /// Обработка выбора варианта сообщения
    /// </summary>
    /// <param name="i">Индекс выбранного вопроса</param>
    public void SelectDialog(int i)
    {
        // Options are shown without the full check, so an unaffordable option can still be
        // clicked. It then only plays notCompleteAction.
        if (MayShowDialog(i, true))
        {
            if (currentDialog.questions[i].UsesAction == true)
            {
                GameControllers.instance.valutes.ChangeFruits(-1, false);
            }

            // In the EndDay sub-location, an option's item is checked but not used up.
            if (GameControllers.instance.currentLocationSubName != "EndDay")
            {
                if (currentDialog.questions[i].ItemToUse != null)
                {
                    GameControllers.instance.inventory.ChangeObjectValue(currentDialog.questions[i].ItemToUse, -1);
                }
            }

            if (currentDialog.questions[i].MoneyLock != 0)
            {
                // MoneyLock -1 costs half of the current money: with money 10, ChangePoints gets
                // -5. Any other nonzero value is subtracted as it is. MayShowDialog compares money
                // against MoneyLock, so a -1 option passes that check whenever money is not below
                // -1.
                GameControllers.instance.valutes.ChangePoints(currentDialog.questions[i].MoneyLock != -1 ? -currentDialog.questions[i].MoneyLock : -GameControllers.instance.valutes.money / 2f);
                if(currentDialog.questions[i].MoneyLock == -1) 
                {
                    // Recorded after ChangePoints, so it holds money as it stands after the half
                    // is taken.
                    GameControllers.instance.valutes.stealMoney = GameControllers.instance.valutes.money;
                    GameControllers.instance.AddMission("TeacherTellOnSasha", false);
                }
                source.PlayOneShot(buyCompleteAction);
            }
            else
            {
                source.PlayOneShot(completeAction);
            }

            if (currentDialog.questions[i].ResolutionID != 0)
            {
                // A nonzero ResolutionID changes where this interactive's dialog starts the next
                // time ClickOnMessage opens it.
                character.currentInteractive.resolutionID = currentDialog.questions[i].ResolutionID;
            }

            if (currentDialog.questions[i].FunctionCall != null)
            {
                character.CallFunction(currentDialog.questions[i].FunctionCall, currentDialog.questions[i].MissionLock);
            }

            // A positive DestinationID continues to that node. Zero or a negative value closes the
            // window.
            if (currentDialog.questions[i].DestinationID > 0)
                UpdateDialog(currentDialog.questions[i].DestinationID);
            else
                ShowDialogWindow(false);
        }
        else
        {
            source.PlayOneShot(notCompleteAction);
        }
    }

    /// <summary>
    /// Показывает или скрывает панель диалогового окна
    /// </summary>
    /// <param name="show">True - показать, False - закрыть</param>
    public void ShowDialogWindow(bool show)
    {
        // Movement input is reset both when opening and when closing, so the character does not
        // keep walking from a held arrow.
        character.ResetMove();
        // Opening always sets DIALOG. Closing returns to GAME only from DIALOG, so a GAME_OVER set
        // during the dialog (by a FunctionCall, for example) is kept.
        gameState = show ? GameState.DIALOG : gameState == GameState.DIALOG ? GameState.GAME : gameState;
        DeactiveMoveButtons(show);
        dialogPanel.SetActive(show);
    }

    /// <summary>
    /// Обновляет диалоговое окно в соответствии с переданными данными
    /// </summary>
    /// <param name="id">Индекс диалога</param>
    public void UpdateDialog(int id)
    {
        currentDialogID = id;
        currentDialog = character.currentInteractive.GetDialogNode(id);

        foreach (Transform item in dialogButtonPanel)
        {
            Destroy(item.gameObject);
        }

        // The speaker's head comes from subInteractive when there is one. A character uses its
        // Head child, or else a fallback under Neck. A non-character shows the player's own head
        // instead.
        if (character.currentInteractive.subInteractive)
        {
            dialogHead.sprite = character.currentInteractive.subInteractive.isCharacter ?
                character.currentInteractive.subInteractive.transform.Find("Head") ?
                character.currentInteractive.subInteractive.transform.Find("Head").GetComponent<SpriteRenderer>().sprite :
                character.currentInteractive.subInteractive.transform.Find("Neck").GetComponent<SpriteRenderer>().sprite :
                character.transform.Find("Neck").GetComponent<SpriteRenderer>().sprite;
        }
        else
        {
            dialogHead.sprite = character.currentInteractive.isCharacter ?
                character.currentInteractive.transform.Find("Head") ?
                character.currentInteractive.transform.Find("Head").GetComponent<SpriteRenderer>().sprite :
                character.currentInteractive.transform.Find("Neck").Find("Head").GetComponent<SpriteRenderer>().sprite :
                character.transform.Find("Neck").Find("Head").GetComponent<SpriteRenderer>().sprite;
        }

        dialogText.SetMessage(currentDialog.DialogueText);
        float buttonLength = 0;
        List<Button> buttonList = new List<Button>();
        int index = 0;

        // Filtering here skips the full affordability check. It hides options only for a missing
        // mission, or for a missing item in sub-location "2".
        for (int i = 0; i < currentDialog.questions.Count; i++)
        {
            if (MayShowDialog(i))
            {
                Button newButton = Instantiate(dialogButtonPrefab, dialogButtonPanel).GetComponent<Button>();

                if (currentDialog.questions[i].UsesAction)
                {
                    newButton.transform.Find("HelpImage").gameObject.SetActive(true);
                }

                if (currentDialog.questions[i].MoneyLock != 0)
                {
                    // Shows a coin icon for a money cost. If the option also needs an item, the
                    // item sprite below replaces the coin on the same image.
                    newButton.transform.Find("ObjectImage").gameObject.SetActive(true);
                    newButton.transform.Find("ObjectImage").gameObject.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>("Sprites/Invertory/Coin");
                }

                int optionId = i;
                string needItem = currentDialog.questions[optionId].ItemToUse;
                if (needItem != null)
                {
                    newButton.transform.Find("ObjectImage").gameObject.SetActive(true);
                    newButton.transform.Find("ObjectImage").gameObject.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>($"Sprites/Invertory/{needItem}");

                    if (GameControllers.instance.inventory.objects.ContainsKey(currentDialog.questions[i].ItemToUse) && GameControllers.instance.inventory.objects[needItem] > 0)
                    {
                        // Indexes panel children one per unit held, so this only lines up while
                        // UpdateInventory has created children in the same key order.
                        SelectInInventory(needItem);
                    }
                    else
                    {
                        // Semi-transparent marks an option whose item is missing. The same button
                        // becomes an in-app purchase for that item.
                        newButton.transform.Find("ObjectImage").gameObject.GetComponentInChildren<Image>().color = new Color(1, 1, 1, 0.6f);
                        newButton.GetComponent<Image>().color = new Color(1, 1, 1, 0.6f);

                        IAPButton button = newButton.gameObject.GetComponent<IAPButton>();
                        button.enabled = true;
                        // index counts only the purchasable options in this node. The first
                        // missing item uses buy_item0, the second buy_item1, and so on.
                        button.productId = $"buy_item{index}";
                        button.onPurchaseComplete.AddListener((product) =>
                        {
                            Debug.Log(needItem);
                            // After purchase, one unit is added and both the inventory panel and
                            // this same node are rebuilt, so the option now shows as available.
                            GameControllers.instance.inventory.ChangeObjectValue(needItem, 1);
                            UpdateInventory();
                            UpdateDialog(currentDialogID);
                        });
                        index++;
                    }
                }

                // The cost is appended to the label. For MoneyLock -1 it shows half the current
                // money: with money 7 the suffix is " (3.5)".
                newButton.GetComponentInChildren<Text>().text = currentDialog.questions[i].OptionText + (currentDialog.questions[i].MoneyLock != 0 ? $" ({(currentDialog.questions[i].MoneyLock == -1 ? GameControllers.instance.valutes.money / 2f : currentDialog.questions[i].MoneyLock)})" : string.Empty);
                newButton.onClick.AddListener(() =>
                {
                    SelectDialog(optionId);
                });

                buttonList.Add(newButton);

                // Measured on OptionText alone, without the cost suffix added to the label.
                float length = CalculateLengthOfMessage(newButton.GetComponentInChildren<Text>(), currentDialog.questions[i].OptionText);
                if (length > buttonLength)
                    buttonLength = length;
            }
        }

        foreach (var item in buttonList)
        {
            // Every button gets the width of the widest option, capped at 1800. For example,
            // widths of 600 and 900 both become 900.
            item.GetComponent<RectTransform>().sizeDelta = new Vector2(buttonLength < 1800 ? buttonLength : 1800, item.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    public void OnPurchaseMoney(Product product) 
    {
        // Each completed money purchase adds 5 through ChangePoints. The Product argument is not
        // used.
        GameControllers.instance.valutes.ChangePoints(5f);
    }

    /// <summary>
    /// Вычисляет длину сообщения
    /// </summary>
    /// <param name="text">Компонент, с которого берутся параметры</param>
    /// <param name="message">Текст, длину которого измеряем</param>
    /// <returns></returns>
    private float CalculateLengthOfMessage(Text text, string message)
    {
        var textGenerationSettings = text.GetGenerationSettings(text.rectTransform.rect.size);
        // Converts the preferred width to a 1920-wide reference. On a 960-pixel screen, a width of
        // 400 becomes 400 × 1920 / 960 = 800, the unit the 1800 cap in UpdateDialog is measured
        // in.
        return new TextGenerator().GetPreferredWidth(message, textGenerationSettings) * (1920f / Screen.width);
    }

    /// <summary>
    /// Проверяет, нужно ли отобразить диалоговую кнопку
    /// </summary>
    /// <param name="i">Индекс кнопки</param>
    /// <param name="full">Проверять ли необходимый предмет</param>
    /// <returns></returns>
    private bool MayShowDialog(int i, bool full = false)
    {
        // With full set, this also needs a fruit for UsesAction, money of at least MoneyLock, and
        // at least one unit of ItemToUse. Without it, only the sub-location "2" item rule and the
        // mission lock apply.
        bool result = true;
        if (full)
        {
            result = !(currentDialog.questions[i].UsesAction) || (currentDialog.questions[i].UsesAction && GameControllers.instance.valutes.fruits > 0);
            result = result && (currentDialog.questions[i].MoneyLock == 0 || (currentDialog.questions[i].MoneyLock != 0 && GameControllers.instance.valutes.money >= currentDialog.questions[i].MoneyLock));
            result = result && ((currentDialog.questions[i].ItemToUse != null) ? ((currentDialog.questions[i].ItemToUse != null && GameControllers.instance.inventory.objects.ContainsKey(currentDialog.questions[i].ItemToUse)) ? (GameControllers.instance.inventory.objects[currentDialog.questions[i].ItemToUse] > 0) : false) : true);
        }

        // In sub-location "2" the item rule applies even without full, so options for items the
        // player lacks are not listed there at all.
        if (GameControllers.instance.currentLocationSubName == "2")
        {
            result = result && ((currentDialog.questions[i].ItemToUse != null) ? ((currentDialog.questions[i].ItemToUse != null && GameControllers.instance.inventory.objects.ContainsKey(currentDialog.questions[i].ItemToUse)) ? (GameControllers.instance.inventory.objects[currentDialog.questions[i].ItemToUse] > 0) : false) : true);
        }

        // A MissionLock hides the option until that mission key exists. Any value stored for the
        // key is enough.
        result = result && ((currentDialog.questions[i].MissionLock != null) ? (GameControllers.instance.missions.ContainsKey(currentDialog.questions[i].MissionLock)) : true);

        return result;
    }

    #region Функции паузы

    /// <summary>
    /// Устанавливает звуковой уровень для игры
    /// </summary>
    public void SetSoundLevel()
    {
        // The button is passed so the controller can update that button's on/off label.
        GameControllers.instance.SetSoundLevel(soundButton);
    }

    /// <summary>
    /// Устанавливает звуковой уровень для музыки в игре
    /// </summary>
    public void SetMusicLevel()
    {
        GameControllers.instance.SetMusicLevel(musicButton);
    }

    /// <summary>
    /// Запускает режим паузы
    /// </summary>
    /// <param name="state">Состояние паузы: true - запустить, false - остановить</param>
    public void Pause(bool state)
    {
        source.PlayOneShot(clickOnUi);
        // timeScale 0 also freezes scaled waits such as those in GameOver, EndDay and the end of
        // Init. RestartLoc waits in real time, so it still runs while paused.
        Time.timeScale = !state ? 1 : 0;
        gamePanel.SetActive(!state);
        pausePanel.SetActive(state);
    }

    /// <summary>
    /// Запускает финальное окно с исходом игры.
    /// </summary>
    /// <param name="show">Показывать окно или нет</param>
    public IEnumerator GameOver(string dieName, bool show = true)
    {
        // Must be started with StartCoroutine. Hiding changes only the panels and leaves gameState
        // unchanged.
        if (!show)
        {
            gameOverPanel.SetActive(show);
            gamePanel.SetActive(!show);
        }
        else
        {
            // GAME_OVER is set at once, so clicks stop before the 2-second wait, and the panel and
            // its message appear after it.
            gameState = GameState.GAME_OVER;
            GameControllers.instance.PlayMusic(true);
            yield return new WaitForSeconds(2);
            gameOverPanel.SetActive(show);
            gameOverText.text = GameControllers.instance.dies[dieName];
        }
    }

    /// <summary>
    /// Возвращение в главное меню
    /// </summary>
    public void ToMainMenu()
    {
        source.PlayOneShot(clickOnUi);
        // The object is destroyed after a one-frame delay, so the click sound call and the scene
        // load request run first.
        Destroy(gameObject, Time.deltaTime);
        GameControllers.instance.LoadGameScene("MainMenu", string.Empty, string.Empty);
    }

    /// <summary>
    /// Restarting the location costs an ad. Only a successful ad reaches RestartLoc, through
    /// OnRestartLocation.
    /// </summary>
    public void RestartLocation()
    {
        GameControllers.instance.ShowAdsVideo();
        GameControllers.instance.awardAction = (success) =>
        {
            OnRestartLocation(success);
        };
    }

    /// <summary>
    /// Начинает день заново
    /// </summary>
    public void RestartDay()
    {
        source.PlayOneShot(clickOnUi);
        // Rolls inventory and currency back to the day snapshot and starts again from the BedRoom.
        // Unlike RestartLocation, no ad is needed.
        GameControllers.instance.inventory.SaveOrRestoreDay(false);
        GameControllers.instance.valutes.SaveOrRestoreDay(false);
        GameControllers.instance.LoadGameScene("BedRoom", string.Empty, string.Empty);
    }

    public void OnRestartLocation(bool success)
    {
        if (success)
        {
            StartCoroutine(RestartLoc());
        }
    }

    IEnumerator RestartLoc()
    {
        // Real-time wait, so the restart still goes ahead if the game is paused with timeScale 0.
        yield return new WaitForSecondsRealtime(.1f);
        source.PlayOneShot(clickOnUi);
        // Restores the snapshot taken with SaveOrRestoreLocation(true) in Init before reloading
        // the scene.
        GameControllers.instance.inventory.SaveOrRestoreLocation(false);
        GameControllers.instance.valutes.SaveOrRestoreLocation(false);
        GameControllers.instance.RestartScene();
    }

    public IEnumerator EndDay()
    {
        yield return new WaitForSeconds(1);
        gameState = GameState.GAME_OVER;
        endDayPanel.SetActive(true);

        // One entry per item type, not per unit, unlike the inventory panel. Items marked false in
        // items get the "new" badge and are passed to OpenItem. Keys missing from items get no
        // badge.
        foreach (var item in GameControllers.instance.inventory.objects.Keys)
        {
            GameObject itemPanel = Instantiate(worthPrefab, worthPanel);
            itemPanel.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>($"Sprites/Invertory/{item}");
            if (GameControllers.instance.inventory.items.ContainsKey(item))
            {
                if(!GameControllers.instance.inventory.items[item])
                {
                    itemPanel.transform.Find("new").gameObject.SetActive(true);
                    GameControllers.instance.inventory.OpenItem(item);
                }
            }
        }
    }

    public void NewDay()
    {
        source.PlayOneShot(clickOnUi);
        gameState = GameState.GAME;
        endDayPanel.SetActive(false);
        // The held items are cleared before returning to the BedRoom, so the next day starts with
        // an empty inventory.
        GameControllers.instance.inventory.objects.Clear();
        GameControllers.instance.LoadGameScene("BedRoom", string.Empty, string.Empty);
    }

    #endregion
}
