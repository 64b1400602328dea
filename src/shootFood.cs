/*
 * Fires food with a two-second cooldown. shoot2 starts a coroutine that blocks firing, spawns a
 * projectile and plays the sound, then allows firing again after 2 seconds of game time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class shootFood : MonoBehaviour
{
    public GameObject ammo;
    public GameObject PlayerGun;
    public AudioSource foodsound;

    private bool canFire = true;
    private int force = 5;
    public static bool shootingFood = false;

    void OnEnable()
    {
        // Allowing fire on enable lets the player shoot straight after Resume, even while a
        // cooldown coroutine is still waiting.
        canFire = true;
    }

    IEnumerator waitToShoot()
    {
        canFire = false;
        GameObject fire = Instantiate(ammo, transform.position, transform.rotation);
        fire.GetComponent<Rigidbody>().velocity = PlayerGun.gameObject.GetComponent<Rigidbody>().velocity + (force * transform.forward);
        if (PlayerPrefs.GetInt("addSound") == 1)
        {
            foodsound.Play();
        }
        yield return new WaitForSeconds(2f);
        canFire = true;
    }

    public void shoot2()
    {

        if (canFire)
        {
            StartCoroutine(waitToShoot());

        }



    }
}
