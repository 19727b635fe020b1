/*
 * Gives each scene character shared movement, saved injury state and dialog helpers; subclasses
 * add per-location setup by overriding Check. Start caches the components and starts StartCheck,
 * which applies any saved "<name>Blood" or "<name>Died" mission and then calls Check. SetTarget
 * starts MoveToTarget, which drives the rigidbody to the target and then calls onMoveFinish.
 * Scripted sequences chain walks by calling SetTarget again inside onMoveFinish and assigning a
 * new callback there. Mission keys are built from the GameObject's name and stored in the
 * GameControllers.instance missions table, which all characters share.
 */
#region using

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class CharactersManager : MonoBehaviour
{
    #region Vars

    /// <summary>
    /// Called each time a MoveToTarget run ends. It is not cleared after it runs, so it fires again
    /// at the end of every later walk until it is replaced.
    /// </summary>
    public OnMoveFinish onMoveFinish;
    /// <summary>
    /// Units per second on the y axis. It also sets the arrival tolerance: at a deltaTime of 0.02,
    /// a y gap of 0.04 or less counts as reached.
    /// </summary>
    public float verticalSpeed = 2f;
    /// <summary>
    /// Units per second on the x axis. At a deltaTime of 0.02, an x gap of 0.1 or less counts as
    /// reached.
    /// </summary>
    public float horizontalSpeed = 5f;
    
    protected InteractiveManager manager;
    
    private Animator animator;
    private Rigidbody2D rigitBody;
    private bool facingRight = true;
    private Vector2 moveControl;
    private Vector2 target;
    private bool needDestroy;
    /// <summary>
    /// Set to false when a walk starts and to true when it ends. It is public, and SashaManager
    /// resets it from its callback.
    /// </summary>
    public bool movedSuccess;

    #endregion

    #region MonoBehaviour

    #region Start

    void Start()
    {
        animator = GetComponent<Animator>();
        rigitBody = GetComponent<Rigidbody2D>();
        manager = GetComponent<InteractiveManager>();

        StartCoroutine(StartCheck());
    }

    IEnumerator StartCheck()
    {
        // Waits for a time equal to the last frame's deltaTime before reading missions.
        yield return new WaitForSeconds(Time.deltaTime);

        // A "Blood" mission wins over "Died"; a character with both stays active with bloodied
        // sprites. The player is never hidden, though its own jump records "Died".
        if (GameControllers.instance.missions.ContainsKey(name + "Blood"))
        {
            Blood(true);
        }

        else if (GameControllers.instance.missions.ContainsKey(name + "Died") && !GetComponent<CharactersController>())
        {
            gameObject.SetActive(false);
        }

        // Runs even if the line above deactivated the object, because the current coroutine step
        // completes before any later yield.
        Check();
    }

    protected virtual void Check() { }

    #endregion

    #endregion

    private void Flip()
    {
        facingRight = !facingRight;

        Vector3 theScale = transform.localScale;

        theScale.x *= -1;

        transform.localScale = theScale;
    }

    /// <summary>
    /// Moves along one axis at a time: y first until it is within one step, then x. It sets the
    /// velocity and re-evaluates every fixedDeltaTime. Trace from (0,0) to (3,1) with speeds 2 and
    /// 5: it rises at 2 u/s until the y gap is at most 2·deltaTime, then moves right at 5 u/s, then
    /// stops.
    /// </summary>
    IEnumerator MoveToTarget()
    {
        movedSuccess = false;

        while (!movedSuccess)
        {
            if (Mathf.Abs(transform.position.y - target.y) > verticalSpeed * Time.deltaTime)
            {
                moveControl.y = transform.position.y - target.y > 0 ? -1 : 1;
                moveControl.x = 0;
            }

            else if (Mathf.Abs(transform.position.x - target.x) > horizontalSpeed * Time.deltaTime)
            {
                moveControl.y = 0;
                moveControl.x = transform.position.x - target.x > 0 ? -1 : 1;
            }

            else
            {
                moveControl = new Vector2();
            }

            if (moveControl.x > 0 && !facingRight)
            {
                Flip();
            }
            else if (moveControl.x < 0 && facingRight)
            {
                Flip();
            }

            // A zero moveControl means both axes are within tolerance, so the walk is complete.
            if (Mathf.Abs(moveControl.x) > 0 || Mathf.Abs(moveControl.y) > 0)
            {
                animator.SetBool("walk", true);
                rigitBody.velocity = new Vector3(moveControl.x * horizontalSpeed, moveControl.y * verticalSpeed);
            }
            else
            {
                movedSuccess = true;
                animator.SetBool("walk", false);
                rigitBody.velocity = new Vector3();
                break;
            }

            yield return new WaitForSeconds(Time.fixedDeltaTime);
        }

        // The callback may call SetTarget and reassign onMoveFinish, which is how multi-step walks
        // chain.
        if (onMoveFinish != null)
        {
            onMoveFinish();
        }

        // needDestroy is read after the callback runs, so a callback that calls SetTarget resets
        // it to that call's destroyAfter value (false by default).
        if (needDestroy)
        {
            Destroy(gameObject);
        }
    }

    public void PlayAnimation(string name)
    {
        animator.SetTrigger(name);
    }

    /// <summary>
    /// Each call starts a new MoveToTarget. StartCoroutine runs it up to its first yield before
    /// returning, so a character already at the target finishes inside this call and runs whichever
    /// onMoveFinish is set at that moment.
    /// </summary>
    public void SetTarget(Vector2 newTarget, bool destroyAfter = false)
    {
        target = newTarget;
        needDestroy = destroyAfter;

        StartCoroutine(MoveToTarget());
    }

    /// <summary>
    /// Adds the "&lt;name&gt;Blood" mission only if it is missing, or removes it. It then reloads
    /// every child sprite by its current sprite name: for Dima this is
    /// "Sprites/Heroes/Dima/Blood/&lt;sprite&gt;" when blood is true, or
    /// "Sprites/Heroes/Dima/&lt;sprite&gt;" when it is false.
    /// </summary>
    public void Blood(bool blood)
    {
        if (blood)
        {
            if (!GameControllers.instance.missions.ContainsKey(name + "Blood"))
            {
                GameControllers.instance.AddMission(name + "Blood", false);
            }
        }

        else
        {
            GameControllers.instance.RemoveMission(name + "Blood");   
        }

        SpriteRenderer[] sprites = gameObject.GetComponentsInChildren<SpriteRenderer>();

        foreach (var sprite in sprites)
        {
            sprite.sprite = Resources.Load<Sprite>("Sprites/Heroes/" + name + (blood ? "/Blood/" : "/") + sprite.sprite.name);
        }
    }

    /// <summary>
    /// Points this character's InteractiveManager at dialog id and opens the dialog window. It
    /// makes this manager the player's current interactive and stops the player's movement, then
    /// fills the dialog.
    /// </summary>
    public void ShowMessage(int id)
    {
        manager.resolutionID = id;
        GameManager.instance.ShowDialogWindow(true);
        FindObjectOfType<CharactersController>().currentInteractive = manager;
        FindObjectOfType<CharactersController>().ResetMove();
        GameManager.instance.UpdateDialog(id);
    }

    /// <summary>
    /// The "&lt;name&gt;Died" mission is recorded before the walk starts, so a later StartCheck
    /// hides this character (unless it is the player). On reaching the "Hole" object, the character
    /// deactivates.
    /// </summary>
    public void JumpIntoHole()
    {
        GameControllers.instance.AddMission(name + "Died", false);
        SetTarget(GameObject.Find("Hole").transform.position);
        onMoveFinish = delegate
        {
            gameObject.SetActive(false);
        };
    }
    
    #region Delegates

    public delegate void OnMoveFinish();

    #endregion
    
}
