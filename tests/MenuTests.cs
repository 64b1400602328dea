/*
 * Checks the main menu's hopping cat and its saved outfit, and the shop's purchases, refusals and
 * info panels. HopTo forces the cat's next hop to a chosen spawn point. Purchases are checked
 * through the static fishbone count, the upgrade counter and PlayerPrefs keys, so a change to any
 * of them shows up here.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// With a one-entry spawn list and the timer at 0, the next 0.02 s step hops the cat to that
    /// spawn. Emptying Printed first keeps earlier sounds out of that hop's checks.
    /// </summary>
    void HopTo(string spawn)
    {
        MainMenuCat1 cat = Get<MainMenuCat1>("MenuCat");
        cat.Spawns = new[] { Find(spawn) };
        cat.timer = 0f;
        Printed();
        Do("wait 0.02");
    }

    /// <summary>
    /// Returns null when the material has no main texture, and the no-save outfit test relies on
    /// that.
    /// </summary>
    static string TextureOf(string name) => Get<Renderer>(name).material.mainTexture?.name;

    static void OpenShop()
    {
        // The shop is entered through MainMenu, and loading MainMenu is where the upgrade counter
        // is seen reset to 0.
        Do("load MainMenu", "wait 0.02", "load Shop", "wait 0.02");
    }

    [Fact]
    public void MenuCatHopsToASpawnPointEveryFourSeconds()
    {
        // Loading MainMenu resets a health upgrade count of 2 to 0.
        UpgradeManager.boughtHealthUpgrade = 2;
        Do("load MainMenu", "wait 0.02");
        Assert.Equal(0, UpgradeManager.boughtHealthUpgrade);
        Transform cat = Find("MenuCat").transform;
        GameObject[] spawns = GameObject.FindGameObjectsWithTag("Spawn");
        Assert.Contains(spawns, s => s.transform.position.Equals(cat.position));
        // After the cat is moved to y 50 it stays there until 3.9 s, then is back on a spawn point
        // by 4.1 s, so it hops every four seconds.
        cat.position = new Vector3(0f, 50f, 0f);
        Do("wait 3.9");
        Assert.Equal(50f, cat.position.y);
        Do("wait 0.2");
        Assert.Contains(spawns, s => s.transform.position.Equals(cat.position));
    }

    [Fact]
    public void MenuCatIsLaunchedAtSpawn3AndKnocksBeforeTheMeowAtSpawn7()
    {
        PlayerPrefs.SetInt("addSound", 1);
        Do("load MainMenu", "wait 1.1");
        HopTo("Spawn3");
        // A hop to Spawn3 gives the cat a speed of 2 along that spawn's forward direction and
        // plays its meow.
        Near(2f * Find("Spawn3").transform.forward, Get<Rigidbody>("MenuCat").velocity);
        Assert.Contains("MenuCat plays", Printed());
        // At Spawn7 the knock plays within 0.9 s, without the meow and with the cat stopped. The
        // meow follows by 1.1 s, when the Knock object is off.
        HopTo("Spawn7");
        Do("wait 0.9");
        string[] knock = Printed();
        Assert.Contains("Knock plays", knock);
        Assert.DoesNotContain("MenuCat plays", knock);
        Near(Vector3.zero, Get<Rigidbody>("MenuCat").velocity);
        Do("wait 0.2");
        Assert.Contains("MenuCat plays", Printed());
        Assert.False(Find("Knock").activeSelf);
    }

    [Fact]
    public void MenuCatIsSilentUnlessSoundIsOn()
    {
        Do("load MainMenu", "wait 0.02");
        HopTo("Spawn7");
        Do("wait 1");
        // Without addSound no sound line is printed, either at Spawn7 or on an ordinary hop.
        Assert.DoesNotContain(Printed(), l => l.Contains("plays"));
        HopTo("Spawn1");
        Assert.DoesNotContain(Printed(), l => l.Contains("plays"));
    }

    [Fact]
    public void MenuCatWearsTheSavedOutfit()
    {
        // The saved indices count from 0 while the names count from 1. HatSelected 0 shows Hat1,
        // DesignSelected 1 puts Design2 on the hat and pompom, CollarSelected 1 shows Collar2 and
        // CatSelected 1 gives the Siamese body.
        PlayerPrefs.SetInt("HatSelected", 0);
        PlayerPrefs.SetInt("DesignSelected", 1);
        PlayerPrefs.SetInt("CollarSelected", 1);
        PlayerPrefs.SetInt("CatSelected", 1);
        Do("load MainMenu", "wait 0.02");
        Assert.True(Find("Hat1").activeSelf);
        Assert.False(Find("Hat2").activeSelf);
        Assert.Equal("Design2", TextureOf("Hat1"));
        Assert.Equal("Design2", TextureOf("Hat1Pompom"));
        Assert.False(Find("Collar1").activeSelf);
        Assert.True(Find("Collar2").activeSelf);
        Assert.Equal("Siamese", TextureOf("CatBody"));
    }

    [Fact]
    public void MenuCatWearsNoHatOrCollarWithoutSaves()
    {
        Do("load MainMenu", "wait 0.02");
        Assert.DoesNotContain(new[] { "Hat1", "Hat2", "Collar1", "Collar2" }, n => Find(n).activeSelf);
        Assert.Null(TextureOf("CatBody"));
    }

    [Fact]
    public void SavedFishbonesAreWhatTheShopSpendsAndTheHudShows()
    {
        PlayerPrefs.SetInt("fishbone", 1000);
        OpenShop();
        // Catnip costs 400, so 1000 becomes 600. The saved value and the HUD's " 600", with its
        // leading space, both show it after Level1 loads.
        Do("click Shop UpgradeCatnip", "load Level1", "wait 0.02");
        Assert.Equal(600, PlayerPrefs.GetInt("fishbone"));
        Assert.Equal(" 600", Get<Text>("fishboneCounttext").text);
    }

    [Fact]
    public void ShopSellsEachItemOnceAndHealthAgainAndAgain()
    {
        PlayerPrefs.SetInt("fishbone", 7000);
        OpenShop();
        // The four single items take 7000 down to 200, and two health upgrades take it to 0. That
        // makes health 100 each and the four items 6800 together.
        Do("click Shop UpgradeCatnip", "click Shop UpgradeYarnball", "click Shop UpgradeFood", "click Shop gatling");
        Assert.Equal(200, MenuButtonManager.fishboneCount);
        Do("click Shop UpgradeHealth", "click Shop UpgradeHealth");
        Assert.Equal(0, PlayerPrefs.GetInt("fishbone"));
        Assert.Equal(2, UpgradeManager.boughtHealthUpgrade);
        // Reloading the shop rebuilds its sold-out marks and hidden buy buttons from the saved
        // "bought" keys.
        Do("load Shop", "wait 0.02");
        Assert.All(new[] { "catnip", "yarn", "food", "gat" }, item => Assert.Equal(1, PlayerPrefs.GetInt("bought" + item)));
        Assert.All(new[] { "soldout1", "soldout2", "soldout3", "soldout4" }, n => Assert.True(Get<Image>(n).enabled));
        Assert.All(new[] { "buybutton1", "buybutton2", "buybutton3", "buybutton5" }, n => Assert.False(Find(n).activeSelf));
    }

    [Fact]
    public void ShopRefusesShortFundsAndOwnedItemsWithThreeBlinks()
    {
        // 399 is one short of catnip's 400.
        PlayerPrefs.SetInt("fishbone", 399);
        OpenShop();
        Text funds = Get<Text>("fundstext");
        Do("click Shop UpgradeCatnip");
        string seen = "";
        for (int i = 0; i < 8; i++)
        {
            // The message is sampled every 0.2 s: X for the warning, - for a blank, ? for anything
            // else. "X-X-X---" means three blinks, then blank.
            seen += funds.text == "INSUFFICIENT FUNDS!" ? "X" : funds.text == " " ? "-" : "?";
            Do("wait 0.2");
        }
        Assert.Equal("X-X-X---", seen);
        Assert.Equal(399, MenuButtonManager.fishboneCount);
        // 99 is below health's price of 100, so no upgrade is added.
        MenuButtonManager.fishboneCount = 99;
        Do("click Shop UpgradeHealth");
        Assert.Equal(0, UpgradeManager.boughtHealthUpgrade);
        // An owned item is refused even with 1000 fishbones and shows the same message, and
        // nothing is spent.
        PlayerPrefs.SetInt("boughtfood", 1);
        MenuButtonManager.fishboneCount = 1000;
        Do("click Shop UpgradeFood");
        Assert.Equal(1000, MenuButtonManager.fishboneCount);
        Assert.Equal("INSUFFICIENT FUNDS!", funds.text);
    }

    [Fact]
    public void InfoButtonsShowTheInfoCatWithItsBubbleAndBackHidesThem()
    {
        OpenShop();
        string[] bubbles = { "wordbubble1", "wordbubble2", "wordbubble3", "wordbubble4", "wordbubble5" };
        string[] infos = { "InfoCatnip", "InfoYarn", "InfoFood", "InfoHealth", "Infogat" };
        for (int i = 0; i < infos.Length; i++)
        {
            // Each info button shows the info cat together with the bubble at the same index.
            // BackInfo hides the cat and all five bubbles.
            Do("click Shop " + infos[i]);
            Assert.True(Find("infocat").activeSelf && Find(bubbles[i]).activeSelf);
            Do("click Shop BackInfo");
            Assert.DoesNotContain(new[] { "infocat" }.Concat(bubbles), n => Find(n).activeSelf);
        }
    }
}
