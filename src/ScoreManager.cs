/*
 * Shows the score, the high score and the fish counts every frame, and keeps the high score saved.
 * Start loads score from PlayerPrefs, and loads the high score with the current static value as
 * the fallback when none is stored.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static int score;
    public static int highscore;
    public Text highscoreTextwin;
    public Text highscoreTextlose;
    public Text scoretext;
    public Text fishCounttext;
    public Text fishboneCounttext;

    void Start()
    {
        score = PlayerPrefs.GetInt("score");
        highscore = PlayerPrefs.GetInt("highscore", highscore);
    }
    void Awake()
    {
    }
    void Update()
    {
        scoretext.text = "SCORE: " + score;
        highscoreTextwin.text = "HIGHSCORE: " + highscore;
        highscoreTextlose.text = "HIGHSCORE: " + highscore;
        fishCounttext.text = "FISH: " + MenuButtonManager.fishCount;
        fishboneCounttext.text = " " + MenuButtonManager.fishboneCount;

        // Beating the high score updates it and saves it at once, so both high-score texts show
        // the new value on the next frame.
        if (score > highscore)
        {
            highscore = score;
            PlayerPrefs.SetInt("highscore", highscore);
        }
       
    }
}
