/*
 * Tracks the player's health, shows it on a slider and a text, and triggers game over. Awake sets
 * health to startingHealth before Start displays it. Each frame Update checks for death, a revive
 * request through continuewatchad, and pending health upgrades from UpgradeManager. Collisions
 * with tagged projectiles subtract health.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    public float startingHealth = 100f;
    public float currentHealth;                  // The current health the player has.
    public Text healthtext;
    public Slider healthSlider;
    private float CheeseAmount = 0.5f;
    private int SeedAmount = 1;
    public GameObject GameOverCanvas;
    public AudioSource backgroundmusic;
    public bool continuewatchad;


    private bool isDead;                      // Whether the player is dead.
    private bool damaged;

    void Start()
    {
        if (PlayerPrefs.GetInt("addSound") == 1)
        {
            backgroundmusic.Play();
        }
        GameOverCanvas.SetActive(false);
        healthtext.text = currentHealth.ToString();
    }
    void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }


    void Awake()
    {
        // Set the initial health of the player.
        currentHealth = startingHealth;
        
    }

    void Update()
    {
        

        // isDead makes the game-over canvas and the ad appear once per death rather than every
        // frame.
        if (currentHealth <= 0f && !isDead)
        {
            // ... it should die.
            GameOverCanvas.SetActive(true);
            if (Advertisement.IsReady())
            {
                var options = new ShowOptions { resultCallback = HandleAdResult };
                // The ad plays only when Advertisement reports one ready; the death is recorded
                // either way.
                Advertisement.Show("video", options);
            }
            isDead = true;
        }
        // Set from outside to revive: health returns to 100, and isDead is cleared so a later
        // death is detected again.
        if (continuewatchad)
        {
            isDead = false;
            currentHealth = 100;
            healthSlider.value = currentHealth;
            healthtext.text = currentHealth.ToString();
            continuewatchad = false;
        }
        if (UpgradeManager.boughtHealthUpgrade > 0)
        {
            // Each pending purchase adds 20. For example, health 80 with 2 purchases becomes 120,
            // and the slider maximum rises to 120 so the bar reads full. The counter is then
            // zeroed so the bonus applies once.
            currentHealth += (20 * UpgradeManager.boughtHealthUpgrade);
            healthSlider.maxValue = currentHealth;
            healthSlider.value = currentHealth;
            healthtext.text = currentHealth.ToString();
            UpgradeManager.boughtHealthUpgrade = 0;
           
   

        }



    }
    void OnCollisionEnter(Collision col)
    {

        if (col.gameObject.tag == "Cheese")
        {
            Debug.Log("Collided");
            // Cheese costs 0.5 health per hit and Seed costs 1; death itself is detected later in
            // Update.
            currentHealth -= CheeseAmount;
            healthSlider.value = currentHealth;
            healthtext.text = currentHealth.ToString();
        }
        else if (col.gameObject.tag == "Seed")
        {
            Debug.Log("Collided");
            currentHealth -= SeedAmount;
            healthSlider.value = currentHealth;
            healthtext.text = currentHealth.ToString();
        }
    }
}
