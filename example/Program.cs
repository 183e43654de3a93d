/*
 * Builds the menu and fight scenes in code from blank, named objects, and runs them from text
 * input. Main registers the builders and builds scene 0 at once. Then, for each input line, it
 * sets the four axes, runs one engine frame and presses a button if asked. It prints any scene
 * load, focus change and the frame's sounds, plus a fight summary every 30 frames while the fight
 * is loaded. Loads, focus and sounds live in engine statics, so Main reads them between frames and
 * clears the sound list itself.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the game's two scenes in code, with blank placeholder art and sound.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The three stand parents that BuildFight fills and HighestLift reads; the names must match in
    /// both places.
    /// </summary>
    static readonly string[] k_stands = { "LeftStandPeople", "RightStandPeople", "CentreStandPeople" };

    public static void Register()
    {
        // Order sets the build indices: Menu is 0 and Fight is 1, which Main's LoadScene(0) and
        // the tests' Load(1) rely on.
        SceneManager.AddToBuild("Menu", BuildMenu);
        SceneManager.AddToBuild("Fight", BuildFight);
    }

    public static void BuildMenu()
    {
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        new GameObject("TwoPlayerButton").AddComponent<Button>().onClick = menu.StartTwoPlayer;
        new GameObject("OnePlayerButton").AddComponent<Button>().onClick = menu.StartOnePlayer;
    }

    public static void BuildFight()
    {
        GameController game = new GameObject("GameController").AddComponent<GameController>();
        game.gameObject.AddComponent<AudioSource>();
        game.m_countInImage = new GameObject("CountInImage").AddComponent<Image>();
        game.m_winImage = new GameObject("WinImage").AddComponent<Image>();
        // Program and the tests tell sprites and clips apart only by these names, so renaming one
        // changes the printed lines and the tests' name checks.
        game.m_tres = Blank<Sprite>("tres");
        game.m_dos = Blank<Sprite>("dos");
        game.m_uno = Blank<Sprite>("uno");
        game.m_onda = Blank<Sprite>("onda");
        game.m_p1Win = Blank<Sprite>("p1Win");
        game.m_p2Win = Blank<Sprite>("p2Win");
        game.m_startDing = Blank<AudioClip>("startDing");
        game.m_endDing = Blank<AudioClip>("endDing");

        Crowd crowd = new GameObject("Crowd").AddComponent<Crowd>();
        crowd.gameObject.AddComponent<AudioSource>();
        crowd.m_crowdCheer = Enumerable.Range(1, 6).Select(i => Blank<AudioClip>("cheer" + i)).ToArray();
        // The prefab is itself a live object named Taco, and Instantiate names copies Taco(Clone),
        // which is what TacosInFlight counts, so the prefab never counts.
        crowd.m_tacoPrefabs = new GameObject[] { new GameObject("Taco") };
        // Seven people a stand, all standing at height 0.
        for (int i = 0; i < 7; ++i)
        {
            // i - 3 runs from -3 to 3, so the side stands line up along z at x = -4 and x = 4, and
            // the centre stand along x at z = 4.
            Place(k_stands[0], new Vector3(-4.0f, 0.0f, i - 3.0f));
            Place(k_stands[1], new Vector3(4.0f, 0.0f, i - 3.0f));
            Place(k_stands[2], new Vector3(i - 3.0f, 0.0f, 4.0f));
        }

        Wrestlers wrestlers = new GameObject("Wrestlers").AddComponent<Wrestlers>();
        wrestlers.gameObject.AddComponent<AudioSource>();
        // Ring must exist before the Place calls below, so Place finds it and parents both
        // wrestlers to it instead of making a second Ring.
        wrestlers.m_wrestlers = new GameObject("Ring").transform;
        wrestlers.m_p1 = Place("Ring", new Vector3(-2.0f, 0.0f, 0.0f));
        wrestlers.m_p2 = Place("Ring", new Vector3(2.0f, 0.0f, 0.0f));
        wrestlers.m_whoosh = new AudioClip[] { Blank<AudioClip>("whoosh") };
        wrestlers.m_grunts = new AudioClip[] { Blank<AudioClip>("grunt") };
        wrestlers.m_defeated = Blank<AudioClip>("defeated");
        wrestlers.m_p1AttackOffset = new Vector3(0.5f, 0.5f, 0.0f);
        wrestlers.m_p2AttackOffset = new Vector3(-0.5f, 0.5f, 0.0f);
    }

    /// <summary>
    /// The highest that anyone in the crowd stands above the height they were built at.
    /// </summary>
    public static float HighestLift()
    {
        // Starting at float.MinValue means stands with no people give float.MinValue, not 0.
        float lift = float.MinValue;
        foreach (string stand in k_stands)
        {
            // Find gives null outside the fight scene, so this needs the fight loaded; .transform
            // on null throws.
            Transform people = GameObject.Find(stand).transform;
            for (int i = 0; i < people.childCount; ++i)
            {
                lift = Mathf.Max(lift, people.GetChild(i).position.y);
            }
        }
        return lift;
    }

    public static int TacosInFlight()
    {
        return Engine.objects.Count(o => o.name == "Taco(Clone)");
    }

    static T Blank<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    // Adds a child at localPosition under the named object, making that object if it is missing.
    static Transform Place(string parentName, Vector3 localPosition)
    {
        GameObject parent = GameObject.Find(parentName) ?? new GameObject(parentName);
        Transform child = new GameObject(parentName + parent.transform.childCount).transform;
        child.SetParent(parent.transform);
        child.localPosition = localPosition;
        return child;
    }
}

/// <summary>
/// Does the host's part: runs a frame of 1/60 s for each line of standard input and prints what a
/// player would see and hear. A line holds up to four numbers for the axes P1, P2, P1Attack and
/// P2Attack (missing ones are 0), or "click" for the button with the focus, or "click NAME".
/// </summary>
public static class Program
{
    static readonly string[] k_axes = { "P1", "P2", "P1Attack", "P2Attack" };

    public static void Main()
    {
        // Set by the sceneLoaded handler and printed at the top of the next pass, before the next
        // line is read, then cleared so each load prints once.
        string loaded = null;
        SceneManager.sceneLoaded += scene => loaded = scene;
        Scenes.Register();
        // LoadScene only records the index; LoadPending builds the menu now, since no frame has
        // run yet to do it.
        SceneManager.LoadScene(0);
        SceneManager.LoadPending();

        Button focus = null;
        int frame = 0;
        string line;
        while (true)
        {
            if (loaded != null)
            {
                Console.WriteLine("scene " + loaded);
                loaded = null;
            }
            if (Button.selected != focus)
            {
                focus = Button.selected;
                Console.WriteLine("focus " + focus.gameObject.name);
            }
            if ((line = Console.ReadLine()) == null)
                break;

            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            bool click = words.Length > 0 && words[0] == "click";
            for (int i = 0; i < k_axes.Length; ++i)
            {
                // Axes are set anew for every line: missing numbers and click lines give 0, so a
                // stick is held only by repeating its number, and words past the fourth are
                // ignored. For "0.5 -1", P1 is 0.5, P2 is -1 and both attack axes are 0.
                Input.SetAxis(k_axes[i], !click && i < words.Length ? float.Parse(words[i]) : 0.0f);
            }

            Engine.Frame();
            ++frame;
            // The press comes after the frame's Start calls, which give the focus.
            if (click)
            {
                // A scene load that the press asks for is only recorded; it runs at the end of the
                // next Frame and is printed after that line.
                Button button = words.Length > 1 ? GameObject.Find(words[1]).GetComponent<Button>() : Button.selected;
                button.onClick();
            }

            foreach ((AudioClip clip, float volume) in AudioSource.played)
            {
                Console.WriteLine("sound " + clip.name + " " + volume);
            }
            AudioSource.played.Clear();

            if (frame % 30 == 0)
                PrintFight();
        }
    }

    static void PrintFight()
    {
        GameController game = UnityEngine.Object.FindObjectOfType<GameController>();
        if (game == null)
            return;
        Wrestlers wrestlers = UnityEngine.Object.FindObjectOfType<Wrestlers>();
        // GUI.drawn holds only this frame's OnGUI draws, since Frame clears it first; x and width
        // are rounded to whole pixels.
        string bars = string.Join(" ", GUI.drawn.Select(d => "bar " + d.color + " x=" + d.position.x.ToString("F0") + " w=" + d.position.width.ToString("F0")));
        Console.WriteLine("t=" + Time.time.ToString("F2") + " " + game.m_gameState
            + " countIn=" + (game.m_countInImage.enabled ? game.m_countInImage.sprite.name : "-")
            + " win=" + (game.m_winImage.enabled ? game.m_winImage.sprite.name : "-")
            + " " + bars
            + " tacos=" + Scenes.TacosInFlight()
            + " lift=" + Scenes.HighestLift().ToString("F4")
            + " p1=" + wrestlers.m_p1.localPosition + " p2=" + wrestlers.m_p2.localPosition);
    }
}
