/*
 * Plays the game through Game.Launch, Game.Command and Object.Instantiate, then checks the score
 * label, positions, tags, saved PlayerPrefs and what PlayGamesPlatform recorded or printed. The
 * helpers build the usual states. Play reaches the game scene, Place copies a prefab into it, and
 * Die puts an enemy on the hero and waits. Times are in seconds at 0.02 s a frame, so each
 * command's frame count, and the distances that follow from it, can be worked out. Console output
 * goes to a StringWriter so that printed addresses, reports and screens can be searched.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: the tests share one class, so they run one at a time, and each
// launches the game afresh with PlayerPrefs in a file of its own.
public class GameTests : IDisposable
{
    const string Board = "YOUR_LEADERBOARD_ID";
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets a fresh temp path.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // PlayerPrefs reads this variable for its path, and Launch empties its cache, so each
        // launch rereads this test's file.
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Console.SetOut(output);
    }

    public void Dispose() { File.Delete(prefs); }

    // Launches and taps the title: the game scene is loaded and has run no frame yet.
    static void Play()
    {
        Game.Launch();
        // One frame: the tap is seen on the title, and the load happens at the end of that frame.
        Game.Command("touch 0.02");
    }

    static string Label() { return Game.score.GetComponent<Text>().text; }

    /// <summary>
    /// First throws when no prefab carries T. The shuriken is not among these prefabs, so the tests
    /// reach it through the turret.
    /// </summary>
    static GameObject Prefab<T>() { return Game.spawner.GetComponent<Spawner>().enemy.First(e => e.GetComponent<T>() != null); }

    static GameObject Place(GameObject prefab, float x, float y)
    {
        return UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Game.hero.transform.rotation);
    }

    // An enemy on the hero, with the weapon away, ends the run.
    static void Die()
    {
        // A samubot 0.5 right of the hero overlaps the hero's 1 by 2 box. Wait lifts the finger,
        // so the weapon is away, and 0.1 s gives 5 frames.
        Place(Prefab<Samubot>(), Game.hero.transform.position.x + 0.5f, 0);
        Game.Command("wait 0.1");
    }

    static void AssertAt(float x, float y, GameObject o)
    {
        Assert.Equal(x, o.transform.position.x, 3);
        Assert.Equal(y, o.transform.position.y, 3);
    }

    static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

    [Fact]
    public void TitleTouchLoadsTheGame()
    {
        Game.Launch();
        // Fifty frames with no touch leave the title up, and five frames of touch then load level
        // 1.
        Game.Command("wait 1");
        Assert.Equal(0, Application.loadedLevel);
        Game.Command("touch 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void LaunchSignsInAndReportsTheSavedBestWithItsAchievementsOnly()
    {
        Game.Launch();
        Game.Command("wait 0.02");
        // The second launch rereads the file, so HasKey shows that the first run's frame saved a
        // highscore. The best reported for it is 0, and no achievement unlocks.
        Game.Launch();
        Assert.True(PlayerPrefs.HasKey("highscore"));
        Game.Command("wait 0.02");
        Assert.True(Social.localUser.authenticated);
        Assert.Equal(0, PlayGamesPlatform.Instance.best[Board]);
        Assert.Empty(PlayGamesPlatform.Instance.unlocked);

        PlayerPrefs.SetInt("highscore", 260);
        PlayerPrefs.Save();
        Game.Launch();
        // With 260 saved, one frame on the title reports it and unlocks each threshold it reaches,
        // 50 through 250, in order.
        Game.Command("wait 0.02");
        Assert.Equal(260, PlayGamesPlatform.Instance.best[Board]);
        Assert.Equal(new[] { 50, 100, 150, 200, 250 }.Select(n => "YOUR_ACHIEVEMENT_" + n + "_ID"), PlayGamesPlatform.Instance.unlocked);
    }

    [Fact]
    public void ScoreCountsASecondWhileTheHeroRuns()
    {
        Play();
        // 125 frames at speed 5 move the hero 12.5. The label counts whole seconds, so it shows 2
        // and stays 2 after death.
        Game.Command("wait 2.5");
        Assert.Equal("2", Label());
        AssertAt(12.5f, 0, Game.hero);
        Die();
        Game.Command("wait 2");
        Assert.Equal("2", Label());
    }

    [Fact]
    public void WeaponKillScoresTenAndLeavesTheExplosion()
    {
        Play();
        GameObject enemy = Place(Prefab<Samubot>(), 3, 0);
        Game.Command("touch 0.5");
        Assert.Equal("10", Label());
        Assert.DoesNotContain(enemy, Tagged("enemy"));
        // The destroyed enemy object keeps its last position, so the explosion's place is that
        // position plus the 0.5 and 0.25 offsets that Game set.
        AssertAt(enemy.transform.position.x + 0.5f, 0.25f, Tagged("explosion").Single());
    }

    [Fact]
    public void EnemyEndsTheRunAndANewBestIsSavedReportedAndShown()
    {
        Play();
        Game.Command("wait 2.5");
        Die();
        Assert.True(Game.hero.GetComponent<Yoruichi>().dead);
        Assert.Contains("end menu: Score: 2 | Highscore: 2", Game.Screen());
        Assert.Equal(2, PlayGamesPlatform.Instance.best[Board]);
        Game.Command("Tweet");
        // EscapeURL turns spaces into +, so the printed address carries the text in this form.
        Assert.Contains("My+highscore+is+2.", output.ToString());
        Game.Launch();
        // Launch rereads the file, so this shows the best was written to disk and not only cached.
        Assert.Equal(2, PlayerPrefs.GetInt("highscore"));
    }

    [Fact]
    public void OnlyAStrictlyHigherScoreIsSavedAndReportedUpToItsThreshold()
    {
        PlayerPrefs.SetInt("highscore", 2);
        PlayerPrefs.Save();
        Play();
        Game.Command("wait 2.5");
        Die();
        // The single "score 2 reported" line comes from the title frame reporting the saved 2.
        // Dying with an equal 2 reports nothing more.
        Assert.Single(output.ToString().Split('\n'), line => line.Contains("score 2 reported"));
        Assert.Contains("end menu: Score: 2 | Highscore: 2", Game.Screen());

        Game.Command("Replay");
        // Six kills worth 10 each give 60, which reaches only the 50 threshold.
        for (int i = 0; i < 6; i++) { Game.score.GetComponent<Score>().Add10(); }
        Die();
        Assert.Contains("end menu: Score: 60 | Highscore: 60", Game.Screen());
        Assert.Equal(new[] { "YOUR_ACHIEVEMENT_50_ID" }, PlayGamesPlatform.Instance.unlocked);
    }

    [Fact]
    public void SpawnerKeepsAheadAndSpawnsUntilTheHeroDies()
    {
        Play();
        // Seven clouds exist before any game frame has run, so they come from Awake on load.
        Assert.Equal(7, Tagged("cloud").Length);
        Spawner spawner = Game.spawner.GetComponent<Spawner>();
        spawner.enemy = new[] { Prefab<Samubot>() };
        Game.Command("wait 3.9");
        Assert.Equal(Game.hero.transform.position.x + 27, Game.spawner.transform.position.x, 3);
        // Pairs at 0, 1.5 and 3 s, middles at 0.75, 2.25 and 3.75 s; clouds at 0 s, 3 s and 2.5 s.
        Assert.Equal(9, Tagged("platform").Length);
        Assert.Equal(12, Tagged("cloud").Length);
        Assert.Equal(2.97f, spawner.enemyRate, 3);
        Assert.Equal(0, Tagged("enemy").Single().transform.position.y);

        Die();
        // The fourth part is "platforms N, enemies N, clouds N". If it is unchanged after 5 more
        // seconds, the counts have held since the death.
        string counts = Game.Screen().Split(" | ")[3];
        Game.Command("wait 5");
        Assert.Equal(counts, Game.Screen().Split(" | ")[3]);
    }

    [Fact]
    public void PlatformEnemiesSnapToTheNearestPlatformAndTheTurretShoots()
    {
        Play();
        Place(Game.spawner.GetComponent<Spawner>().platform, 100, 50);
        GameObject chabot = Place(Prefab<Chabot>(), 103, 52);
        GameObject shurikon = Place(Prefab<Shurikon>(), 98, 49);
        int frames = 0;
        while (!Tagged("enemy").Any(e => e.GetComponent<Shuriken>() != null))
        {
            Game.Command("wait 0.02");
            frames++;
        }
        // The first shot must come within one 2 s period of 100 frames, plus one frame, and not in
        // the first frame.
        Assert.InRange(frames, 2, 2 * 50 + 1);
        AssertAt(101.5f, 50.65f, chabot);
        AssertAt(101, 51.6f, shurikon);
        AssertAt(101 - 0.71f, 51.6f - 0.33f, Tagged("enemy").Single(e => e.GetComponent<Shuriken>() != null));
        Assert.Equal("shoot", shurikon.GetComponent<Animator>().trigger);
    }

    [Fact]
    public void MoversMoveInTheirOwnSpaceAndLooksBelongToEachCopy()
    {
        Play();
        GameObject samubot = Place(Prefab<Samubot>(), 100, 50);
        samubot.transform.eulerAngles = new Vector3(0, 0, 90);
        GameObject shuriken = Place(Prefab<Shurikon>().GetComponent<Shurikon>().shuriken, 100, 60);
        GameObject[] drones = Enumerable.Range(0, 6).Select(i => Place(Prefab<Lasedron>(), 100, 70)).ToArray();
        Game.Command("wait 0.02");
        float angle = Tagged("star").Single().transform.eulerAngles.z;
        Game.Command("wait 1");

        // Both movers ran 51 frames, or 1.02 s. The samubot at speed 3 covers 3.06, downward
        // because it is turned 90 degrees, and the shuriken at speed 6 covers 6.12 to the left.
        AssertAt(100, 50 - 3.06f, samubot);
        AssertAt(100 - 6.12f, 60, shuriken);
        // The angle is taken after the first frame, so 50 frames at 180 degrees a second turn the
        // star 180 degrees.
        Assert.Equal(180, Tagged("star").Single().transform.eulerAngles.z - angle, 3);
        foreach (GameObject drone in drones)
        {
            bool idle = drone.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("A-Idle");
            GameObject laser = drone.GetComponent<Lasedron>().laser;
            // The laser's parent is this copy's transform, not the prefab's, because Instantiate
            // remaps references within the copied tree.
            Assert.Equal(drone.transform, laser.transform.parent);
            Assert.Equal(!idle, laser.activeSelf);
            // A drone at speed 1 has moved 1.02 from 70 over 51 frames, up when idle and down
            // otherwise.
            Assert.Equal(idle ? 71.02f : 68.98f, drone.transform.position.y, 3);
        }
        Assert.All(Tagged("cloud"), cloud => Assert.Single(cloud.GetComponent<Cloud>().clouds, look => look.activeInHierarchy));
    }

    [Fact]
    public void EndMenuButtonsShareShowAndReplay()
    {
        Play();
        Game.Command("wait 1.5");
        // Before death the menu is hidden, so the button is refused and no frame runs.
        Assert.Equal("Tweet is not on screen", Game.Command("Tweet"));
        Die();
        foreach (string button in new[] { "MoreGames", "FbPost", "Tweet", "ShowLeaderloard", "ShowAchievements" }) { Game.Command(button); }
        string shown = output.ToString();
        Assert.Contains("open https://games.example/more\n", shown);
        // Three parts mean the text was printed twice, by FbPost and by Tweet, with a best of 1
        // after 1.5 s.
        Assert.Equal(3, shown.Split("My+highscore+is+1.").Length);
        Assert.Contains("Play Games leaderboards: " + Board + " best 1", shown);
        Assert.Contains("Play Games achievements: ", shown);

        Game.Command("Replay");
        Assert.False(Game.hero.GetComponent<Yoruichi>().dead);
        Assert.Equal("0", Label());
        Assert.DoesNotContain("end menu", Game.Screen());
    }

    [Fact]
    public void ButtonsSignInFirstWhenNotSignedIn()
    {
        Play();
        Die();
        foreach (string button in new[] { "ShowLeaderloard", "ShowAchievements" })
        {
            // A new, signed-out instance is made active, so each button must sign in before it
            // shows anything.
            PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
            PlayGamesPlatform.Activate();
            output.GetStringBuilder().Clear();
            Game.Command(button);
            Assert.StartsWith("Play Games: signed in\nPlay Games ", output.ToString());
        }
    }
}
