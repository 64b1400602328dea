/*
 * Fires catnip with no cooldown. Each Fire call spawns a projectile that moves with the gun's
 * velocity plus 5 along this object's forward axis, as long as the shared shootingCatnip flag is
 * true; Start and OnEnable set that flag.
 */
using UnityEngine;

public class shoot : MonoBehaviour
{
    public GameObject ammo;
    public GameObject PlayerGun;
    private int force = 5;
    public AudioSource catnipsound;
    public static bool shootingCatnip = false;
    // Start is called before the first frame update
    void Start()
    {
        shootingCatnip = true;

    }
    void OnEnable()
    {
        shootingCatnip = true;

    }

    public void Fire()
    {
        if (shootingCatnip)
        {
            GameObject fire = Instantiate(ammo, transform.position, transform.rotation);
            fire.GetComponent<Rigidbody>().velocity = PlayerGun.gameObject.GetComponent<Rigidbody>().velocity + (force * transform.forward);
            if (PlayerPrefs.GetInt("addSound") == 1)
            {
                catnipsound.Play();
            }
            shootingCatnip = true;
        }
    }
}
