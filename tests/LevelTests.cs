/*
 * Drives the level scenes through the shared command helpers and checks the wave spawner, the boss
 * wave, the fish, shot lifetimes and the truck against elapsed game time. Each test loads a level,
 * advances time with "wait" steps and reads wave numbers, clone counts and positions in between.
 * The waits are picked to land just before or just after an expected event, so moving one changes
 * which side of that event an assertion sees.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Reads the spawner's wave field fresh on each call, so every assertion sees the value after
    /// the latest wait.
    /// </summary>
    static int Wave() => Get<WaveSpawner>("Spawner").wave;

    [Fact]
    public void Level1RunsWaveOneThenWaveTwoOnceNoEnemyIsLeft()
    {
        // At 2.1 s the first mouse is expected exactly on mouseSpawn1, with no offset.
        Do("load Level1", "wait 2.1");
        Assert.Equal(1, Wave());
        Assert.Equal(Find("mouseSpawn1").transform.position, Find("Mouse(Clone)").transform.position);
        Do("wait 7.1");
        Assert.Equal(3, Count("Mouse(Clone)"));
        // One 0.04 s wait after clearing the enemies is enough for the spawner to move on to wave
        // 2.
        Do("kill Enemy", "wait 0.04");
        Assert.Equal(2, Wave());
        Do("wait 2.1");
        Assert.Equal(1, Count("Mouse(Clone)"));
        Assert.Equal(Find("birdSpawn2").transform.position, Find("Bird(Clone)").transform.position);
    }

    [Fact]
    public void NextWaveWaitsForTheWavesLastSpawnAndItsLastEnemy()
    {
        // Clearing enemies at 2.1 s does not end wave 1, which is still 1 a second later, because
        // the wave still has spawns to come.
        Do("load Level1", "wait 2.1", "kill Enemy", "wait 1");
        Assert.Equal(1, Wave());
        Do("wait 6.1");
        // Destroying only the mouse at about 9.2 s leaves the wave at 1, so something still counts
        // as left; only the later "kill Enemy" starts wave 2.
        GameObject.Destroy(Find("Mouse(Clone)"));
        Do("wait 0.1");
        Assert.Equal(1, Wave());
        Do("kill Enemy", "wait 0.04");
        Assert.Equal(2, Wave());
    }

    [Fact]
    public void EachLevelStartsAtItsOwnWave()
    {
        // Level5 starts at wave 5 instead of counting up from 1.
        Do("load Level5", "wait 3.1");
        Assert.Equal(5, Wave());
        Assert.Equal(1, Count("Bird(Clone)"));
        Assert.Equal(1, Count("Mouse(Clone)"));
    }

    [Fact]
    public void Level10BringsTheVacuumBossThreeSecondsLaterAndCrazedMiceEverySix()
    {
        // With addSound set to 1, sounds show up as "<name> plays" lines, which Printed returns.
        PlayerPrefs.SetInt("addSound", 1);
        Do("load Level10", "wait 0.02");
        Assert.Equal(10, Wave());
        Assert.True(Find("vacuumHealthBar").activeSelf && Find("vaccuumAimassist").activeSelf);
        Assert.All(Find("BossColls").GetComponents<Collider>(), c => Assert.True(c.enabled));
        Assert.Contains("vacuumsound plays", Printed());
        // The vacuum's AI is still off at 2.92 s, with the vacuum at z 30, and is on by 3.12 s.
        Do("wait 2.9");
        Assert.False(Get<VacuumAI>("vacuum").enabled);
        Assert.Equal(30f, Find("vacuum").transform.position.z);
        Do("wait 0.2");
        Assert.True(Get<VacuumAI>("vacuum").enabled);
        Do("wait 1");
        Assert.InRange(Find("vacuum").transform.position.z, 27f, 29f);
        // The first crazed mouse appears between 5.94 and 6.14 s at mouseSpawn4, and the second
        // between 11.94 and 12.14 s, which makes six seconds apart.
        Do("wait 2.8");
        Assert.Equal(0, Count("CrazyMouse(Clone)"));
        Do("wait 0.2");
        Assert.Equal(Find("mouseSpawn4").transform.position, Find("CrazyMouse(Clone)").transform.position);
        Do("wait 5.8");
        Assert.Equal(1, Count("CrazyMouse(Clone)"));
        Do("wait 0.2");
        Assert.Equal(2, Count("CrazyMouse(Clone)"));
    }

    [Fact]
    public void FishKeepComingUntilTheBossWave()
    {
        Do("load Level1", "wait 2.1");
        Assert.Equal(1, Count("Fish(Clone)"));
        // One fish at 2.1 s and two at 7.1 s; on the boss level none appear even after ten
        // seconds.
        Do("wait 5");
        Assert.Equal(2, Count("Fish(Clone)"));
        Do("load Level10", "wait 10");
        Assert.Equal(0, Count("Fish(Clone)"));
    }

    [Fact]
    public void ShotsExpireInGameTimeButNotWhilePaused()
    {
        // Yarn fired at 0.02 s is still there at 0.92 s and gone by 1.12 s. Catnip is there at
        // 4.92 s and gone by 5.12 s.
        Do("load Level1", "wait 0.02", "click catnipSpawner Fire", "click yarnSpawner shoot1", "wait 0.9");
        Assert.Equal(1, Count("Yarn(Clone)"));
        Do("wait 0.2");
        Assert.Equal(0, Count("Yarn(Clone)"));
        Do("wait 3.8");
        Assert.Equal(1, Count("Catnip(Clone)"));
        Do("wait 0.2");
        Assert.Equal(0, Count("Catnip(Clone)"));
        // While paused, ten seconds pass without removing the catnip, and it still expires about
        // five seconds after Resume.
        Do("click catnipSpawner Fire", "click PauseMenu Pause", "wait 10");
        Assert.Equal(1, Count("Catnip(Clone)"));
        Do("click PauseMenu Resume", "wait 5.1");
        Assert.Equal(0, Count("Catnip(Clone)"));
    }

    [Fact]
    public void TruckIsPushedUpEveryFiveSecondsAndItsWheelsTurn()
    {
        // At 4.5 s the truck is at rest. At 5.1 s its upward speed is 1 and at 10.1 s it is 2, so
        // each push adds 1.
        Do("load Level1", "wait 4.5");
        Near(Vector3.zero, Get<Rigidbody>("Truck").velocity);
        Near(new Vector3(0f, 0.7071f, 0.7071f), Find("FrontWheels").transform.forward);
        Near(new Vector3(-1f, 0f, 0f), Find("Trolley").transform.forward);
        Do("wait 0.6");
        Near(new Vector3(0f, 1f, 0f), Get<Rigidbody>("Truck").velocity);
        Do("wait 5");
        Near(new Vector3(0f, 2f, 0f), Get<Rigidbody>("Truck").velocity);
    }
}
