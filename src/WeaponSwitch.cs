/*
 * Lets the player pick one of four weapons: an SMG, a cannon, a food launcher and a bought gatling
 * gun. Each pick shows that weapon's objects and sets static shooting flags on the shooter
 * scripts, so exactly one flag is true. The gatling stays active and is only hidden by switching
 * off its renderers. Its button appears only after a purchase and is locked while the skill bar
 * cools down.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSwitch : MonoBehaviour
{
    public GameObject SMG;
    public GameObject Food;
    public GameObject Cannon;
    public GameObject FoodProp;

    public GameObject gatling;
    public Button gatlinggunbutton;
    public GameObject gatlingbutton;
    /// <summary>
    /// Cached in Start, because GatlingOff uses it. Calling GatlingOff before that assignment would
    /// fail.
    /// </summary>
    private MeshRenderer gatlingMesh;
    public GameObject crosshairgat;

    void Start()
    {
        SMG.SetActive(true);
        Food.SetActive(false);
        Cannon.SetActive(false);
        FoodProp.SetActive(false);

        gatlingMesh = gatling.GetComponent<MeshRenderer>();
        GatlingOff();
        // The gatling button shows only when "boughtgat" is stored as 1; a missing key reads as 0
        // and hides it.
        if (PlayerPrefs.GetInt("boughtgat") == 1)
        {
            gatlingbutton.SetActive(true);
        }
        else
        {
            gatlingbutton.SetActive(false);
        }
    }

    void Update()
    {
        // Polled every frame, so the button mirrors the static cooldown flag with at most one
        // frame of lag.
        if (SkillBarController.iscooldown)
        {
            gatlinggunbutton.interactable = false;
        }
        else
        {
            gatlinggunbutton.interactable = true;
        }
    }
    public void gatlingun()
    {
        gatlingMesh.enabled = true;
        // GetComponentsInChildren also returns the gatling's own renderer, and by default it skips
        // inactive children.
        foreach (MeshRenderer m in gatling.transform.GetComponentsInChildren<MeshRenderer>())
        {
            m.enabled = true;
        }
        SMG.SetActive(false);
        crosshairgat.SetActive(true);
        Food.SetActive(false);
        Cannon.SetActive(false);
        FoodProp.SetActive(false);
        shoot.shootingCatnip = false;
        shootFood.shootingFood = false;
        shootYarn.shootingYarn = false;
        ShootGat.shootingGat = true;

    }
    public void Gun()
    {
        GatlingOff();
        SMG.SetActive(true);
        Food.SetActive(false);
        Cannon.SetActive(false);
        FoodProp.SetActive(false);
        shootFood.shootingFood = false;
        shootYarn.shootingYarn = false;
        shoot.shootingCatnip = true;
        ShootGat.shootingGat = false;
    }

    public void CannonSwitch()
    {
        GatlingOff();
        SMG.SetActive(false);
        Cannon.SetActive(true);
        Food.SetActive(false);
        FoodProp.SetActive(false);
        shootYarn.shootingYarn = true;
        shoot.shootingCatnip = false;
        shootFood.shootingFood = false;
        ShootGat.shootingGat = false;
    }

    public void LandMine()
    {
        GatlingOff();
        SMG.SetActive(false);
        Cannon.SetActive(false);
        Food.SetActive(true);
        FoodProp.SetActive(true);
        shootFood.shootingFood = true;
        shootYarn.shootingYarn = false;
        shoot.shootingCatnip = false;
        ShootGat.shootingGat = false;

    }
    /// <summary>
    /// Hides the gatling by disabling its renderers and crosshair rather than deactivating the
    /// object. The shooting flag is not touched here, so callers must clear ShootGat.shootingGat
    /// themselves.
    /// </summary>
    public void GatlingOff()
    {
        gatlingMesh.enabled = false;
        foreach (MeshRenderer m in gatling.transform.GetComponentsInChildren<MeshRenderer>())
        {
            m.enabled = false;
        }
        crosshairgat.SetActive(false);
    }
}
