/*
 * Checks dying and the two ways of restarting. EnterSchoolYard loads the school yard and returns
 * its player controller. The first test checks that a death sets game over and plays the death
 * music. It also checks that the death's text shows after two seconds and that Restart Location
 * gives a new GameManager with the money and knife held before the location's actions. The second
 * test checks that an unknown death logs a KeyNotFoundException and leaves the text empty. It also
 * checks that Restart Day returns to the bed room with the day's starting money and no items, and
 * that the menu can then be reached.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DeathTests
{
    static CharactersController EnterSchoolYard()
    {
        World.Game.LoadGameScene("SchoolYard");
        EngineLoop.RunFrames(5);
        return UnityEngine.Object.FindObjectOfType<CharactersController>();
    }

    [Fact]
    public void DyingShowsItsTextAfterTwoSecondsAndRestartingTheLocationAfterTheVideoRollsItBack()
    {
        World.Menu();
        World.Game.valutes.ChangePoints(2);
        World.Game.inventory.ChangeObjectValue("Knife", 1);
        var player = EnterSchoolYard();
        // These actions change what the player holds after entering, and the restart must undo
        // them.
        player.CallFunction("GetBuck");
        player.CallFunction("GetKnife");
        var dyingGame = GameManager.instance;

        player.Die("KillPlayer");
        Assert.True(dyingGame.CurrentStateIs(GameState.GAME_OVER));
        Assert.Same(World.Game.deathMusic, World.Game.GetComponent<AudioSource>().clip);
        // At 1.9 seconds the panel is still hidden; by 2.1 seconds it shows.
        EngineLoop.RunSeconds(1.9f);
        Assert.False(dyingGame.gameOverPanel.activeSelf);
        EngineLoop.RunSeconds(0.2f);
        Assert.True(dyingGame.gameOverPanel.activeSelf);
        Assert.Equal("The janitor killed you.", World.Text("Game Over Text"));

        World.Click("RestartLocation");
        EngineLoop.RunSeconds(0.5f);
        Assert.NotSame(dyingGame, GameManager.instance);
        Assert.Equal("SchoolYardScene", SceneManager.GetActiveScene().name);
        // Money and knife are back to what they were on entering, before GetBuck and GetKnife ran.
        Assert.Equal(2f, World.Game.valutes.money);
        Assert.Equal(1, World.Game.inventory.objects["Knife"]);
        Assert.True(GameManager.instance.CurrentStateIs(GameState.GAME));
        Assert.False(GameManager.instance.gameOverPanel.activeSelf);
    }

    [Fact]
    public void AnUnknownDeathLeavesThePanelEmptyRestartDayReturnsToTheDaysStartAndToMenuLeaves()
    {
        World.Menu();
        World.Game.valutes.ChangePoints(1);
        World.Click("Start");
        // Money changed after Start is lost on Restart Day, which gives back the 1 held when Start
        // was clicked.
        World.Game.valutes.ChangePoints(1.5f);
        var player = EnterSchoolYard();
        World.Game.valutes.ChangePoints(2);
        World.Game.inventory.ChangeObjectValue("Knife", 1);

        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            // The unknown death's lookup fails; the exception text reaches the console, and the
            // game still shows the panel.
            player.Die("TrvNoSuchDeath");
            EngineLoop.RunSeconds(2.1f);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("KeyNotFoundException", log.ToString());
        Assert.True(GameManager.instance.gameOverPanel.activeSelf);
        Assert.Equal(string.Empty, World.Text("Game Over Text"));

        World.Click("RestartDay");
        EngineLoop.RunFrames(3);
        Assert.Equal("BedRoomScene", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, World.Game.valutes.money);
        Assert.Empty(World.Game.inventory.objects);

        // Escape and two frames bring up the ToMenu button.
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.RunFrames(2);
        World.Click("ToMenu");
        Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
    }
}
