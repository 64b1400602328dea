/*
 * Runs the upgrade shop, paid from the shared fishbone count in MenuButtonManager. Start reads
 * from PlayerPrefs which one-time upgrades are owned and shows either a sold-out image or a buy
 * button for each. A purchase checks funds and ownership, deducts the price, saves the new balance
 * under "fishbone" and marks the item owned; a failed purchase blinks a message. Health can be
 * bought repeatedly and only raises a static counter, which PlayerHealth later turns into extra
 * health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour
{
    public static bool boughtCatnipUpgrade;
    public static bool boughtYarnUpgrade;
    public static bool boughtFoodUpgrade;
    public static bool boughtgatUpgrade;

    /// <summary>
    /// Prices in fishbones: catnip 400, yarn 600, food 800, gatling 5000. Health costs 100 per
    /// purchase.
    /// </summary>
    private int CatnipPrice = 400;
    private int YarnballPrice = 600;
    private int FoodPrice = 800;
    private int gatPrice = 5000;
    public static int HealthPrice = 100;
    public GameObject infocat;
    public GameObject wordbubble1;
    public GameObject wordbubble2;
    public GameObject wordbubble3;
    public GameObject wordbubble4;
    public GameObject wordbubble5;
    public Image soldout1;
    public Image soldout2;
    public Image soldout3;
    public Image soldout4;
    public GameObject buybutton1;
    public GameObject buybutton2;
    public GameObject buybutton3;
    public GameObject buybutton5;
    public static int boughtHealthUpgrade;
    public Text fundstext;

    // Start is called before the first frame update

    void Start()
    {
        // A missing key reads as 0, so an item never bought counts as not owned.
        boughtYarnUpgrade = PlayerPrefs.GetInt("boughtyarn") == 1;
        boughtCatnipUpgrade = PlayerPrefs.GetInt("boughtcatnip") == 1;
        boughtFoodUpgrade = PlayerPrefs.GetInt("boughtfood") == 1;
        boughtgatUpgrade = PlayerPrefs.GetInt("boughtgat") == 1;
        wordbubble1.SetActive(false);
        wordbubble2.SetActive(false);
        wordbubble3.SetActive(false);
        wordbubble4.SetActive(false);
        wordbubble5.SetActive(false);
        if(PlayerPrefs.GetInt("boughtcatnip") == 1)
        {
            soldout1.enabled = true;
            buybutton1.SetActive(false);
        }
        else
        {
            soldout1.enabled = false;
            buybutton1.SetActive(true);
        }
        if (PlayerPrefs.GetInt("boughtyarn") == 1)
        {
            soldout2.enabled = true;
            buybutton2.SetActive(false);
        }
        else
        {
            soldout2.enabled = false;
            buybutton2.SetActive(true);
        }
        if (PlayerPrefs.GetInt("boughtfood") == 1)
        {
            soldout3.enabled = true;
            buybutton3.SetActive(false);
        }
        else
        {
            soldout3.enabled = false;
            buybutton3.SetActive(true);
        }
        // The gatling item pairs soldout4 with buybutton5.
        if (PlayerPrefs.GetInt("boughtgat") == 1)
        {
            soldout4.enabled = true;
            buybutton5.SetActive(false);
        }
        else
        {
            soldout4.enabled = false;
            buybutton5.SetActive(true);
        }
        infocat.SetActive(false);

    }
    void Update()
    {
    }

    public void UpgradeCatnip()
    {
        // A purchase needs enough fishbones and the item not yet owned. For example, 1000
        // fishbones buys catnip and leaves 600, which is saved at once so it survives a restart.
        if (MenuButtonManager.fishboneCount >= CatnipPrice && PlayerPrefs.GetInt("boughtcatnip") == 0)
        {
            MenuButtonManager.fishboneCount -= CatnipPrice;
            PlayerPrefs.SetInt("fishbone", MenuButtonManager.fishboneCount);
            PlayerPrefs.SetInt("boughtcatnip", 1);
            soldout1.enabled = true;
            buybutton1.SetActive(false);
        }
        else
        {
            // The same message shows when the item is already owned, although the buy button is
            // hidden in that state.
            StartCoroutine(blink(0.2f,3,fundstext,"INSUFFICIENT FUNDS!" ));
        }
    }
    public void UpgradeYarnball()
    {
        if (MenuButtonManager.fishboneCount >= YarnballPrice && PlayerPrefs.GetInt("boughtyarn") == 0)
        {
            MenuButtonManager.fishboneCount -= YarnballPrice;
            PlayerPrefs.SetInt("fishbone", MenuButtonManager.fishboneCount);
            soldout2.enabled = true;
            PlayerPrefs.SetInt("boughtyarn", 1);
            buybutton2.SetActive(false);
        }
        else
        {
            StartCoroutine(blink(0.2f, 3, fundstext, "INSUFFICIENT FUNDS!"));
        }
    }
    public void UpgradeFood()
    {
        if (MenuButtonManager.fishboneCount >= FoodPrice && PlayerPrefs.GetInt("boughtfood") == 0)
        {
            MenuButtonManager.fishboneCount -= FoodPrice;
            PlayerPrefs.SetInt("fishbone", MenuButtonManager.fishboneCount);
            PlayerPrefs.SetInt("boughtfood", 1);
            soldout3.enabled = true;
            buybutton3.SetActive(false);
        }
        else
        {
            StartCoroutine(blink(0.2f, 3, fundstext, "INSUFFICIENT FUNDS!"));
        }
    }
    public void UpgradeHealth()
    {
        // There is no ownership check here. Each purchase adds one to boughtHealthUpgrade, worth
        // 20 health in PlayerHealth; for example, 300 fishbones buy three, worth 60.
        if (MenuButtonManager.fishboneCount >= HealthPrice)
        {
            MenuButtonManager.fishboneCount -= HealthPrice;
            PlayerPrefs.SetInt("fishbone", MenuButtonManager.fishboneCount);
            boughtHealthUpgrade += 1;
        }
        else
        {
            StartCoroutine(blink(0.2f, 3, fundstext, "INSUFFICIENT FUNDS!"));
        }
    }
    public void gatling()
    {
        // Same rule as the other one-time upgrades, at 5000 fishbones.
        if (MenuButtonManager.fishboneCount >= gatPrice && PlayerPrefs.GetInt("boughtgat") == 0)
        {
            MenuButtonManager.fishboneCount -= gatPrice;
            PlayerPrefs.SetInt("fishbone", MenuButtonManager.fishboneCount);
            PlayerPrefs.SetInt("boughtgat", 1);
            soldout4.enabled = true;
            buybutton5.SetActive(false);
        }
        else
        {
            StartCoroutine(blink(0.2f, 3, fundstext, "INSUFFICIENT FUNDS!"));
        }
    }
  
    /// <summary>
    /// Each Info method shows one word bubble together with the cat. BackInfo hides the cat and all
    /// five bubbles, so no bubble has to be closed by itself.
    /// </summary>
    public void InfoCatnip()
    {
        wordbubble1.SetActive(true);
        infocat.SetActive(true);

    }
    public void InfoYarn()
    {
        wordbubble2.SetActive(true);
        infocat.SetActive(true);
    }
    public void InfoFood()
    {
        wordbubble3.SetActive(true);
        infocat.SetActive(true);
    }
    /// <summary>
    /// Gatling uses wordbubble5, and health uses wordbubble4.
    /// </summary>
    public void Infogat()
    {
        wordbubble5.SetActive(true);
        infocat.SetActive(true);
    }
    public void InfoHealth()
    {
        wordbubble4.SetActive(true);
        infocat.SetActive(true);

    }
    public void BackInfo()
    {
        wordbubble1.SetActive(false);
        infocat.SetActive(false);
        wordbubble2.SetActive(false);
        wordbubble3.SetActive(false);
        wordbubble4.SetActive(false);
        wordbubble5.SetActive(false);
    }
    /// <summary>
    /// Switches the text between the message and a blank every waitTime seconds. With 0.2 and 3 the
    /// blink lasts 1.2 seconds and ends blank. Overlapping calls each run their own loop on the
    /// same text.
    /// </summary>
    IEnumerator blink(float waitTime, int BlinkAmount, Text TextObj, string blinktext)
    {
        for (int i = 0; i < BlinkAmount; i++)
        {
            TextObj.text = blinktext;
            yield return new WaitForSeconds(waitTime);
            TextObj.text = " ";
            yield return new WaitForSeconds(waitTime);
        }
    }
}
