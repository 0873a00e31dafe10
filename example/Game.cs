// The host's part of the engine for this game: builds the title (level 0) and game (level 1)
// scenes in code, as their scene files would, and runs frames from commands typed on standard
// input. The tests build their scenes with it too.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    const string Buttons = "Replay MoreGames FbPost Tweet ShowLeaderloard ShowAchievements";
    /// <summary>
    /// Level sets these each time level 1 is built, so after a new launch they point at the new
    /// objects. On level 0 they still hold the last game scene's objects, or null before the first
    /// one.
    /// </summary>
    public static GameObject hero, score, menu, spawner;

    public static void Main()
    {
        Launch();
        Console.WriteLine(Screen());
        // Reads until the end of input or a line that is quit once trimmed, and prints the screen
        // after each line.
        for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
        {
            Console.WriteLine(Command(line));
        }
    }

    /// <summary>
    /// Title becomes level 0 and Level becomes level 1, by their order in the call. Launch also
    /// drops the PlayerPrefs cache and Social, so each call behaves as a fresh start.
    /// </summary>
    public static void Launch() { SceneManager.Launch(Title, Level); }

    /// <summary>
    /// Runs one typed command and returns what the screen shows then.
    /// </summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The number is read with the invariant culture, so the decimal point is a dot.
        if (words.Length == 2 && (words[0] == "touch" || words[0] == "wait")
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Input.touchCount = words[0] == "touch" ? 1 : 0;
            // At 0.02 s a frame, "touch 0.5" runs Math.Round(25) = 25 frames. A time under 0.01 s
            // rounds to zero and runs no frame.
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) { SceneManager.Frame(); }
            // The finger is lifted when the command ends, so a following wait runs with no touch.
            Input.touchCount = 0;
        }
        else if (words.Length == 1 && Buttons.Split(' ').Contains(words[0]))
        {
            // Buttons only answer on level 1 while the menu is up. The level test comes first, so
            // menu is not read on level 0.
            if (Application.loadedLevel != 1 || !menu.activeInHierarchy) { return words[0] + " is not on screen"; }
            // The press costs one frame, because Frame calls it after that frame's Start calls and
            // before Update. The button word is used as the name of a public parameterless method
            // on Menu.
            SceneManager.Frame(() => typeof(Menu).GetMethod(words[0]).Invoke(menu.GetComponent<Menu>(), null));
        }
        else
        {
            // Any other line, including touch or wait with a number that does not parse, runs no
            // frame and returns the help text.
            return "commands: touch S, wait S, quit, and on the end menu " + Buttons.Replace(" ", ", ");
        }
        return Screen();
    }

    public static string Screen()
    {
        if (Application.loadedLevel == 0) { return "level 0: title, touch the screen to start"; }
        Score s = score.GetComponent<Score>();
        // Gives, for example, "level 1 | score 2 | hero at 12.50, 0.00, alive | platforms 9,
        // enemies 1, clouds 12". The tests split this on " | " and take the fourth part for the
        // counts.
        string screen = string.Format(CultureInfo.InvariantCulture,
            "level 1 | score {0} | hero at {1:0.00}, {2:0.00}, {3} | platforms {4}, enemies {5}, clouds {6}",
            score.GetComponent<Text>().text, hero.transform.position.x, hero.transform.position.y,
            hero.GetComponent<Yoruichi>().dead ? "dead" : "alive", Count("platform"), Count("enemy"), Count("cloud"));
        if (menu.activeInHierarchy)
        {
            screen += "\nend menu: " + s.endScore[0].text + " | " + s.endHighScore[0].text + " | buttons " + Buttons.Replace(" ", ", ");
        }
        return screen;
    }

    /// <summary>
    /// Counts only active objects in the scene, so prefabs, which Level keeps out of it, are not
    /// counted.
    /// </summary>
    static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

    public static GameObject[] Title()
    {
        GameObject prompt = new GameObject("tap the screen");
        prompt.AddComponent<TapTheScreen>();
        GameObject playGames = new GameObject("play games");
        playGames.AddComponent<GooglePlayS>();
        return new[] { prompt, playGames };
    }

    /// <summary>
    /// The game scene; the prefabs that Spawner holds are built here but are not in the scene.
    /// </summary>
    public static GameObject[] Level()
    {
        hero = Make("yoruichi", "Player", 0, 0, 1, 2);
        // A child 1.2 right of the hero with a 1 by 1.5 box, so it reaches from 0.7 to 1.7 ahead
        // of the hero's centre. While it is hidden, its box is left out of contacts.
        GameObject weapon = Make("weapon", "Untagged", 1.2f, 0, 1, 1.5f, hero);
        weapon.SetActive(false);
        score = new GameObject("score");
        score.AddComponent<Text>().text = "0";
        menu = new GameObject("menu");
        // Hidden until the run ends. Its two text children are hidden with it through
        // activeInHierarchy.
        menu.SetActive(false);

        Yoruichi yoruichi = hero.AddComponent<Yoruichi>();
        yoruichi.speed = 5;
        yoruichi.weapon = weapon;
        yoruichi.score = score;
        yoruichi.menu = menu;
        Attack attack = weapon.AddComponent<Attack>();
        attack.isWeapon = true;
        attack.score = score;
        Score s = score.AddComponent<Score>();
        s.yoruichi = hero;
        // With width 0 these text holders get no box, so they never make contacts.
        s.endScore = new[] { Make("end score", "Untagged", 0, 1, 0, 0, menu).AddComponent<Text>() };
        s.endHighScore = new[] { Make("end highscore", "Untagged", 0, 0, 0, 0, menu).AddComponent<Text>() };
        menu.AddComponent<Menu>().score = score;

        spawner = Make("spawner", "Untagged", 27, 0);
        Spawner spawn = spawner.AddComponent<Spawner>();
        spawn.yoruichi = hero;
        // Like the cloud and explosion below, this is built with no box, so its copies never make
        // contacts.
        spawn.platform = Make("platform", "platform", 0, 0);
        spawn.Prate = 1.5f;
        spawn.TPMinY = 3;
        spawn.TPMaxY = 6;
        spawn.MPMinY = -1;
        spawn.MPMaxY = 1;
        spawn.BPMinY = -5;
        spawn.BPMaxY = -2;
        spawn.enemyRate = 3;
        spawn.CBackRate = 4;
        spawn.CMiddleRate = 3;
        spawn.CFrontRate = 2.5f;

        spawn.cloud = Make("cloud", "cloud", 0, 0);
        // Three hidden looks become children of the cloud prefab. Instantiate remaps the clouds
        // array, so each copy holds its own looks.
        GameObject[] looks = Enumerable.Range(1, 3).Select(i => Make("look " + i, "Untagged", 0, 0, 0, 0, spawn.cloud)).ToArray();
        foreach (GameObject look in looks) { look.SetActive(false); }
        spawn.cloud.AddComponent<Cloud>().clouds = looks;

        GameObject explosion = Make("explosion", "explosion", 0, 0);
        GameObject samubot = Enemy("samubot", explosion);
        samubot.AddComponent<Samubot>().speed = 3;
        GameObject chabot = Enemy("chabot", explosion);
        chabot.AddComponent<Chabot>().explosion = explosion;
        // Built as an enemy but left out of spawn.enemy, so only the turret holds it.
        GameObject shuriken = Enemy("shuriken", explosion);
        shuriken.AddComponent<Shuriken>().speed = 6;
        // The star turns on a child, so the shuriken itself flies straight.
        Make("star", "star", 0, 0, 0, 0, shuriken).AddComponent<Rotator>().speed = 180;
        GameObject shurikon = Enemy("shurikon", explosion);
        shurikon.AddComponent<Animator>();
        Shurikon turret = shurikon.AddComponent<Shurikon>();
        turret.rate = 2;
        turret.shuriken = shuriken;
        turret.explosion = explosion;
        GameObject lasedron = Enemy("lasedron", explosion);
        lasedron.AddComponent<Animator>();
        Lasedron drone = lasedron.AddComponent<Lasedron>();
        drone.speed = 1;
        // Make places it at world (0, -1.5) while the drone is at the origin, so the laser sits
        // 1.5 below the drone and moves with it.
        drone.laser = Make("laser", "Untagged", 0, -1.5f, 0, 0, lasedron);
        drone.explosion = explosion;
        spawn.enemy = new[] { samubot, chabot, shurikon, lasedron };
        // Only these four are the scene's roots, and the prefabs built above stay outside it.
        return new[] { hero, score, menu, spawner };
    }

    static GameObject Make(string name, string tag, float x, float y, float width = 0, float height = 0, GameObject parent = null)
    {
        GameObject made = new GameObject(name) { tag = tag };
        // The parent is set before the position, so x and y are world coordinates that are turned
        // into an offset from the parent.
        if (parent != null) { made.transform.parent = parent.transform; }
        made.transform.position = new Vector3(x, y, 0);
        if (width > 0) { made.AddComponent<Collider2D>().size = new Vector2(width, height); }
        return made;
    }

    // An enemy leaves its explosion a little right of and above where it was.
    static GameObject Enemy(string name, GameObject explosion)
    {
        // Every enemy starts at the origin with a 1 by 1 box and the enemy tag, which the hero's
        // trigger checks.
        GameObject enemy = Make(name, "enemy", 0, 0, 1, 1);
        Destroyed destroyed = enemy.AddComponent<Destroyed>();
        destroyed.explosion = explosion;
        destroyed.offsetX = 0.5f;
        destroyed.offsetY = 0.25f;
        return enemy;
    }
}
