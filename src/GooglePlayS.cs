/*
 * At start, loads the stored high score, then activates the Google Play Games platform and signs
 * the local user in. After sign-in, Submit reports that score to a leaderboard. It also reports
 * full progress for each achievement whose threshold the score has reached. The thresholds run in
 * steps of 50 from 50 to 500. The outcome of each report is discarded by an empty callback.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePlayS : MonoBehaviour
{
    /// <summary>
    /// Stays at its default 0 until read from PlayerPrefs in Start.
    /// </summary>
    private int highScore;

    // Use this for initialization
    void Start()
    {
        if (!PlayerPrefs.HasKey("highscore"))
        {
            // On a first launch highScore is still 0 here, so the key is created holding 0. The
            // GetInt below then always finds a value.
            PlayerPrefs.SetInt("highscore", highScore);                              
            PlayerPrefs.Save();
        }
        highScore = PlayerPrefs.GetInt("highscore");
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        // The callback ignores the success flag, so Submit runs even when sign-in failed.
        Social.localUser.Authenticate((bool success) => {
            Submit();
        });
    }

    private void Submit() {
        Social.ReportScore(highScore, "YOUR_LEADERBOARD_ID", (bool success) => {
        });

        // These checks are independent rather than else-if. A high score of 230 reports the 50,
        // 100, 150 and 200 achievements, each at 100.0 percent progress. Lower thresholds are
        // reported again on every launch.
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
}
