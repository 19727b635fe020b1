/*
 * Checks start-up of the game controller. The language comes from the system culture, so German
 * falls back to English. The test also checks the loaded words, deaths, hints and starting fruits.
 * Reloading the menu must keep the same single controller, and the music must move on to the next
 * track when one ends.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
    [Theory]
    [InlineData("en-US", "English", "Music: on")]
    [InlineData("ru-RU", "Russian", "Музыка: вкл")]
    [InlineData("de-DE", "English", "Music: on")]
    public void GameControllersLoadsTheSystemLanguageAndSurvivesASecondCopy(string culture, string language, string musicOn)
    {
        World.Menu(culture);
        var first = World.Game;

        Assert.Equal(language, first.currentLanguage);
        Assert.Equal(musicOn, first.GetWordOfCurrentLanguage("music_on_text"));
        Assert.NotEmpty(first.dies["BirdDie"]);
        Assert.Contains(first.hints.hints, h => h.NPC == "General" && h.Number == 1 && h.UnlockedByDefault);
        Assert.Equal(5, first.valutes.fruits);

        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenuScene");
        EngineLoop.RunFrames(3);
        Assert.Same(first, World.Game);
        // Only one GameControllers is left after the reload, so the scene's second copy does not
        // survive.
        Assert.Single(Object.FindObjectsOfType<GameControllers>());
    }

    [Fact]
    public void MusicMovesToTheNextTrackWhenOneEndsAndWraps()
    {
        World.Start();
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenuScene");
        EngineLoop.RunFrame();
        var controllers = Object.FindObjectOfType<GameControllers>();
        // Two clips of 4410 samples at 44100 Hz, a tenth of a second each, so several tracks end
        // within the 40 frames.
        controllers.music = new[] { AudioClip.Create("a", 4410, 1, 44100, false), AudioClip.Create("b", 4410, 1, 44100, false) };
        var source = controllers.GetComponent<AudioSource>();
        var played = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 40; i++)
        {
            EngineLoop.RunFrame();
            // Only changes of clip are recorded, so each playing of a track counts once.
            if (source.clip != null && (played.Count == 0 || played[played.Count - 1] != source.clip.name))
                played.Add(source.clip.name);
        }
        // The order b, a, b, a shows that play goes from one track to the next and wraps from the
        // last track back to the first.
        Assert.Equal(new[] { "b", "a", "b", "a" }, played.GetRange(0, 4));
    }
}
