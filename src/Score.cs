/*
 * Keeps the running score of a run. It adds one point each second and ten per Add10 call, but only
 * while Yoruichi's dead flag is false, and mirrors the total into this object's Text. SetMenu
 * closes the run. If the score beats the stored high score, it saves the new best to PlayerPrefs,
 * reports it to the leaderboard and unlocks achievements at each 50-point threshold reached, up to
 * 500. It then writes both values into every end-screen Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {
 
    /// <summary>
    /// Starts at 0 for each scene load and is never saved except through SetMenu.
    /// </summary>
    private int score;
    /// <summary>
    /// Public so Menu can read it. PlayerPrefs.GetInt returns 0 when the key is absent.
    /// </summary>
    public int highScore;
    public GameObject yoruichi;
    public Text[] endScore;
    public Text[] endHighScore;

    // Use this for initialization
    void Start()
    {
        highScore = PlayerPrefs.GetInt("highscore");
        // The first tick comes after one second, then one every second. The method is called by
        // name, so renaming Add1 stops the ticks without a compile error.
        InvokeRepeating("Add1", 1, 1);
    }

    void Add1()
    {
        // Checking the flag here stops the score from climbing after death even though the
        // repeating call keeps firing.
        if (yoruichi.GetComponent<Yoruichi>().dead == false)
        {
            score++;
            GetComponent<Text>().text = "" + score;
        }
    }

    public void Add10()
    {
        if (yoruichi.GetComponent<Yoruichi>().dead == false)
        {
            score += 10;
            GetComponent<Text>().text = "" + score;
        }
    }

    public void SetMenu()
    {
        // Strict comparison: merely equalling the high score saves and reports nothing.
        if (score > highScore)
        {
            PlayerPrefs.SetInt("highscore", score);
            PlayerPrefs.Save();
            // Reading back makes highScore match exactly what PlayerPrefs now holds.
            highScore = PlayerPrefs.GetInt("highscore");

            Social.ReportScore(highScore, "YOUR_LEADERBOARD_ID", (bool success) => {
            });

            // Independent checks: a new best of 120 reports both the 50 and 100 achievements, even
            // if 50 was reported in an earlier run.
            if (highScore >= 50)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_50_ID", 100.0, (bool success) => {
                });
            }

            if (highScore >= 100)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_100_ID", 100.0, (bool success) => {
                });
            }


            if (highScore >= 150)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_150_ID", 100.0, (bool success) => {
                });
            }
            
            if (highScore >= 200)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_200_ID", 100.0, (bool success) => {
                });
            }

            if (highScore >= 250)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_250_ID", 100.0, (bool success) => {
                });
            }
            
            if (highScore >= 300)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_300_ID", 100.0, (bool success) => {
                });
            }

            if (highScore >= 350)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_350_ID", 100.0, (bool success) => {
                });
            }
            


            if (highScore >= 400)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_400_ID", 100.0, (bool success) => {
                });
            }

            if (highScore >= 450)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_450_ID", 100.0, (bool success) => {
                });
            }


            if (highScore >= 500)
            {
                Social.ReportProgress("YOUR_ACHIEVEMENT_500_ID", 100.0, (bool success) => {
                });
            }
        }
        // Runs whether or not a new best was set, so the end texts always show this run's score
        // and the current high score.
        foreach (Text t in endScore) { t.text = "Score: " + score; }
        foreach (Text t in endHighScore) { t.text = "Highscore: " + highScore; }
    }
}
