// The host program: stands in for the engine's scene files and a player's taps. It builds one
// game's scene in code, then reads commands from standard input, running a frame after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public static class Player
{
    /// <summary>
    /// One frame of a 60-per-second clock. The wait command turns seconds into frames with it, and
    /// every command that runs ends with one such frame.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    public static string[] Games => Scenes.All.Keys.ToArray();

    public static int Main(string[] args)
    {
        // Exits with 2 and the usage line when there isn't exactly one argument or the game is
        // unknown. Otherwise it feeds each input line to Run until input ends, and then returns 0.
        if (args.Length != 1 || !Load(args[0]))
        {
            Console.WriteLine("Usage: dotnet run --project player -- GAME, GAME one of: " + string.Join(", ", Games));
            return 2;
        }
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // An exception from one command is printed and the loop goes on, so a bad line doesn't
            // end the session.
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
        return 0;
    }

    /// <summary>Builds the game's scene and runs its first frame; false for a game it doesn't know.</summary>
    public static bool Load(string game)
    {
        if (!Scenes.All.TryGetValue(game, out var build))
        {
            return false;
        }
        Driver.Reset();
        build();
        Driver.Frame(FrameTime);
        return true;
    }

    /// <summary>Runs one command: click, drag, press, release, wait or show.</summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // The third and fourth words, when both are present, are an x,y offset added to the
        // target's position for click and drag. With fewer words the offset is zero. For example,
        // `click Spot 5 -10` taps 5 right of and 10 below the Spot's position.
        var offset = words.Length >= 4 ? new Vector2(Number(words[2]), Number(words[3])) : Vector2.zero;
        switch (words[0])
        {
            case "click":
                // A Button takes precedence: its onClick is invoked directly. Only an object
                // without one gets a pointer click event, placed at its position plus the offset.
                var target = Find(words[1], o => o.GetComponent<Button>() != null || o.GetComponent<IPointerClickHandler>() != null);
                if (target.GetComponent<Button>() != null)
                {
                    target.GetComponent<Button>().onClick.Invoke();
                }
                else
                {
                    target.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData { position = (Vector2)target.transform.position + offset });
                }
                break;
            case "drag":
                var handle = Find(words[1], o => o.GetComponent<IDragHandler>() != null);
                handle.GetComponent<IDragHandler>().OnDrag(new PointerEventData { position = (Vector2)handle.transform.position + offset });
                break;
            case "press":
                // Enum.Parse throws on a key name it doesn't know, and Main prints that as an
                // error.
                Driver.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "release":
                Driver.Release(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                // The loop runs one frame fewer than the rounded count, because the frame after
                // the switch makes up the last one. For example, wait 0.5 gives 30 frames: 29 here
                // and 1 after the switch. A wait shorter than one frame still gets that closing
                // frame.
                for (int frames = (int)Math.Round(Number(words[1]) / FrameTime); frames > 1; frames--)
                {
                    Driver.Frame(FrameTime);
                }
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0] + " (click, drag, press, release, wait, show)");
                // Returns instead of breaking, so an unknown command runs no frame.
                return;
        }
        Driver.Frame(FrameTime);
    }

    /// <summary>The first active object of that name that can take the command.</summary>
    public static GameObject Find(string name, Func<GameObject, bool> canTake = null)
    {
        // Without canTake, any active object of that name matches, even a blocked one. With
        // canTake, the object must pass it and not be Blocked. Finding nothing throws, which Main
        // reports.
        return Driver.ActiveObjects.FirstOrDefault(o => o.name == name && (canTake is null || canTake(o) && !Blocked(o)))
            ?? throw new ArgumentException("no active object named " + name + " takes that");
    }

    // A CanvasGroup above it that doesn't block raycasts lets no tap through.
    static bool Blocked(GameObject gameObject)
    {
        // Walks from the object up through every ancestor, so a non-blocking CanvasGroup at any
        // level blocks it. An object with no CanvasGroup above it is open.
        for (var t = gameObject.transform; t != null; t = t.parent)
        {
            // A missing CanvasGroup makes the ?. yield null, which is not false. So only an
            // existing group with blocksRaycasts off counts.
            if (t.GetComponent<CanvasGroup>()?.blocksRaycasts == false)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Invariant culture makes a dot the decimal separator whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Show()
    {
        // Snapshot of the active objects in Driver's order. One object can print up to three
        // lines: its text with newlines escaped, its last animator trigger, and its position when
        // it has a 2D collider.
        var active = Driver.ActiveObjects.ToList();
        foreach (var o in active)
        {
            if (o.GetComponent<TextMeshProUGUI>() != null)
                Console.WriteLine(o.name + ": " + o.GetComponent<TextMeshProUGUI>().text?.Replace("\n", "\\n"));
            if (o.GetComponent<Animator>()?.lastTrigger != null)
                Console.WriteLine(o.name + " animator: " + o.GetComponent<Animator>().lastTrigger);
            if (o.GetComponent<Collider2D>() != null)
                Console.WriteLine(o.name + " at " + o.transform.position);
        }
        // Uses the same test as click, so click succeeds on any name listed here, though it takes
        // the first passing object of that name.
        var clickable = active.Where(o => (o.GetComponent<Button>() != null || o.GetComponent<IPointerClickHandler>() != null) && !Blocked(o));
        Console.WriteLine("clickable: " + string.Join(", ", clickable.Select(o => o.name)));
    }
}
