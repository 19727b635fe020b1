/*
 * Checks the main menu: translated texts, the sound and music toggles, the options and exit
 * panels, and the Start game button. Label reads the text under a button. Mixer reads an exposed
 * parameter from the master mixer and fails the test when the mixer does not have it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    static string Label(string button)
    {
        return World.Button(button).GetComponentInChildren<Text>().text;
    }

    static float Mixer(string parameter)
    {
        Assert.True(World.Game.masterMixer.GetFloat(parameter, out float level));
        return level;
    }

    [Fact]
    public void MenuTextsAreTranslatedTheTogglesSwitchSoundAndMusicOptionsOpensAndExitAsksBeforeQuitting()
    {
        World.Menu();
        Assert.Equal("Start game", World.Text("start_game_text"));
        Assert.Equal("Sound: on", Label("SoundButton"));

        World.Click("SoundButton");
        // Switching off is expected to store -80 both in PlayerPrefs and as the mixer level, and
        // to relabel the button.
        Assert.Equal(-80, PlayerPrefs.GetInt("sound"));
        Assert.Equal(-80f, Mixer("SoundEfx"));
        Assert.Equal("Sound: off", Label("SoundButton"));
        World.Click("SoundButton");
        // The default of 1 makes sure the key holds 0 after switching back on, rather than simply
        // being absent.
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
        Assert.Equal(0f, Mixer("SoundEfx"));
        Assert.Equal("Sound: on", Label("SoundButton"));

        World.Click("MusicButton");
        Assert.Equal(-80, PlayerPrefs.GetInt("music"));
        Assert.Equal(-80f, Mixer("MusicEfx"));
        Assert.Equal("Music: off", Label("MusicButton"));

        var menu = Object.FindObjectOfType<MainMenuManager>();
        World.Click("Options");
        Assert.Equal("Options", World.Text("options_text"));
        World.Click("Back");
        Assert.False(menu.optionsPanel.activeSelf);

        // Exit only opens the question; No must close it without requesting quit, and a second
        // Exit followed by Yes must request it.
        World.Click("Exit");
        Assert.Equal("Quit the game?", World.Text("exit_question_text"));
        World.Click("No");
        Assert.False(menu.exitPanel.activeSelf);
        Assert.False(EngineLoop.QuitRequested);
        World.Click("Exit");
        World.Click("Yes");
        Assert.True(EngineLoop.QuitRequested);
    }

    [Fact]
    public void StartGameLoadsTheBedRoomAsANewDay()
    {
        World.Menu();
        World.Game.AddMission("MainMenuTestsMission");
        World.Game.inventory.ChangeObjectValue("Knife", 1);

        // Start game must begin a new day: the mission and the knife added beforehand are gone,
        // and fruits are back at 3.
        World.Click("Start game");
        EngineLoop.RunFrames(2);

        Assert.Equal("BedRoomScene", SceneManager.GetActiveScene().name);
        Assert.Equal(3, World.Game.valutes.fruits);
        Assert.Empty(World.Game.missions);
        Assert.Empty(World.Game.inventory.objects);
    }
}
