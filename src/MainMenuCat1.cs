/*
 * Moves a decorative cat around the main menu and dresses it from saved choices. Start applies the
 * hat, hat design, breed texture and collar stored in PlayerPrefs, then collects every object
 * tagged "Spawn". Every four seconds Update teleports the cat to a random spawn point, clears its
 * velocity, and picks a sound and motion by the spawn's name. Sound plays only when the "addSound"
 * preference equals 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuCat1 : MonoBehaviour
{
    public GameObject[] Spawns;
    public float timer;
    public GameObject knockaudio;
    private int spawner;
    public float force = 2f;
    public GameObject[] hats;
    public GameObject[] collars;
    public Texture[] textures;
    public Texture[] CatBreeds;
    public GameObject cat;
    // Use this for initialization
    void Start()
    {
        CheckUnlocks();
        GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);

        // Resets the shared count of health upgrades that PlayerHealth turns into 20 extra health
        // each.
        UpgradeManager.boughtHealthUpgrade = 0;
        Spawns = GameObject.FindGameObjectsWithTag("Spawn");
    }

    // Update is called once per frame
    void Update()
    {
        // timer holds the time of the next move; left at 0, the first move happens on the first
        // frame, and each move schedules the next one 4 seconds later.
        if (timer <= Time.time)
        {
            timer = Time.time + 4f;
            spawner = Random.Range(0, Spawns.Length);
            // Velocity is cleared before teleporting so motion from the previous spot does not
            // carry over.
            GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            gameObject.transform.position = Spawns[spawner].transform.position;
            gameObject.transform.rotation = Spawns[spawner].transform.rotation;
            // At "Spawn7" the sound waits behind the knock audio. At "Spawn3" the cat is pushed
            // along its new forward axis: force 2 gives a speed of 2 from rest.
            if (Spawns[spawner].name == "Spawn7")
            {
                StartCoroutine(waitformeow());
            }
            else if (Spawns[spawner].name == "Spawn3")
            {
                GetComponent<Rigidbody>().velocity = gameObject.GetComponent<Rigidbody>().velocity + (force * transform.forward);

            }
            // Every other spawn plays the cat's own AudioSource straight away.
            if (Spawns[spawner].name != "Spawn7" && PlayerPrefs.GetInt("addSound") == 1)
            {
                AudioSource audio = GetComponent<AudioSource>();
                audio.Play();
            }
        }

    }


    /// <summary>
    /// Shows the knock object for one second, hides it, then plays the cat's sound; does nothing
    /// when sound is off.
    /// </summary>
    IEnumerator waitformeow()
    {
        if (PlayerPrefs.GetInt("addSound") == 1)
        {
            knockaudio.SetActive(true);
            yield return new WaitForSeconds(1f);
            AudioSource audio = GetComponent<AudioSource>();
            knockaudio.SetActive(false);
            audio.Play();
        }
        
    }
    public void CheckUnlocks()
    {
        if (PlayerPrefs.HasKey("HatSelected"))
        {
            // The saved index must lie within hats. The loop shows that hat and hides the rest by
            // comparing object references.
            int x = PlayerPrefs.GetInt("HatSelected");
            for (int i = 0; i < hats.Length; i++)
            {
                if (hats[i] == hats[x])
                {
                    hats[x].SetActive(true);
                }
                else
                {
                    hats[i].SetActive(false);
                }
            }
            if (PlayerPrefs.HasKey("DesignSelected"))
            {
                // The saved design index picks one texture, which goes on the hat and each of its
                // direct children.
                hats[x].GetComponent<Renderer>().material.mainTexture = textures[PlayerPrefs.GetInt("DesignSelected")];
                for (int i = 0; i < hats[x].transform.childCount; i++)
                {
                    hats[x].transform.GetChild(i).GetComponent<Renderer>().material.mainTexture = textures[PlayerPrefs.GetInt("DesignSelected")];
                }
            }
            else
            {
                for (int i = 0; i < hats.Length; i++)
                {
                    hats[i].GetComponent<Renderer>().material.mainTexture = null;
                }
            }
        }
        else
        {
            for (int i = 0; i < hats.Length; i++)
            {
                hats[i].SetActive(false);
            }
        }
        if (PlayerPrefs.HasKey("CatSelected"))
        {
            cat.GetComponent<Renderer>().material.mainTexture = CatBreeds[PlayerPrefs.GetInt("CatSelected")];
        }
        if (PlayerPrefs.HasKey("CollarSelected"))
        {
            // Collars follow the same rule as hats: the saved index must be in range, and with no
            // saved key every collar is hidden.
            int x = PlayerPrefs.GetInt("CollarSelected");
            for (int i = 0; i < collars.Length; i++)
            {
                if (collars[i] == collars[x])
                {
                    collars[x].SetActive(true);
                }
                else
                {
                    collars[i].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < collars.Length; i++)
            {
                collars[i].SetActive(false);
            }
        }
    }
}
