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
}
