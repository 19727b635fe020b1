/*
 * Drives the candy block through taps and checks what spending fruits does. Each tap removes one
 * candy and adds money. Spending the last candy either brings the Janitor to the player for a
 * dialog or, for a poisoned player, ends the game. TapCandy always presses the first child of the
 * candy block and then runs one frame, so the game sees each tap before the next assertion.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FruitsTests
{
    static void TapCandy()
    {
        GameManager.instance.candyBlock.GetChild(0).GetComponent<Button>().onClick.Invoke();
        EngineLoop.RunFrames(1);
    }

    [Fact]
    public void CandiesSpendFruitsForMoneyItemsShowPerCountAndTheLastFruitBringsTheJanitorOnce()
    {
        World.Location("Closet");
        var janitor = Scenes.Character("Janitor", typeof(JanitorManager));
        janitor.gameObject.AddComponent<InteractiveManager>();
        // The Janitor starts at x 20, so his later arrival beside the player can only come from
        // the last-fruit event; the two frames let his components start before he is renamed.
        janitor.transform.position = new Vector3(20, 0, 0);
        EngineLoop.RunFrames(2);
        janitor.GetComponent<InteractiveManager>().SetNewName("FruitsTestsJanitor");
        var player = Object.FindObjectOfType<CharactersController>();
        player.CallFunction("GetKnife");
        player.CallFunction("GetKnife");
        EngineLoop.RunFrames(1);

        // Two GetKnife calls are expected to show as two inventory icons, and five candies are on
        // hand at the start.
        Assert.Equal(5, GameManager.instance.candyBlock.childCount);
        Assert.Equal(2, GameManager.instance.invertoryPanel.childCount);
        TapCandy();
        Assert.Equal(4, GameManager.instance.candyBlock.childCount);
        // Money traces 0.25 after one candy and 1.25 after all five, so each candy adds 0.25; a
        // candy that is not the last must not move the Janitor.
        Assert.Equal("0.25", World.Text("Money Text"));
        Assert.Equal(new Vector3(20, 0, 0), janitor.transform.position);

        for (int i = 0; i < 4; i++)
            TapCandy();
        Assert.Equal(0, GameManager.instance.candyBlock.childCount);
        Assert.Equal("1.25", World.Text("Money Text"));
        // Had KillInCloset run every frame, the Janitor would be put back at his start and never arrive.
        EngineLoop.RunSeconds(3);
        // He must stop within 0.2 units of the player's x, and his arrival must switch to the
        // dialog state with his line.
        Assert.InRange(janitor.transform.position.x - player.transform.position.x, -0.2f, 0.2f);
        Assert.True(GameManager.instance.CurrentStateIs(GameState.DIALOG));
        Assert.Equal("Caught you.", World.Text("Dialog Text"));
    }

    [Fact]
    public void APoisonedPlayerDiesOnceWhenTheLastFruitIsSpent()
    {
        World.Location("SchoolYard");
        World.Game.deathMusic = AudioClip.Create("death", 44100, 1, 44100, false);
        var player = Object.FindObjectOfType<CharactersController>();
        World.Game.inventory.ChangeObjectValue("PoisonKostya", 1);
        player.CallFunction("EatPoisonNugget");
        EngineLoop.RunFrames(1);

        // Four of the five candies leave the game running; only the fifth, the last fruit,
        // switches to GAME_OVER.
        for (int i = 0; i < 4; i++)
            TapCandy();
        Assert.True(GameManager.instance.CurrentStateIs(GameState.GAME));
        TapCandy();
        Assert.True(GameManager.instance.CurrentStateIs(GameState.GAME_OVER));
        EngineLoop.RunSeconds(2.5f);
        Assert.True(GameManager.instance.gameOverPanel.activeSelf);
        Assert.Equal("The poisoned nugget killed you before you found an antidote.", World.Text("Game Over Text"));
        // A death restarted every frame would still be playing its one-second clip.
        Assert.NotSame(World.Game.deathMusic, World.Game.GetComponent<AudioSource>().clip);
    }
}
