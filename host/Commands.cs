/*
 * Runs the game without a player by executing text command lines: Execute splits each line into a
 * command word and the rest, dispatches it, and writes every result or error to the TextWriter
 * given at construction. Time moves only through EngineLoop.Step in fixed 1/60 s frames, either
 * once in StartGame or repeatedly in Wait. StartGame registers the scene builder, loads LoginScene
 * and steps one frame so its objects exist before later commands look them up. Objects are found
 * by walking EngineLoop.Roots, by a slash path of names (FindPath) or by a component's simple type
 * name (FindActiveComponent). The call command invokes a method through reflection, with arguments
 * split by SplitArgs and converted by TryParse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

// The host's commands: what the player does (taps, typing, waiting) and what the host shows of the screen.
public class Commands
{
    /// <summary>
    /// One frame at 60 frames per second; Wait turns seconds into a whole number of frames of this
    /// length.
    /// </summary>
    public const float FRAME_TIME = 1f / 60f;

    /// <summary>
    /// Receives every line the commands print, including listings, lookup failures and "unknown
    /// command".
    /// </summary>
    private readonly TextWriter m_pOut;

    public Commands(TextWriter output)
    {
        m_pOut = output;
    }

    // Loads the first scene the way the app starts, and runs the frame that builds it.
    public static void StartGame()
    {
        // The builder is registered before the load so it is in place when the step below runs the
        // frame that builds the scene.
        EngineLoop.SceneBuilder = Scenes.Build;
        SceneManager.LoadScene("LoginScene");
        EngineLoop.Step(FRAME_TIME);
    }

    // Runs one command line; false once the game has quit.
    public bool Execute(string line)
    {
        line = line.Trim();
        // Checked after trimming, so blank lines and lines whose first non-space character is # do
        // nothing, but they still report whether the game has quit.
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return !Application.isQuit;
        }
        // The command is everything before the first space, and the rest is trimmed; for example
        // "wait  0.5" gives command "wait" and rest "0.5".
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "wait":
                // Invariant culture makes "0.5" parse the same in every locale; an empty or
                // non-numeric value throws out of Execute.
                Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "call":
                Call(rest);
                break;
            case "input":
                Input(rest);
                break;
            case "toggle":
                Toggle(rest);
                break;
            case "show":
                Show(rest);
                break;
            case "prefs":
                // Prints each stored preference as "key = value", in the enumeration order of
                // PlayerPrefs.All.
                foreach (KeyValuePair<string, string> pair in PlayerPrefs.All)
                {
                    m_pOut.WriteLine(pair.Key + " = " + pair.Value);
                }
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                m_pOut.WriteLine("unknown command: " + command);
                break;
        }
        // The caller keeps feeding lines while this is true.
        return !Application.isQuit;
    }

    public void Wait(float seconds)
    {
        // Rounds to the nearest frame count: 0.5 s gives 0.5 / (1/60) = 30 frames, 0.01 s gives
        // 0.6, rounded to 1, and 0.005 s gives 0.3, rounded to 0, so nothing runs. The loop also
        // stops as soon as the game quits.
        int frames = (int)Math.Round(seconds / FRAME_TIME);
        for (int i = 0; i < frames && !Application.isQuit; i++)
        {
            EngineLoop.Step(FRAME_TIME);
        }
    }

    // call TYPE.METHOD [ARG ...]: the method of the first active component of TYPE, as a tapped button calls it.
    private void Call(string rest)
    {
        // Quoted words may hold spaces. The rest must contain at least the target word, because
        // words[0] is read unchecked.
        List<string> words = SplitArgs(rest);
        string target = words[0];
        // The last dot splits the target into type and method, so "A.B" gives type "A" and method
        // "B". A target with no dot makes dot -1, and Substring throws.
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot);
        string methodName = target.Substring(dot + 1);
        // Matched by simple type name only; see FindActiveComponent.
        Component component = FindActiveComponent(typeName);
        if (component == null)
        {
            m_pOut.WriteLine("no active " + typeName);
            return;
        }
        List<string> args = words.GetRange(1, words.Count - 1);
        // Public and private instance methods are tried in reflection order, and the first one
        // whose parameters accept every argument is invoked.
        foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            ParameterInfo[] parameters = method.GetParameters();
            // A method with fewer parameters than arguments can never match. A method with more
            // parameters can still match if the extra trailing ones have defaults.
            if (method.Name != methodName || parameters.Length < args.Count)
            {
                continue;
            }
            object[] values = new object[parameters.Length];
            bool isMatch = true;
            // Each argument is converted to its parameter's type, and trailing parameters with no
            // argument take their default. For example, M(int a, bool b = true) called with "3"
            // gets {3, true}. Any failed conversion or missing required parameter drops this
            // overload.
            for (int i = 0; i < parameters.Length && isMatch; i++)
            {
                if (i < args.Count)
                {
                    isMatch = TryParse(args[i], parameters[i].ParameterType, out values[i]);
                }
                else if (parameters[i].HasDefaultValue)
                {
                    values[i] = parameters[i].DefaultValue;
                }
                else
                {
                    isMatch = false;
                }
            }
            if (isMatch)
            {
                try
                {
                    // An exception thrown inside the method arrives wrapped in
                    // TargetInvocationException; its inner exception is printed and the host keeps
                    // running.
                    method.Invoke(component, values);
                }
                catch (TargetInvocationException e)
                {
                    m_pOut.WriteLine("exception: " + e.InnerException);
                }
                // Returns after the first matching method even if it threw, so later overloads are
                // never tried.
                return;
            }
        }
        // Reached only when no method of that name accepted both the argument count and the
        // argument types.
        m_pOut.WriteLine("no method " + target + " taking " + args.Count + " argument(s)");
    }

    // input PATH TEXT: types TEXT into the UIInput at PATH.
    private void Input(string rest)
    {
        // Only the path stops at the first space; the text keeps its spaces. For example, "input
        // UIRoot/CouponPanel/Input ab cd" types "ab cd". With no text the value is set to an empty
        // string.
        int space = rest.IndexOf(' ');
        string path = space < 0 ? rest : rest.Substring(0, space);
        string text = space < 0 ? string.Empty : rest.Substring(space + 1);
        Transform target = FindPath(path);
        UIInput input = target == null ? null : target.GetComponent<UIInput>();
        if (input == null)
        {
            m_pOut.WriteLine("no input at " + path);
            return;
        }
        input.value = text;
    }

    // toggle PATH on|off
    private void Toggle(string rest)
    {
        // Anything but exactly "on" as the second word, including no second word, turns the toggle
        // off.
        string[] words = rest.Split(' ');
        Transform target = FindPath(words[0]);
        UIToggle toggle = target == null ? null : target.GetComponent<UIToggle>();
        if (toggle == null)
        {
            m_pOut.WriteLine("no toggle at " + words[0]);
            return;
        }
        toggle.value = words.Length > 1 && words[1] == "on";
    }

    // show [PATH]: the active objects as an indented tree with what their widgets show.
    public void Show(string path)
    {
        // An empty path prints the tree of every root, in EngineLoop.Roots order.
        if (path.Length == 0)
        {
            foreach (GameObject root in EngineLoop.Roots)
            {
                ShowTree(root.transform, 0);
            }
            return;
        }
        Transform target = FindPath(path);
        // FindPath can return inactive objects, so activeness in the hierarchy, including every
        // parent, is checked here.
        if (target == null || !target.gameObject.activeInHierarchy)
        {
            m_pOut.WriteLine("nothing active at " + path);
            return;
        }
        ShowTree(target, 0);
    }

    private void ShowTree(Transform t, int depth)
    {
        // activeSelf is enough because children are only reached through an active parent. An
        // inactive node hides its whole subtree, and for the root calls in Show an inactive root
        // prints nothing.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        StringBuilder line = new StringBuilder();
        // Two spaces of indent per depth level: a child of a root starts with 2 spaces, a
        // grandchild with 4.
        line.Append(' ', depth * 2).Append(t.gameObject.name);
        UILabel label = t.GetComponent<UILabel>();
        if (label != null)
        {
            // Newlines in label text are written as \n so each object stays on one output line; a
            // null text prints as empty quotes.
            line.Append(" label=\"").Append((label.text ?? string.Empty).Replace("\n", "\\n")).Append('"');
        }
        UISprite sprite = t.GetComponent<UISprite>();
        if (sprite != null)
        {
            line.Append(" sprite=").Append(sprite.spriteName);
        }
        UIToggle toggle = t.GetComponent<UIToggle>();
        if (toggle != null)
        {
            line.Append(" toggle=").Append(toggle.value ? "on" : "off");
        }
        UIInput input = t.GetComponent<UIInput>();
        if (input != null)
        {
            line.Append(" input=\"").Append(input.value).Append('"');
        }
        m_pOut.WriteLine(line.ToString());
        // Depth first, children in sibling order.
        for (int i = 0; i < t.childCount; i++)
        {
            ShowTree(t.GetChild(i), depth + 1);
        }
    }

    // A path of object names from a root, as Transform.Find takes it.
    public static Transform FindPath(string path)
    {
        // Splits at the first slash only. "UIRoot/BasicPanel/Goods" looks for a root named
        // "UIRoot" and passes "BasicPanel/Goods" to Transform.Find. If several roots share a name,
        // the first one where the rest resolves wins. Transform.Find also reaches inactive
        // children.
        string[] parts = path.Split(new[] { '/' }, 2);
        foreach (GameObject root in EngineLoop.Roots)
        {
            if (root.name != parts[0])
            {
                continue;
            }
            Transform found = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// GetComponentsInChildren without includeInactive skips components on inactive objects, which
    /// is what makes the result an active one. The first match wins, in root order and then
    /// hierarchy order, and only the type's simple Name is compared, without a namespace.
    /// </summary>
    private static Component FindActiveComponent(string typeName)
    {
        foreach (GameObject root in EngineLoop.Roots)
        {
            foreach (Component component in root.GetComponentsInChildren<Component>())
            {
                if (component.GetType().Name == typeName)
                {
                    return component;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Converts one call argument. Strings pass through; enums are parsed by name or number through
    /// Enum.Parse; int, long, float, double and bool go through Convert with invariant culture, so
    /// "1.5" and "True" work. Other parameter types, or any conversion exception, return false so
    /// Call moves on to the next overload.
    /// </summary>
    private static bool TryParse(string text, Type type, out object value)
    {
        value = null;
        try
        {
            if (type == typeof(string))
            {
                value = text;
            }
            else if (type.IsEnum)
            {
                value = Enum.Parse(type, text);
            }
            else if (type == typeof(int) || type == typeof(long) || type == typeof(float) || type == typeof(double) || type == typeof(bool))
            {
                value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            else
            {
                return false;
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Splits on spaces outside double quotes and drops the quote characters. For example, X.Y "a
    /// b" 3 gives ["X.Y", "a b", "3"]. Repeated spaces make no empty words, but "" makes an empty
    /// word because hasWord is set. An unclosed quote keeps the rest of the line as one word.
    /// </summary>
    private static List<string> SplitArgs(string text)
    {
        List<string> words = new List<string>();
        StringBuilder word = new StringBuilder();
        bool isQuoted = false;
        bool hasWord = false;
        foreach (char c in text)
        {
            if (c == '"')
            {
                isQuoted = !isQuoted;
                hasWord = true;
            }
            else if (c == ' ' && !isQuoted)
            {
                if (hasWord)
                {
                    words.Add(word.ToString());
                    word.Clear();
                    hasWord = false;
                }
            }
            else
            {
                word.Append(c);
                hasWord = true;
            }
        }
        if (hasWord)
        {
            words.Add(word.ToString());
        }
        return words;
    }
}
