/*
 * Checks the end of the day. The EndDay action shows the end-day panel between 0.5 and 1.5 seconds
 * later, with one entry for each item held; only the second entry is marked new, and Cyclop
 * becomes an opened item. New day then clears the held objects and loads the bed room. With Eric's
 * report mission set, the player stands at x 0 after the walk back and the panel stays hidden.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndOfDayTests
{
    [Fact]
    public void TheEndDayActionShowsTheDaysItemsAndNewDayLoadsTheBedRoom()
    {
        World.Location("SchoolYard");
        World.Game.inventory.ChangeObjectValue("Knife", 1);
        World.Game.inventory.ChangeObjectValue("Cyclop", 1);

        Object.FindObjectOfType<CharactersController>().CallFunction("EndDay");
        EngineLoop.RunSeconds(0.5f);
        Assert.False(GameManager.instance.endDayPanel.activeSelf);
        EngineLoop.RunSeconds(1);

        Assert.True(GameManager.instance.endDayPanel.activeSelf);
        Assert.True(GameManager.instance.CurrentStateIs(GameState.GAME_OVER));
        var worth = GameManager.instance.worthPanel.Cast<Transform>().ToList();
        Assert.Equal(2, worth.Count);
        Assert.False(worth[0].Find("new").gameObject.activeSelf);
        Assert.True(worth[1].Find("new").gameObject.activeSelf);
        Assert.True(World.Game.inventory.items["Cyclop"]);

        World.Click("NewDay");
        Assert.Empty(World.Game.inventory.objects);
        Assert.Equal("BedRoomScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EricsReportHoldsTheGeneralsEndOfDayWalkBack()
    {
        World.Menu();
        // Eric's report mission is added before the end-day sub-location loads, so it is in force
        // when the scene starts.
        World.Game.AddMission("EricEndDay", false);
        World.Game.LoadGameScene("SchoolYard", "EndDay");
        EngineLoop.RunFrames(1);
        new GameObject("EndDayPlayer").transform.position = new Vector3(3, 1.5f, 0);
        EngineLoop.RunSeconds(3);

        // Three seconds after a marker object is placed at x 3, the tagged player stands at x 0
        // and the end-day panel has not appeared.
        Assert.Equal(new Vector3(0, 1.5f, 0), GameObject.FindGameObjectWithTag("Player").transform.position);
        Assert.False(GameManager.instance.endDayPanel.activeSelf);
    }
}
