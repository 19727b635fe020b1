/*
 * Checks how the game shows interstitial ads and passes on rewarded-video results. Shown catches
 * what the ad code prints to the console while an action and one more frame run, and the tests
 * look in that text for the cached interstitial line or the fallback one. NewDay opens the
 * end-of-day panel and clicks New day, so each call goes through a real day change.
 */
using System;
using System.IO;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// Cached is matched as a substring, while Fallback carries a line break so that it cannot
    /// match inside the Cached line, which starts with the same words.
    /// </summary>
    const string Cached = "shows an interstitial at Game Screen";
    static readonly string Fallback = "shows an interstitial" + Environment.NewLine;

    /// <summary>What the ad stand-ins log while the action and the next frame run.</summary>
    static string Shown(Action action)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
            EngineLoop.RunFrames(1);
        }
        finally
        {
            // Restored in finally so that a failing action does not leave later output going into
            // this log.
            Console.SetOut(console);
        }
        return log.ToString();
    }

    static string NewDay()
    {
        GameManager.instance.endDayPanel.SetActive(true);
        return Shown(() => World.Click("New day"));
    }

    [Fact]
    public void NewDayShowsTheCachedInterstitialOnceThenTheFallbackOneAndALoadFailureShowsTheFallback()
    {
        World.Location("SchoolYard");

        string first = NewDay();
        Assert.Contains(Cached, first);
        Assert.DoesNotContain(Fallback, first);
        Assert.Equal("BedRoomScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // The frames between the two new days; the second new day gets the fallback, so the cached
        // interstitial is shown only once.
        EngineLoop.RunFrames(3);
        string second = NewDay();
        Assert.Contains(Fallback, second);
        Assert.DoesNotContain(Cached, second);

        World.Start();
        // After a fresh start the next cache request fails, so loading the menu shows the fallback
        // within three frames.
        Chartboost.FailNextCacheForTest();
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenuScene");
        Assert.Contains(Fallback, Shown(() => EngineLoop.RunFrames(3)));
    }

    [Fact]
    public void ARewardedVideosResultReachesAwardAction()
    {
        World.Menu();
        bool? result = null;
        World.Game.awardAction = success => result = success;
        // Closing before any video has played reports false to awardAction.
        World.Game.onRewardedVideoClosed();
        Assert.False(result);

        string shown = Shown(() =>
        {
            World.Game.onRewardedVideoFailedToLoad();
            World.Game.onRewardedVideoClosed();
        });
        Assert.False(result);
        Assert.Contains(Fallback, shown);

        // A video that plays through reports true one frame later.
        World.Game.ShowAdsVideo();
        EngineLoop.RunFrames(1);
        Assert.True(result);
    }
}
