// The start: the engine's part and nothing more. It loads the data file, builds the scene, then
// reads commands from standard input, one a line: frames, click/down/up, type, focus, scroll,
// send and show (see the README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Scene.Load runs before Scene.Build, so the player fields, stored prefs and server tables
        // are already set when the objects are built. With no argument, the data file is data.json
        // beside the program.
        Scene.Load(File.ReadAllText(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "data.json")));
        Scene.Build();
        string line;
        // ReadLine gives null at the end of input, so a piped file of commands runs line by line
        // and the program then exits.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// One command; an error in the game's code is printed, as the engine logs it, and the run goes
    /// on.
    /// </summary>
    public static void Run(string line)
    {
        // At most three words: the command, the path, and the rest of the line kept whole, so
        // "type Search hello world" gives the text "hello world".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // A blank line or a lone word does nothing and is not echoed.
        if (words.Length < 2)
        {
            return;
        }
        // The trimmed command is echoed first, so anything it prints appears under it.
        Console.WriteLine("> " + line.Trim());
        try
        {
            Run(words[0], words[1], words.Length > 2 ? words[2] : string.Empty);
        }
        catch (Exception e)
        {
            // The whole exception is printed, stack trace included, and the loop in Main reads the
            // next line.
            Console.WriteLine("error: " + e);
        }
    }

    private static void Run(string command, string path, string rest)
    {
        if (command == "frames")
        {
            // Here the second word is a count: "frames 3" runs Engine.Frame three times, and zero
            // or a negative runs none. A word that is not a number throws and is reported by Run
            // above.
            for (int i = int.Parse(path); i > 0; i--)
            {
                Engine.Frame();
            }
            return;
        }
        // Only "show /" lists every root; show with any other path prints that one object and its
        // subtree.
        if (command == "show" && path == "/")
        {
            Engine.Roots().ForEach(root => Show(root, string.Empty));
            return;
        }
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            Console.WriteLine("no object " + path);
            return;
        }
        // Each case takes a component from the found object. When the object has no such
        // component, GetComponent gives null and the call throws, which Run above prints.
        switch (command)
        {
            case "click":
                go.GetComponent<tk2dUIItem>().SimulateClick();
                break;
            case "down":
                go.GetComponent<tk2dUIItem>().SimulateDown();
                break;
            case "up":
                go.GetComponent<tk2dUIItem>().SimulateUp();
                break;
            case "type":
                go.GetComponent<tk2dUITextInput>().Text = rest;
                break;
            case "focus":
                // Only the word "on" gives focus; "off", any other word or none takes it away.
                go.GetComponent<tk2dUITextInput>().IsFocus = rest == "on";
                break;
            case "scroll":
                // The invariant culture makes "0.5" parse the same on any machine. A scrollbar on
                // the object is set if there is one; only an object without one has its scrollable
                // area set.
                float value = float.Parse(rest, CultureInfo.InvariantCulture);
                tk2dUIScrollbar bar = go.GetComponent<tk2dUIScrollbar>();
                if (bar != null)
                {
                    bar.Value = value;
                }
                else
                {
                    go.GetComponent<tk2dUIScrollableArea>().Value = value;
                }
                break;
            case "send":
                // The rest splits once: the method name, then the remainder as one string
                // argument. So "send Dialog Show a b" calls Show with "a b", and with no remainder
                // null is passed.
                string[] message = rest.Split(' ', 2);
                go.SendMessage(message[0], message.Length > 1 ? message[1] : null);
                break;
            case "show":
                Show(go, string.Empty);
                break;
            default:
                Console.WriteLine("unknown command " + command);
                break;
        }
    }

    /// <summary>
    /// An object and its children, a line each: inactive, local position, texts, sprite names,
    /// colour alpha, sliced dimensions, renderer off, dialog state.
    /// </summary>
    private static void Show(GameObject go, string indent)
    {
        // Parts after the name are added only where the object differs from the plain default, so
        // a bare line is just the indented name.
        var parts = new List<string> { indent + go.name };
        if (!go.activeSelf)
        {
            parts.Add("(inactive)");
        }
        Vector3 position = go.transform.localPosition;
        // The position is printed only when some axis is not exactly zero.
        if (position.x != 0f || position.y != 0f || position.z != 0f)
        {
            parts.Add("pos=" + position);
        }
        // Components are listed in the object's order and each takes the first matching case; a
        // Renderer is shown only when it is switched off.
        foreach (Component c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case tk2dTextMesh text:
                    // Alpha appears only when it is not exactly 1, and it is written with the
                    // invariant culture so a half shows as 0.5.
                    parts.Add("text=\"" + text.text + "\"" + (text.color.a != 1f ? " alpha=" + text.color.a.ToString(CultureInfo.InvariantCulture) : string.Empty));
                    break;
                case tk2dBaseSprite sprite:
                    // A sprite with no current name prints just "sprite".
                    parts.Add((sprite.CurrentSpriteName != null ? "sprite=" + sprite.CurrentSpriteName : "sprite") + (sprite.color.a != 1f ? " alpha=" + sprite.color.a.ToString(CultureInfo.InvariantCulture) : string.Empty));
                    if (sprite is tk2dSlicedSprite sliced)
                    {
                        parts.Add("dims=" + sliced.dimensions);
                    }
                    break;
                case tk2dUITextInput input:
                    parts.Add("input=\"" + input.Text + "\"");
                    break;
                case Renderer renderer when !renderer.enabled:
                    parts.Add("renderer=off");
                    break;
                case DialogBasic dialog:
                    parts.Add("state=" + dialog.state);
                    break;
            }
        }
        Console.WriteLine(string.Join(" ", parts));
        // Children follow depth-first, each level two spaces deeper, so the indent shows the tree.
        foreach (Transform child in go.transform)
        {
            Show(child.gameObject, indent + "  ");
        }
    }
}
