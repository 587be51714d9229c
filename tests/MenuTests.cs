/*
 * Checks the menu scene: the music and sound toggles stored in PlayerPrefs, the Play and NewGame
 * buttons, the store link, and the free-star reward served through a chain of video networks.
 * Every test starts on the menu that the Played constructor opened, so clicks here address menu
 * buttons.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : Played
{
    [Fact]
    public void StartPlaysMusicUnlessItWasTurnedOff()
    {
        var first = Host.Screen();
        Assert.Contains("sound BG plays", first);
        Assert.DoesNotContain("sound BG stops", first);
        // MV 0 before a restart turns music off, and the last sound line must be the BG stop.
        PlayerPrefs.SetInt("MV", 0);
        Host.Start(Data);
        var screen = Host.Screen();
        Assert.Contains("Sound(S_on) Music(M_off)", screen);
        Assert.EndsWith("sound BG stops\n", screen);
    }

    [Fact]
    public void PlayAnimatesAndLoadsTheGameAfterItsDelay()
    {
        // At 1.3 s the animations have run but scene 0 is still loaded; the load happens in the
        // next 0.1 s.
        Assert.Contains("animations: Logo closeLogo, Window PressPlay", Play("click Play", "wait 1.3"));
        Assert.Equal(0, Engine.Scene);
        Play("wait 0.1");
        Assert.Equal(1, Engine.Scene);
    }

    [Fact]
    public void NewGameDeletesTheSaveAndStartsAFreshGame()
    {
        // A save holding a 9-block shows that NewGame ignores it: the file is deleted and the
        // fresh row starts at 1.
        Saved(Row(2.046f, Block(0, 2.046f, "9")));
        NewGame();
        Assert.False(File.Exists(SaveFile));
        Assert.Equal("1", Number(Child(0, 0)));
    }

    [Fact]
    public void FreeStarRewardsAVideoAndShowsTheGiftWindowUntilOk()
    {
        Play("click FreeStar", "wait 0.1");
        // A rewarded video adds 10 stars to the default 30.
        Assert.Equal(40, Stars);
        Assert.True(Shown("GiftStarWin"));
        Play("click Ok", "wait 0.5");
        Assert.False(Shown("GiftStarWin"));
    }

    [Fact]
    public void MoreAppsOpensTheStorePage()
    {
        Assert.Contains("> open https://play.google.com/store/apps/developer?id=Sample+Studio", Play("click MoreApps"));
    }

    [Fact]
    public void SoundFlipsItsSettingSpriteAndEffectVolume()
    {
        Assert.Contains("Sound(S_off)", Play("click Sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("SV", 1));
        // The click's own sound plays at volume 0, the setting that was in force before the flip.
        Assert.Contains("ButtonPress plays at volume 0.00", Play("click Sound"));
        Assert.Equal(1, PlayerPrefs.GetInt("SV", 0));
    }

    [Fact]
    public void MusicFlipsItsSettingSpriteAndTheBackgroundTrack()
    {
        var screen = Play("click Music");
        Assert.Contains("Music(M_off)", screen);
        Assert.Contains("sound BG stops", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("MV", 1));
        Assert.Contains("sound BG plays", Play("click Music"));
        Assert.Equal(1, PlayerPrefs.GetInt("MV", 0));
    }

    [Fact]
    public void TheVideoChainFallsThroughTheNetworksAndRewardsOnceARequest()
    {
        // Switching a network's HasVideo off sends the request on to the next network. Each
        // request adds exactly 10 stars, whichever network serves it.
        Advertisement.HasVideo = false;
        Assert.Contains("Chartboost shows a video", Play("click FreeStar", "wait 0.1"));
        Assert.Equal(40, Stars);
        Assert.Contains("Vungle shows a video", Play("click FreeStar", "wait 0.1"));
        Assert.Equal(50, Stars);
        Vungle.HasVideo = false;
        Assert.Contains("AdMob shows a video", Play("click FreeStar", "wait 0.1"));
        Assert.Equal(60, Stars);
    }

    [Fact]
    public void ASkippedVideoGivesNothing()
    {
        // A Skipped result leaves stars at 30 and keeps the gift window closed.
        Advertisement.Result = ShowResult.Skipped;
        Assert.Contains("warning: Video was skipped", Play("click FreeStar", "wait 0.1"));
        Assert.Equal(30, Stars);
        Assert.False(Shown("GiftStarWin"));
    }
}
