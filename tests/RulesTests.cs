/*
 * Checks two game rules: how object counts and money roll back to the start of a day, and how many
 * wrong horse clicks the puzzle allows before the bird explodes.
 */
using UnityEngine;
using Xunit;

public class RulesTests
{
    [Fact]
    public void ANewObjectStartsAtOneAndTheDayRollsBackMoneyAndObjects()
    {
        World.Start();
        var valutes = new Valutes();
        var inventory = new Inventory();
        inventory.ChangeObjectValue("Knife", 3);
        // A new object starts at 1 whatever amount is passed; adding 3 after that gives 4.
        Assert.Equal(1, inventory.objects["Knife"]);
        valutes.ChangePoints(2f);
        valutes.SaveOrRestoreDay(true);
        inventory.SaveOrRestoreDay(true);

        inventory.ChangeObjectValue("Knife", 3);
        inventory.ChangeObjectValue("Phone", 1);
        valutes.ChangePoints(1.5f);
        Assert.Equal(4, inventory.objects["Knife"]);

        // Restoring the day brings money back to the saved 2 in memory and in PlayerPrefs and the
        // knife back to 1, and it drops the phone gained after the save.
        valutes.SaveOrRestoreDay(false);
        inventory.SaveOrRestoreDay(false);
        Assert.Equal(2f, valutes.money);
        Assert.Equal(2f, PlayerPrefs.GetFloat("money"));
        Assert.Equal(1, inventory.objects["Knife"]);
        Assert.False(inventory.objects.ContainsKey("Phone"));
    }

    [Fact]
    public void TheHorsesForgiveTwoMismatchesAndTheThirdKills()
    {
        var horses = HorseTests.Horses();
        // Against the correct order 0,1,1,2,2,1,2,0, this sequence is wrong at the first and last
        // clicks, two mismatches, and still yields the card. Next, 1 then 0 are two mismatches,
        // and the following 0 is the third, which ends the game.
        foreach (int colour in new[] { 1, 1, 1, 2, 2, 1, 2, 1 })
            horses[colour].ClickOnHorse();
        EngineLoop.RunFrames(1);
        Assert.NotNull(GameObject.Find("MonstermonCardDucks"));
        Assert.True(GameManager.instance.CurrentStateIs(GameState.GAME));

        horses = HorseTests.Horses();
        horses[1].ClickOnHorse();
        horses[0].ClickOnHorse();
        Assert.True(GameManager.instance.CurrentStateIs(GameState.GAME));
        horses[0].ClickOnHorse();
        Assert.True(GameManager.instance.CurrentStateIs(GameState.GAME_OVER));
        Assert.True(World.Game.missions.ContainsKey("GeneralBlood"));
        Assert.NotNull(GameObject.Find("General").transform.Find("Blood(Clone)"));
        EngineLoop.RunSeconds(2.5f);
        Assert.Equal("The bird blew up and took you with it.", World.Text("Game Over Text"));
        Assert.Null(GameObject.Find("MonstermonCardDucks"));
    }
}
