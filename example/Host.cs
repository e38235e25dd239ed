// The typed commands: turns each line into what the finger, the NGUI buttons and the physics engine would deliver.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs typed commands against the loaded scene. Each handler signals bad input by throwing, and
/// Execute catches and prints it, so one bad line never stops the input loop.
/// </summary>
public class Host
{
    readonly TextWriter output;
    /// <summary>
    /// Keys are matched exactly and case-sensitively. Each action receives the whole word array
    /// with the command word at index 0, so its own arguments start at index 1.
    /// </summary>
    readonly Dictionary<string, Action<string[]>> commands;

    public Host(TextWriter output = null)
    {
        this.output = output ?? Console.Out;
        commands = new Dictionary<string, Action<string[]>>
        {
            ["wait"] = a => Engine.Run(Number(Arg(a, 1))),
            ["tap"] = Tap,
            ["swipe"] = a => Swipe(Number(Arg(a, 1))),
            ["uidrag"] = a => { Find(Arg(a, 1)).SendMessage("OnDrag", new Vector2(Number(Arg(a, 2)), 0)); Engine.Frame(); },
            ["hit"] = a => Contact(Arg(a, 1), "OnCollisionEnter", false),
            ["leave"] = a => Contact(Arg(a, 1), "OnCollisionExit", false),
            ["enter"] = a => Contact(Arg(a, 1), "OnTriggerEnter", true),
            ["exit"] = a => Contact(Arg(a, 1), "OnTriggerExit", true),
            ["show"] = a => Show(),
        };
    }

    /// <summary>
    /// Lines run strictly in input order until ReadLine returns null at end of input; failures
    /// inside a line are already handled by Execute.
    /// </summary>
    public void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null) Execute(line);
    }

    public void Execute(string line)
    {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps,
        // so "tap   Btn  OnClick" gives exactly three words.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word begins with # are skipped without output.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        try
        {
            if (!commands.TryGetValue(words[0], out Action<string[]> command)) throw new ArgumentException("unknown command");
            command(words);
        }
        catch (Exception e)
        {
            // Tap calls scripts through MethodInfo.Invoke, which wraps their exceptions;
            // unwrapping prints the script's own message instead of the wrapper's.
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            output.WriteLine("error: " + line.Trim() + ": " + e.Message);
        }
    }

    /// <summary>
    /// An index past the end gives "missing argument", e.g. a bare "wait" fails here before any
    /// frame runs.
    /// </summary>
    static string Arg(string[] words, int i) => i < words.Length ? words[i] : throw new ArgumentException("missing argument");

    /// <summary>
    /// Parsing with the invariant culture means "0.5" reads the same in every locale; bad text
    /// throws FormatException, which Execute reports.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Find(string spec)
    {
        // A spec "Name:n" selects the n-th match counting from zero, so "Btn:1" is the second
        // active Btn; without ":n" the first match is used.
        string[] parts = spec.Split(':');
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        // Only objects active in the hierarchy count, so anything under an inactive parent cannot
        // be found. ElementAtOrDefault returns null past the last match, which becomes the error
        // below.
        GameObject found = Engine.AllGameObjects().Where(g => g.activeInHierarchy && g.name == parts[0]).ElementAtOrDefault(n);
        return found ?? throw new ArgumentException("no active object " + spec);
    }

    static void Tap(string[] words)
    {
        GameObject target = Find(Arg(words, 1));
        string method = Arg(words, 2);
        string[] args = words.Skip(3).ToArray();
        // Scripts are tried in GetComponents order, and the first one with a fitting method wins;
        // the others are not called.
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            // A method fits when it can hold every given argument and all its required parameters
            // are supplied. For example, Buy(int id, int count = 1) fits one or two arguments, but
            // not zero or three.
            MethodInfo m = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x =>
                x.Name == method && x.GetParameters().Length >= args.Length && x.GetParameters().Count(p => !p.IsOptional) <= args.Length);
            if (m == null) continue;
            // Missing trailing arguments take the parameter's declared default value.
            object[] values = m.GetParameters().Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            m.Invoke(script, values);
            // One frame is run after the call so that the effects of the click are processed
            // before the next command.
            Engine.Frame();
            return;
        }
        throw new ArgumentException("no public method " + method + " taking " + args.Length + " arguments on " + words[1]);
    }

    /// <summary>
    /// Strings are passed through unchanged, enums are read by name ignoring case, and anything
    /// else goes through ChangeType. For example, "3" becomes an int 3 and "true" becomes a bool.
    /// </summary>
    static object Convert(string s, Type type) =>
        type == typeof(string) ? s : type.IsEnum ? Enum.Parse(type, s, true) : System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);

    /// <summary>
    /// The touch starts at (500,500), moves right by dx in six equal steps, then ends, running one
    /// frame per step: eight frames in all. For dx = 300, the moves land at x = 550, 600, …, 800,
    /// and the touch ends at 800.
    /// </summary>
    static void Swipe(float dx)
    {
        Vector2 start = new Vector2(500, 500);
        Touch(start, TouchPhase.Began);
        for (int i = 1; i <= 6; i++) Touch(start + new Vector2(dx * i / 6, 0), TouchPhase.Moved);
        Touch(start + new Vector2(dx, 0), TouchPhase.Ended);
        // The final call passes no touches, ending the gesture after the Ended frame.
        Input.SetTouches();
    }

    /// <summary>
    /// Each touch state gets its own frame, so scripts see Began, every Moved step and Ended in
    /// separate updates.
    /// </summary>
    static void Touch(Vector2 position, TouchPhase phase)
    {
        Input.SetTouches(new Touch { position = position, phase = phase });
        Engine.Frame();
    }

    /// <summary>
    /// Delivers a physics message to the player from the active object with the given tag that is
    /// nearest the player. Collisions get a Collision wrapping that object; triggers get its
    /// Collider.
    /// </summary>
    static void Contact(string tag, string message, bool trigger)
    {
        PlayerController player = PlayerController.Instance;
        // A player exists only once the game scene is built, so these commands fail while only the
        // UI scene is loaded.
        if (player == null) throw new InvalidOperationException("no player");
        Vector3 at = player.transform.position;
        // OrderBy is a stable sort, so objects at equal distances keep the order in which
        // FindGameObjectsWithTag returned them.
        GameObject other = GameObject.FindGameObjectsWithTag(tag).Where(g => g.activeInHierarchy)
            .OrderBy(g => Vector3.Distance(g.transform.position, at)).FirstOrDefault();
        if (other == null) throw new ArgumentException("no active object tagged " + tag);
        object arg = new Collision(other);
        if (trigger)
        {
            Collider collider = other.GetComponent<Collider>();
            // If the object has no Collider, a BoxCollider is added and stays on that object for
            // later commands.
            arg = collider != null ? collider : other.AddComponent<BoxCollider>();
        }
        player.gameObject.SendMessage(message, arg);
        Engine.Frame();
    }

    void Show()
    {
        foreach (Transform panel in GameObject.Find("UIRoot").transform)
        {
            // activeSelf is checked here, so only panels that are switched on themselves are
            // printed.
            if (!panel.gameObject.activeSelf) continue;
            output.WriteLine(panel.name);
            // Prints each label as an indented "name: text" line under its panel's name.
            foreach (UILabel label in panel.GetComponentsInChildren<UILabel>())
                output.WriteLine("  " + label.name + ": " + label.text);
        }
    }
}
