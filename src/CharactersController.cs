/*  Этот скрипт контроллирует передвижение игрока и взаимодействие с игровыми объектами;
*/
using UnityEngine;

/// <summary>
/// Every frame this component steers the player's Rigidbody2D from input and raises or clears the
/// speech balloon over nearby interactive objects. It also carries out named dialog actions through
/// CallFunction. It needs an AudioSource, Animator, Rigidbody2D and GeneralManager on the same
/// GameObject, because Start caches them and Update uses them without null checks. Game state and
/// the inventory, money and missions live in the GameManager and GameControllers singletons, which
/// this class reads and writes directly.
/// </summary>
public class CharactersController : MonoBehaviour
{

    /// <summary>
    /// Multiplied by the vertical axis value, so full input of 1 gives 2 units per second of
    /// vertical speed. The vertical speed is kept lower than the horizontal one.
    /// </summary>
    public float verticalSpeed = 2f;
    /// <summary>
    /// Multiplied by the horizontal axis value. For example, an axis value of -0.5 gives a velocity
    /// x of -2.5 units per second.
    /// </summary>
    public float horizontalSpeed = 5f;
    /// <summary>
    /// When true, Update skips reading the keyboard axes and moves with whatever was last written
    /// into moveControl from outside this class.
    /// </summary>
    public bool mobile = false;

    /// <summary>
    /// Starts true, so the sprite is assumed to face right at spawn. Flip keeps this flag and the
    /// sign of localScale.x in step, and the facing checks in Update depend on that.
    /// </summary>
    private bool facingRight = true;

    private Animator animator;
    private Rigidbody2D rigitBody;
    /// <summary>
    /// Cached GeneralManager on this object. Its movedSuccess and poisoned flags are read in Update
    /// and also changed by CallFunction cases, and its Blood method marks the player bloody.
    /// </summary>
    private GeneralManager manager;

    /// <summary>
    /// Spawned either as a child of the player, which follows and flips with it, or without a
    /// parent and moved to a world position, which leaves it where it lands, as in ShootBoth.
    /// </summary>
    public GameObject bloodPrefab;
    /// <summary>
    /// Balloon prefab that InteractiveEnter creates over an object in range. InteractiveExit
    /// destroys the live copy, which is stored in activeMessage.
    /// </summary>
    public GameObject messagePrefab;
    public GameObject activeMessage;

    /// <summary>
    /// Only x and y are used. They are signed axis values, read each frame from Input unless mobile
    /// is set. Their sign picks the facing and their size scales the velocity.
    /// </summary>
    public Vector3 moveControl;

    /// <summary>
    /// The object the player is in range of right now. At most one is held at a time, and
    /// StartPunching in CallFunction acts on it.
    /// </summary>
    public InteractiveManager currentInteractive;
    private bool change;

    [Header("Звуки")]

    AudioSource source;
    /// <summary>
    /// Three clips played with PlayOneShot: the balloon sound on entering an interactive, and the
    /// slop and knock sounds from CallFunction actions.
    /// </summary>
    public AudioClip showBaloon;
    public AudioClip slop;
    public AudioClip knock;


    /// <summary>
    /// Caches the four sibling components once. Update and the other methods use them from then on,
    /// so each must exist on this GameObject before the first frame.
    /// </summary>
    void Start()
    {
        source = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
        rigitBody = GetComponent<Rigidbody2D>();
        manager = GetComponent<GeneralManager>();
    }


    /// <summary>
    /// Negates localScale.x to mirror the sprite and every child under it, such as blood spawned on
    /// the player. For example, a scale of 1.5 becomes -1.5 and back again on the next call.
    /// </summary>
    private void Flip()
    {
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }


    /// <summary>
    /// Marks the player bloody, attaches a blood effect as a child so it moves with the player, and
    /// fires the boom animation. It does not end the game itself, so each caller follows it with
    /// Die.
    /// </summary>
    public void BoomDie()
    {
        manager.Blood(true);
        Instantiate(bloodPrefab, this.transform);
        animator.SetTrigger("boom");
    }

    /// <summary>
    /// Runs three steps each frame: it consumes a pending move request, moves the player or holds
    /// it still depending on the game state, and then checks for the poison death.
    /// </summary>
    void Update()
    {

        // The flag is cleared before the switch, so a request is handled only once. Locations
        // without a case just drop the request.
        if (manager.movedSuccess)
        {
            manager.movedSuccess = false;
            // Only the Cafeteria location has a follow-up scene here: a move request there loads
            // Bathroom with empty extra arguments.
            switch (GameControllers.instance.currentLocation)
            {
                case "Cafeteria":
                    GameControllers.instance.LoadGameScene("Bathroom", "", "");
                    break;
            }
        }

        // Movement and facing only apply in the GAME state. In every other state the else branch
        // below pins the body in place.
        if (GameManager.instance.CurrentStateIs(GameState.GAME))
        {
            // Input.GetAxis gives smoothed values from -1 to 1, so the player speeds up and slows
            // down over a few frames rather than snapping.
            if (!mobile)
            {
                moveControl.x = Input.GetAxis("Horizontal");
                moveControl.y = Input.GetAxis("Vertical");
            }

            // It flips only when the input sign disagrees with the current facing. An input of
            // exactly 0 keeps the last facing, so releasing the key does not turn the sprite.
            if (moveControl.x > 0 && !facingRight)
            {
                Flip();
            }
            else if (moveControl.x < 0 && facingRight)
            {
                Flip();

            }

            // Any nonzero axis counts as walking. For example, moveControl (1, 0.5) sets velocity
            // to (1×5, 0.5×2) = (5, 1) and turns on the walk animation.
            if (Mathf.Abs(moveControl.x) > 0 || Mathf.Abs(moveControl.y) > 0)
            {
                animator.SetBool("walk", true);
                rigitBody.velocity = new Vector2(moveControl.x * horizontalSpeed, moveControl.y * verticalSpeed);
            }
            else
            {
                // With no input, ResetMove zeroes the velocity every frame, so the body does not
                // drift from physics momentum.
                ResetMove();
            }
        }
        else
        {
            // Outside GAME, velocity is forced to zero each frame. Only velocity is reset here,
            // without touching the walk bool.
            rigitBody.velocity = new Vector2();

        }

        // This check runs every frame until the game is over, so the poisoned player dies once.
        // The poison death fires when the fruit count is exactly 0 while poisoned is set.
        // "EatPoisonNugget" sets the flag and "TakeAntidote" clears it.
        if( GameControllers.instance.valutes.fruits == 0 && manager.poisoned == true && !GameManager.instance.CurrentStateIs(GameState.GAME_OVER))
        {
            // This check sits outside the GAME-state branch, so it is tested in any state except
            // GAME_OVER, not only during play. The string passed is the death id that
            // GameManager.GameOver receives.
            Die("PoisonNugget");
        }
    }

    /// <summary>
    /// Stops the walk animation and zeroes the velocity. Update calls it when there is no input,
    /// and it is public so other code can stop the player the same way.
    /// </summary>
    public void ResetMove()
    {
        animator.SetBool("walk", false);
        rigitBody.velocity = new Vector2();
    }

    /// <summary>
    /// Does anything only in the GAME state. It handles a single interactive at a time: a new
    /// object is taken up only when none is current.
    /// </summary>
    public void InteractiveEnter(GameObject collision)
    {
        if (GameManager.instance.CurrentStateIs(GameState.GAME))
        {
            // If an interactive is already held, this call releases it through InteractiveExit
            // instead of switching to the new one. The entering object gets no balloon until it is
            // entered again.
            if (currentInteractive)
            {
                InteractiveExit(collision);
            }
            else
            {
                // NPC and Interactive tags have a choice of balloon anchor. Other tags, apart from
                // Bird and Door below, are ignored, so changing an object's tag in CallFunction
                // changes how it is treated here.
                if (collision.transform.CompareTag("NPC") || collision.transform.CompareTag("Interactive"))
                {
                    currentInteractive = collision.transform.GetComponent<InteractiveManager>();
                    // transform.Find looks for a direct child named MessageHere. Instantiate with
                    // a parent keeps the prefab's local offset, so the balloon sits relative to
                    // that anchor, or to the object's own origin when there is no anchor.
                    if (currentInteractive.transform.Find("MessageHere"))
                    {
                        activeMessage = Instantiate(messagePrefab, currentInteractive.transform.Find("MessageHere"));
                    }
                    else
                    {
                        activeMessage = Instantiate(messagePrefab, currentInteractive.transform);
                    }
                    source.PlayOneShot(showBaloon);
                }
                else if (collision.transform.CompareTag("Bird") || collision.transform.CompareTag("Door"))
                {
                    // Bird and Door objects always parent the balloon to their MessageHere child.
                    // An object newly tagged Door by CallFunction needs that child in order to
                    // show its balloon at the anchor.
                    currentInteractive = collision.transform.GetComponent<InteractiveManager>();
                    activeMessage = Instantiate(messagePrefab, collision.transform.Find("MessageHere"));
                    source.PlayOneShot(showBaloon);
                }
            }
        }
    }

    /// <summary>
    /// Works on the single current pair: whichever object is passed, the live balloon is destroyed
    /// and currentInteractive is cleared. Outside the GAME state nothing changes and the balloon
    /// stays.
    /// </summary>
    public void InteractiveExit(GameObject collision)
    {
        if (GameManager.instance.CurrentStateIs(GameState.GAME))
        {
            Destroy(activeMessage);
            if (currentInteractive)
            {
                currentInteractive = null;
            }
        }
    }



    /// <summary>
    /// The GameOver coroutine runs on this component. Coroutines started this way stop if this
    /// GameObject is disabled or destroyed. The death name is passed through unchanged; callers use
    /// their case name or a fixed id such as "Bug".
    /// </summary>
    public void Die(string dieName)
    {
        StartCoroutine(GameManager.instance.GameOver(dieName, true));
    }

    /// <summary>
    /// Starts GameManager's EndDay coroutine on this component. The endName argument does not reach
    /// that call, so every caller gets the same end-of-day sequence.
    /// </summary>
    public void EndDay(string endName)
    {
        StartCoroutine(GameManager.instance.EndDay());
    }


    /// <summary>
    /// Maps an action name to its effects on the inventory, money, missions, hints, scene objects
    /// or scene loads. Several case labels share one body where they fall through together. An
    /// unmatched name changes nothing, but the inventory UI is still refreshed at the end.
    /// </summary>
    public void CallFunction(string functionCall, string mission = "")
    {
        switch (functionCall)
        {
            case "GetGlasses":
                // ChangeObjectValue takes an inventory key and a signed delta. Here 1 adds one
                // pair of glasses, while the negative deltas in the Sell and Lose cases remove
                // items.
                GameControllers.instance.inventory.ChangeObjectValue("DimaGlasses", 1);
                // GameObject.Find sees only active objects and returns null otherwise. This guard
                // skips hiding the pickup when it is absent but still grants the item.
                if (GameObject.Find("DimaGlasses")) GameObject.Find("DimaGlasses").SetActive(false);
                break;
            case "ThrowAwaySlop":
                source.PlayOneShot(slop);
                break;
            case "HideLaser":
                // This looks the janitor up by name each time. The janitor must be active in the
                // scene when this action runs.
                GameObject.Find("Janitor").GetComponent<JanitorManager>().ThrowTrash();
                break;
            case "GetHatchKey":
                GameControllers.instance.inventory.ChangeObjectValue("GoldKey", 1);
                break;
            case "OpenHatch":
                // Setting resolutionID on another object's InteractiveManager changes that
                // object's later behaviour from here. The number is simply assigned and is not
                // checked against anything.
                GameObject.Find("Ellie").GetComponent<InteractiveManager>().resolutionID = 2;
                break;
            case "LookUnderRug":
                // Translate defaults to the object's local space. For an unrotated rug at (5, 0,
                // 0) this gives (3, 1, 0), shifting it aside before the look-under mission is
                // marked done.
                GameObject.Find("Rug").transform.Translate(new Vector3(-2,1,0));
                GameControllers.instance.missions["EllieLookForSomethingSuspicious"] = true;
                break;
            case "KnockOnDoor":
                source.PlayOneShot(knock);
                GameControllers.instance.missions["TeacherGetEllieInTrouble"] = true;
                // Teleports the principal to the fixed world point (14, 2, 0) right after the
                // knock sound and the mission flag are set.
                GameObject.Find("Principal").transform.position = new Vector3(14, 2, 0);

                break;
            case "EnterOffice":
                GameControllers.instance.LoadGameScene("Office", "", "");
                break;
            case "GoToJanitorCloset":
                GameControllers.instance.LoadGameScene("Closet", "", "");
                break;
            case "GetMoneyBack":
                // Adds back the stored stealMoney amount through ChangePoints, which takes a
                // positive delta here.
                GameControllers.instance.valutes.ChangePoints(GameControllers.instance.valutes.stealMoney);
                break;
            case "ShootBoth":

                // Plays the shooter's animation, ends the game with this case name, then spawns
                // two unparented blood effects placed at Ellie's and the player's world positions.
                // The game-over coroutine has only been started by then, so these effects still
                // appear.
                GameObject.Find("Principal").GetComponent<CharactersManager>().PlayAnimation("beat");

                Die(functionCall);
                manager.Blood(true);
                GameObject ellieBlood = Instantiate(bloodPrefab);
                ellieBlood.transform.position = GameObject.Find("Ellie").transform.position;
                GameObject playerBlood = Instantiate(bloodPrefab);
                playerBlood.transform.position = this.transform.position;
                GameObject.Find("Ellie").GetComponent<CharactersManager>().Blood(true);
                GameObject.Find("Ellie").GetComponent<CharactersManager>().PlayAnimation("death");
                break;
            case "BringInEllie":
                GameManager.instance.UnlockHint("Teacher", 6);

                // Both characters head for the same PrincipalDoor position. The door is looked up
                // once for each SetTarget call.
                GameObject.Find("Ellie").GetComponent<CharactersManager>().SetTarget(GameObject.Find("PrincipalDoor").transform.position, true);
                GameObject.Find("Principal").GetComponent<CharactersManager>().SetTarget(GameObject.Find("PrincipalDoor").transform.position, true);
                break;
            case "GoToRecess":
                GameControllers.instance.LoadGameScene("Recess", "", "");
                break;
            case "GetShoe":
                // Pickup pattern: deactivate the scene object so it can no longer be found or
                // entered, then add one to the matching inventory key. The object must still be
                // active, because GameObject.Find skips inactive objects.
                GameObject.Find("YuliaShoe").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("Shoe", 1);
                break;
            case "GetFinger":
                GameControllers.instance.inventory.ChangeObjectValue("SeveredFinger", 1);

                break;
            case "GetLaserPointerGarbage":
                GameManager.instance.UnlockHint("Eric", 4);

                GameControllers.instance.inventory.ChangeObjectValue("LaserPointer", 1);
                break;
            case "CheckStall1":
                source.PlayOneShot(knock);
                break;
            case "CheckStall2":
                source.PlayOneShot(knock);
                break;
            case "EnableToiletConversation":
                GameManager.instance.UnlockHint("Ellie", 5);

                // Guarded because the janitor may be missing from the scene. The Toilet object is
                // still needed whenever the janitor is present.
                if (GameObject.Find("Janitor")) GameObject.Find("Janitor").GetComponent<CharactersManager>().SetTarget(GameObject.Find("Toilet").transform.position, true);
                break;
            case "WashBlood":
                GameControllers.instance.missions["YuliaWashUp"] = true;
                // Completes the wash-up mission and clears the player's blood flag, undoing the
                // manager.Blood(true) set by the injury and death cases.
                manager.Blood(false);
                break;
            case "PlaceBugByJanitor":
                GameObject.Find("DropBugTrigger").SetActive(false);
                break;
            case "PickUpMop":
                GameObject.Find("Mop").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("Mop", 1);
                break;
            case "PlaceBug":
                GameControllers.instance.missions["KostyaPlaceDevice"] = true;
                // Besides marking the mission done, this sets the named NPC's resolutionID to 30,
                // which changes how that NPC reacts to later interactions.
                GameObject.Find("Kostya").GetComponent<InteractiveManager>().resolutionID = 30;
                break;
            case "BringBillyNote":
                // Each Bring case hides the scene object named like its key and adds one of that
                // key. The scene object's name and the inventory key must match the strings here.
                GameObject.Find("BillyNote").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("BillyNote", 1);
                break;
            case "BringFlower":
                GameObject.Find("Flower").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("Flower", 1);
                break;
            case "BringKeyMold":
                GameObject.Find("KeyMold").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("KeyMold", 1);
                break;
            case "BringLunchPass":
                GameObject.Find("LunchPass").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("LunchPass", 1);
                break;
            case "BringPhone":
                GameObject.Find("Phone").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("Phone", 1);
                break;
            case "BringPrincipalKey":
                GameObject.Find("PrincipalKey").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("PrincipalKey", 1);
                break;
            case "StartGame":
                GameControllers.instance.LoadGameScene("SchoolYard", "", "");
                break;
            case "StartTutorial":
                break;
            case "SetTutorial":

                break;
            case "GetCards":
                GameManager.instance.UnlockHint("Monstermon", 27);
                // Hides the scene object first, then adds the same-named key. The hint unlock goes
                // to group Monstermon, index 27.
                GameObject.Find("MonstermonComplete").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("MonstermonComplete", 1);
                break;
            case "TeacherSave":

                GameObject.Find("Teacher").GetComponent<TeacherManager>().SaveGeneral();
                break;

            case "ActivateSashaFindOutGoldStars":
                GameControllers.instance.AddMission("SashaFindOutGoldStars", false);
                break;
            case "GiveSashaDonut":
                break;
            case "DisableSissy":
                break;
            case "StabSasha":
                // Triggers the player's beat animation, and the target plays hit and shows blood.
                // No Die call follows, so the game continues.
                animator.SetTrigger("beat");
                GameObject.Find("Sasha").GetComponent<CharactersManager>().PlayAnimation("hit");
                GameObject.Find("Sasha").GetComponent<CharactersManager>().Blood(true);
                break;
            case "CompletePoisonSasha":
                GameControllers.instance.missions["KostyaPoisonSasha"] = true;
                break;

            case "RunOutOfCafeteria":
                GameControllers.instance.AddMission("StabbedSasha", false);
                GameObject.Find("Sasha").GetComponent<SashaManager>().GoToDoor();
                break;
            case "GetKnife":
                GameControllers.instance.inventory.ChangeObjectValue("Knife", 1);
                break;
            case "ActivateFindMission":
                GameControllers.instance.AddMission("SashaFindOutWhenAlone", false);
                break;
            case "EnableDimaDistraction":
                GameControllers.instance.AddMission("SashaCheckForDistraction", false);
                break;
            case "EnableDistractionTriggers":
                GameControllers.instance.AddMission("DistractionTriggers", false);
                break;
            case "ActivateHoleMission":
                GameControllers.instance.AddMission("SashaConvinceHide", false);
                break;
            case "BeatUpAtRecess":
                // A beat-down at recess: the attacker's animation, the player's hit trigger, the
                // blood flag and Die with this case name as the death id.
                GameObject.Find("Sasha").GetComponent<CharactersManager>().PlayAnimation("beat");
                animator.SetTrigger("hit");
                manager.Blood(true);
                Die(functionCall);
                break;

            case "LeaveKnife":
                GameControllers.instance.inventory.ChangeObjectValue("Knife", -1);
                break;
            case "UnlockShroomHint":
                GameManager.instance.UnlockHint("Monstermon", 5);
                break;
            case "UseBreathalyzer":
                break;
            case "UseFlask":
                break;
            case "UseCigarettes":
                break;
            case "StartPunching":
                // Acts on currentInteractive, so an interactive must be current when this runs.
                // The player's hit is set with SetBool rather than as a trigger, and Die is not
                // called.
                currentInteractive.GetComponent<CharactersManager>().PlayAnimation("beat");
                animator.SetBool("hit", true);
                manager.Blood(true);

                break;
            case "KnockPlayerOver":
            // The two labels share one body: the death trigger, then the game over with whichever
            // of the two names was passed.
            case "KillPlayerSteal":
                animator.SetTrigger("death");
                Die(functionCall);
                break;
            case "GetThreatened":
                GameManager.instance.UnlockHint("General", 3);
                GameManager.instance.UnlockHint("Yulia", 1);
                GameManager.instance.UnlockHint("Teacher", 1);
                break;
            case "SashaEndDay":
                EndDay("");
                break;
            case "GetKnifeFromCubby":
                GameObject.Find("CubbySasha").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("Knife", 1);
                break;
            case "PlaceDevice":
                GameControllers.instance.inventory.ChangeObjectValue("Device", -1);

                GameControllers.instance.missions["KostyaPlaceDevice"] = true;
                break;
            case "GetNuggetFromCubby":
                GameObject.Find("CubbyKostya").SetActive(false);
                GameManager.instance.UnlockHint("Sasha", 5);

                GameControllers.instance.inventory.ChangeObjectValue("Kostya", 1);
                break;
            case "StealMoney":
                GameObject.Find("CubbyDima").SetActive(false);
                // Hides the cubby object, then adds 1 to money. Compare GetMoneyBack, which
                // restores the stored stealMoney amount.
                GameControllers.instance.valutes.ChangePoints(1);
                break;
            case "GetMagGlassFromCubby":
                GameObject.Find("CubbyEllie").SetActive(false);

                GameControllers.instance.inventory.ChangeObjectValue("MagnifyingGlass", 1);
                break;
            case "GetBugFromCubby":
                GameObject.Find("CubbyEric").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("Bug", 1);
                break;
            case "TakeBucket":
                GameManager.instance.UnlockHint("Yulia", 5);

                GameObject.Find("BucketBlood").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("BucketBlood", 1);
                break;
            case "GetLaser":
                // Guarded because StolenStuff exists by that name only after UnscrewShelf has
                // renamed it. Without that rename, the laser is still added to the inventory.
                if (GameObject.Find("StolenStuff")) GameObject.Find("StolenStuff").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("LaserPointer", 1);
                break;
            case "UnscrewShelf":
                // Order matters here: the object is renamed first so the next three Find calls by
                // the new name reach it. It is then moved to (9, -6, 0) in reach, and the screw
                // trigger is disabled so this cannot be repeated.
                GameObject.Find("StolenStuffOutOfReach").name = "StolenStuff";
                GameObject.Find("StolenStuff").GetComponent<InteractiveManager>().SetNewName("StolenStuff");
                GameObject.Find("StolenStuff").transform.position = new Vector3(9, -6, 0);
                GameObject.Find("ScrewTrigger").SetActive(false);
                GameManager.instance.UnlockHint("Eric", 3);
                break;
            case "TakeNote":
                GameControllers.instance.inventory.ChangeObjectValue("Recipe", 1);
                break;
            case "TakeMoney":
                GameManager.instance.UnlockHint("Dima", 4);
                GameControllers.instance.valutes.ChangePoints(5);
                break;
            case "StartVegan":
                GameManager.instance.UnlockHint("Yulia", 4);
                GameControllers.instance.AddMission("YuliaFindVegan", false);
                break;
            case "GetKey":
                GameControllers.instance.inventory.ChangeObjectValue("JanitorKey", 1);
                break;
            case "DistractLunchLady":
                GameObject.Find("Yulia").GetComponent<YuliaManager>().DistractCook();
                break;
            case "FeedSalad":
                break;
            case "EndYuliaWithFlower":
                GameManager.instance.UnlockHint("Yulia", 6);
                EndDay("");
                break;
            case "UseBiscuitBall":
                break;
            case "FeedBiscuitBall":

                GameControllers.instance.missions["FeedBiscuitBall"] = true;
                break;
            case "ActivateGumMissionLunch":

                GameControllers.instance.AddMission("YuliaTellPutGumLunch", false);
                break;
            case "GoToDollHouse":
                GameObject.Find("Yulia").GetComponent<YuliaManager>().ToDollHouse();
                break;
            case "TurnOnBreathalyzer":
                break;
            case "GetBreathalyzer":
                GameControllers.instance.inventory.ChangeObjectValue("Breathalyzer", 1);
                break;
            case "GetFlask":
                GameControllers.instance.inventory.ChangeObjectValue("Flask", 1);
                break;
            case "TurnOnTears":
                break;
            case "ResetTexture":
                break;
            case "CantLeave":
                GameObject.Find("Yulia").GetComponent<CharactersManager>().PlayAnimation("beat");
                animator.SetTrigger("hit");
                Die(functionCall);
                break;
            case "ShowKnife":
                GameObject.Find("Yulia").GetComponent<CharactersManager>().PlayAnimation("show_knife");
                break;
            case "HideKnife":
                GameObject.Find("Yulia").GetComponent<CharactersManager>().PlayAnimation("hide_knife");
                break;
            case "EnableLunch":

                GameControllers.instance.AddMission("YuliaLunch", false);
                break;
            case "BreakUp":
                break;
            case "UsePill":
                break;
            case "ActivateWashUp":

                GameControllers.instance.AddMission("YuliaWashUp", false);
                break;
            case "StabPlayerNoMoney":
                GameManager.instance.UnlockHint("Yulia", 2);
                GameManager.instance.UnlockHint("Yulia", 3);
                Die(functionCall);
                break;
            case "ActivateReadNote":
                GameControllers.instance.AddMission("YuliaReadPaper", false);
                break;
            case "CheckActionsLeft":
                break;
            case "GetInPosition":
                // Lowers the trigger by 10 units in its local space, then sends Ellie one unit
                // left of Yulia. For example, Yulia at (4, 2) gives a target of (3, 2). The false
                // argument differs from the door walks above.
                GameObject.Find("BucketBloodTrigger").transform.Translate(0, -10, 0);
                GameObject.Find("Ellie").GetComponent<CharactersManager>().SetTarget(new Vector2(GameObject.Find("Yulia").transform.position.x - 1, GameObject.Find("Yulia").transform.position.y ), false);
                break;
            case "BloodOnYulia":

                GameObject.Find("BucketBloodTrigger").SetActive(false);
                GameObject.Find("Yulia").GetComponent<CharactersManager>().Blood(true);
                GameObject.Find("Yulia").GetComponent<YuliaManager>().CarDeath();

                break;
            case "BloodOnEllie":
                GameObject.Find("BucketBloodTrigger").SetActive(false);

                // Disables the bucket trigger, then sends Ellie into the hole and sets Yulia's
                // resolutionID to 13 for what Yulia does next.
                GameObject.Find("Ellie").GetComponent<EllieManager>().JumpIntoHole();
                GameObject.Find("Ellie").GetComponent<CharactersManager>().Blood(true);
                GameObject.Find("Yulia").GetComponent<InteractiveManager>().resolutionID = 13;
                break;
            case "UseFlower":
                GameControllers.instance.missions["YuliaEndDay"] = true;
                // Marks the end-of-day mission done before loading SchoolYard with EndDay as the
                // second argument. The mission flag is already set when that scene starts.
                GameControllers.instance.LoadGameScene("SchoolYard", "EndDay", "");
                break;
            case "LoseFlower":
                GameControllers.instance.inventory.ChangeObjectValue("Flower", -1);
                EndDay("");
                break;
            case "KillJanitor":
                GameObject.Find("Yulia").GetComponent<YuliaManager>().KillJanitor();

                break;
            case "GetFlower":
                GameControllers.instance.AddMission("YuliaEndDay", false);
                GameControllers.instance.inventory.ChangeObjectValue("Flower", 1);
                break;
            case "GoToOfficeKnife":
                GameControllers.instance.LoadGameScene("Office", "", "Knife");
                break;
            case "GetMoneyForEllie":
                GameControllers.instance.valutes.ChangePoints(1);

                break;
            case "TakeFlower":
                break;
            case "TakeGum":
            case "GetGum":
                GameControllers.instance.inventory.ChangeObjectValue("Gum", 1);
                break;
            case "ActivateGumMission":

                GameControllers.instance.AddMission("YuliaPutGumLunch", false);
                break;
            case "CallRape":
                // Sends the teacher toward Yulia, removes the SashaDied mission, and then loads
                // the office with Yulia as the third argument.
                GameObject.Find("Teacher").GetComponent<CharactersManager>().SetTarget(GameObject.Find("Yulia").transform.position, true);
                GameControllers.instance.RemoveMission("SashaDied");
                GameControllers.instance.LoadGameScene("Office", "", "Yulia");
                break;
            case "GetSlop":
                GameControllers.instance.inventory.ChangeObjectValue("Slop", 1);
                break;
            case "ResetConvo":
                break;
            case "GiveGlasses":
            case "PaidOff":
            case "GiveMagnifyingGlass":

                GameManager.instance.UnlockHint("General", 4);
                // Three labels share this body. Retagging the Door object to "Door" makes
                // InteractiveEnter treat it through the Bird and Door branch.
                GameObject.Find("Door").tag = "Door";
                break;
            case "GetChocolate":
                GameControllers.instance.inventory.ChangeObjectValue("ChocolateBar", 1);
                break;
            case "SendToPrincipalBathroom":
                GameManager.instance.UnlockHint("General", 5);
                GameControllers.instance.LoadGameScene("Office", "", "Bathroom");
                break;
            case "GiveCigs":
                GameObject.Find("Hallmonitor").GetComponent<HallMonitorManager>().DisableConvoy();
                GameManager.instance.UnlockHint("Eric", 5);
                break;
            case "WalkToStallEllie":
                break;
            case "WalkToStall":
                break;
            case "SendToPrincipalBathroomEllie":

                GameControllers.instance.LoadGameScene("Office", "", "Ellie");
                break;
            case "ForceToRecess":
                GameControllers.instance.LoadGameScene("Recess", "", "");
                break;
            case "ShowHallPass":
                GameControllers.instance.inventory.ChangeObjectValue("HallPass", 1);
                GameObject.Find("Hallmonitor").GetComponent<HallMonitorManager>().DisableConvoy();
                // Both door tags change here: BathroomDoor becomes a Door for InteractiveEnter,
                // and PrincipalDoor becomes Interactive, which uses the optional MessageHere
                // anchor.
                GameObject.Find("BathroomDoor").tag = "Door";
                GameObject.Find("PrincipalDoor").tag = "Interactive";
                break;
            case "ShowBathroomPass":
                GameControllers.instance.inventory.ChangeObjectValue("BathroomPass", 1);
                GameObject.Find("Hallmonitor").GetComponent<HallMonitorManager>().DisableConvoy();
                GameObject.Find("BathroomDoor").tag = "Door";
                break;
            case "SendToPrincipal":

                GameControllers.instance.LoadGameScene("Office", "", "Hallmonitor");
                break;
            case "HeadBackToClass":
                GameControllers.instance.LoadGameScene("Classroom", "1", "");
                break;

            case "Recorded":
                GameObject.Find("Principal").GetComponent<CharactersManager>().ShowMessage(10);
                GameManager.instance.UnlockHint("Teacher", 2);
                break;
            case "GetBuck":
                GameControllers.instance.valutes.ChangePoints(1);
                break;
            case "KillPlayer1":
            case "KillPlayer2":
            case "KillPlayerPill":
            case "ShootPlayerHallMonitor":
            case "ShootPlayerInsistNotUpset":
            case "ShootPlayerDontKnowAnything":
            case "ShootPlayerStatue":
            case "ShootPlayerCaughtInBathroom":
            case "ShootPlayerCaughtInBathroomEllie":
            case "ShootPlayerNoItems":
            case "ShootPlayerCigs":
            case "ShootPlayerKnife":
            case "ShootPlayerPass":
            case "ShootPlayerPhone":
            case "ShootPlayerKey":
            case "ShootPlayerLair":
                // Shared body for every principal shooting: the shooter's beat animation, blood
                // parented to the player, the player's death trigger, and Die with the specific
                // label so GameOver can tell the endings apart.
                GameObject.Find("Principal").GetComponent<CharactersManager>().PlayAnimation("beat");
                Instantiate(bloodPrefab, this.transform);
                animator.SetTrigger("death");
                Die(functionCall);
                break;
            case "ForceBackToClassExpelYulia":
                GameControllers.instance.AddMission("YuliaDied", false);
                GameControllers.instance.LoadGameScene("Classroom", "1", "");
                break;
            case "NotExpelled":
                GameControllers.instance.AddMission("YuliaNotTell", false);
                GameControllers.instance.LoadGameScene("Classroom", "1", "");
                break;
            case "LeaveOffice":
                GameControllers.instance.LoadGameScene("Hallway", "", "");
                break;
            case "GetPills":
                GameControllers.instance.inventory.ChangeObjectValue("Pills", 1);
                break;
            case "TakePill":

                GameControllers.instance.inventory.ChangeObjectValue("Pill", 1);
                break;
            case "GetBug":

                GameManager.instance.UnlockHint("Sasha", 3);
                GameControllers.instance.inventory.ChangeObjectValue("Bug", 1);
                break;
            case "ForceBackToClass":
                GameControllers.instance.LoadGameScene("Classroom", "1", "");

                break;

            case "BathroomCafeteria":
                break;
            case "KillPlayerAt5":
            case "KillPlayer":
            case "KillPlayerLaserBathroom":
            case "KilledInCloset":
            case "KillPlayerRecess":
                // Inside the shared kill body, only the closet death also unlocks hint General 6.
                // The other four labels skip straight to the janitor's beat animation.
                if (functionCall == "KilledInCloset")
                {
                    GameManager.instance.UnlockHint("General", 6);
                }


                GameObject.Find("Janitor").GetComponent<CharactersManager>().PlayAnimation("beat");

                animator.SetBool("hit", true);
                manager.Blood(true);

                Die(functionCall);
                break;
            case "GetNickel":
                // Money changes are floats, so fractional amounts pass straight through. This adds
                // 0.01, while the Sell cases below add amounts such as 2.5 and 2.25.
                GameControllers.instance.valutes.ChangePoints(0.01f);
                break;

            case "EnableCheapChocolate":
                GameManager.instance.UnlockHint("Dima", 3);

                GameControllers.instance.AddMission("CheapChocolate", false);
                break;
            case "CheckEndBathroom":

                break;
            case "GoBackToClass":

                GameControllers.instance.LoadGameScene("Classroom", "1", "");
                break;
            case "KillDima":
                GameObject.Find("Janitor").GetComponent<JanitorManager>().KillDima();
                break;
            case "GetBiscuitBall":
                GameControllers.instance.inventory.ChangeObjectValue("BiscuitBall", 1);
                break;
            case "StartJanitorCafeteria":
                GameObject.Find("Janitor").GetComponent<JanitorManager>().Find();
                GameControllers.instance.inventory.ChangeObjectValue("LaserPointer", 1);
                GameObject.Find("Eric").GetComponent<InteractiveManager>().resolutionID = 3;
                break;
            case "StartJanitorCafeteriaNoLaser":
                GameObject.Find("Janitor").GetComponent<JanitorManager>().Find();
                break;
            case "ActivateHideMission":
                GameControllers.instance.AddMission("HideMission", false);
                break;
            case "PayOffLunchLady":
                // FindObjectOfType picks an active EricManager by type rather than by object name,
                // so it works whatever that object is called.
                FindObjectOfType<EricManager>().PayOffCook();

                break;
            case "ActivateGetLaserFromBathroom":
                GameControllers.instance.AddMission("GetLaserFromBathroom", false);
                break;
            case "CallAppearNow":
                break;
            case "EricDistract":
                GameControllers.instance.inventory.ChangeObjectValue("HallPass", 1);
                FindObjectOfType<EricManager>().DistractTeacher();

                break;
            case "ActivateNotCool":
                GameControllers.instance.AddMission("NotCool", false);
                break;
            case "TakeSpinner":
                break;
            case "GivePassBack":
                break;
            case "GoToLunch":
                GameControllers.instance.LoadGameScene("Cafeteria", "", "");
                break;
            case "TakeAllMoney":
                // The current money value is taken away, so the player is left with none.
                GameControllers.instance.valutes.ChangePoints(-GameControllers.instance.valutes.money);
                break;
            case "JanitorEricKillRecess":
                GameObject.Find("Eric").GetComponent<CharactersManager>().PlayAnimation("beat");
                manager.PlayAnimation("hit");

                manager.Blood(true);
                Die(functionCall);
                break;
            case "EricSolveDucks":
                GameControllers.instance.AddMission("EricSolveDucks", false);
                break;
            case "Getmold":
                GameControllers.instance.inventory.ChangeObjectValue("KeyMold", 1);
                break;
            case "EricEndDay":

                EndDay("");
                break;
            case "GetCode":
                GameManager.instance.UnlockHint("Ellie", 3);

                GameControllers.instance.missions["EllieGetNoteFromDima"] = true;
                GameControllers.instance.inventory.ChangeObjectValue("BillyCode", 1);
                break;

            case "SellLunchPass":
                GameControllers.instance.inventory.ChangeObjectValue("LunchPass", -1);
                // A sale pairs a negative inventory delta with a money gain: one LunchPass is
                // removed and 3 is added to money.
                GameControllers.instance.valutes.ChangePoints(3);

                break;

            case "SellGoldStar":
                GameControllers.instance.inventory.ChangeObjectValue("GoldStar", -1);
                GameControllers.instance.valutes.ChangePoints(1);
                break;
            case "GetPrincipalKey":

                GameControllers.instance.inventory.ChangeObjectValue("PrincipalKey", 1);
                break;
            case "SpeltWrong":
                break;
            case "BuySalad":
                GameControllers.instance.inventory.ChangeObjectValue("Salad", 1);
                break;
            case "SellDonut":
                GameControllers.instance.inventory.ChangeObjectValue("Donut", -1);
                GameControllers.instance.valutes.ChangePoints(3);
                break;
            case "SellChocolateBar":
                GameControllers.instance.inventory.ChangeObjectValue("ChocolateBar", -1);
                GameControllers.instance.valutes.ChangePoints(5);

                GameManager.instance.UnlockHint("Dima", 5);

                break;
            case "BuyMcGlobs":

                GameControllers.instance.inventory.ChangeObjectValue("Breakfast", 1);
                break;
            case "SellShoe":
                GameControllers.instance.inventory.ChangeObjectValue("Shoe", -1);
                // Selling a shoe removes one Shoe and adds 2.5 money, one of the fractional prices
                // this method uses.
                GameControllers.instance.valutes.ChangePoints(2.5f);
                break;
            case "SellPass":
                GameControllers.instance.inventory.ChangeObjectValue("HallPass", -1);
                GameManager.instance.UnlockHint("Dima", 2);
                GameManager.instance.UnlockHint("Dima", 5);
                GameControllers.instance.valutes.ChangePoints(5);
                break;
            case "BuyCigs":
                GameControllers.instance.inventory.ChangeObjectValue("Cigarettes", 1);
                GameManager.instance.UnlockHint("Ellie", 2);
                break;
            case "BuySpinner":
                GameManager.instance.UnlockHint("Eric", 1);
                GameManager.instance.UnlockHint("Eric", 2);

                GameControllers.instance.inventory.ChangeObjectValue("Spinner", 1);
                break;
            case "BuyScrewdriver":
                GameControllers.instance.inventory.ChangeObjectValue("Screwdriver", 1);
                break;
            case "SellBreathalyzer":
                GameControllers.instance.inventory.ChangeObjectValue("Breathalyzer", -1);
                GameControllers.instance.valutes.ChangePoints(2.25f);
                break;
            case "UnlockBugHint":
                GameManager.instance.UnlockHint("Eric", 2);
                break;
            case "GiveBug":

                GameControllers.instance.inventory.ChangeObjectValue("Bug", 1);
                break;
            case "GetRemote":

                GameControllers.instance.inventory.ChangeObjectValue("Remote", 1);
                break;
            case "ActivateTalkToSasha":
                GameControllers.instance.missions["SashaCheckForDistraction"] = true;
                break;

            case "SellPills":
                GameManager.instance.UnlockHint("Dima", 5);

                GameControllers.instance.inventory.ChangeObjectValue("Pills", -1);
                GameControllers.instance.valutes.ChangePoints(5);
                break;
            case "SellFlask":
                GameControllers.instance.inventory.ChangeObjectValue("Flask", -1);
                GameControllers.instance.valutes.ChangePoints(2);
                break;
            case "RecordedTheSale":
                break;
            case "ReadRecipe":
                break;
            case "TakeLaserRecess":
                GameControllers.instance.inventory.ChangeObjectValue("LaserPointer", -1);
                break;
            case "DetonateBomb":
                GameObject.Find("Janitor").GetComponent<CharactersManager>().PlayAnimation("boom");
                GameObject.Find("Janitor").GetComponent<CharactersManager>().Blood(true);
                // Untagging the janitor makes InteractiveEnter ignore it from now on. Two missions
                // are registered with false and a hint is unlocked.
                GameObject.Find("Janitor").tag = "Untagged";

                GameControllers.instance.AddMission("JanitorDied", false);
                GameControllers.instance.AddMission("EricEndDay", false);
                GameManager.instance.UnlockHint("Eric", 6);
                break;

            case "GetBugAtRecess":
                GameControllers.instance.inventory.ChangeObjectValue("Bug", 1);
                break;
            case "Givemold":
                break;
            case "SellPill":
                GameControllers.instance.inventory.ChangeObjectValue("Pill", -1);
                GameControllers.instance.valutes.ChangePoints(1);
                break;
            case "BuyVoiceRecorder":
                GameControllers.instance.inventory.ChangeObjectValue("VoiceRecorder", 1);
                break;
            case "ActivatemoldMission":
                break;
            case "GiveNote":
                break;
            case "ActivateTellEllieAboutNote":
                GameControllers.instance.AddMission("EllieGetNoteFromDima", false);
                break;
            case "EndDayDima":
                EndDay("");
                break;
            case "FailToBuy":
                EndDay("");
                break;
            case "ActivatePlaceDeviceRecess":
                // Transform.Find searches the janitor's children by name, so this reaches the
                // child trigger and enables its BoxCollider2D.
                GameObject.Find("Janitor").transform.Find("DropBugTrigger").GetComponent<BoxCollider2D>().enabled = true;
                break;
            case "GetDonut":
                GameManager.instance.UnlockHint("Kostya", 4);

                GameControllers.instance.inventory.ChangeObjectValue("Donut", 1);
                break;
            case "GoForwardWithPlanLunch":
                break;
            case "MeetEllieInBathroom":
                GameControllers.instance.AddMission("MeetEllieInBathroom", false);
                break;
            case "PutGumInHair":
                GameObject.Find("Ellie").GetComponent<EllieManager>().BoomBaloon();
                GameControllers.instance.missions["YuliaPutGumLunch"] = true;

                break;
            case "CompleteGumLunch":
                GameObject.Find("Ellie").GetComponent<EllieManager>().BoomBaloon();
                GameControllers.instance.missions["YuliaPutGumLunch"] = true;
                break;
            case "CompleteGumRecess":
                GameObject.Find("Ellie").GetComponent<EllieManager>().BoomBaloon();
                GameControllers.instance.missions["YuliaPutGumLunch"] = true;
                break;
            case "FailGiveLetter":
                break;
            case "TeacherReadLetter":
                break;
            case "CheckForBug":
                // Two checks guard this action: the Bug key must exist and its count must be above
                // zero. For example, a count of 1 runs BoomDie and then Die with "Bug", while a
                // missing key or a count of 0 does nothing.
                if (GameControllers.instance.inventory.objects.ContainsKey("Bug"))
                {
                    if (GameControllers.instance.inventory.objects["Bug"] > 0)
                    {
                        BoomDie();
                        Die("Bug");
                    }
                }
                break;
            case "ActivateJanitorMission":
                // Swaps which object can be entered, turning off the rug's collider and turning on
                // the hatch's. The rug then shows a flipped sprite.
                GameObject.Find("Rug").GetComponent<Collider2D>().enabled = false;
                GameObject.Find("HatchObject").GetComponent<Collider2D>().enabled = true;
                // Resources.Load reads from a Resources folder by path without the file extension,
                // and returns null if no sprite is found there.
                GameObject.Find("Rug").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Invertory/RugFlipped");

                GameControllers.instance.AddMission("EllieLookForSomethingSuspicious", false);
                break;
            case "UseShoe":
                GameControllers.instance.inventory.ChangeObjectValue("Shoe", 1);
                break;
            case "UseFinger":
                GameControllers.instance.inventory.ChangeObjectValue("SeveredFinger", 1);
                break;

            case "GoForwardWithPlan":

                GameControllers.instance.AddMission("GoForwardWithPlan", false);
                break;
            case "FailFindHatch":

                GameControllers.instance.missions["FailFindHatch"] = true;
                break;
            case "ActivateComputerMission":
                GameControllers.instance.AddMission("ComputerMission", false);
                break;
            case "WalkToWatch":
                GameControllers.instance.AddMission("WalkToWatch", false);
                break;
            case "GoDownHatch":
                GameControllers.instance.LoadGameScene("Lair", "", "");
                break;
            case "BlowUpStatue":
                GameObject.Find("Statue").GetComponent<CharactersManager>().PlayAnimation("Boom");
                break;
            case "CallOverTeacher":


                GameObject.Find("Teacher").GetComponent<TeacherManager>().ToStatue();
                break;
            case "TurnOnSurprised":



                GameObject.Find("Ellie").GetComponent<EllieManager>().Surprise();
                break;
            case "LoseGum":
                GameManager.instance.UnlockHint("Kostya", 2);
                GameControllers.instance.AddMission("TellAboutYulia", true);
                break;
            case "EllieCompliment":
                GameManager.instance.UnlockHint("Kostya", 2);
                break;
            case "GetMagnifyingGlass":

                GameControllers.instance.inventory.ChangeObjectValue("MagnifyingGlass", 1);
                break;
            case "ActivateInvestigation":
                break;
            case "ActivateReadNoteMission":
                GameControllers.instance.AddMission("EllieReadNote", false);

                break;
            case "ActivateGetSentToOffice":
                GameControllers.instance.AddMission("EllieTellAboutTheHatch", false);

                break;
            case "UnlockKeyHint":
                GameManager.instance.UnlockHint("Ellie", 0);

                break;
            case "UnlockPhoneHint":
                GameManager.instance.UnlockHint("Ellie", 0);
                break;
            case "GetPoisonNugget":
                GameControllers.instance.inventory.ChangeObjectValue("PoisonKostya", 1);

                break;
            case "EatPoisonNugget":
                // The inventory item is consumed as well. From here, the poison death in Update
                // waits for the fruit count to reach 0 while poisoned stays true.
                manager.poisoned = true;
                GameControllers.instance.inventory.ChangeObjectValue("PoisonKostya", -1);
                break;
            case "LosePoisonNugget":

                GameControllers.instance.inventory.ChangeObjectValue("PoisonKostya", -1);
                break;
            case "ThrowSlop":
                source.PlayOneShot(slop);
                GameManager.instance.UnlockHint("Teacher", 4);
                break;
            case "ActivatePoisonSasha":

                GameControllers.instance.AddMission("KostyaTellPoisonedSasha", false);
                GameControllers.instance.AddMission("KostyaGetAntidote", false);
                break;
            case "SashaFallOver":

                GameControllers.instance.missions["KostyaTellPoisonedSasha"] = true;
                break;
            case "StabKostya":

                GameObject.Find("Kostya").GetComponent<CharactersManager>().Blood(true);
                break;
            case "TakeAntidote":

                // Clearing the flag cancels the pending poison death checked in Update, and the
                // antidote mission is marked done.
                manager.poisoned = false;
                GameControllers.instance.missions["KostyaGetAntidote"] = true;
                break;
            case "ActivateKillSasha":

                GameControllers.instance.AddMission("KostyaTellStabbedSasha", false);
                break;
            case "ActivateKostyaAtRecess":
                break;
            case "DetonatePlayer":

                BoomDie();
                Die(functionCall);
                break;
            case "SkipKostyaCubbyMission":
                break;
            case "ActivateKostyaCubbyMission":

                GameControllers.instance.AddMission("KostyaStartThirdKostya", false);
                break;
            case "GetPill":
                GameControllers.instance.inventory.ChangeObjectValue("Pill", 1);
                break;
            case "ActivateEllieKostyaMission":

                GameControllers.instance.AddMission("KostyaTalkToEllie", false);
                break;
            case "StabPlayer":

                manager.Blood(true);
                break;
            case "ActivateLunchKostya":

                GameControllers.instance.AddMission("KostyaTalkAtLunch", false);
                break;
            case "ActivateGetMagnifyingGlass":
                break;
            case "ExitToRecess":
                GameControllers.instance.LoadGameScene("Recess", "", "");
                break;
            case "LeaveCave":
                GameControllers.instance.LoadGameScene("Recess", "", "");
                break;
            case "PlaceFlower":
                GameManager.instance.UnlockHint("Kostya", 6);
                break;
            case "PlaceCards":
                break;
            case "BellRingMemorial":

                break;
            case "GetDog":
                GameObject.Find("Dog").SetActive(false);
                GameControllers.instance.inventory.ChangeObjectValue("YuliaDog", 1);

                break;
            case "UnlockKnifeHint":

                GameManager.instance.UnlockHint("Ellie", 0);
                break;
            case "ThrowKnife":
                break;
            case "GotRidOfKnife":
                GameControllers.instance.inventory.ChangeObjectValue("Knife", 1);
                break;
            case "ThrewKnifeInHole":
                break;
            case "TakeNugget":
                GameControllers.instance.inventory.ChangeObjectValue("Kostya", 1);
                break;
            case "JumpIntoHole":
                // Runs the hole jump on this object's own CharactersManager, then ends the game
                // with this label.
                GetComponent<CharactersManager>().JumpIntoHole();
                Die(functionCall);
                break;
            case "DropKostyasInHole":

                // GameObject.Find cannot see inactive objects, so this searches every loaded
                // GameObject, inactive ones included, for the name Kostyas and activates it.
                System.Array.Find(Resources.FindObjectsOfTypeAll<GameObject>(), o => o.name == "Kostyas").SetActive(true);
                break;
            case "EnterKostyaCave":
                // The player and Kostya both play the jump before the cave scene is loaded.
                GetComponent<CharactersManager>().JumpIntoHole();
                GameObject.Find("Kostya").GetComponent<CharactersManager>().JumpIntoHole();
                GameControllers.instance.LoadGameScene("KostyaCave", "", "");
                break;
            case "GiveBugToKostya":
                GameObject.Find("Kostya").GetComponent<KostyaManager>().JumpIntoHole();
                GameControllers.instance.inventory.ChangeObjectValue("Bug", -1);
                break;
            case "CheckForDevice":
                break;
            case "RetrieveBug":

                GameControllers.instance.inventory.ChangeObjectValue("Bug", 1);
                break;
            case "GetFinalKostya":
                GameControllers.instance.inventory.ChangeObjectValue("Kostya", 1);
                break;
            case "PlayerWalkAway":
                break;
            case "FinishGame":
                EndDay("");
                break;
            case "GetGlass":
                GameControllers.instance.inventory.ChangeObjectValue("MagnifyingGlass", 1);
                break;
            case "SendToOffice":

                GameManager.instance.UnlockHint("Ellie", 4);
                GameControllers.instance.LoadGameScene("Office", "", "Kostya");
                break;
            case "ActivateTalkToKostyaInCS1":

                GameControllers.instance.AddMission("TalkToKostya", false);
                break;
            case "GetNote":
                GameControllers.instance.inventory.ChangeObjectValue("BillyNote", 1);
                break;
            case "WalkAwayEndDay":
                EndDay(functionCall);
                break;
            case "WalkBackToStart":
                break;
            case "GetBathroomPass":
                GameControllers.instance.inventory.ChangeObjectValue("BathroomPass", 1);

                break;
            case "GoToHallway":
                GameControllers.instance.LoadGameScene("Hallway", "", "");
                break;
            case "ActivateGetPassFromEricMission":

                GameControllers.instance.AddMission("TeacherGivePass", false);

                break;
            case "TakeStar":
                // Takes one GoldStar away, mirroring GetStar below, which adds one.
                GameControllers.instance.inventory.ChangeObjectValue("GoldStar", -1);
                break;
            case "GetStar":
                GameControllers.instance.inventory.ChangeObjectValue("GoldStar", 1);
                break;
            case "RatOnEric":
                GameManager.instance.UnlockHint("Teacher", 3);
                // Both RatOn labels have the same effects: a hint unlock, hiding Eric and adding
                // the EricDied mission.
                GameObject.Find("Eric").SetActive(false);
                GameControllers.instance.AddMission("EricDied", false);
                break;
            case "RatOnEric2":
                GameManager.instance.UnlockHint("Teacher", 3);
                GameObject.Find("Eric").SetActive(false);
                GameControllers.instance.AddMission("EricDied", false);

                break;
            case "UseLunchPass":

                GameManager.instance.UnlockHint("Sasha", 4);
                GameControllers.instance.LoadGameScene("Classroom", "Lunch", "");
                break;
            case "StartKostyaCave":
                GameControllers.instance.AddMission("TeacherTellGainedTrust", false);
                break;
            case "BribeWithDonut":

                GameManager.instance.UnlockHint("Kostya", 5);
                break;
            case "WalkBackRecess":
                break;
            case "SendToOfficeStatue":
                GameControllers.instance.LoadGameScene("Office", "", "Statue");
                break;
            case "GetRecessStars":

                GameManager.instance.UnlockHint("Teacher", 5);
                GameControllers.instance.inventory.ChangeObjectValue("GoldStar", 1);
                break;
            case "ShowDog":

                GameManager.instance.UnlockHint("Teacher", 7);
                GameControllers.instance.inventory.ChangeObjectValue("YuliaDog", -1);

                break;
            case "GetNuggetStar":
                GameControllers.instance.inventory.ChangeObjectValue("GoldStar", 1);
                break;
            case "GetLunchPass":
                GameControllers.instance.inventory.ChangeObjectValue("LunchPass", 1);
                break;
            case "EndDay":
                EndDay("");
                break;
            case "GoToSchoolYard":
                GameControllers.instance.LoadGameScene("SchoolYard", "EndDay", "");
                break;
            case "TellAboutSasha":
                break;
            case "GoToCS2":
                GameControllers.instance.LoadGameScene("Classroom", "2", "");
                break;
            case "GoToClassroom2":
                GameControllers.instance.LoadGameScene("Classroom", "2", "");
                break;
            case "BuildCharacter":
                break;
            case "IsThisLegal":
                break;
            case "WhatsInIt":
                break;
            case "WatchingBugs":
                break;
            case "WontRat":
                GameManager.instance.UnlockHint("Sasha", 2);
                break;
            case "ActivateEricMission":
                GameControllers.instance.AddMission("TeacherTalkMorningTimeEric", false);
                break;
            case "GoToClassroom":
                GameControllers.instance.LoadGameScene("Classroom", "1", "");
                break;
            case "KostyaSendToPrincipal":

                GameControllers.instance.LoadGameScene("Office", "", "Kostya");
                break;
            case "TookAPill":
                GameControllers.instance.AddMission("BlockCubbies", false);
                GameObject.Find("Door").tag = "Door";
                GameManager.instance.UnlockHint("Kostya", 3);

                GameControllers.instance.inventory.ChangeObjectValue("Pill", -1);
                break;
            case "GetDollar":
                GameControllers.instance.valutes.ChangePoints(1);
                break;
            case "ActivateLunchMissions":
                break;

            case "UnlockLunchPassHint":
                GameManager.instance.UnlockHint("Teacher", 1);
                break;
            case "DisableBlockCubbies":
                // Registers BlockCubbies and makes Door an interactive Door, the same first steps
                // as TookAPill but without its hint or pill use.
                GameControllers.instance.AddMission("BlockCubbies", false);
                GameObject.Find("Door").tag = "Door";
                break;
            case "GoToOfficeNoItems":
                GameControllers.instance.LoadGameScene("Office", "", "NoItems");
                break;
            case "ActivateDistraction":
                break;
            case "KillPlayerPoisoned":
                animator.SetTrigger("death");
                Die(functionCall);
                break;
            case "DetonatePlayerLunch":
                BoomDie();
                Die(functionCall);
                break;
            case "GetBugsStar":
                GameControllers.instance.inventory.ChangeObjectValue("GoldStar", 1);
                break;
            case "PressYellow":
                GameManager.instance.UnlockHint("Ellie", 6);
                break;
            case "PressRed":
                GameManager.instance.UnlockHint("Ellie", 6);
                break;
            case "PressGreen":
                GameManager.instance.UnlockHint("Ellie", 6);
                break;
            case "PressBlue":
                GameManager.instance.UnlockHint("Ellie", 6);
                break;
            case "MonsterKillPlayer":
                GameManager.instance.UnlockHint("Ellie", 7);
                break;
            case "GetCactusOutlaw":
                GameManager.instance.UnlockHint("Monstermon", 1);

                // Card cases pair an inventory key with a Monstermon hint index, and the key
                // differs from the case name. For example, GetCactusOutlaw adds one HellMan and
                // unlocks hint 1.
                GameControllers.instance.inventory.ChangeObjectValue("HellMan", 1);
                break;
            case "GetCardFromCubby":
                GameObject.Find("CubbyYulia").SetActive(false);
                GameManager.instance.UnlockHint("Monstermon", 2);

                GameControllers.instance.inventory.ChangeObjectValue("RedFenix", 1);
                break;
            case "GetCardFromStash":
                GameManager.instance.UnlockHint("Monstermon", 3);

                GameControllers.instance.inventory.ChangeObjectValue("Inducto", 1);
                break;

            case "GetTowerBeetle":
                GameManager.instance.UnlockHint("Monstermon", 4);
                GameControllers.instance.inventory.ChangeObjectValue("Hunk", 1);
                break;
            case "GetShroomTurtle":
                GameManager.instance.UnlockHint("Monstermon", 5);
                GameControllers.instance.inventory.ChangeObjectValue("Guardian", 1);
                break;
            case "GetCardHouse":
                GameManager.instance.UnlockHint("Monstermon", 6);

                GameControllers.instance.inventory.ChangeObjectValue("Arlecino", 1);
                break;

            case "PickUpRecessCard":
                GameManager.instance.UnlockHint("Monstermon", 7);
                GameObject.Find("MonstermonCardPlayground").SetActive(false);

                GameControllers.instance.inventory.ChangeObjectValue("Tor", 1);
                break;
            case "GetOhFaka":
                GameManager.instance.UnlockHint("Monstermon", 8);

                GameControllers.instance.inventory.ChangeObjectValue("FlyMan", 1);
                break;
            case "GetReallyBrightStar":
                GameManager.instance.UnlockHint("Monstermon", 9);

                GameControllers.instance.inventory.ChangeObjectValue("FantasticWoman", 1);
                break;
            case "GetDoomJelly":
                GameManager.instance.UnlockHint("Monstermon", 10);

                GameControllers.instance.inventory.ChangeObjectValue("MagicGuy", 1);
                break;
            case "UnscrewVent":
                GameObject.Find("Airvent").tag = "Untagged";
                GameManager.instance.UnlockHint("Monstermon", 11);

                GameControllers.instance.inventory.ChangeObjectValue("Rorschah", 1);
                break;
            case "GetCaveCard":
                GameManager.instance.UnlockHint("Monstermon", 12);
                GameObject.Find("KostyaCaveCard").SetActive(false);

                GameControllers.instance.inventory.ChangeObjectValue("FreezyGirl", 1);
                break;
            case "PickUpDuckCard":
                GameManager.instance.UnlockHint("Monstermon", 13);
                GameObject.Find("MonstermonCardDucks").SetActive(false);

                GameControllers.instance.inventory.ChangeObjectValue("Cyclop", 1);
                break;
            case "TakeCardFromBox":
                GameControllers.instance.inventory.ChangeObjectValue("Mistic", 1);
                GameManager.instance.UnlockHint("Monstermon", 14);
                break;
            case "GetOglebopGolem":
                GameControllers.instance.inventory.ChangeObjectValue("Rogue", 1);
                GameManager.instance.UnlockHint("Monstermon", 15);
                break;
            case "GetCardBathroom":
                GameControllers.instance.inventory.ChangeObjectValue("PurpleEye", 1);
                GameManager.instance.UnlockHint("Monstermon", 16);
                break;
            case "GetCardEricPass":
                GameControllers.instance.inventory.ChangeObjectValue("ManWithLongArm", 1);
                GameManager.instance.UnlockHint("Monstermon", 17);
                break;
            case "GetCardBiscuit":
                GameControllers.instance.inventory.ChangeObjectValue("GreenLamp", 1);
                GameManager.instance.UnlockHint("Monstermon", 18);
                break;
            case "GetCardFromPrincipal":
                GameControllers.instance.inventory.ChangeObjectValue("Badman", 1);
                GameManager.instance.UnlockHint("Monstermon", 19);
                break;
            case "GetCookCard":
                GameControllers.instance.inventory.ChangeObjectValue("Badger", 1);
                GameManager.instance.UnlockHint("Monstermon", 20);
                break;
            case "BuyHolyKnight":
                GameControllers.instance.inventory.ChangeObjectValue("SpiderHero", 1);
                GameManager.instance.UnlockHint("Monstermon", 21);
                break;
            case "GetMonstermonSillyMeal":
                GameControllers.instance.inventory.ChangeObjectValue("CatBat", 1);
                GameManager.instance.UnlockHint("Monstermon", 22);
                break;
            case "GetMonstermonTrash":
                GameControllers.instance.inventory.ChangeObjectValue("MetalMan", 1);
                GameManager.instance.UnlockHint("Monstermon", 23);
                break;
            case "GetFighter":
                GameControllers.instance.inventory.ChangeObjectValue("Fighter", 1);
                GameManager.instance.UnlockHint("Monstermon", 24);
                break;
            case "GetFlesh":
                GameControllers.instance.inventory.ChangeObjectValue("Flesh", 1);
                GameManager.instance.UnlockHint("Monstermon", 25);
                break;
        }

        // Runs after every call, including names with no matching case, so the inventory display
        // always reflects the changes made above.
        GameManager.instance.UpdateInventory();
    }

}
