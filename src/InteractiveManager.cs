/*
 * Makes an object the player can interact with. LoadDialog builds a resource path from the current
 * language, the location and the kind of object, and loads a Dialogue from it. GetDialogNode hands
 * its nodes to callers, loading lazily and forwarding to subInteractive when one is set. Collision
 * and trigger callbacks register and unregister the object with the player's CharactersController,
 * gated by an optional mission key. Unlockable objects the inventory does not hold as true are
 * disabled, untagged and blacked out.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class InteractiveManager : MonoBehaviour
{
    private Collider2D ownCollider;
    private Dialogue dialogue;
    public bool LoadOnStart = true;
    private AudioSource source;
    private string dialogName;
    private string location;

    public bool isUnlockObject = false;
    public bool isCharacter = false;
    /// <summary>
    /// When set, LoadDialog returns immediately and every node lookup is forwarded to this
    /// instance.
    /// </summary>
    public InteractiveManager subInteractive;

    public int resolutionID = 0;

    /// <summary>
    /// Null or empty means contact always registers; otherwise the key must already be present in
    /// GameControllers' missions.
    /// </summary>
    public string needMission;

    private void Start()
    {
        // The cached collider is read by both trigger callbacks, so those callbacks depend on
        // Start having run.
        ownCollider = GetComponent<Collider2D>();
        source = GetComponent<AudioSource>();
    }

    public void SetNewName(string dialogNameNew)
    {
        dialogName = dialogNameNew;
        LoadDialog();
    }

    public void PlayOneSound(AudioClip sound)
    {
        source.PlayOneShot(sound);
    }

    public void Hide()
    {
        gameObject.transform.position = new Vector3(20, 0, 0);
    }

    public void LoadDialog()
    {
        if (subInteractive)
        {
            return;
        }
        // Falls back to the GameObject name on the first load only; SetNewName replaces it and
        // reloads.
        if (dialogName == null)
        {
            dialogName = name;
        }
        // The location is captured at load time, so a later location change needs another
        // LoadDialog.
        location = GameControllers.instance.currentLocation;
        string path = "Dialogs/" + GameControllers.instance.currentLanguage + "/";

        if (isUnlockObject)
        {
            path += "objects/unlockableobjects/" + dialogName;
        }
        else if (isCharacter)
        {
            // Characters have one file per location, e.g. name "Ellie", location "Park", sub-name
            // "" gives "ellie/ElliePark" under the language folder.
            path += dialogName.ToLower() + "/" + dialogName + location + GameControllers.instance.currentLocationSubName;
        }
        else
        {
            // Ordinary objects use the lower-cased location as the folder, e.g. location "Park"
            // and name "Bench" give "Dialogs/<language>/park/Bench".
            path += location.ToLower() + "/" + dialogName;
        }
        
        dialogue = Dialogue.Load(path);

        if (isUnlockObject)
        {
            // Ownership is looked up by the GameObject name, not by dialogName. A missing entry
            // and a false entry are treated alike, and nothing in this class re-enables the object
            // afterwards.
            if (!GameControllers.instance.inventory.items.ContainsKey(name) ||
                GameControllers.instance.inventory.items[name] == false)
            {
                enabled = false;
                gameObject.tag = "Untagged";
                GetComponent<SpriteRenderer>().color = Color.black;
            }
        }
    }

    public DialogueNode GetDialogNode(int nodeID)
    {
        if (dialogue == null)
        {
            LoadDialog();
        }
        // nodeID is used directly as an index into the questions list, so it must lie inside that
        // list's range.
        return subInteractive ? subInteractive.GetDialogNode(nodeID) : dialogue.questions[nodeID];
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Same gate as the trigger path. Exit is not gated, so the player is told of an exit
            // even when the enter was refused.
            if (needMission == null || needMission == string.Empty || GameControllers.instance.missions.ContainsKey(needMission))
            {
                collision.gameObject.GetComponent<CharactersController>().InteractiveEnter(gameObject);
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<CharactersController>().InteractiveExit(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Requires this object's own collider to be the trigger. Contact with a trigger on the
        // player alone is ignored here.
        if (ownCollider.isTrigger && collision.gameObject.CompareTag("Player"))
        {
            if (needMission == null || needMission == string.Empty || GameControllers.instance.missions.ContainsKey(needMission))
            {
                collision.gameObject.GetComponent<CharactersController>().InteractiveEnter(gameObject);
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (ownCollider.isTrigger && collision.gameObject.CompareTag("Player"))
        {
            collision.gameObject.GetComponent<CharactersController>().InteractiveExit(gameObject);
        }
    }
}
