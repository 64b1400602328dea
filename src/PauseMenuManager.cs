/*
 * Drives the pause and quit dialogs during play. Pause freezes game time and disables camera look
 * and the three shooter components, so input cannot fire while stopped; Resume switches them back
 * on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuManager : MonoBehaviour
{
    public GameObject pausecanvas;
    public bool pauseGame;
    public GameObject kitten;
    public GameObject yarnSpawner;
    public GameObject catnipSpawner;
    public GameObject FoodSpawner;

    public GameObject quitcanvas;
    // Start is called before the first frame update
    void Start()
    {
        pausecanvas.SetActive(false);
        quitcanvas.SetActive(false);
    }
    public void QCanvas()
    {
        quitcanvas.SetActive(true);
    }
    public void chooseNO()
    {
        quitcanvas.SetActive(false);
    }
    public void chooseYES()
    {
        // timeScale is global and persists across scene loads, so it is set back to 1 before the
        // menu loads; otherwise quitting from the pause screen would leave the menu frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu"); 
    }
    // Update is called once per frame
    void Update()
    {
   
    }
    public void Pause()
    {
        pausecanvas.SetActive(true);
        Time.timeScale = 0;
        kitten.GetComponent<CustomMouseLook>().enabled = false;
        catnipSpawner.GetComponent<shoot>().enabled = false;
        yarnSpawner.GetComponent<shootYarn>().enabled = false;
        FoodSpawner.GetComponent<shootFood>().enabled = false;
    }
    public void Resume()
    {
        pausecanvas.SetActive(false);
        Time.timeScale = 1;
        kitten.GetComponent<CustomMouseLook>().enabled = true;
        catnipSpawner.GetComponent<shoot>().enabled = true;
        yarnSpawner.GetComponent<shootYarn>().enabled = true;
        FoodSpawner.GetComponent<shootFood>().enabled = true;
    }
}
