/*
 * Opens the pause menu with Escape and checks that time stops and the game panel gives way to the
 * pause panel. It checks that the pause menu's sound toggle mutes the SoundEfx mixer parameter and
 * that Resume restores time and panels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests
{
    [Fact]
    public void EscapeStopsTimeAndSwapsThePanelsTheSoundToggleWorksAndResumeUndoesIt()
    {
        World.Location("SchoolYard");
        var game = GameManager.instance;

        // Two frames let the key press be read and the panels switch.
        EngineLoop.PressKey(KeyCode.Escape);
        EngineLoop.RunFrames(2);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(game.gamePanel.activeSelf);
        Assert.True(game.pausePanel.activeSelf);

        World.Click("SoundButton");
        Assert.Equal(-80, PlayerPrefs.GetInt("sound"));
        Assert.True(World.Game.masterMixer.GetFloat("SoundEfx", out float level) && level == -80f);
        Assert.Equal("Sound: off", World.Button("SoundButton").GetComponentInChildren<Text>().text);

        World.Click("Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(game.gamePanel.activeSelf);
        Assert.False(game.pausePanel.activeSelf);
    }
}
