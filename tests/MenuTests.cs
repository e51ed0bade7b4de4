// The menu scene's jobs: the start, navigation, level and dog selection, settings, rate us, ads.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartMakesTheManagersOnceAndShowsTheMenuAfterTheSplash()
    {
        Play.Fresh();
        Touches.Wait(5.9f);
        Assert.False(Play.Find("Main Menu").activeSelf);
        Touches.Wait(0.2f);
        Assert.True(Play.Find("Main Menu").activeSelf);
        Assert.Equal("5", Play.Get<Text>("Main Menu/Cash").text);
        AudioSource music = SingletonForScripts<SoundManager>.Instance.BackgroundSoundSource;
        Assert.Equal("menuBGSound", music.clip.name);
        Assert.False(music.mute);

        Touches.Tap("Play");
        Touches.Tap("ModeSelectionBack");
        EngineHost.LoadScene(0);
        Touches.Frame();
        Assert.Single(GameObject.FindGameObjectsWithTag("Manager"));
        Assert.Single(GameObject.FindGameObjectsWithTag("SoundManager"));

        Touches.Key(KeyCode.Escape);
        Assert.False(EngineHost.QuitRequested);
        Touches.Touch();
        Touches.Key(KeyCode.Escape);
        Assert.True(EngineHost.QuitRequested);
        Play.Clean();
    }
}
