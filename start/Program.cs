// The host's part: plays the Unity player for the game's code. It makes the first scene's
// "GameMain" object, runs frames and reads typed commands (see README).
using System;
using System.Collections.Generic;
using System.IO;
using BralaVio.FightCorpse.Main;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument names the data folder handed to Host.Reset; without one, "playerdata"
        // under the current directory is used.
        Host.Reset(args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "playerdata"));
        // GameMain is created and one frame runs before the first command is read.
        new GameObject("GameMain").AddComponent<GameMain>();
        Host.RunFrame();
        string line;
        // Reading stops at the end of input, or once Host.IsQuit is true, which is checked before
        // each line.
        while (!Host.IsQuit && (line = Console.ReadLine()) != null)
        {
            // Splits at the first space only: "drag Panel/Btn -40" gives the command "drag" and
            // the argument "Panel/Btn -40". A line with no space leaves the argument empty.
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "frames":
                    // N must parse as an integer; int.Parse throws on anything else, an empty
                    // argument included.
                    Host.RunFrames(int.Parse(arg));
                    break;
                case "click":
                    GameObject target = Find(arg);
                    if (target == null)
                    {
                        Console.WriteLine("no active object " + arg);
                        break;
                    }
                    // OnClick goes to every script on the object. DontRequireReceiver keeps an
                    // object with no such method from raising an error, and one frame then runs.
                    target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    Host.RunFrame();
                    break;
                case "tap":
                    GameObject tapped = Find(arg);
                    // A tap needs both the object and Camera.main; if either is missing, only a
                    // message is printed.
                    if (tapped == null || Camera.main == null)
                    {
                        Console.WriteLine("no active object " + arg + " under a main camera");
                        break;
                    }
                    Host.Tap(tapped);
                    break;
                case "drag":
                    // drag <object path> <dx>: a swipe of dx pixels sideways on that object
                    string[] swipe = arg.Split(' ');
                    GameObject dragged = Find(swipe[0]);
                    if (dragged == null)
                    {
                        Console.WriteLine("no active object " + swipe[0]);
                        break;
                    }
                    // The press, one OnDrag of (dx, 0) and the release are all sent before any
                    // frame runs, so the whole swipe happens between two frames.
                    dragged.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
                    dragged.SendMessage("OnDrag", new Vector2(float.Parse(swipe[1]), 0f), SendMessageOptions.DontRequireReceiver);
                    dragged.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
                    Host.RunFrame();
                    break;
                case "key":
                    // The key name is parsed ignoring case, so "space" gives KeyCode.Space; an
                    // unknown name makes Enum.Parse throw.
                    Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                    Host.RunFrame();
                    break;
                case "show":
                    // show prints nothing when no object named UIRoot is found.
                    GameObject root = GameObject.Find("UIRoot");
                    if (root != null)
                    {
                        Show(root.transform, "");
                    }
                    break;
                case "quit":
                    Application.Quit();
                    break;
                // An empty or blank line is skipped without printing the usage message.
                case "":
                    break;
                default:
                    Console.WriteLine("commands: frames N, click <object path>, tap <object path>, drag <object path> <dx>, key <KeyCode>, show, quit");
                    break;
            }
        }
    }

    // An object path as GameObject.Find takes it; a segment "name[n]" is the n-th (from 1) active
    // object of that name (among the same-named children of the segment before it).
    private static GameObject Find(string path)
    {
        // The first segment is matched against all of Host.AllObjects; each later one only against
        // the children of the object found by the segment before it.
        List<GameObject> objects = Host.AllObjects;
        GameObject found = null;
        foreach (string segment in path.Split('/'))
        {
            // For "Item[2]", TrimEnd gives "Item[2" and Split gives "Item" and "2"; a segment
            // without brackets yields only the name.
            string[] name = segment.TrimEnd(']').Split('[');
            // Only objects active in the hierarchy count, so inactive objects of the same name do
            // not shift the index.
            List<GameObject> named = objects.FindAll(go => go.activeInHierarchy && go.name == name[0]);
            int n = name.Length > 1 ? int.Parse(name[1]) : 1;
            // Fewer than n active matches ends the search with null, which the commands report as
            // no active object.
            if (named.Count < n)
            {
                return null;
            }
            found = named[n - 1];
            objects = new List<GameObject>();
            foreach (Transform child in found.transform)
            {
                objects.Add(child.gameObject);
            }
        }
        return found;
    }

    private static void Show(Transform node, string indent)
    {
        // An inactive node is skipped along with its whole subtree.
        if (!node.gameObject.activeSelf)
        {
            return;
        }
        UILabel label = node.GetComponent<UILabel>();
        UISprite sprite = node.GetComponent<UISprite>();
        // Prints the indented name, then the label text in quotes and the sprite name in brackets
        // when those components exist, e.g. Title "Start" [btn_bg].
        Console.WriteLine(indent + node.name + (label != null ? " \"" + label.text + "\"" : "") + (sprite != null ? " [" + sprite.spriteName + "]" : ""));
        foreach (Transform child in node)
        {
            // Each level down adds two spaces of indent.
            Show(child, indent + "  ");
        }
    }
}
