/*
 * Fires yarn balls with a one-second cooldown and ties the yarnball particle effect to the
 * "boughtyarn" upgrade. Start turns the effect's emission on or off from that saved flag. shoot1
 * fires whether or not the upgrade is owned, and turns emission on when it is.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class shootYarn : MonoBehaviour
{
    public GameObject ammo;
    public GameObject PlayerGun;
    public GameObject yarnball;
    public AudioSource cannonsound;
    public static bool shootingYarn = false;

    private bool canFire = true;
    private int force = 5;

    void OnEnable()
    {
        canFire = true;
    }

    private void Start()
    {
        if (PlayerPrefs.GetInt("boughtyarn") == 1)
        {
            ParticleSystem ps = yarnball.GetComponent<ParticleSystem>();
            var psEmission = ps.emission;
            psEmission.enabled = true;
        }
        else
        {
            ParticleSystem ps = yarnball.GetComponent<ParticleSystem>();
            var psEmission = ps.emission;
            psEmission.enabled = false;
        }


    }

    IEnumerator waitToShoot()
    {

        canFire = false;
        GameObject fire = Instantiate(ammo, transform.position, transform.rotation);
        // The projectile takes the gun body's velocity plus 5 along this object's forward axis.
        fire.GetComponent<Rigidbody>().velocity = PlayerGun.gameObject.GetComponent<Rigidbody>().velocity + (force * transform.forward);
        if (PlayerPrefs.GetInt("addSound") == 1)
        {
            cannonsound.Play();
        }
        // The wait runs in game time, so a pause at timeScale 0 also holds the cooldown.
        yield return new WaitForSeconds(1f);
        canFire = true;

    }
    void Update()
    {

    }
    public void shoot1()
    {

        if (canFire)
        {
            if (PlayerPrefs.GetInt("boughtyarn") == 1)
            {

                StartCoroutine(waitToShoot());

                ParticleSystem ps = yarnball.GetComponent<ParticleSystem>();
                var psEmission = ps.emission;
                psEmission.enabled = true;
            }
            else
            {
                StartCoroutine(waitToShoot());
            }
        }


    }
}
