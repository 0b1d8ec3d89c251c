using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
    static PlayerController Player { get { return Play.Get<PlayerController>("Player"); } }

    // The race with its first wave of one enemy.
    static EnemyController RaceWithAnEnemy()
    {
        Play.Scene("Game");
        Play.Run("frames 10");
        return Play.Get<EnemyController>("Enemy(Clone)");
    }

    [Fact]
    public void WavesSpawnOnThePlaneEveryTenSecondsGrowingUntilTheRaceIsOver()
    {
        Vector3 spawned = RaceWithAnEnemy().transform.position;
        Assert.InRange(spawned.x, -10.5f, 10.5f);
        Assert.InRange(spawned.z, 19.5f, 40.5f);
        Assert.Single(Play.All("Enemy(Clone)"));
        Play.Run("frames 500");
        Assert.Equal(3, Play.All("Enemy(Clone)").Length);
        Game.isCompleated = true;
        Play.Run("frames 600");
        Assert.Equal(3, Play.All("Enemy(Clone)").Length);
    }

    [Fact]
    public void AnEnemyWalksToThePlayerHurtsItAndDiesToTheSwordForAHundredPoints()
    {
        EnemyController enemy = RaceWithAnEnemy();
        Animator animator = enemy.GetComponent<Animator>();
        Play.Run("frames 300");
        Assert.InRange(Vector3.Distance(enemy.transform.position, Player.transform.position), 0, 3);
        Assert.Equal(2, animator.GetInteger("animState"));
        Play.Run("event Enemy(Clone) damageTarget");
        Assert.Equal(95f, Player.getHP());
        Play.Run("enter Sword Enemy(Clone)", "enter Sword Enemy(Clone)", "enter Sword Enemy(Clone)", "frames 1");
        Assert.Equal(100, Play.Get<Game>("Game").score);
        Assert.Equal(3, animator.GetInteger("animState"));
    }

    [Fact]
    public void ThePlayerLosesHitPointsTellsItsListenersAndItsDeathLosesTheRace()
    {
        Play.Scene("Game");
        List<float> heard = new List<float>();
        Player.addDamageEvent((amount, hitPoints) => heard.Add(hitPoints));
        Player.damage(30);
        Assert.False(Game.isCompleated);
        Player.damage(70);
        Player.damage(10);
        Assert.Equal(new[] { 70f, 0f }, heard);
        Assert.True(Game.isCompleated);
        Assert.False(Play.Active("Star0"));
    }

    [Fact]
    public void TheSwordHurtsOnlyEnemiesAndShowsABloodSpark()
    {
        EnemyController enemy = RaceWithAnEnemy();
        new GameObject("Rock");
        Play.Run("enter Sword Rock");
        Assert.Empty(Play.All("BloodSpark(Clone)"));
        Play.Run("enter Sword Enemy(Clone)");
        Assert.Equal(20f, enemy.hitPoints);
        Assert.True(Play.Get<ParticleSystem>("BloodSpark(Clone)").isPlaying);
    }

    [Fact]
    public void AMineHurtsThePlayerDrivingInAndBlowsUpWhenDestroyed()
    {
        Play.Scene("Game");
        MineController mine = new GameObject("Mine").AddComponent<MineController>();
        mine.impactDamage = 30;
        mine.explosion = Play.Get<ExplosionController>("Explosion");
        Play.Run("enter Player Mine");
        Assert.Equal(70f, Player.getHP());
        mine.damage(100);
        Assert.False(mine);
        Assert.True(Play.Get<ParticleSystem>("Explosion(Clone)").isPlaying);
    }

    [Fact]
    public void ARocketFliesAtThePlayerHitsAndExplodesAndDamageSetsItOff()
    {
        RaceWithAnEnemy();
        Play.Run("event Enemy(Clone) launchRocket");
        EnemyRocketController rocket = Play.Get<EnemyRocketController>("Rocket(Clone)");
        float before = Vector3.Distance(rocket.transform.position, Player.transform.position);
        Play.Run("frames 5");
        Assert.True(Vector3.Distance(rocket.transform.position, Player.transform.position) < before);
        Play.Run("enter Rocket(Clone) Player");
        Assert.Equal(80f, Player.getHP());
        Assert.False(rocket);
        Assert.True(Play.Active("Explosion(Clone)"));
        Play.Run("frames 60");
        Assert.Empty(Play.All("Explosion(Clone)"));
        Play.Run("event Enemy(Clone) launchRocket");
        Play.Get<EnemyRocketController>("Rocket(Clone)").damage(1);
        Assert.Empty(Play.All("Rocket(Clone)"));
        Assert.Single(Play.All("Explosion(Clone)"));
    }

    [Fact]
    public void AnExplosionHurtsEnemiesInsideEachStep()
    {
        EnemyController enemy = RaceWithAnEnemy();
        enemy.hitPoints = 250;
        Play.Run("event Enemy(Clone) launchRocket", "enter Rocket(Clone) Player", "stay Explosion(Clone) Player");
        Assert.Equal(80f, Player.getHP());
        Play.Run("stay Explosion(Clone) Enemy(Clone)", "stay Explosion(Clone) Enemy(Clone)");
        Assert.Equal(50f, enemy.hitPoints);
        // An enemy that can't be damaged, such as an AI car, is passed over.
        Assert.DoesNotContain("Exception", Play.Output("stay Explosion(Clone) AICar"));
    }

    [Fact]
    public void TheCrashTriggerPlaysACrashSoundForAllButThePlayer()
    {
        Play.Scene(null);
        CrashSoundController crashSounds = new GameObject("CrashSounds").AddComponent<CrashSoundController>();
        crashSounds.CrashSounds = new[] { "Crash0", "Crash1" }.Select(name =>
        {
            GameObject sound = new GameObject(name);
            sound.AddComponent<AudioSource>();
            return sound.AddComponent<MSound>();
        }).ToArray();
        new GameObject("CrashTrigger").AddComponent<CrashTrigger>().CrashSoundController = crashSounds;
        new GameObject("Car").tag = "Player";
        new GameObject("Rock");
        Play.Run("enter Car CrashTrigger");
        Assert.DoesNotContain(crashSounds.CrashSounds, s => s.GetComponent<AudioSource>().isPlaying);
        Play.Run("enter Rock CrashTrigger");
        Assert.Contains(crashSounds.CrashSounds, s => s.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheCleanerDestroysWhateverEnters()
    {
        Play.Scene(null);
        new GameObject("Cleaner").AddComponent<CleaningController>();
        GameObject rock = new GameObject("Rock");
        Play.Run("enter Rock Cleaner");
        Assert.False(rock);
    }

    [Fact]
    public void TheArrowStaysAboveThePlayerTurnsToTheTargetAndSwitchesOff()
    {
        Play.Scene(null);
        GameObject player = new GameObject("Player");
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(10, 3, 0);
        DirectionArrowController arrow = new GameObject("Arrow").AddComponent<DirectionArrowController>();
        arrow.transform.position = new Vector3(0, 3, 0);
        arrow.followObjcet = player;
        arrow.targetObject = target;
        Play.Run("frames 1");
        player.transform.position = new Vector3(0, 0, 5);
        Play.Run("frames 200");
        Assert.Equal(new Vector3(0, 3, 5), arrow.transform.position);
        Vector3 facing = arrow.transform.rotation * new Vector3(0, 0, 1);
        Assert.InRange(Vector3.Distance(facing, new Vector3(10, 0, -5).normalized), 0, 0.01f);
        arrow.setArrowActivated(false);
        Assert.False(arrow.gameObject.activeSelf);
    }
}
