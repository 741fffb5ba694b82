using System.IO;
using System.Linq;
using Rooster;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the host does: a fresh engine, the menu, then typed commands.
/// </summary>
static class Play
{
    static StringWriter output;

    /// <summary>
    /// Starts from the menu, its remote config pointed at a closed port on this machine, and runs its first frame.
    /// </summary>
    public static void Menu(string domain = "127.0.0.1:1")
    {
        Engine.Reset();
        output = new StringWriter();
        System.Console.SetOut(output);
        PlayerPrefs.SetString("DOMAIN", domain);
        Host.Start();
        Do("frames 1");
    }

    /// <summary>
    /// From the menu through the map into the level, with levels up to it open.
    /// </summary>
    public static void Level(int level)
    {
        Menu();
        GameSharedPref.SetMaxLevel(level);
        Do("click btnPlay", "frames 20", "click MapItem" + level, "frames 10");
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Command(command);
        }
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    /// <summary>
    /// What was printed since the last call.
    /// </summary>
    public static string Output()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>
    /// The ring icons still shown.
    /// </summary>
    public static int Icons
    {
        get
        {
            Transform grid = GameObject.Find("CoinGrid").transform;
            return Enumerable.Range(0, grid.childCount).Count(i => grid.GetChild(i).gameObject.activeSelf);
        }
    }

    public static Bounce Ball
    {
        get { return Bounce.Instance; }
    }

    public static Rigidbody2D Body
    {
        get { return Bounce.Instance.GetComponent<Rigidbody2D>(); }
    }
}
