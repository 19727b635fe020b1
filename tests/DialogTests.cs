/*
 * Checks dialogs in the Recess location. Arrive enters a location after optional setup. Teacher
 * and OpenBox put a talker at the player's position so that a tap starts the talk, TapOffTheBubble
 * touches the screen centre, and Options reads the option labels. The tests cover typing out a
 * node beside the speaker's head, option widths, paying an option's price, and finding dialog
 * files for objects, characters and cards. They also cover options that cannot be afforded or are
 * hidden, and keeping an item at the end of the day.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogTests
{
    static void Arrive(string location, string subName, Action before = null)
    {
        World.Menu();
        // Runs after the menu is up and before the scene loads, so items, money and missions are
        // in place when the location starts.
        before?.Invoke();
        World.Game.LoadGameScene(location, subName);
        EngineLoop.RunFrames(5);
    }

    static Vector3 PlayerPosition => GameObject.FindGameObjectWithTag("Player").transform.position;

    static InteractiveManager Teacher()
    {
        var npc = Scenes.Character("DlgTeacher", typeof(CharactersManager));
        npc.tag = "NPC";
        npc.transform.position = PlayerPosition;
        // The head sprite is set so the test can check that the dialog shows the speaker's own
        // head.
        npc.transform.Find("Neck/Head").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Heroes/Teacher/Head");
        var talk = npc.gameObject.AddComponent<InteractiveManager>();
        talk.isCharacter = true;
        return talk;
    }

    static void TapOffTheBubble()
    {
        // A touch on the screen centre finishes the typing, or moves to the next node once the
        // text is complete; the two frames let it act.
        EngineLoop.Touch(new Vector2(Screen.width / 2f, Screen.height / 2f));
        EngineLoop.RunFrames(2);
    }

    static string[] Options()
    {
        return GameManager.instance.dialogButtonPanel.Cast<Transform>().Select(o => o.GetComponentInChildren<Text>().text).ToArray();
    }

    [Fact]
    public void ANodeTypesOutBesideTheSpeakersHeadAndAnOptionSpendsItsPriceAndLeadsOn()
    {
        Arrive("Recess", "Dlg", () =>
        {
            World.Game.inventory.ChangeObjectValue("Knife", 1);
            World.Game.valutes.ChangePoints(3);
            World.Game.AddMission("DlgShown");
        });
        var teacher = Teacher();
        EngineLoop.RunFrames(2);
        Program.Tap();

        Assert.Same(teacher.transform.Find("Neck/Head").GetComponent<SpriteRenderer>().sprite, GameManager.instance.dialogHead.sprite);
        // The node's text in the file is Look~ at \hthis/h. After 0.5 seconds only Look shows, and
        // by 2 seconds the markers have become a colour tag.
        EngineLoop.RunSeconds(0.5f);
        Assert.Equal("Look", World.Text("Dialog Text"));
        EngineLoop.RunSeconds(1.5f);
        Assert.Equal("Look at <color=#00ffffff>this</color>", World.Text("Dialog Text"));
        Assert.Equal(new[] { "A longer option here", "Pay (1)" }, Options());
        var widths = GameManager.instance.dialogButtonPanel.Cast<Transform>().Select(o => o.GetComponent<RectTransform>().sizeDelta.x).ToList();
        var label = GameManager.instance.dialogButtonPanel.GetChild(0).GetComponentInChildren<Text>();
        // Both buttons get the preferred width of the longest label, scaled by 1920 over the
        // screen width.
        float widest = new TextGenerator().GetPreferredWidth("A longer option here", label.GetGenerationSettings(label.rectTransform.rect.size)) * (1920f / Screen.width);
        Assert.Equal(new[] { widest, widest }, widths);

        World.Click("Pay (1)");
        // Pay (1) costs one fruit (5 to 4) and one money (3 to 2) and takes the knife. It also
        // moves the teacher to node 2 and gives a GoldKey.
        Assert.Equal(4, World.Game.valutes.fruits);
        Assert.Equal(0, World.Game.inventory.objects["Knife"]);
        Assert.Equal(2f, World.Game.valutes.money);
        Assert.Equal(2, teacher.resolutionID);
        Assert.Equal(1, World.Game.inventory.objects["GoldKey"]);
        TapOffTheBubble();
        // The next node has just started typing.
        Assert.True(World.Text("Dialog Text").Length < 4);
        EngineLoop.RunSeconds(0.3f);
        Assert.Equal("Good", World.Text("Dialog Text"));
        TapOffTheBubble();
        Assert.Equal("Good <b>bye</b>", World.Text("Dialog Text"));
        TapOffTheBubble();
        // A touch on the last, complete node changes nothing; only the tap below closes the
        // dialog.
        Assert.Equal("Good <b>bye</b>", World.Text("Dialog Text"));
        Program.Tap();
        Assert.False(GameManager.instance.dialogPanel.activeSelf);
        Assert.True(GameManager.instance.CurrentStateIs(GameState.GAME));
    }

    static void OpenBox(int node)
    {
        Scenes.Interactive("DlgBox", PlayerPosition).resolutionID = node;
        EngineLoop.RunFrames(2);
        Program.Tap();
    }

    [Fact]
    public void DialogFilesAreFoundForAnObjectACharacterAndACardAndAMissingOneIsLogged()
    {
        var log = new StringWriter();
        var console = Console.Out;
        Console.SetOut(log);
        World.Menu();
        World.Game.LoadGameScene("Recess", "Dlg");
        EngineLoop.RunFrame();
        var missing = Scenes.Interactive("DlgMissing", new Vector3(-5, 0, 0));
        var card = Scenes.Interactive("FlyMan", new Vector3(5, 0, 0));
        card.gameObject.AddComponent<SpriteRenderer>();
        card.isUnlockObject = true;
        var teacher = Teacher();
        EngineLoop.RunFrames(4);
        Console.SetOut(console);

        // A talker with no dialog file logs the file's path and goes on.
        Assert.Contains("File Dialogs/English/recess/DlgMissing : Exception loading dialogue file", log.ToString());
        // The node keeps its raw markers; they are turned into rich text only when shown.
        Assert.Equal(@"Look~ at \hthis/h", teacher.GetDialogNode(0).DialogueText);
        Assert.Equal("FlyMan card: a hero who flies.", card.GetDialogNode(0).DialogueText);
        // After renaming, the same object finds the file of DlgBox.
        missing.SetNewName("DlgBox");
        Assert.Equal("A box.", missing.GetDialogNode(0).DialogueText);
    }

    [Fact]
    public void AnUnaffordableSingleOptionChangesNothingAndClosesOnATapAndMoneyLockMinusOneTakesHalf()
    {
        World.Location("Recess");
        OpenBox(1);
        // With no money the click changes nothing, and the single option stays until a tap closes
        // the panel.
        World.Click("Buy (10)");
        Assert.Equal(0f, World.Game.valutes.money);
        Assert.Equal(new[] { "Buy (10)" }, Options());
        Program.Tap();
        Assert.False(GameManager.instance.dialogPanel.activeSelf);

        World.Game.valutes.ChangePoints(12);
        // A new tap opens the box again.
        Program.Tap();
        World.Click("Buy (10)");
        World.Click("Bribe (1)");
        // Buy (10) leaves 2 of the 12. Bribe then halves what is left, so 1 stays and 1 is counted
        // in stealMoney, and a mission is added.
        Assert.Equal(1f, World.Game.valutes.money);
        Assert.Equal(1f, World.Game.valutes.stealMoney);
        Assert.True(World.Game.missions.ContainsKey("TeacherTellOnSasha"));
        Assert.False(GameManager.instance.dialogPanel.activeSelf);
    }

    [Fact]
    public void InSubLocationTwoAnOptionWithoutItsItemIsHiddenAndOnEndDayTheItemIsKept()
    {
        Arrive("Recess", "2");
        OpenBox(0);
        // Without a knife, the option that needs one is not listed in sub-location 2.
        Assert.Equal(new[] { "Leave" }, Options());

        Arrive("Recess", "EndDay", () => World.Game.inventory.ChangeObjectValue("Knife", 1));
        OpenBox(0);
        World.Click("Use knife");
        // At the end of the day, using the knife does not take it away.
        Assert.Equal(1, World.Game.inventory.objects["Knife"]);
        Assert.False(GameManager.instance.dialogPanel.activeSelf);
    }
}
