// The start of the game on the Unity stand-in: it stands in for the Unity player, which loads the
// game's first scene and runs frames, and for the player's hands, eyes and ears: typed commands, one
// a line, tap the UI, drive the truck, report physics contacts and print what shows (README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads optional arguments and picks the input. It then hands that input to one Session, line
    /// by line, until the input runs out or a quit command sets Engine.quit.
    /// </summary>
    public static void Main(string[] args)
    {
        string prefs = "PlayerPrefs.txt", script = null;
        for (int i = 0; i < args.Length; i++)
        {
            // A "--prefs" with a value after it takes that value as the prefs path. Every other
            // argument becomes the script path, so the last one given wins, and a "--prefs" with
            // nothing after it is itself taken as a script path.
            if (args[i] == "--prefs" && i + 1 < args.Length)
                prefs = args[++i];
            else
                script = args[i];
        }
        // The prefs file is set before the Session is built, because the Session constructor
        // already loads the Splash scene and runs frames.
        Engine.UsePrefsFile(prefs);
        var session = new Session(Console.Out);
        TextReader input = script != null ? File.OpenText(script) : Console.In;
        // Lines are echoed when they come from a file or a pipe, so the output shows each command
        // just before what it printed; typed input already shows on the console.
        bool echo = script != null || Console.IsInputRedirected;
        Console.WriteLine("Splash loaded; PlayerPrefs in " + prefs + ". Type help for the commands.");
        string line;
        // Engine.quit is tested before each read, so no line after a quit command is read or run.
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            if (echo)
                Console.WriteLine("> " + line);
            session.Do(line);
        }
        // Input that simply ends leaves Engine.quit false, and then nothing more is printed.
        if (Engine.quit)
            Console.WriteLine("The application quit.");
    }
}

/// <summary>Runs typed commands against the game; each action is followed by one frame.</summary>
public class Session
{
    /// <summary>
    /// Keep this text in step with Arguments below: a command listed here without an entry there is
    /// rejected by Run as unknown.
    /// </summary>
    const string Help = @"tap <object> <method> [arg]   call a public method of a script on an active object, as a button does
click <object>                click the Button on an active object
wait <seconds>                run the game, 60 frames a second
key <Space|Return>            press a key for one frame
touch <x> <y> | touch <object>  tap one finger at a screen point, or where an object shows
drag <dx> <dy>                drag one finger from mid-screen over half a second
scroll <dx>                   drag the level carousel sideways
speed <km/h>                  drive the truck at that speed
enter|leave <a> <b>           two objects' colliders touch or part (triggers)
hit <a> <b>                   two objects collide
press|release <object>        hold or let go of a pedal
offline | online              the device's internet
screen                        what shows, and what was opened, shown and heard since the last print
prefs                         the saved PlayerPrefs
quit";

    /// <summary>
    /// Gives the minimum number of words after each command. Extra words are ignored, except by
    /// tap, which passes them on as method arguments, and by touch, which reads a third word as a y
    /// coordinate.
    /// </summary>
    static readonly Dictionary<string, int> Arguments = new Dictionary<string, int>
    {
        ["help"] = 0, ["tap"] = 2, ["click"] = 1, ["wait"] = 1, ["key"] = 1, ["touch"] = 1, ["drag"] = 2, ["scroll"] = 1, ["speed"] = 1,
        ["enter"] = 2, ["leave"] = 2, ["hit"] = 2, ["press"] = 1, ["release"] = 1, ["offline"] = 0, ["online"] = 0, ["screen"] = 0, ["prefs"] = 0, ["quit"] = 0,
    };

    readonly TextWriter output;

    public Session(TextWriter output)
    {
        this.output = output;
        // Splash is looked up by name, so the scene builders must be registered first. The two
        // frames then run before any command is read.
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Splash");
        Engine.Frame();
        Engine.Frame();
    }

    public void Do(params string[] lines)
    {
        // Splitting on spaces with empty entries removed means repeated spaces make no empty
        // words, and a blank line gives an empty array.
        foreach (string line in lines)
            Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }

    /// <summary>
    /// Checks run in order: blank and #-comment lines are skipped, then unknown commands and short
    /// argument lists are reported, and none of these runs a frame. Cases that break share the one
    /// Engine.Frame at the end. Cases that return either run their own frames (wait, touch, drag,
    /// scroll) or run none. Error paths inside a case also return, so a bad key or a missing truck,
    /// pedal or object costs no frame, while tap and click break and step a frame even when they
    /// fail.
    /// </summary>
    void Run(string[] w)
    {
        if (w.Length == 0 || w[0].StartsWith("#"))
            return;
        if (!Arguments.TryGetValue(w[0], out int needed))
        {
            output.WriteLine("unknown command " + w[0] + "; type help");
            return;
        }
        if (w.Length - 1 < needed)
        {
            output.WriteLine(w[0] + " needs " + needed + " argument(s); type help");
            return;
        }
        switch (w[0])
        {
            case "help":
                output.WriteLine(Help);
                return;
            case "tap":
                Tap(w);
                break;
            case "click":
                Click(w[1]);
                break;
            case "wait":
                // Number gives 0 for unparsable text, so "wait soon" runs Engine.Run(0).
                Engine.Run(Number(w[1]));
                return;
            case "key":
                // The generic Enum.TryParse used here is case-sensitive, so "space" is rejected
                // and "Space" is accepted.
                if (!Enum.TryParse(w[1], out KeyCode key))
                {
                    output.WriteLine("unknown key " + w[1]);
                    return;
                }
                Engine.keys.Add(key);
                break;
            case "touch":
                Touch(w);
                return;
            case "drag":
                Drag(Number(w[1]), Number(w[2]));
                return;
            case "scroll":
                Scroll(Number(w[1]));
                return;
            case "speed":
                // Only the controller that FindObjectOfType returns gets the new speed.
                RCC_CarControllerV3 truck = UnityEngine.Object.FindObjectOfType<RCC_CarControllerV3>();
                if (truck == null)
                {
                    output.WriteLine("no truck here");
                    return;
                }
                truck.speed = Number(w[1]);
                break;
            case "enter":
            case "leave":
            case "hit":
                // Find prints its own message for a missing object, so none is added here. Both
                // objects must be found before anything is passed to Engine.
                GameObject a = Find(w[1]), b = Find(w[2]);
                if (a == null || b == null)
                    return;
                if (w[0] == "enter")
                    Engine.Enter(a, b);
                else if (w[0] == "leave")
                    Engine.Exit(a, b);
                else
                    Engine.Collide(a, b);
                break;
            case "press":
            case "release":
                // A missing object prints Find's message and then "no pedal". Run sets the flag
                // and leaves it; only a release command here clears it again.
                RCC_UIController pedal = Find(w[1])?.GetComponent<RCC_UIController>();
                if (pedal == null)
                {
                    output.WriteLine("no pedal " + w[1]);
                    return;
                }
                pedal.pressing = w[0] == "press";
                break;
            case "offline":
            case "online":
                // "online" reports a local-network connection, and "offline" reports NotReachable.
                Application.internetReachability = w[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                return;
            case "screen":
                Screen();
                return;
            case "prefs":
                // Ordinal key order and invariant formatting keep the listing the same on any
                // machine; a float prints as 1.5, never 1,5.
                foreach (var p in Engine.Prefs.OrderBy(p => p.Key, StringComparer.Ordinal))
                    output.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
                return;
            case "quit":
                Engine.quit = true;
                return;
        }
        Engine.Frame();
    }

    /// <summary>
    /// Uses the invariant culture with NumberStyles.Float: "2.5" gives 2.5 and "1e2" gives 100.
    /// "1,5" is not allowed, since that style has no thousands separator, and like any unparsable
    /// text it gives 0 instead of an error.
    /// </summary>
    static float Number(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0;

    GameObject Find(string name, Func<GameObject, bool> fits = null)
    {
        // Every candidate with the exact name is tried before any "(Clone)" one, so a scene object
        // named "Pedal" wins over a spawned "Pedal(Clone)" wherever they sit in Engine.Live().
        // fits narrows each candidate, for example to objects carrying a Button.
        GameObject g = new[] { name, name + "(Clone)" }.Select(n => Engine.Live().FirstOrDefault(o => o.name == n && (fits == null || fits(o)))).FirstOrDefault(o => o != null);
        if (g == null)
            output.WriteLine("no active object named " + name);
        return g;
    }

    /// <summary>
    /// Words after the method name become the arguments, so "tap UIManager Purchase1000Complete"
    /// looks for a parameterless method of that name. Components are searched in GetComponents
    /// order, and the first type with a public method of that name and parameter count is used.
    /// GetMethods also lists inherited and static public methods, and the first overload with the
    /// right count is taken.
    /// </summary>
    void Tap(string[] w)
    {
        GameObject g = Find(w[1]);
        if (g == null)
            return;
        string[] args = w.Skip(3).ToArray();
        var call = g.GetComponents<MonoBehaviour>()
            .Select(b => (b, m: b.GetType().GetMethods().FirstOrDefault(m => m.Name == w[2] && m.GetParameters().Length == args.Length)))
            .FirstOrDefault(c => c.m != null);
        if (call.m == null)
        {
            output.WriteLine(w[1] + " has no public method " + w[2] + " taking " + args.Length + " argument(s)");
            return;
        }
        try
        {
            // Each word is converted to its parameter's type with the invariant culture, so "3"
            // becomes int 3 and "0.5" becomes float 0.5. A failed conversion throws directly,
            // while an exception thrown inside the method arrives wrapped by Invoke, hence the
            // unwrap below.
            call.m.Invoke(call.b, call.m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
        }
        catch (Exception e)
        {
            output.WriteLine("error: " + ((e as TargetInvocationException)?.InnerException ?? e).Message);
        }
    }

    void Click(string name)
    {
        // The filter skips same-named objects without a Button, so a Button on a later object of
        // that name is still reached.
        Button button = Find(name, g => g.GetComponent<Button>() != null)?.GetComponent<Button>();
        // A button that is not interactable is refused, matching how a Unity Button ignores clicks
        // then. Otherwise onClick runs its listeners at once, and Run then steps one frame.
        if (button == null)
            output.WriteLine("no button " + name);
        else if (!button.interactable)
            output.WriteLine(name + " is not interactable");
        else
            button.onClick.Invoke();
    }

    void Touch(string[] w)
    {
        Vector3 point;
        // Three words mean screen coordinates, so "touch 100 200" taps there, while "touch 100"
        // looks for an object named "100".
        if (w.Length == 3)
            point = new Vector3(Number(w[1]), Number(w[2]), 1);
        else
        {
            GameObject g = Find(w[1], o => o.GetComponent<Collider>() != null);
            if (g == null)
                return;
            // The object's position is projected through Camera.main. A z of 0 or less means the
            // object is behind the camera, and x and y must fall on the 1280×720 screen whose
            // middle Drag also uses.
            point = Camera.main.WorldToScreenPoint(g.transform.position);
            if (point.z <= 0 || point.x < 0 || point.x > 1280 || point.y < 0 || point.y > 720)
            {
                output.WriteLine(w[1] + " is not in view");
                return;
            }
        }
        // Began and Ended each get their own frame. The touches are emptied afterwards, so later
        // frames see no finger.
        Finger(TouchPhase.Began, point, Vector3.zero);
        Finger(TouchPhase.Ended, point, Vector3.zero);
        Engine.touches = new UnityEngine.Touch[0];
    }

    static void Finger(TouchPhase phase, Vector3 at, Vector3 delta)
    {
        // Replaces the whole touch list rather than adding to it, so there is only ever one
        // finger, and then runs one frame with it.
        Engine.touches = new[] { new UnityEngine.Touch { phase = phase, position = at, deltaPosition = delta } };
        Engine.Frame();
    }

    /// <summary>
    /// One Began frame, 30 Moved frames and one Ended frame make 32 frames, about half a second at
    /// 60 a second. For example, "drag 300 0" moves 10 pixels a frame from (640, 360) to (940,
    /// 360), and each Moved touch reports that 10-pixel step as its delta.
    /// </summary>
    static void Drag(float dx, float dy)
    {
        var at = new Vector3(640, 360, 0);
        var step = new Vector3(dx / 30, dy / 30, 0);
        Finger(TouchPhase.Began, at, Vector3.zero);
        for (int i = 0; i < 30; i++)
            Finger(TouchPhase.Moved, at += step, step);
        Finger(TouchPhase.Ended, at, Vector3.zero);
        Engine.touches = new UnityEngine.Touch[0];
    }

    /// <summary>
    /// The carousel content is moved directly in ten equal steps, one frame each, between
    /// Scrolling(true) and Scrolling(false). One more frame runs after the release; "scroll -350"
    /// shifts anchoredPosition.x by -35 a frame.
    /// </summary>
    void Scroll(float dx)
    {
        SnapScrolling carousel = SnapScrolling.instance;
        // A non-null instance is not enough: its object must also be active in the hierarchy.
        if (carousel == null || !carousel.gameObject.activeInHierarchy)
        {
            output.WriteLine("no level carousel on screen");
            return;
        }
        RectTransform content = carousel.GetComponent<RectTransform>();
        carousel.Scrolling(true);
        for (int i = 0; i < 10; i++)
        {
            content.anchoredPosition = new Vector2(content.anchoredPosition.x + dx / 10, content.anchoredPosition.y);
            Engine.Frame();
        }
        carousel.Scrolling(false);
        Engine.Frame();
    }

    void Screen()
    {
        // A timeScale of 0 is reported as paused.
        output.WriteLine("scene " + Engine.scene + (Time.timeScale == 0 ? " (paused)" : ""));
        // A root is printed only when it is active and a Text sits somewhere below it. Tree counts
        // inactive descendants too, but Print itself walks only active children.
        foreach (GameObject root in Engine.Roots().Where(r => r.activeSelf && Tree(r).Any(g => g.GetComponent<Text>() != null)))
            Print(root, 0);
        if (SnapScrolling.instance != null && SnapScrolling.instance.gameObject.activeInHierarchy)
            output.WriteLine("carousel centred on level " + (SnapScrolling.instance.SelectedButtonID + 1));
        // These are the names "touch <object>" accepts, since that command also requires a
        // Collider.
        output.WriteLine("touchable: " + string.Join(", ", Engine.Live().Where(g => g.GetComponent<Collider>() != null).Select(g => g.name)));
        if (ArrowIndication.Instance != null && ArrowIndication.Instance.targetOBJ != null)
            output.WriteLine("arrow points at " + ArrowIndication.Instance.targetOBJ.name);
        if (RCC_Camera.Instance != null)
            output.WriteLine($"camera distance {RCC_Camera.Instance.TPSDistance} height {RCC_Camera.Instance.TPSHeight} pitch {RCC_Camera.Instance.TPSPitchAngle}");
        if (Engine.labels.Count > 0)
            output.WriteLine("labels: " + string.Join(", ", Engine.labels));
        output.WriteLine("banners: " + string.Join(", ", BannerView.Showing.Select(p => p.ToString()).DefaultIfEmpty("none")));
        // Entries that begin "clip " are left out of the line but cleared with the rest, so each
        // print shows only what happened since the last one. Labels are printed but not cleared
        // here.
        output.WriteLine("since last print: " + string.Join(", ", Engine.events.Where(e => !e.StartsWith("clip ")).DefaultIfEmpty("nothing")));
        Engine.events.Clear();
    }

    /// <summary>
    /// Depth-first, parent before children, inactive children included.
    /// </summary>
    static IEnumerable<GameObject> Tree(GameObject g) => new[] { g }.Concat(g.transform.Cast<Transform>().SelectMany(k => Tree(k.gameObject)));

    /// <summary>
    /// Each Behaviour adds at most one fragment, and every fragment starts with a space. A Text
    /// adds its text in quotes, an Image its fill to two places (0.5 prints " fill 0.50"), a
    /// RawImage its texture name in brackets (" []" if it has none), and a Button a note only when
    /// it is not interactable.
    /// </summary>
    static string Content(GameObject g) => string.Concat(g.GetComponents<Behaviour>().Select(b =>
        b is Text t ? " \"" + t.text + "\"" :
        b is Image i ? " fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) :
        b is RawImage r ? " [" + r.texture?.name + "]" :
        b is Button button && !button.interactable ? " (not interactable)" : ""));

    /// <summary>
    /// Lists only children that are active themselves. An active child under an inactive parent is
    /// never reached, because the parent is skipped first.
    /// </summary>
    static Transform[] Kids(GameObject g) => g.transform.Cast<Transform>().Where(k => k.gameObject.activeSelf).ToArray();

    void Print(GameObject g, int depth)
    {
        string line = new string(' ', depth * 2) + g.name + Content(g);
        // A button shows its children on its own line, as the level buttons do.
        if (g.GetComponent<Button>() != null)
        {
            // Only active children are appended, and they are not descended into, so a level
            // button prints as one line: its name followed by its number, lock and star images.
            output.WriteLine(line + string.Concat(Kids(g).Select(k => ", " + k.name + Content(k.gameObject))));
            return;
        }
        output.WriteLine(line);
        // Leaves that show the same, such as a row of locks, share one line.
        foreach (var same in Kids(g).GroupBy(k => k.childCount == 0 && k.GetComponent<Button>() == null && Content(k.gameObject) != "" ? Content(k.gameObject) : k.GetHashCode().ToString()))
        {
            // Childless, non-button children with equal non-empty content share that content as
            // their key. Every other child is keyed by its hash code, which normally leaves it
            // alone. Content always starts with a space, so the two kinds of key cannot mix.
            // Thirty locks with the same texture thus print as "Lock1, Lock2, … [Lock]" on one
            // line.
            if (same.Count() > 1)
                output.WriteLine(new string(' ', depth * 2 + 2) + string.Join(", ", same.Select(k => k.name)) + same.Key);
            else
                Print(same.First().gameObject, depth + 1);
        }
    }
}
