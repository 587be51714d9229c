/*
 * Plays the engine's part: builds the menu (scene 0) and the game (scene 1) in code, as the engine
 * would from its scene files, runs frames of 1/50 s and takes the player's moves, one a line on
 * standard input, printing the screen as text after each move.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Host
{
    /// <summary>
    /// Length of every frame in seconds; wait turns seconds into frames with it, so wait 0.5 runs
    /// 25 frames.
    /// </summary>
    const float Step = 1 / 50f;
    public static readonly Color[] Colors =
    {
        new Color(1, 0.3f, 0.3f, 1), new Color(0.3f, 1, 0.3f, 1), new Color(0.3f, 0.3f, 1, 1), new Color(1, 1, 0.3f, 1), new Color(1, 0.3f, 1, 1)
    };
    /// <summary>
    /// Every writable static field of the game's assembly, with the value it held at the first
    /// Start; each later Start puts those values back so the game begins as a new process would.
    /// </summary>
    static Dictionary<FieldInfo, object> initial;
    /// <summary>
    /// Numbers each ball in the order Balls first meets it, giving ids b1, b2 and so on; an object
    /// keeps its number until Start empties this.
    /// </summary>
    static readonly Dictionary<GameObject, int> ballIds = new Dictionary<GameObject, int>();

    public static void Main(string[] args)
    {
        // With no argument, saved data goes to a bricks-example folder under the user's local
        // application data.
        Start(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "bricks-example"));
        Console.Write(Screen());
        for (string line; (line = Console.ReadLine()) != null;)
            Console.Write(Move(line));
    }

    /// <summary>A fresh start of the game, as a new process would have it, with its data in dataPath.</summary>
    public static void Start(string dataPath)
    {
        initial ??= typeof(FootarManege).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        foreach (var (field, value) in initial)
        {
            // The snapshot holds the list objects themselves, not copies, so restoring the field
            // alone would keep what the last game added; clearing empties them.
            field.SetValue(null, value);
            (value as IList)?.Clear();
        }
        // Reset clears Scenes, so the builders are put in after it.
        Engine.Reset(dataPath);
        Engine.Scenes[0] = Menu;
        Engine.Scenes[1] = Game;
        ballIds.Clear();
        Engine.LoadScene(0);
        // One frame runs Awake and Start of the menu's scripts before the first screen is printed.
        Engine.Frame(Step);
    }

    public static string Move(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line moves nothing and prints nothing, not even the screen.
        if (w.Length == 0)
            return "";
        try
        {
            Action act = null;
            // Every move runs at least one frame: a wait under half a frame rounds to 0 and still
            // runs the frame below.
            int frames = 1;
            switch (w[0])
            {
                case "click":
                    act = () => Click(w[1]);
                    break;
                case "touch":
                    // After its frame the engine turns Began into Stationary, and after the
                    // release frame it turns Ended into no touch.
                    Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0);
                    Input.Phase = TouchPhase.Began;
                    break;
                case "release":
                    Input.Phase = TouchPhase.Ended;
                    break;
                case "hit":
                    // The ball and thing are looked up now, so a bad id throws before any frame
                    // runs; the contacts themselves happen inside the frame, after Start and
                    // before Update.
                    act = Hit(w[1], w[2]);
                    break;
                case "wait":
                    frames = (int)Math.Round(Number(w[1]) / Step);
                    break;
                default:
                    throw new FormatException();
            }
            Engine.Frame(Step, act);
            for (int i = 1; i < frames; i++)
                Engine.Frame(Step);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Reached for an unknown move, too few words, a number that will not parse or an
            // unknown ball or thing; no frame runs, but the screen is still returned.
            Debug.Log("moves: click NAME | touch X Y | release | hit BALL THING | wait SECONDS");
        }
        return Screen();
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Click(string name)
    {
        // Names can repeat, as with the Use buttons of two windows, so the first active button of
        // that name is the one pressed.
        var buttons = Engine.Objects.Where(g => g.name == name).Select(g => g.GetComponent<Button>()).Where(b => b != null).ToList();
        var button = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy);
        if (button == null)
            Debug.Log(buttons.Count == 0 ? "no button " + name : name + " is hidden");
        else if (!button.interactable)
            Debug.Log(name + " is not interactable");
        else
            button.onClick.Invoke();
    }

    /// <summary>The physics engine's part: the ball touches the thing, and both hear of it.</summary>
    static Action Hit(string ballId, string thingId)
    {
        // thingId is floor, wall or a row child as rI.J; ballId is an id such as b2, or all for
        // every ball whose velocity is not zero.
        var thing = thingId == "floor" ? GameObject.Find("Floor") : thingId == "wall" ? GameObject.Find("Wall") : RowObject(thingId);
        var hitting = Balls().Where(b => ballId == "all" ? b.GetComponent<Rigidbody2D>().velocity.x != 0 || b.GetComponent<Rigidbody2D>().velocity.y != 0 : ballId == Id(b)).ToList();
        if (thing == null || hitting.Count == 0)
            throw new ArgumentException();
        var thingCollider = thing.GetComponent<Collider2D>();
        return () => hitting.ForEach(ball =>
        {
            var ballCollider = ball.GetComponent<Collider2D>();
            // A thing inside a row first gets the ball moved onto its position.
            if (thing.transform.parent != null)
                ball.transform.position = thing.transform.position;
            // A trigger thing gets enter and exit at once; a solid one gets collision enter and
            // exit, each side given a Collision2D naming the other.
            if (thingCollider.isTrigger)
            {
                Both(ball, thing, "OnTriggerEnter2D", thingCollider, ballCollider);
                Both(ball, thing, "OnTriggerExit2D", thingCollider, ballCollider);
                return;
            }
            Both(ball, thing, "OnCollisionEnter2D", new Collision2D(thing), new Collision2D(ball));
            // Fire and brick balls hitting a row child also get OnTriggerEnter2D with the child's
            // collider, between the two collision messages.
            if (thing.transform.parent != null && (ball.GetComponent<FireBallManage>() != null || ball.GetComponent<BrickBallManage>() != null))
                ball.SendMessage("OnTriggerEnter2D", thingCollider);
            Both(ball, thing, "OnCollisionExit2D", new Collision2D(thing), new Collision2D(ball));
        });
    }

    static void Both(GameObject ball, GameObject thing, string message, object toBall, object toThing)
    {
        ball.SendMessage(message, toBall);
        thing.SendMessage(message, toThing);
    }

    static GameObject RowObject(string id)
    {
        // r2.3 gives child 3 of row 2; a missing part or an index past the end throws.
        var n = id.TrimStart('r').Split('.').Select(int.Parse).ToArray();
        return FootarManege.Rows[n[0]].transform.GetChild(n[1]).gameObject;
    }

    static List<GameObject> Balls()
    {
        // Balls are the active objects with a Rigidbody2D; new ones get the next number, and the
        // list comes back ordered by number.
        var all = Engine.Objects.Where(g => g.GetComponent<Rigidbody2D>() != null && g.activeInHierarchy).ToList();
        foreach (var ball in all.Where(b => !ballIds.ContainsKey(b)))
            ballIds[ball] = ballIds.Count + 1;
        return all.OrderBy(b => ballIds[b]).ToList();
    }

    static string Id(GameObject ball) => "b" + ballIds[ball];
}
