/*
 * Drives the Game scene: level start and spawn placement, AI driving, checkpoint and finish rules,
 * the star rating, and the result popup's pause and time-scale handling. Each "enter A B" line
 * makes object A enter trigger B, so the tests can script a race without driving it. The results
 * are read from Game.isCompleated, active popup and star objects, MApplication's pause flag and
 * Time.timeScale.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    [Fact]
    public void TheGameStartsTheCurrentLevelAtItsSpawnPointsAndTheAICarsDriveTheRoute()
    {
        Play.Scene("Game");
        Assert.True(Play.Active("Level0"));
        Assert.Equal(Host.Find("PlayerSpawn").transform.position, Host.Find("Player").transform.position);
        Assert.Equal(Host.Find("AISpawn").transform.position, Host.Find("AICars").transform.position);
        SmartAICar2_3 ai = Play.Get<SmartAICar2_3>("AICar");
        // The AI route must keep the waypoints in this order.
        Assert.Equal(new[] { "Waypoint0", "Waypoint1", "Waypoint2" }, ai.waypoints.Select(w => w.name));
        Vector3 waypoint = Host.Find("Waypoint0").transform.position;
        float before = Vector3.Distance(ai.transform.position, waypoint);
        Play.Run("frames 10");
        // In the harness, ten frames bring the car 2 units closer to the first waypoint, checked
        // to three decimals.
        Assert.Equal(before - 2, Vector3.Distance(ai.transform.position, waypoint), 3);
    }

    [Fact]
    public void TheFinishCountsOnlyAfterEveryCheckpointThenStarsFollowTheHitPoints()
    {
        Play.Scene("Game");
        Play.Get<PlayerController>("Player").damage(50);
        // Passing Checkpoint0 twice does not stand in for Checkpoint1, so the finish must not
        // count yet.
        Play.Run("enter Player Checkpoint0", "enter Player Checkpoint0", "enter Player Finish");
        Assert.False(Game.isCompleated);
        Assert.False(Play.Active("FinishPopup"));
        Play.Run("enter Player Checkpoint1", "enter Player Finish", "frames 200");
        Assert.True(Play.Active("FinishPopup"));
        // After 50 damage, two of the three stars fill.
        Assert.Equal(new[] { true, true, false }, new[] { 0, 1, 2 }.Select(i => Play.Active("StarFill" + i)));
    }

    [Fact]
    public void AnOpponentAtTheFinishLosesTheRace()
    {
        Play.Scene("Game");
        // An AI car reaching the finish ends the race as a loss: the popup shows, but no star
        // does.
        Play.Run("enter AICar Finish");
        Assert.True(Game.isCompleated);
        Assert.True(Play.Active("FinishPopup"));
        Assert.False(Play.Active("Star0"));
    }

    [Fact]
    public void TheLoseZoneLosesForAllButBonusAndFinishAndAnEndedRaceStaysEnded()
    {
        Play.Scene("Game");
        new GameObject("Coin").tag = "Bonus";
        // Objects tagged Bonus and the Finish object itself do not trigger the lose zone.
        Play.Run("enter Coin LoseZone", "enter Finish LoseZone");
        Assert.False(Game.isCompleated);
        Play.Run("enter Player LoseZone");
        Assert.True(Game.isCompleated);
        // After a loss, a full lap with the finish afterwards must not award any stars.
        Play.Run("enter Player Checkpoint0", "enter Player Checkpoint1", "enter Player Finish", "frames 100");
        Assert.False(Play.Active("Star0"));
        Assert.False(Play.Active("StarFill0"));
    }

    [Fact]
    public void ThePopupFillsAStarASecondThenFreezesAndResumeLoadsLevels()
    {
        Play.Scene("Game");
        Play.Run("enter Player Checkpoint0", "enter Player Checkpoint1", "enter Player Finish");
        Assert.True(MApplication.instance.pause);
        // About a second of frames fills only the first star and starts its effect.
        Play.Run("frames 55");
        Assert.True(Play.Active("StarFill0"));
        Assert.False(Play.Active("StarFill1"));
        Assert.True(Play.Get<ParticleSystem>("StarEffect0").isPlaying);
        Play.Run("frames 200");
        Assert.True(Play.Active("StarFill2"));
        // Once every star is filled, time is frozen.
        Assert.Equal(0f, Time.timeScale);
        Play.Run("tap ResumeBtn");
        Assert.False(MApplication.instance.pause);
        Assert.Equal("Levels", Application.loadedLevelName);
    }

    [Fact]
    public void ReplayRestartsTheRaceAndMenuLeavesTheProgram()
    {
        Play.Scene("Game");
        Play.Run("enter Player LoseZone", "frames 60");
        Assert.Equal(0f, Time.timeScale);
        Play.Run("tap ReplayBtn");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.False(Game.isCompleated);
        Assert.Equal(1f, Time.timeScale);
        Play.Run("enter Player LoseZone", "frames 1");
        // Run stops and returns false at the first command that reports false, which leaving the
        // program from the menu does.
        Assert.False(Play.Run("tap MenuBtn"));
    }
}
