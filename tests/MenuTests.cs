/*
 * Drives the menu and settings through the host's text commands (call, set, load, wait) and checks
 * object activity, component values and the host's printed log. Every test begins from a fresh
 * host with no stored PlayerPrefs, and the settings test starts the host a second time to prove
 * that saved values persist.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void LoadGameShowsLoadingAndLoadsTheGame()
    {
        // Loading is active straight away, but the game controller only exists after simulated
        // time passes, so the 0.1 second wait must come before that check.
        Do("call Menu LoadGame");
        Assert.True(Obj("Loading").activeSelf);
        Do("wait 0.1");
        Assert.NotNull(Get<GameController>("GameController"));
    }

    [Fact]
    public void PromoWindowOpensTheStoreLinkOrJustCloses()
    {
        Do("call Menu LoadHF2Link");
        Assert.Contains("OpenURL: https://store.example/promo", Printed);
        Assert.False(Obj("HF2Window").activeSelf);
        // Menu is reloaded so that CloseHF2Window acts on a freshly loaded window rather than on
        // the one LoadHF2Link already closed.
        Do("load Menu", "call Menu CloseHF2Window");
        Assert.False(Obj("HF2Window").activeSelf);
    }

    /// <summary>
    /// Yields the values in the order music, sound, aim, which matches the expected arrays.
    /// </summary>
    static IEnumerable<float> Sliders() { return new[] { "MusicSlider", "SoundSlider", "AimSlider" }.Select(s => Get<Slider>(s).value); }

    [Fact]
    public void SettingsStartAtTheDefaultsAreSavedKeptAtTheNextStartAndAppliedInTheGame()
    {
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f }, Sliders());
        Assert.False(Get<Toggle>("JoysticksToggle").isOn);
        // Each control is set first and its Settings handler called after it, and HideWindow comes
        // last, before the restart.
        Do("set MusicSlider Slider.value 0.8", "call Settings MusicSliderChanged",
            "set SoundSlider Slider.value 0.3", "call Settings SoundSliderChanged",
            "set AimSlider Slider.value 0.7", "call Settings UpdateAimSensitivity",
            "set JoysticksToggle Toggle.isOn true", "call Settings SwitchJoysticksPosition JoysticksToggle",
            "call Settings HideWindow");
        Assert.Equal(0.8f, Get<AudioSource>("Main Camera").volume);

        // PlayerPrefs.txt is not deleted here, so the values saved above must come back: sliders
        // at 0.8, 0.3 and 0.7, with the toggle on.
        Host.Start();
        Assert.Equal(new[] { 0.8f, 0.3f, 0.7f }, Sliders());
        Assert.True(Get<Toggle>("JoysticksToggle").isOn);
        Do("load Game");
        Assert.Equal(0.8f, Get<AudioSource>("Music").volume);
        // The music value reaches the Music source in Game, while the sound value sets the global
        // listener volume.
        Assert.Equal(0.3f, AudioListener.volume);
    }

    [Fact]
    public void AdsAndAnalyticsStartAndEnteringScoresShowsAnAd()
    {
        // The host started in the constructor, so these lines are already printed before any
        // command runs.
        Assert.Contains("Ads initialised: 1000001", Printed);
        Assert.Contains("Analytics started", Printed);
        Do("load Game");
        Assert.DoesNotContain("Ad shown", Printed);
        Do("load Scores");
        Assert.Contains("Ad shown: defaultZone", Printed);
    }

    [Fact]
    public void EachSceneLoadReachesTheEventsSubscribers()
    {
        var levels = new List<int>();
        Get<EventsSender>("Services").OnLevelWasLoadedEvent += levels.Add;
        Do("load Game", "load Scores");
        // The handler is added after start, so only the two loads run here are counted, in the
        // order they happen.
        Assert.Equal(new[] { 1, 2 }, levels);
    }
}
