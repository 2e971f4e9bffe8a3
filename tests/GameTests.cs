/*
 * Loads the Game scene before each test and plays it through HostTest's commands, checking the
 * scene's rules from outside. The zombie walks, runs when it is close and attacks within reach.
 * Hits to the player count at most once per 0.4 s, and the fifth counted hit ends the run in the
 * Scores scene. A killed zombie scores, bleeds and comes back after 3 s. Further tests cover the
 * exit window, day and night, the dog, the cow and the static controller lookups across a reload.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : HostTest
{
    public GameTests() { Do("load Game"); }

    static GameObject Zombie { get { return Obj("Melty Zombie"); } }

    // Out of the zombie's reach for a long test.
    static void SendZombieAway() { Do("set \"Melty Zombie\" Transform.position 0,0,500"); }

    static bool Until(Func<bool> condition, float seconds)
    {
        // Polls every 0.1 s until the condition holds or about the given seconds have passed, then
        // checks once more, so a condition met during the last wait still counts.
        for (float t = 0; t < seconds && !condition(); t += 0.1f) Do("wait 0.1");
        return condition();
    }

    // Five hits half a second apart: four count and the fifth makes the player fall; 2 s later Scores.
    static void Fall()
    {
        for (int i = 0; i < 5; i++) Do("call GameController Hit", "wait 0.5");
        Do("wait 2");
    }

    [Fact]
    public void ZombieWalksRunsWithin13AndWithin2AttacksThePlayer()
    {
        Do("wait 1");
        // The zombie starts at z 20 and is expected to walk 1.3 to 1.6 units toward the player in
        // the first second.
        Assert.InRange(20 - Zombie.transform.position.z, 1.3f, 1.6f);
        // Placed at z 1.5, within 2, the zombie should attack at once.
        Do("set \"Melty Zombie\" Transform.position 0,0,1.5", "wait 0.1");
        var voice = Zombie.GetComponent<AudioSource>();
        Assert.Equal("attack", voice.clip.name);
        Assert.True(voice.isPlaying);
        Assert.Equal("blood1", Get<Image>("Blood").sprite.name);
        // At z 10 it is within 13, so in one second it should run 2.3 to 2.6 units, faster than
        // its walk.
        Do("set \"Melty Zombie\" Transform.position 0,0,10", "wait 1");
        Assert.InRange(10 - Zombie.transform.position.z, 2.3f, 2.6f);
    }

    [Fact]
    public void ZombieWithin13PlaysItsChaseSound()
    {
        Do("set \"Melty Zombie\" Transform.position 0,0,10", "wait 0.1");
        Assert.Equal("chase", Zombie.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void Fire1WithTheZombieUnderTheCrosshairPrintsItsLine()
    {
        Do("set \"Melty Zombie\" Transform.position 0,0,10", "press Fire1");
        Assert.Contains("DIE BITCH", Printed);
    }

    [Fact]
    public void JumpBringsTheKilledZombieBackToItsStart()
    {
        Do("wait 1", "call GameController Die", "press Jump");
        Assert.True(Zombie.GetComponent<AI>().alive);
        Assert.Equal(20, Zombie.transform.position.z);
    }

    [Fact]
    public void HitsCountOncePer04sWithFadingBloodAndAfterFourThePlayerFallsIntoTheScores()
    {
        var blood = Get<Image>("Blood");
        // The second hit comes at the same moment and the third 0.3 s later, so only the first
        // counts, and the overlay stays at blood1 while it fades.
        Do("call GameController Hit", "call GameController Hit", "wait 0.3", "call GameController Hit");
        Assert.Equal("blood1", blood.sprite.name);
        Assert.InRange(blood.color.a, 0.5f, 0.95f);
        // At 0.45 s the cooldown has passed, so this second counted hit shows blood2.
        Do("wait 0.15", "call GameController Hit");
        Assert.Equal("blood2", blood.sprite.name);
        // Counted hits three and four, at 0.9 and 1.35 s, leave the player standing.
        Do("wait 0.45", "call GameController Hit", "wait 0.45", "call GameController Hit", "wait 0.45");
        Assert.True(Obj("Player").activeSelf);

        Do("call GameController Hit");
        Assert.False(Obj("Player").activeSelf);
        Assert.False(Obj("Main Camera").activeSelf);
        Assert.True(Obj("FallCamera").activeInHierarchy);
        Do("wait 1.9");
        Assert.NotNull(Get<GameController>("GameController"));
        Do("wait 0.2");
        Assert.NotNull(Get<ScoresController>("Scores"));
        Assert.True(PlayerPrefs.HasKey("CurrentScore"));
    }

    [Fact]
    public void BestScoreChangesOnlyWhenBeaten()
    {
        // With a best of 2, a score of 1 must leave the best alone; with a best of 0, the same
        // score becomes the new best.
        PlayerPrefs.SetInt("BestScore", 2);
        Do("call GameController Die");
        Fall();
        Assert.Equal("1", Get<Text>("CurrentScore").text);
        Assert.Equal("2", Get<Text>("BestScore").text);
        PlayerPrefs.SetInt("BestScore", 0);
        Do("load Game", "call GameController Die");
        Fall();
        Assert.Equal("1", Get<Text>("BestScore").text);
    }

    [Fact]
    public void KilledZombieScoresBleedsLiesStillAndIsBackAtItsStartAfter3s()
    {
        Do("wait 1", "call GameController Die");
        var animator = Zombie.GetComponent<Animator>();
        Assert.Equal("Die", animator.trigger);
        Assert.Equal(true, animator.parameters["Death"]);
        Assert.True(Obj("Blood1").activeSelf && Obj("Blood2").activeSelf);
        Assert.False(Zombie.GetComponent<Collider>().enabled);
        Assert.Null(Zombie.GetComponent<Rigidbody>());
        Assert.Equal("1", Get<Text>("ScoreText").text);
        Assert.Equal("1", Get<Text>("ScoreShadowText").text);
        var at = Zombie.transform.position;
        // The body lies still until the 3 s respawn.
        Do("wait 2.9");
        Assert.Equal(at, Zombie.transform.position);

        Do("wait 0.2");
        // Just after the respawn at z 20 the zombie may already have walked a little toward the
        // player.
        Assert.InRange(Zombie.transform.position.z, 19.7f, 20f);
        Assert.True(Zombie.GetComponent<AI>().alive);
        Assert.Equal("Alive", animator.trigger);
        Assert.Equal(false, animator.parameters["Death"]);
        Assert.True(Zombie.GetComponent<Rigidbody>().freezeRotation);
        Assert.True(Zombie.GetComponent<Collider>().enabled);
        Assert.False(Obj("Blood1").activeSelf);
    }

    [Fact]
    public void ExitWindowOpensOnEscapeResumesAndLeavesForTheMenu()
    {
        Do("press Escape");
        Assert.True(Obj("ExitWindow").activeSelf);
        Do("call GameController ResumeGame");
        Assert.False(Obj("ExitWindow").activeSelf);
        Do("call GameController ShowExitWindow");
        Assert.True(Obj("ExitWindow").activeSelf);
        Do("call GameController LoadMenu", "wait 0.1");
        Assert.NotNull(Get<MenuController>("Menu"));
    }

    [Fact]
    public void TheSunSetsIntoNightWithFlickeringLightsAndRisesIntoDay()
    {
        SendZombieAway();
        var sun = Get<DayNight>("Sun");
        var lights = Engine.Objects.Where(o => o.name == "Point light").Select(o => o.GetComponent<Light>()).ToList();
        // After 12 s night has begun: the sun is 100 away, and the ambient light, fog, water and
        // skybox have shifted toward night.
        Do("wait 12");
        Assert.True(sun.startTheNight);
        Assert.Equal(100, Obj("Sun").transform.position.magnitude, 1);
        Assert.True(lights.All(l => l.enabled && l.intensity < 1));
        Assert.InRange(RenderSettings.ambientLight.r, 0.05f, 0.15f);
        Assert.InRange(RenderSettings.fogColor.r, 0.05f, 0.15f);
        Assert.InRange(sun._waterMat.GetColor("_horizonColor").b, 0.1f, 0.15f);
        Assert.InRange((float)sun._skybox.properties["_Blend"], 0.9f, 1f);
        Assert.InRange(Get<Light>("Sun").intensity, 0f, 0.05f);

        // 25 s later day has begun and the point lights are off again.
        Do("wait 25");
        Assert.True(sun.startTheDay);
        Assert.True(lights.All(l => !l.enabled));
        Assert.InRange(RenderSettings.ambientLight.r, 0.55f, 0.6f);
    }

    [Fact]
    public void DogFollowsAtItsDistanceSpeedsIdlesBeyond30AndFollowsAgainWithin()
    {
        var dog = Obj("Dog");
        Func<object> speed = () => dog.GetComponent<Animator>().parameters["Speed"];
        Do("wait 0.5");
        Assert.Equal(3f, speed());
        // Moving the player 30 units back is expected to double the dog's speed from 3 to 6, and
        // five seconds later the dog idles within 5 units of the player.
        Do("set Player Transform.position 0,0,-30", "wait 0.2");
        Assert.Equal(6f, speed());
        Do("wait 5");
        Assert.Equal(0f, speed());
        Assert.InRange((dog.transform.position - Obj("Player").transform.position).magnitude, 0, 5);
        // At z 100 the player is beyond 30, so after a second the dog idles and stays put.
        Do("set Player Transform.position 0,0,100", "wait 1");
        var at = dog.transform.position;
        Do("wait 1");
        Assert.True(dog.GetComponent<DogControl>().idling);
        Assert.Equal(at, dog.transform.position);
        // Set directly rather than through Do, this puts the player 20 ahead of the dog and back
        // within 30.
        Obj("Player").transform.position = at + new Vector3(0, 0, 20);
        Do("wait 1");
        Assert.NotEqual(at, dog.transform.position);
    }

    [Fact]
    public void CowWalksAtDoubleRateStopsToEatAndGoesBackHome()
    {
        SendZombieAway();
        var cow = Obj("Cow");
        var animation = cow.GetComponent<Animation>();
        var home = cow.transform.position;
        Do("wait 0.1");
        Assert.Equal("walk", animation.clip);
        Assert.Equal(2, animation["walk"].speed);
        Assert.NotEqual(home, cow.transform.position);
        Assert.True(Until(() => animation.clip == "eat", 10));
        // Pushed away from home, the cow must come back to within a unit of it in 20 s.
        Do("set Cow Transform.position -15,0,-5");
        Assert.True(Until(() => (cow.transform.position - home).magnitude <= 1, 20));
    }

    [Fact]
    public void PlaySoundPlaysTheClipAndGameFindsTheControllersOfTheNewScene()
    {
        Do("call GameController PlaySound hit");
        var source = Get<AudioSource>("GameController");
        Assert.Equal("hit", source.clip.name);
        Assert.True(source.isPlaying);
        var controller = Game.GameController;
        var audio = Game.AudioController;
        Do("load Game");
        // Game's static lookups must point to the new scene's controllers, not to the ones from
        // before the reload.
        Assert.True(Game.GameController && Game.GameController != controller);
        Assert.True(Game.AudioController && Game.AudioController != audio);
    }
}
