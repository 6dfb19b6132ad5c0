// The host's part of the Unity player, and nothing more: it creates the root object with
// CSharpRoot (as the scene "LoadRes" would), runs frames and turns command lines into input.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class GamePlayer
{
    /// <summary>The object a `press` holds until its `release`; a `drag` on it moves within that hold.</summary>
    private static GameObject held;

    /// <summary>Points WWW_ROOT at stubs/cdn when it is unset, and starts the game.</summary>
    public static GameObject Start()
    {
        // WWW_ROOT is left alone when it already has a value; only an unset or empty one is filled
        // in, first from the working directory's chain and then from the program's base directory.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WWW_ROOT")))
        {
            string cdn = FindUp(Directory.GetCurrentDirectory()) ?? FindUp(AppContext.BaseDirectory);
            if (cdn != null)
            {
                Environment.SetEnvironmentVariable("WWW_ROOT", cdn);
            }
        }
        Application.LoadLevel("LoadRes");
        GameObject root = new GameObject("CSharpRoot");
        root.AddComponent<CSharpRoot>();
        return root;
    }

    /// <summary>
    /// Walks from dir up through each parent to the file system root and answers the nearest
    /// stubs/cdn that exists, or null; from a/b/c with a/stubs/cdn present it returns a/stubs/cdn.
    /// </summary>
    private static string FindUp(string dir)
    {
        for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
        {
            string cdn = Path.Combine(d.FullName, "stubs", "cdn");
            if (Directory.Exists(cdn))
            {
                return cdn;
            }
        }
        return null;
    }

    /// <summary>Runs one command line; false once the game has quit.</summary>
    public static bool Execute(string line, TextWriter output)
    {
        // Words are split on single spaces, so rest is all text after the first word and one
        // space, keeping any spaces inside a path: "click UI Root/a b" gives rest "UI Root/a b".
        string[] words = line.Trim().Split(' ');
        string rest = line.Trim().Length > words[0].Length ? line.Trim().Substring(words[0].Length + 1) : string.Empty;
        switch (words[0])
        {
            // A blank line splits into one empty word and does nothing.
            case "":
                return true;
            case "wait":
                // Seconds become whole frames, rounded: at a step of 0.25, "wait 1" runs 4 frames;
                // the loop stops early once the game quits, and the invariant culture makes "0.5"
                // parse with a dot everywhere.
                int frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / EngineLoop.FrameStep);
                for (int i = 0; i < frames && !Application.isQuitting; i++)
                {
                    EngineLoop.Frame();
                }
                break;
            case "click":
                Send(rest, output, "OnClick", null);
                break;
            case "press":
            case "release":
                // press remembers its object even when Touch then refuses it; release clears it
                // whatever path it names.
                held = words[0] == "press" ? Find(rest) : null;
                Send(rest, output, "OnPress", words[0] == "press");
                break;
            case "drag":
                // The path is rest without its last two words and their two spaces: "UI Root/list
                // 0 -20" has length 18, and taking 3, 1 and 2 leaves 12, "UI Root/list".
                string path = rest.Substring(0, rest.Length - words[words.Length - 1].Length - words[words.Length - 2].Length - 2);
                Vector2 delta = new Vector2(float.Parse(words[words.Length - 2], CultureInfo.InvariantCulture), float.Parse(words[words.Length - 1], CultureInfo.InvariantCulture));
                GameObject target = Touch(path, output);
                if (target == null)
                {
                    break;
                }
                // A drag on an object not held by a press gets its own press before and release
                // after, so a bare drag acts as a whole touch; on the held object the press
                // already sent stays in force.
                if (target != held)
                {
                    target.SendMessage("OnPress", true);
                }
                // The pointer moves by delta before OnDrag is sent.
                Input.mousePosition += (Vector3)delta;
                target.SendMessage("OnDrag", delta);
                if (target != held)
                {
                    target.SendMessage("OnPress", false);
                }
                EngineLoop.Frame();
                break;
            case "key":
                EngineLoop.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
                EngineLoop.Frame();
                break;
            case "show":
                Show(rest, output);
                break;
            case "quit":
                Quit();
                return false;
            default:
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
        // Frames run by any command may have quit the game, so this check ends the session the
        // same way as quit.
        if (Application.isQuitting)
        {
            Quit();
            return false;
        }
        return true;
    }

    public static void Quit()
    {
        EngineLoop.Quit();
        Console.WriteLine("quit");
    }

    /// <summary>
    /// Nothing is sent and no frame runs when Touch refuses the path; otherwise one frame follows
    /// the message.
    /// </summary>
    private static void Send(string path, TextWriter output, string message, object arg)
    {
        GameObject target = Touch(path, output);
        if (target == null)
        {
            return;
        }
        target.SendMessage(message, arg);
        EngineLoop.Frame();
    }

    /// <summary>The object at the path if a touch reaches it: as NGUI's camera, not one whose BoxCollider is off.</summary>
    private static GameObject Touch(string path, TextWriter output)
    {
        GameObject target = Find(path);
        BoxCollider collider = target == null ? null : target.GetComponent<BoxCollider>();
        // An object with no BoxCollider counts as reachable; only a present, disabled one blocks
        // it.
        if (target == null || (collider != null && !collider.enabled))
        {
            output.WriteLine((target == null ? "not found: " : "collider off: ") + path);
            return null;
        }
        return target;
    }

    /// <summary>The active object at a path from the scene root ("UI Root/a/b").</summary>
    public static GameObject Find(string path)
    {
        // The leading slash limits the search to paths that start at a root object.
        return GameObject.Find("/" + path);
    }

    public static void Show(string path, TextWriter output)
    {
        if (path.Length > 0)
        {
            GameObject target = Find(path);
            if (target == null)
            {
                output.WriteLine("not found: " + path);
                return;
            }
            Show(target, 0, output);
            return;
        }
        // With no path, every active root in EngineLoop.Roots is printed with its tree.
        foreach (GameObject root in EngineLoop.Roots)
        {
            if (root.activeSelf)
            {
                Show(root, 0, output);
            }
        }
    }

    private static void Show(GameObject go, int depth, TextWriter output)
    {
        // Two spaces of indent per level of depth.
        StringBuilder line = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
        foreach (Component c in go.GetComponents<Component>())
        {
            // The Transform and disabled behaviours are left out of the list.
            if (c is Transform || (c is Behaviour b && !b.enabled))
            {
                continue;
            }
            line.Append(" [").Append(c.GetType().Name).Append(']');
            if (c is UILabel label)
            {
                // Newlines in label text are written as \n so each object stays on one output
                // line.
                line.Append(" text=\"").Append(label.text.Replace("\n", "\\n")).Append('"');
            }
            if (c is UISprite sprite)
            {
                line.Append(" sprite=").Append(sprite.spriteName);
            }
        }
        if (go.transform.localPosition != Vector3.zero)
        {
            line.Append(" pos=").Append(go.transform.localPosition);
        }
        output.WriteLine(line);
        // Inactive children are skipped with their whole subtree.
        foreach (Transform child in go.transform)
        {
            if (child.gameObject.activeSelf)
            {
                Show(child.gameObject, depth + 1, output);
            }
        }
    }
}
