/*
 * Runs a ten-wave enemy sequence for the current scene, picking the starting wave from the scene's
 * build index. Start hides the boss's colliders, health bar and aim assist, switches off the
 * vacuum's AI and launches the waitforwave coroutine. Each wave spawns birds and mice on a timed
 * script and then sets checkdead. Update then polls for objects tagged "Enemy" and, once none
 * remain, advances the wave and restarts the coroutine. The final wave has no checkdead step: it
 * switches the boss on and leaves a repeating crazy-mouse spawn running, which ends the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WaveSpawner : MonoBehaviour
{
    public GameObject birdSpawn1;
    public GameObject birdSpawn2;
    public GameObject birdSpawn3;
    public GameObject bird;
    public GameObject mouseSpawn1;
    public GameObject mouseSpawn2;
    public GameObject mouseSpawn3;
    public GameObject mouseSpawn4;
    public GameObject mouse;
    public GameObject crazymouse;
    public GameObject[] EnemyCount;
    public GameObject vacuum;
    public GameObject vacuumHealthBar;
    public AudioSource vacuumsound;
    public GameObject banana;
    public GameObject vaccuumAimassist;

    /// <summary>
    /// The spawn points below map to the numbers passed to birdSpawn and mouseSpawn: 1 to 3 for
    /// each kind, and 4 for the crazy mouse.
    /// </summary>
    private int StartingWave;
    private int MaxWaves = 10;
    public GameObject BossColls;

    /// <summary>
    /// Only values 1 to MaxWaves match a branch in waitforwave, so any other value spawns nothing
    /// and never sets checkdead.
    /// </summary>
    public int wave;

    /// <summary>
    /// Gate for Update's enemy poll: it is set at the end of a wave's script and cleared once the
    /// next wave has started.
    /// </summary>
    private bool checkdead;
   
    void Start()
    {
        foreach (Collider col in BossColls.GetComponents<Collider>())
        {
            col.enabled = false;
        }
        // Later scenes start at earlier waves: build index 9 gives wave 1, and build index 0 gives
        // wave 10, so the boss fight starts at once.
        wave = MaxWaves - SceneManager.GetActiveScene().buildIndex;
        Debug.Log("wave" + wave);
        vacuum.GetComponent<VacuumAI>().enabled = false;
        vacuumHealthBar.SetActive(false);
        StartCoroutine(waitforwave());
        // The aim assist is shown at start only when the scene begins on the boss wave; otherwise
        // the boss branch turns it on later.
        vaccuumAimassist.SetActive(wave == MaxWaves);
    }

    void Update()
    {
        if (checkdead)
        {
            // Searches the scene by tag every frame while checkdead is set, so only objects tagged
            // "Enemy" keep a wave going.
            EnemyCount = GameObject.FindGameObjectsWithTag("Enemy");

            if (EnemyCount.Length == 0)
            {
                wave++;
                // The coroutine runs synchronously up to its first yield, and every wave branch
                // yields before setting checkdead. Clearing the flag on the next line therefore
                // cannot overwrite the new wave's flag.
                StartCoroutine(waitforwave());
                checkdead = false;
            }
        }
    }

    /// <summary>
    /// Waves are sequential ifs rather than else-ifs, but wave only changes in Update after
    /// checkdead is set, so one call runs only one branch.
    /// </summary>
    IEnumerator waitforwave()
    {
        if (wave == 1)
        {
            yield return new WaitForSeconds(2f);
            mouseSpawn(1);
            yield return new WaitForSeconds(3f);
            mouseSpawn(2);
            yield return new WaitForSeconds(3f);
            mouseSpawn(3);
            // Only wave 1 pauses after its last spawn. The other waves set checkdead right away,
            // so the enemy check can run on the next frame.
            yield return new WaitForSeconds(1f);
               
            checkdead = true;
        }

        if (wave == 2)
        {
            yield return new WaitForSeconds(2f);
            mouseSpawn(1);
            birdSpawn(2);
            yield return new WaitForSeconds(3f);
            mouseSpawn(2);
            yield return new WaitForSeconds(3f);
            mouseSpawn(3);
            birdSpawn(2);
            checkdead = true;
        }

        if (wave == 3)
        {
            yield return new WaitForSeconds(3f);
            birdSpawn(1);
            mouseSpawn(2);
            yield return new WaitForSeconds(2f);
            birdSpawn(1);
            yield return new WaitForSeconds(2f);
            birdSpawn(2);
            mouseSpawn(3);
            yield return new WaitForSeconds(2f);
            birdSpawn(2);
            mouseSpawn(3);
            mouseSpawn(2);
            checkdead = true;
         
        }

        if (wave == 4)
        {
            yield return new WaitForSeconds(3f);
            birdSpawn(1);
            mouseSpawn(2);
            mouseSpawn(1);
            yield return new WaitForSeconds(2f);
            birdSpawn(1);
            birdSpawn(2);
            mouseSpawn(3);
            yield return new WaitForSeconds(2f);
            birdSpawn(2);
            mouseSpawn(3);
            mouseSpawn(2);
            yield return new WaitForSeconds(2f);
            birdSpawn(1);
            mouseSpawn(3);
            mouseSpawn(2);
            checkdead = true;
        }

        // Waves 5, 6 and 7 share the same spawn script.
        if (wave == 5)
        {
            yield return new WaitForSeconds(3f);
            birdSpawn(1);
            mouseSpawn(2);
            yield return new WaitForSeconds(2f);
            birdSpawn(1);
            birdSpawn(2);
            mouseSpawn(2);
            yield return new WaitForSeconds(2f);
            birdSpawn(2);
            mouseSpawn(3);
            yield return new WaitForSeconds(2f);
            mouseSpawn(3);
            mouseSpawn(2);
            checkdead = true;
        }

        if (wave == 6)
        {
            yield return new WaitForSeconds(3f);
            birdSpawn(1);
            mouseSpawn(2);
            yield return new WaitForSeconds(2f);
            birdSpawn(1);
            birdSpawn(2);
            mouseSpawn(2);
            yield return new WaitForSeconds(2f);
            birdSpawn(2);
            mouseSpawn(3);
            yield return new WaitForSeconds(2f);
            mouseSpawn(3);
            mouseSpawn(2);
            checkdead = true;
        }

        if (wave == 7)
        {
            yield return new WaitForSeconds(3f);
            birdSpawn(1);
            mouseSpawn(2);
            yield return new WaitForSeconds(2f);
            birdSpawn(1);
            birdSpawn(2);
            mouseSpawn(2);
            yield return new WaitForSeconds(2f);
            birdSpawn(2);
            mouseSpawn(3);
            yield return new WaitForSeconds(2f);
            mouseSpawn(3);
            mouseSpawn(2);
            checkdead = true;
        }

        if (wave == 8)
        {
            yield return new WaitForSeconds(3f);
            birdSpawn(1);
            mouseSpawn(2);
            yield return new WaitForSeconds(2f);
            birdSpawn(1);
            mouseSpawn(3);
            yield return new WaitForSeconds(2f);
            mouseSpawn(2);
            checkdead = true;
        }

        if (wave == 9)
        {
            yield return new WaitForSeconds(3f);
            mouseSpawn(2);
            yield return new WaitForSeconds(2f);
            birdSpawn(1);
            yield return new WaitForSeconds(2f);
            mouseSpawn(2);
            checkdead = true;
        }

        // Boss wave. It stops the fish spawner on this object, shows the boss UI and turns on the
        // boss colliders that Start disabled.
        if (wave == MaxWaves)
        {
            GetComponent<FishSpawn>().CancelFish();
            vacuumHealthBar.SetActive(true);
            vaccuumAimassist.SetActive(true);

            foreach (Collider col in BossColls.GetComponents<Collider>())
            {
                col.enabled = true;
            }
            // PlayerPrefs.GetInt returns 0 for a missing key, so the sound plays only once
            // "addSound" has been stored as 1.
            if (vacuumsound != null && PlayerPrefs.GetInt("addSound") == 1)
            {
                vacuumsound.Play();
            }
            yield return new WaitForSeconds(3f);
            vacuum.GetComponent<VacuumAI>().enabled = true;
            yield return new WaitForSeconds(2f);
            
            // The first crazy mouse appears 3 + 2 + 2 = 7 seconds after the boss wave begins, then
            // one more every 6 seconds. No CancelInvoke appears in this class.
            InvokeRepeating("SpawnCrazyMice", 2f, 6f);
        }
    }

    void SpawnCrazyMice()
    {
        mouseSpawn(4);
    }

    /// <summary>
    /// Values other than 1, 2 or 3 spawn nothing; each bird copies its spawn point's position and
    /// rotation.
    /// </summary>
    void birdSpawn(int x)
    {
        if (x == 1)
        {
            Instantiate(bird, birdSpawn1.transform.position, birdSpawn1.transform.rotation);
        }
        else if (x == 2)
        {
            Instantiate(bird, birdSpawn2.transform.position, birdSpawn2.transform.rotation);
        }
        else if (x == 3)
        {
            Instantiate(bird, birdSpawn3.transform.position, birdSpawn3.transform.rotation);
        }

    }
    /// <summary>
    /// Points 1 to 3 spawn the normal mouse prefab and point 4 spawns crazymouse; any other value
    /// spawns nothing.
    /// </summary>
    void mouseSpawn(int x)
    {
        if (x == 1)
        {
            Instantiate(mouse, mouseSpawn1.transform.position, mouseSpawn1.transform.rotation);
        }
        else if (x == 2)
        {
            Instantiate(mouse, mouseSpawn2.transform.position, mouseSpawn2.transform.rotation);
        }
        else if (x == 3)
        {
            Instantiate(mouse, mouseSpawn3.transform.position, mouseSpawn3.transform.rotation);
        }
        else if (x == 4)
        {
            Instantiate(crazymouse, mouseSpawn4.transform.position, mouseSpawn4.transform.rotation);
        }
    }

}
