/*
 * Sets PlayerPrefs before loading the Scores scene, then drives its buttons, name input and rating
 * and support boxes through host commands. Checks text contents and colours, window visibility and
 * the OpenURL lines the host prints.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScoresTests : HostTest
{
    [Fact]
    public void ScoresScreenShowsTheScoresOpensThePageAndRestarts()
    {
        // These values are set before the load so the Scores scene can read them; each score
        // should appear both in its text and in its shadow.
        PlayerPrefs.SetInt("CurrentScore", 3);
        PlayerPrefs.SetInt("BestScore", 7);
        Do("load Scores");
        Assert.Equal(new[] { "3", "3", "7", "7" }, new[] { "CurrentScore", "CurrentScoreShadow", "BestScore", "BestScoreShadow" }.Select(n => Get<Text>(n).text));
        Do("call Scores LoadPage");
        Assert.Contains("OpenURL: https://facebook.example/page", Printed);
        Do("call Scores Restart");
        Assert.True(Obj("Loading").activeSelf);
        Do("wait 0.1");
        Assert.NotNull(Get<GameController>("GameController"));
    }

    [Fact]
    public void RatingBoxShowsOnTheThirdVisitOnly()
    {
        var shown = new List<bool>();
        // PlayerPrefs persist across loads within one test, so the visit count climbs from 1 to 4
        // and only the third visit shows the box.
        for (int i = 0; i < 4; i++)
        {
            Do("load Scores");
            shown.Add(Obj("RateWindow").activeSelf);
        }
        Assert.Equal(new[] { false, false, true, false }, shown);
    }

    [Fact]
    public void TypedNameGoesWithTheScoreToTheServerAndTheRanksShowItsAnswer()
    {
        PlayerPrefs.SetInt("CurrentScore", 1000);
        // The wait lets the input field take the typed keystrokes before the text is checked.
        Do("load Scores", "call NameInput ActivateInput", "type Alice", "wait 0.1");
        Assert.Equal("Alice", Get<Text>("PlayerNameInput").text);
        Do("call Scores SaveScore");
        Assert.True(Obj("RanksWindow").activeSelf);
        Assert.False(Obj("InputWindow").activeSelf);
        // The ranks are checked only after more than 3 seconds of simulated time have passed since
        // saving.
        Do("wait 3.1");
        var rows = Enumerable.Range(1, 6).Select(i => Get<Text>("Row" + i)).ToList();
        Assert.Equal("1. Alice  1000", rows[0].text);
        // The first row holds the name just saved and is yellow, while the row after it is white.
        Assert.Equal(Color.yellow, rows[0].color);
        Assert.Equal(Color.white, rows[1].color);
    }

    [Fact]
    public void TypedNameIsCutAt20()
    {
        // Of the 26 letters typed, only the first 20 are kept.
        Do("load Scores", "call NameInput ActivateInput", "type abcdefghijklmnopqrstuvwxyz", "wait 0.1");
        Assert.Equal("abcdefghijklmnopqrst", Get<Text>("PlayerNameInput").text);
    }

    [Fact]
    public void RateAndSupportBoxesOpenTheirPagesOrThankAndClose()
    {
        // This runs before any scene load, in the scene present at start.
        Do("call SupportBox LoadFaceBookPage");
        Assert.Contains("OpenURL: https://facebook.example/page", Printed);
        Assert.False(Obj("SupportWindow").activeSelf);
        Do("load Scores", "call RateBox RatedGoodClicked");
        Assert.Contains("OpenURL: https://play.example/store/game", Printed);
        Assert.False(Obj("RateBox").activeSelf);
        // The platform change applies to the remaining calls in this test, so RatedGoodClicked now
        // opens a different page.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Do("load Scores", "call RateBox RatedGoodClicked");
        Assert.Contains("OpenURL: https://apps.example/game", Printed);
        Do("load Scores", "call RateBox RatedBadClicked");
        // A bad rating opens no page; it shows the thanks window and hides the rate box.
        Assert.True(Obj("ThanksWindow").activeSelf);
        Assert.False(Obj("RateBox").activeSelf);
    }
}
