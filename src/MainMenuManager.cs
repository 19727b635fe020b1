/*
 * Runs the main menu. After a short real-time wait, Init loads the text and labels the music and
 * sound buttons from PlayerPrefs. ShowHints swaps the pause panel for the hint panel and builds
 * one button per distinct NPC. Each NPC button opens ShowHintPanel, which lists that NPC's hints.
 * Locked hints start an ad video; a successful award unlocks the hint through UnlockHint and
 * rebuilds the list. Lock and seen state live in PlayerPrefs keys formed as "hint" + NPC + number
 * + "locked" or "showed".
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    private AudioSource source;

    public GameObject musicButton;
    public GameObject soundButton;

    public GameObject exitPanel;

    public GameObject optionsPanel;

    [Header("Подсказки")]
    public GameObject hintPanel;
    public GameObject hintCharacterPrefab;
    public GameObject hintContent;
    public GameObject hintPrefab;
    public GameObject pausePanel;
    public GameObject hintUnlocked;
    public Text hintText;
    private HintsBase hints;

    private static Dictionary<string, int> bp;

    // Start is called before the first frame update
    private void Start()
    {
        source = GetComponent<AudioSource>();
        StartCoroutine(Init());
    }

    public IEnumerator Init()
    {
        // A real-time wait is not scaled by Time.timeScale, so it finishes even while the game is
        // paused.
        yield return new WaitForSecondsRealtime(Time.fixedDeltaTime);
        GameControllers.instance.LoadAllText();
        // A stored value of -80 selects the "off" label; any other value, including the default 0,
        // selects the "on" label.
        musicButton.GetComponentInChildren<Text>().text = GameControllers.instance.GetWordOfCurrentLanguage(PlayerPrefs.GetInt("music", 0) == -80 ? "music_off_text" : "music_on_text");
        soundButton.GetComponentInChildren<Text>().text = GameControllers.instance.GetWordOfCurrentLanguage(PlayerPrefs.GetInt("sound", 0) == -80 ? "sound_off_text" : "sound_on_text");
    }

    public void LoadLanguage()
    {
        StartCoroutine(LoadLang());
    }

    IEnumerator LoadLang()
    {
        yield return new WaitForSecondsRealtime(0.01f);
        GameControllers.instance.LoadAllText();
    }

    public void StartGame()
    {
        source.Play();
        GameControllers.instance.LoadGameScene("BedRoom", string.Empty, string.Empty);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void ShowHints(bool show)
    {
        source.Play();
        // The pause panel and the hint panel are always toggled to opposite states.
        pausePanel.SetActive(!show);
        hintPanel.SetActive(show);

        GameControllers.instance.LoadAllText();
        if (show)
        {
            Transform content = hintPanel.transform.Find("Characters");
            // Destroy is deferred to the end of the frame, so iterating while destroying works;
            // the old buttons disappear after the new ones are added.
            foreach (Transform item in content)
            {
                Destroy(item.gameObject);
            }
            // The set keeps one button per NPC, placed in the order each NPC first appears in the
            // hints list.
            HashSet<string> names = new HashSet<string>();
            foreach (var hint in GameControllers.instance.hints.hints)
            {
                if (!names.Contains(hint.NPC))
                {
                    names.Add(hint.NPC);
                    GameObject g = Instantiate(hintCharacterPrefab, content);
                    // Each button's listener captures its own copy of the NPC name.
                    string name = hint.NPC;
                    g.transform.Find("Character Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Heroes/" + hint.NPC + "/Head");
                    g.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        ShowHintPanel(name);
                    });
                }
            }
        }
    }

    void ShowHintPanel(string NPCName)
    {
        Transform content = hintContent.transform;
        foreach (Transform item in content)
        {
            Destroy(item.gameObject);
        }
        foreach (var hint in GameControllers.instance.hints.hints)
        {
            if (hint.NPC == NPCName)
            {
                GameObject g = Instantiate(hintPrefab, content);
                g.transform.Find("Number Text").GetComponent<Text>().text = hint.Number.ToString();
                string key = string.Empty;
                // Maps the NPC to a text key, e.g. "Eric" becomes "erik" and "Monstermon" becomes
                // "cards". An unlisted NPC leaves the key empty, so the lookup is "_text".
                switch (hint.NPC)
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
                // Overwritten once per hint, but every hint here has the same NPC, so the result
                // is a single heading for that NPC.
                hintText.text = GameControllers.instance.GetWordOfCurrentLanguage("hint_text") + ": " +
                    GameControllers.instance.GetWordOfCurrentLanguage(key + "_text");
                // A hint is open when its key (e.g. "hintEllie3locked") holds 1, or when it is
                // unlocked by default.
                if (PlayerPrefs.GetInt("hint" + hint.NPC + hint.Number + "locked", 0) == 1 || hint.UnlockedByDefault)
                {
                    // A number in red marks an open hint not yet viewed. Clicking the hint stores
                    // "showed", and the next rebuild shows the number plain.
                    if (PlayerPrefs.GetInt("hint" + hint.NPC + hint.Number + "showed", 0) == 0)
                    {
                        g.transform.Find("Number Text").GetComponent<Text>().text = "<color=#ff0000ff>" + hint.Number.ToString() + "</color>";
                    }
                    else
                    {
                        g.transform.Find("Number Text").GetComponent<Text>().text = hint.Number.ToString();
                    }
                    g.transform.Find("Hint Text").GetComponent<Text>().text = hint.Description;
                    g.transform.Find("Watch").gameObject.SetActive(false);
                    g.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        PlayerPrefs.SetInt("hint" + hint.NPC + hint.Number + "showed", 1);
                        PlayerPrefs.Save();
                    });
                }
                else
                {
                    // Locked hints are blacked out, show placeholder text and keep their "Watch"
                    // child visible.
                    g.GetComponent<Image>().color = Color.black;
                    g.transform.Find("Hint Text").GetComponent<Text>().text = GameControllers.instance.GetWordOfCurrentLanguage("not_hint_text");
                    string name = hint.NPC;
                    int number = hint.Number;
                    g.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        GameControllers.instance.ShowAdsVideo();
                        // The award handler carries this hint's name and number, so only this hint
                        // is unlocked, and only on success.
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
    /// A failed ad changes nothing. On success the list is rebuilt, so the hint reappears open with
    /// its number in red.
    /// </summary>
    void UnlockHintForAds(bool success, string name, int number)
    {
        if (success)
        {
            UnlockHint(name, number);
            ShowHintPanel(name);
        }
    }

    public void UnlockHint(string name, int number)
    {
        // Unlocks only once: the "show" trigger fires on the first unlock, and repeat calls do
        // nothing.
        if (PlayerPrefs.GetInt("hint" + name + number + "locked", 0) == 0)
        {
            PlayerPrefs.SetInt("hint" + name + number + "locked", 1);
            PlayerPrefs.Save();
            hintUnlocked.GetComponent<Animator>().SetTrigger("show");
        }
    }

    public void MoreGames()
    {
        source.Play();
        Application.OpenURL("https://play.google.com");
    }

    public void SetSoundLevel()
    {
        // The button is passed along so GameControllers can update it.
        GameControllers.instance.SetSoundLevel(soundButton);
    }

    public void SetMusicLevel()
    {
        GameControllers.instance.SetMusicLevel(musicButton);
    }
}
