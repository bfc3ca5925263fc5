// The player example: it does Unity's part. It makes the boot scene's one object, runs the
// engine stand-in's frame loop, and takes the player's hand from standard input, one command a
// line:
//   click <object>            the object's OnClick, as a tap on it would send
//   type <object> <text>      the text typed into the object's input
//   tap <x> <y>               press and release the pointer at a screen point
//   drag <x1> <y1> <x2> <y2>  press at one point, move to the other, release
//   cell <row> <col>          tap the fight board's cell, at (col*100+50, row*100+50)
//   swap <r1> <c1> <r2> <c2>  drag from one board cell to another
//   wait <seconds>            let the game run
//   screen                    show the active objects
//   quit
using System;
using System.Globalization;
using Dravonix;
using Dravonix.Unity;
using UnityEngine;

static class Program
{
    const float FrameTime = 1f / 30;

    static void Main()
    {
        LogMan.EventReceiveLog += line => Console.WriteLine("[{0}] {1}", line.tag, line.msg);
        new GameObject("GameStart").AddComponent<GameStart>();
        Frames(1);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] arg = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (arg.Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                switch (arg[0])
                {
                case "click":
                    GameObject go = GameObject.Find(arg[1]);
                    if (go == null)
                    {
                        Console.WriteLine("no active object " + arg[1]);
                        break;
                    }
                    go.SendMessage("OnClick");
                    Frames(1);
                    break;
                case "type":
                    GameObject field = GameObject.Find(arg[1]);
                    UIInput input = field != null ? field.GetComponent<UIInput>() : null;
                    if (input == null)
                    {
                        Console.WriteLine("no active input " + arg[1]);
                        break;
                    }
                    input.value = arg.Length > 2 ? line.Substring(line.IndexOf(arg[2], line.IndexOf(arg[1]) + arg[1].Length)) : "";
                    Frames(1);
                    break;
                case "tap":
                    Pointer(Point(arg, 1), Point(arg, 1));
                    break;
                case "drag":
                    Pointer(Point(arg, 1), Point(arg, 3));
                    break;
                case "cell":
                    Pointer(CellPoint(arg, 1), CellPoint(arg, 1));
                    break;
                case "swap":
                    Pointer(CellPoint(arg, 1), CellPoint(arg, 3));
                    break;
                case "wait":
                    Frames((int)Math.Ceiling(Number(arg[1]) / FrameTime));
                    break;
                case "screen":
                    foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
                    {
                        if (((Transform)o).parent == null)
                        {
                            Show((Transform)o, "");
                        }
                    }
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine("unknown command " + arg[0]);
                    break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine("missing or wrong arguments for " + arg[0]);
            }
        }
    }

    /// <summary>
    /// Runs frames at the pace of the clock, as a player would see them.
    /// </summary>
    static void Frames(int count)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; i < count && !Application.quitRequested; i++)
        {
            FrameLoop.Tick(FrameTime);
            int ahead = (int)((i + 1) * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
            {
                System.Threading.Thread.Sleep(ahead);
            }
        }
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static Vector3 Point(string[] arg, int at)
    {
        return new Vector3(Number(arg[at]), Number(arg[at + 1]), 0);
    }

    /// <summary>
    /// The screen point of the fight board's cell given as row and column.
    /// </summary>
    static Vector3 CellPoint(string[] arg, int at)
    {
        return new Vector3(Number(arg[at + 1]) * 100 + 50, Number(arg[at]) * 100 + 50, 0);
    }

    /// <summary>
    /// Press at one point, move to the other over a few frames, and release there.
    /// </summary>
    static void Pointer(Vector3 from, Vector3 to)
    {
        const int steps = 5;
        for (int i = 0; i <= steps; i++)
        {
            Input.FeedMouse(from + (to - from) * ((float)i / steps), true);
            Frames(1);
        }
        Input.FeedMouse(to, false);
        Frames(1);
    }

    static void Show(Transform t, string indent)
    {
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        UILabel label = t.GetComponent<UILabel>();
        UIInput input = t.GetComponent<UIInput>();
        bool button = t.GetComponent<UIEventListener>() != null;
        Console.WriteLine(indent + t.name + (button ? " [button]" : "") + (label != null ? ": " + label.text : "") + (input != null ? " [input: " + input.value + "]" : ""));
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), indent + "  ");
        }
    }
}
