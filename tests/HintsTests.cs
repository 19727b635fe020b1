/*
 * Opens the hints screen from the pause menu after a story action and checks the Cards page.
 * OpenHintsOf clicks Hints, taps the head at the given index among the children of Characters and
 * returns the Content list after two frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HintsTests
{
    static Transform OpenHintsOf(int characterIndex)
    {
        World.Click("Hints");
        var heads = GameObject.Find("Characters").transform.Cast<Transform>().ToList();
        heads[characterIndex].GetComponent<Button>().onClick.Invoke();
        EngineLoop.RunFrames(2);
        return GameObject.Find("Content").transform;
    }

    [Fact]
    public void ACardHintUnlockedByAStoryActionShowsUnderTheCardsLabel()
    {
        World.Location("SchoolYard");
        Object.FindObjectOfType<CharactersController>().CallFunction("GetCactusOutlaw");
        Assert.Equal(1, World.Game.inventory.objects["HellMan"]);
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.RunFrames(2);

        // Head 8 is expected to be the Monstermon page, titled Cards. Its first hint is open with
        // a colour-tagged number, and the second is still blacked out.
        var hints = OpenHintsOf(8).Cast<Transform>().ToList();

        Assert.Equal("Hints: Cards", World.Text("Hint Title"));
        Assert.Equal("<color=#ff0000ff>1</color>", hints[0].Find("Number Text").GetComponent<Text>().text);
        Assert.Equal(World.Game.hints.hints.First(h => h.NPC == "Monstermon").Description, hints[0].Find("Hint Text").GetComponent<Text>().text);
        Assert.Equal(Color.black, hints[1].GetComponent<Image>().color);
    }
}
