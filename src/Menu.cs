/*
 * Handles the end-of-game menu buttons. They reload the current scene, open a web page, and build
 * a Facebook feed-dialog link and a tweet-intent link that quote the high score. They also open
 * the Play Games leaderboard and achievement screens. The high score is copied once from Score in
 * Start, so the share texts show the value as it stood when Start ran.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class Menu : MonoBehaviour
{
    private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
    private const string FACEBOOK_URL = "http://www.facebook.com/dialog/feed";
    private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
    private const string TWEET_LANGUAGE = "en";
    public GameObject score;
    private int highScore;

    void Start()
    {
        // Score.SetMenu may raise highScore. This copy reflects that only if SetMenu ran before
        // this Start.
        highScore = score.GetComponent<Score>().highScore;
    }

    public void Replay()
    {
        // Reloading the loaded scene rebuilds every scene object, which restarts the run and its
        // score.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void MoreGames()
    {
        Application.OpenURL("https://games.example/more");
    }

    public void FbPost()
    {      
        string linkURL = "https://games.example/more";
        string appName = "DashJutsu";
        string captionText = "Free to Play!";
        string descriptionText = "My highscore is " + highScore + ". Can you do better?";
        string pictureURL = string.Empty;
        string redirect_uri = "http://www.facebook.com/";

        Application.OpenURL(FACEBOOK_URL + "?app_id=" + FACEBOOK_APP_ID +
            "&link=" + WWW.EscapeURL(linkURL) +
            "&name=" + WWW.EscapeURL(appName) +
            "&caption=" + WWW.EscapeURL(captionText) +
            "&description=" + WWW.EscapeURL(descriptionText) +
            "&picture=" + WWW.EscapeURL(pictureURL) +
            "&redirect_uri=" + WWW.EscapeURL(redirect_uri));
    }

    public void Tweet()
    {
        string tweet = "DashJutsu --- My highscore is " + highScore + ". Can you do better? Try it for free! https://games.example/more";
        // The language code is escaped too, though a plain code such as en passes through
        // unchanged.
        Application.OpenURL(TWITTER_ADDRESS + "?text=" + WWW.EscapeURL(tweet) + "&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
    }

    public void ShowLeaderloard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else {
            // When the user is not signed in, the leaderboard is requested after the sign-in
            // attempt whatever its success flag says.
            Social.localUser.Authenticate((bool success) => {
                Social.ShowLeaderboardUI();
            });
        }
    }

    public void ShowAchievements()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            // Same pattern as the leaderboard: the achievements screen is requested after any
            // sign-in attempt, successful or not.
            Social.localUser.Authenticate((bool success) => {
                Social.ShowAchievementsUI();
            });
        }
    }
}
