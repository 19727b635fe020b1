/*
 * Walks the main menu's hints screen. There is one head per distinct NPC in the hint list, and the
 * General page opens with its first hint open and its third locked. That third hint is then
 * unlocked through the ad button. Hints re-reads the Content children, since the list is rebuilt
 * after unlocking, and Child reads a named Text under one entry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuHintsTests
{
    static List<Transform> Hints()
    {
        return GameObject.Find("Content").transform.Cast<Transform>().ToList();
    }

    static string Child(Transform hint, string name)
    {
        return hint.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void OneHeadPerNpcADefaultHintOpenAndAWatchedVideoUnlocksAStoryHintOnce()
    {
        World.Menu();
        World.Click("Hints");
        var npcs = World.Game.hints.hints.Select(h => h.NPC).Distinct().ToList();
        var heads = GameObject.Find("Characters").transform.Cast<Transform>().ToList();
        // Heads follow the order of distinct NPC names, each showing the Head sprite loaded from
        // that NPC's Resources folder.
        Assert.Equal(npcs.Select(n => Resources.Load<Sprite>("Sprites/Heroes/" + n + "/Head")), heads.Select(h => h.Find("Character Image").GetComponent<Image>().sprite));

        heads[npcs.IndexOf("General")].GetComponent<Button>().onClick.Invoke();
        EngineLoop.RunFrames(2);
        var general = World.Game.hints.hints.Where(h => h.NPC == "General").ToList();
        var hints = Hints();
        Assert.Equal("Hints: General", World.Text("Hint Title"));
        Assert.Equal(0, PlayerPrefs.GetInt("hintGeneral1locked"));
        // A hint not yet read carries its number in a rich-text color tag; tapping it sets the
        // showed key, and the number is plain afterwards.
        Assert.Equal("<color=#ff0000ff>1</color>", Child(hints[0], "Number Text"));
        Assert.Equal(general[0].Description, Child(hints[0], "Hint Text"));
        Assert.Equal(Color.black, hints[2].GetComponent<Image>().color);
        Assert.Equal("Watch an ad to unlock this hint", Child(hints[2], "Hint Text"));

        hints[0].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, PlayerPrefs.GetInt("hintGeneral1showed"));
        // Tapping the locked third entry runs the ad path; after two frames its key is 1 and the
        // rebuilt list shows its description.
        hints[2].GetComponent<Button>().onClick.Invoke();
        EngineLoop.RunFrames(2);

        Assert.Equal(1, PlayerPrefs.GetInt("hintGeneral3locked"));
        hints = Hints();
        Assert.Equal("1", Child(hints[0], "Number Text"));
        Assert.Equal("<color=#ff0000ff>3</color>", Child(hints[2], "Number Text"));
        Assert.Equal(general[2].Description, Child(hints[2], "Hint Text"));

        var menu = Object.FindObjectOfType<MainMenuManager>();
        var unlocked = menu.hintUnlocked.GetComponent<Animator>();
        Assert.True(unlocked.GetBool("show"));
        // With the show flag reset, unlocking the same hint again must leave the unlocked banner
        // hidden, so a hint is announced only once.
        unlocked.SetBool("show", false);
        menu.UnlockHint("General", 3);
        Assert.False(unlocked.GetBool("show"));
    }
}
