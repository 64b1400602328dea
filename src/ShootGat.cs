/*
 * Fires a gatling gun in timed bursts. shootGat shows the gun meshes and allows firing. While the
 * parent mesh is visible and firing is allowed, each physics step spawns a bullet if EnableShoot
 * has set fire. A 10-second timeout then stops firing, starts the skill-bar cooldown and switches
 * back through WeaponSwitch.Gun.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShootGat : MonoBehaviour
{
    public GameObject ammo;
    public GameObject PlayerGun;
    private MeshRenderer GatlingGunMesh;
    private bool fire;
    public AudioSource gatsound;
    private bool canFire = true;
    private int force = 5;

    void OnEnable()
    {
    }
    // Use this for initialization
    void Start()
    {
        GatlingGunMesh = transform.parent.GetComponent<MeshRenderer>();
    }
    public void FixedUpdate()
    {
        // A timeout is started on every physics step in this state, so the first one to finish, 10
        // seconds after firing was allowed, ends the window.
        if (canFire && GatlingGunMesh.enabled)
        {
            StartCoroutine(timeout());
            if (fire)
            {
                if (PlayerPrefs.GetInt("addSound") == 1)
                {
                    gatsound.Play();
                }
                
                GameObject bullet = Instantiate(ammo, transform.position, transform.rotation);
                // Each bullet takes the gun body's velocity plus 5 along the muzzle's forward
                // axis.
                bullet.GetComponent<Rigidbody>().velocity = PlayerGun.gameObject.GetComponent<Rigidbody>().velocity + (force * transform.forward);
            }
        }
    }
    public static bool shootingGat = false;
    public void EnableShoot(bool Shoot)
    {
        fire = Shoot;
    }
    IEnumerator timeout()
    {
        yield return new WaitForSeconds(10f);
        canFire = false;
        SkillBarController.iscooldown = true;

        if(GatlingGunMesh.enabled)
            PlayerGun.GetComponent<WeaponSwitch>().Gun();
    }
    public void shootGat()
    {
        GatlingGunMesh.enabled = true;
        foreach (MeshRenderer mesh in transform.parent.GetComponentsInChildren<MeshRenderer>())
            mesh.enabled = true;

        canFire = true;
    }
}
