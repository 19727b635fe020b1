/*
 * Checks the bed room card circle and the way out of the bed room. The circle holds one card for
 * each sprite in Sprites/Items/Cards. Opened cards are tagged Interactive and drawn white, while
 * closed ones stay black, untagged and not interactive. With no fruits left, a dialog leads to the
 * school yard.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BedRoomTests
{
    [Fact]
    public void CardsLieOnTheEllipseOpenedOnesLiveAndNoFruitsOpensGoToSchool()
    {
        World.Menu();
        World.Game.inventory.OpenItem("Cyclop");
        World.Game.LoadGameScene("BedRoom");
        EngineLoop.RunFrames(5);

        var cards = GameObject.Find("Circle").transform.Cast<Transform>().ToList();
        Assert.Equal(Resources.LoadAll<Sprite>("Sprites/Items/Cards").Length, cards.Count);
        var open = cards.Single(c => c.name == "Cyclop");
        Assert.Equal("Interactive", open.tag);
        Assert.Equal(Color.white, open.GetComponent<SpriteRenderer>().color);
        var closed = cards.First(c => c.name == "Hunk");
        Assert.Equal("Untagged", closed.tag);
        Assert.Equal(Color.black, closed.GetComponent<SpriteRenderer>().color);
        Assert.False(closed.GetComponent<InteractiveManager>().enabled);
        // The first card lies on an ellipse with half-axes 5 and 2.5 whose centre is 3 below the
        // origin, at angle 14.
        Assert.Equal(new Vector3(Mathf.Sin(14) * 5f, Mathf.Cos(14) * 2.5f - 3f, 0), cards[0].position);

        World.Game.valutes.ChangeFruits(0, true);
        // After 1.5 seconds the empty fruit count has turned the game to dialog state, and two
        // more seconds let the text finish.
        EngineLoop.RunSeconds(1.5f);
        Assert.True(GameManager.instance.CurrentStateIs(GameState.DIALOG));
        EngineLoop.RunSeconds(2);
        Assert.Equal("It is time to go to school.", World.Text("Dialog Text"));
        World.Click("Go to school");
        Assert.Equal("SchoolYardScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
