/*
 * Starts the game and then plays commands read from standard input, one line at a time, until
 * input ends or the engine reports a quit. Start registers the scenes built in code and loads the
 * menu. Each line is split into words, and Run picks a command by the first word joined with the
 * word count. Every line goes through Command, so a failing command prints its error and the loop
 * goes on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: registers the scenes, loads the menu and plays the commands typed, one a line.
/// </summary>
public static class Host
{
    /// <summary>
    /// The remote config is looked for on this machine, where README serves its sample.
    /// </summary>
    public static void Main()
    {
        PlayerPrefs.SetString("DOMAIN", "127.0.0.1:8000");
        Start();
        string line;
        // QuitCalled is checked before each read, so no further line is read once a frame has quit
        // the game; a null from ReadLine means input has ended.
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("MenuScene");
    }

    public static void Command(string line)
    {
        // Runs of spaces give no empty words, and a blank line gives none at all and is ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            Run(words);
        }
        catch (Exception e)
        {
            // Shows the inner exception's message when there is one, else the exception's own;
            // parse errors and missing objects both end up here.
            Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
        }
    }

    static void Run(string[] words)
    {
        // The key joins the name and the word count, so "frames 10" becomes "frames2"; a known
        // name with the wrong number of words falls to the default and prints the usage.
        switch (words[0] + words.Length)
        {
            case "frames2":
                // Each step is a sixtieth of a second, so "frames 120" simulates two seconds
                // unless the game quits first.
                for (int i = 0; i < int.Parse(words[1]) && !Engine.QuitCalled; i++)
                {
                    Engine.Frame(1 / 60f);
                }
                break;
            case "key3":
                // The key name must match a KeyCode member exactly, and any word but "down"
                // releases the key.
                Engine.HoldKey(Enum.Parse<KeyCode>(words[1]), words[2] == "down");
                break;
            case "press3":
                ETCButton button = Find(words[1]).GetComponent<ETCButton>();
                (words[2] == "down" ? button.onDown : button.onUp).Invoke();
                break;
            case "click2":
                Find(words[1]).SendMessage("OnClick");
                break;
            case "send3":
                Find(words[1]).SendMessage(words[2]);
                break;
            case "touch2":
                Collider2D ball = Bounce.Instance.GetComponent<Collider2D>();
                GameObject target = Find(words[1]);
                // Trigger colliders get OnTriggerEnter2D with the ball's collider; solid ones get
                // OnCollisionEnter2D with a Collision2D that names the ball.
                if (target.GetComponent<Collider2D>().isTrigger)
                {
                    target.SendMessage("OnTriggerEnter2D", ball);
                }
                else
                {
                    target.SendMessage("OnCollisionEnter2D", new Collision2D { collider = ball });
                }
                break;
            case "move3":
                // Invariant culture makes "1.5" parse the same in every locale; z is left at 0.
                Bounce.Instance.transform.position = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "pref3":
                PlayerPrefs.SetString(words[1], words[2]);
                break;
            case "show1":
                Console.WriteLine(string.Join(", ", Engine.Active().Select(go => go.name)));
                break;
            case "show2":
                Show(Find(words[1]));
                break;
            default:
                Console.WriteLine("Commands: frames N, key KEY down|up, press NAME down|up, click NAME, send NAME MESSAGE, touch NAME, move X Y, pref KEY VALUE, show [NAME]");
                break;
        }
    }

    static GameObject Find(string name)
    {
        // GameObject.Find sees only active objects, and the exception thrown here is reported by
        // Command.
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            throw new ArgumentException("no active object " + name);
        }
        return go;
    }

    /// <summary>
    /// The object's place, then each component's public values of simple types.
    /// </summary>
    static void Show(GameObject go)
    {
        Transform t = go.transform;
        Console.WriteLine(go.name + ": active " + go.activeInHierarchy + ", position " + t.position + ", scale " + t.localScale + ", rotation " + t.localRotation.eulerAngles);
        foreach (Component component in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Walks from the component's own type up to Component, leaving Component out;
            // DeclaredOnly lists each member once, at the level that declares it.
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
                foreach (MemberInfo member in type.GetFields(flags).Cast<MemberInfo>().Concat(type.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0)))
                {
                    object value = member is FieldInfo field ? field.GetValue(component) : ((PropertyInfo)member).GetValue(component);
                    // Nulls and values of other types, such as objects and lists, are skipped.
                    if (value != null && (value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value is Vector2 || value is Vector3 || value is Rect))
                    {
                        Console.WriteLine("  " + component.GetType().Name + "." + member.Name + " = " + (value is Rect rect ? "(" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ")" : value));
                    }
                }
            }
        }
    }
}
