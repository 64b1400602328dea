/*
 * Checks the kitten's health and revive, the HUD scores, each shooter's fire rate, weapon
 * switching, the heavy gun's cooldown, pausing and mouse look in Level1. Weapon state is read from
 * the shooters' static flags and from which weapon objects are active. Shot counts come from
 * counting clones of each shot prefab.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// The order is SMG, Food, Cannon, FoodProp, matching the expected bool arrays.
    /// </summary>
    static bool[] WeaponsShown() => new[] { "SMG", "Food", "Cannon", "FoodProp" }.Select(n => Find(n).activeSelf).ToArray();

    [Fact]
    public void HitsCostHealthUntilGameOverShowsOneAdAndTheReviveRestores100()
    {
        // A Cheese hit costs 0.5 (100 to 99.5) and a Seed costs 1 (99.5 to 98.5). Whole values
        // show without a decimal, as in "100".
        Do("load Level1", "wait 0.02", "hit kitten Cheese");
        Assert.Equal("99.5", Get<Text>("healthtext").text);
        Assert.Equal(99.5f, Get<Slider>("healthSlider").value);
        Do("hit kitten Seed");
        Assert.Equal("98.5", Get<Text>("healthtext").text);
        PlayerHealth health = Get<PlayerHealth>("kitten");
        // From 1 health a Seed hit brings game over within a second, with exactly one ad line
        // printed.
        health.currentHealth = 1f;
        Printed();
        Do("hit kitten Seed", "wait 1");
        Assert.True(Find("GameOverCanvas").activeSelf);
        Assert.Single(Printed(), l => l == "ad video shown");
        // Setting continuewatchad makes the next 0.02 s step revive the kitten to 100.
        health.continuewatchad = true;
        Do("wait 0.02");
        Assert.Equal("100", Get<Text>("healthtext").text);
        Assert.Equal(100f, Get<Slider>("healthSlider").value);
    }

    [Fact]
    public void EachBoughtHealthAddsTwentyOnceAndRaisesTheSlidersMaximum()
    {
        PlayerPrefs.SetInt("fishbone", 200);
        // 200 fishbones buy two health upgrades at 100 each. Level1 then starts at 100 + 2 × 20 =
        // 140, which is also the slider's maximum.
        Do("load MainMenu", "wait 0.02", "load Shop", "wait 0.02", "click Shop UpgradeHealth", "click Shop UpgradeHealth", "load Level1", "wait 0.1");
        Assert.Equal(140f, Get<PlayerHealth>("kitten").currentHealth);
        Assert.Equal(140f, Get<Slider>("healthSlider").maxValue);
        Assert.Equal("140", Get<Text>("healthtext").text);
    }

    [Fact]
    public void HudShowsTheScoresAndSavesTheHighScoreOnlyOncePassed()
    {
        // A score of 30 leaves the saved 50 alone. A score of 60 replaces both the shown and the
        // saved high score.
        PlayerPrefs.SetInt("highscore", 50);
        Do("load Level1", "wait 0.02");
        ScoreManager.score = 30;
        Do("wait 0.02");
        Assert.Equal("SCORE: 30", Get<Text>("scoretext").text);
        Assert.Equal("HIGHSCORE: 50", Get<Text>("highscoreTextwin").text);
        Assert.Equal("FISH: 0", Get<Text>("fishCounttext").text);
        Assert.Equal(50, PlayerPrefs.GetInt("highscore"));
        ScoreManager.score = 60;
        Do("wait 0.04");
        Assert.Equal("HIGHSCORE: 60", Get<Text>("highscoreTextlose").text);
        Assert.Equal(60, PlayerPrefs.GetInt("highscore"));
    }

    [Fact]
    public void CatnipGunFiresAShotPerPressWithTheGunsVelocity()
    {
        PlayerPrefs.SetInt("addSound", 1);
        Do("load Level1", "wait 0.02");
        // With the gun moving at 1 along +x and the spawner turned to face +x, each shot moves at
        // 6 along +x.
        Get<Rigidbody>("PlayerGun").velocity = new Vector3(1f, 0f, 0f);
        Find("catnipSpawner").transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        Printed();
        Do("click catnipSpawner Fire", "click catnipSpawner Fire");
        Assert.Equal(2, Count("Catnip(Clone)"));
        Near(new Vector3(6f, 0f, 0f), Get<Rigidbody>("Catnip(Clone)").velocity);
        Assert.Equal(2, Printed().Count(l => l == "catnipsound plays"));
    }

    [Fact]
    public void YarnCannonFiresOnceASecondAndTheUpgradeLightsTheBall()
    {
        Do("load Level1", "wait 0.02");
        Assert.False(Get<ParticleSystem>("yarnball").emission.enabled);
        // A second press at 0.5 s is ignored, and a press at 1.02 s fires a new shot.
        Do("click yarnSpawner shoot1", "wait 0.5", "click yarnSpawner shoot1");
        GameObject first = Find("Yarn(Clone)");
        Assert.Equal(1, Count("Yarn(Clone)"));
        Do("wait 0.52", "click yarnSpawner shoot1");
        Assert.NotSame(first, Find("Yarn(Clone)"));
        // The "boughtyarn" key is read when the level loads, which is why the scene is reloaded.
        PlayerPrefs.SetInt("boughtyarn", 1);
        Do("load Level1", "wait 0.02");
        Assert.True(Get<ParticleSystem>("yarnball").emission.enabled);
    }

    [Fact]
    public void FoodLauncherFiresOnceEveryTwoSeconds()
    {
        // The press at 1.92 s is refused, and the one at 2.04 s fires.
        Do("load Level1", "wait 0.02", "click FoodSpawner shoot2", "wait 1.9", "click FoodSpawner shoot2");
        Assert.Equal(1, Count("FoodShot(Clone)"));
        Do("wait 0.12", "click FoodSpawner shoot2");
        Assert.Equal(2, Count("FoodShot(Clone)"));
    }

    [Fact]
    public void HeavyGunFiresEachStepForTenSecondsThenCoolsDownForThirty()
    {
        PlayerPrefs.SetInt("boughtgat", 1);
        Do("load Level1", "wait 0.02");
        Assert.True(Find("gatlingbutton").activeSelf);
        Do("click PlayerGun gatlingun");
        Assert.True(Get<MeshRenderer>("gatlingBarrel").enabled);
        // One second of 0.02 s steps gives 50 shots, one per step.
        Do("click GatSpawner EnableShoot true", "wait 1");
        Assert.Equal(50, Count("GatBullet(Clone)"));
        // At about 10 s the cooldown starts: the gun hides, the catnip SMG returns and the button
        // is disabled. It is enabled again about 30 s later.
        Do("wait 9.1");
        Assert.True(SkillBarController.iscooldown);
        Assert.False(Get<MeshRenderer>("gatling").enabled);
        Assert.True(Find("SMG").activeSelf && shoot.shootingCatnip);
        Assert.False(Get<Button>("gatlingbutton").interactable);
        Do("wait 5.1");
        Assert.Equal(0, Count("GatBullet(Clone)"));
        Do("wait 25");
        Assert.True(Get<Button>("gatlingbutton").interactable);
    }

    [Fact]
    public void WeaponSwitchShowsOneWeaponWithItsFlag()
    {
        Do("load Level1", "wait 0.02");
        Assert.False(Find("gatlingbutton").activeSelf);
        // With the cannon selected, Fire on the catnip spawner makes no shot, because
        // shootingCatnip is off.
        Do("click PlayerGun CannonSwitch", "click catnipSpawner Fire");
        Assert.Equal(new[] { false, false, true, false }, WeaponsShown());
        Assert.True(shootYarn.shootingYarn && !shoot.shootingCatnip && !shootFood.shootingFood && !ShootGat.shootingGat);
        Assert.Equal(0, Count("Catnip(Clone)"));
        Do("click PlayerGun LandMine");
        Assert.Equal(new[] { false, true, false, true }, WeaponsShown());
        Assert.True(shootFood.shootingFood && !shootYarn.shootingYarn);
        // The heavy gun hides all four weapon objects and shows its own crosshair, which Gun hides
        // again.
        Do("click PlayerGun gatlingun");
        Assert.Equal(new[] { false, false, false, false }, WeaponsShown());
        Assert.True(ShootGat.shootingGat && Find("crosshairgat").activeSelf && !shootFood.shootingFood);
        Do("click PlayerGun Gun");
        Assert.Equal(new[] { true, false, false, false }, WeaponsShown());
        Assert.True(shoot.shootingCatnip && !ShootGat.shootingGat && !Find("crosshairgat").activeSelf);
    }

    [Fact]
    public void CooldownBarFillsOverThirtySecondsThenEmpties()
    {
        Do("load Level1", "wait 0.02");
        // A fill of 0.5 at 15 s means the bar fills over 30 s. It is still cooling at 29.9 s, and
        // by 30.1 s the flag is off and the fill back to 0.
        SkillBarController.iscooldown = true;
        Do("wait 15");
        Assert.Equal(0.5f, Get<Image>("imageCoolDown").fillAmount, 2);
        Do("wait 14.9");
        Assert.True(SkillBarController.iscooldown);
        Do("wait 0.2");
        Assert.False(SkillBarController.iscooldown);
        Assert.Equal(0f, Get<Image>("imageCoolDown").fillAmount);
    }

    [Fact]
    public void PauseFreezesResumeRestoresAndQuitAsksFirst()
    {
        // Pause sets timeScale to 0 and turns off mouse look and all three shooters. Resume turns
        // them back on.
        Do("load Level1", "wait 0.02", "click PauseMenu Pause");
        Behaviour[] stopped = { Get<CustomMouseLook>("kitten"), Get<shoot>("catnipSpawner"), Get<shootYarn>("yarnSpawner"), Get<shootFood>("FoodSpawner") };
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Find("pausecanvas").activeSelf);
        Assert.DoesNotContain(stopped, b => b.enabled);
        Do("click PauseMenu Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Find("pausecanvas").activeSelf);
        Assert.All(stopped, b => Assert.True(b.enabled));
        Do("click PauseMenu QCanvas");
        Assert.True(Find("quitcanvas").activeSelf);
        Do("click PauseMenu chooseNO");
        Assert.False(Find("quitcanvas").activeSelf);
        // Confirming quit from a paused game loads MainMenu and puts timeScale back to 1.
        Do("click PauseMenu Pause", "click PauseMenu QCanvas", "click PauseMenu chooseYES");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ShootersFireAgainAtOnceAfterResume()
    {
        Do("load Level1", "wait 0.02", "click FoodSpawner shoot2", "click yarnSpawner shoot1", "click PauseMenu Pause", "click PauseMenu Resume");
        // Right after Resume both shooters fire again, although their usual 1 s and 2 s waits have
        // not passed.
        Do("click FoodSpawner shoot2", "click yarnSpawner shoot1");
        Assert.Equal(2, Count("FoodShot(Clone)"));
        Assert.Equal(2, Count("Yarn(Clone)"));
    }

    [Fact]
    public void KittenTurnsWithTheMouseButNotWhilePaused()
    {
        // The mouse input turns the kitten to face +x. The same input while paused leaves it
        // facing +x.
        Do("load Level1", "wait 0.02", "mouse 45 0", "wait 0.1");
        Near(new Vector3(1f, 0f, 0f), Find("kitten").transform.forward);
        Do("click PauseMenu Pause", "mouse 45 0", "wait 0.1");
        Near(new Vector3(1f, 0f, 0f), Find("kitten").transform.forward);
    }
}
