/*
 * Opens the bedroom money box through the bubble that appears after a short walk left and moves
 * money between the box and the wallet. It checks that PlayerPrefs takes the new totals only when
 * Done is pressed.
 */
using UnityEngine;
using Xunit;

public class MoneyBoxTests
{
    [Fact]
    public void TheMoneyBoxOpensFromItsBubbleMovesHalvesDownToTheLastAndSavesOnDone()
    {
        World.Location("BedRoom");
        Program.Walk("left", 1);
        var bubble = Object.FindObjectOfType<CharactersController>().activeMessage;
        Assert.NotNull(bubble);

        Program.Tap();
        Assert.True(GameObject.Find("MoneyBox Panel").activeSelf);
        Assert.Equal("$5", World.Text("MoneyBox Text"));

        World.Click("Take");
        World.Click("Take");
        World.Click("Give");
        // The box starts at 5. Two Takes and a Give leave 4.5 in the box and 0.5 in hand, so each
        // button moves 0.5; the next Give brings them back to 5 and 0.
        Assert.Equal("$4.5", World.Text("MoneyBox Text"));
        Assert.Equal("0.5", World.Text("Money Text"));
        World.Click("Give");
        Assert.Equal("$5", World.Text("MoneyBox Text"));
        Assert.Equal("0", World.Text("Money Text"));
        World.Click("Take");
        Assert.Equal(5f, PlayerPrefs.GetFloat("moneyAll"));

        World.Click("Done");
        Assert.Null(GameObject.Find("MoneyBox Panel"));
        Assert.Equal(4.5f, PlayerPrefs.GetFloat("moneyAll"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("money"));
    }
}
