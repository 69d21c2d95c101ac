// The start: loads the scene as Unity's player would, then plays it from commands typed one a line
// (see README.md) until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Invariant culture keeps a dot as the decimal point in float.Parse and in the 0.00 format of At
// on any machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Optional first argument, 0 when absent; Scene.Build reads it, so it is set before Host.Load.
Scene.TimeFactor = args.Length > 0 ? float.Parse(args[0]) : 0;
Host.Load(Scene.Build);
// One frame before the first command, so active behaviours have had Start; the inactive rocket
// templates get none.
Host.Frame();
string line;
while (!Host.HasQuit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    try
    {
        switch (words[0])
        {
            case "wait":
                // Seconds become frames at 60 a second, rounded: wait 0.5 runs 30 frames. The
                // continue skips the extra frame below.
                for (int frames = (int)Math.Round(float.Parse(words[1]) * 60); frames > 0 && !Host.HasQuit; frames--)
                    Host.Frame();
                continue;
            case "show":
                Show();
                continue;
            case "tap":
                Host.Tap();
                break;
            case "key":
                Host.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "click":
                Scene.Buttons[words[1]]();
                break;
            case "touch":
                Host.Touch(Find(words[1]), Find(words[2]));
                break;
            case "move":
                Find(words[1]).transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), 0);
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                continue;
        }
        // Every command that breaks out of the switch gets one frame to act; Host.Frame clears
        // taps and keys at its end, so each lasts one frame.
        Host.Frame();
    }
    catch (Exception e)
    {
        // A missing word ends in the last case: key alone throws IndexOutOfRangeException, printed
        // as cannot do; Enum.Parse throws ArgumentException for a name KeyCode lacks.
        Console.WriteLine(e switch
        {
            KeyNotFoundException => "unknown button " + words[1],
            ArgumentException when words[0] == "key" => "unknown key " + words[1],
            UnknownObject => "unknown object " + e.Message,
            _ => "cannot do: " + line,
        });
    }
}

// Throwing rather than returning null names the object in the message; GameObject.Find skips
// inactive objects.
static GameObject Find(string name) => GameObject.Find(name) ?? throw new UnknownObject(name);

static void Show()
{
    GameManager game = GameObject.Find("GameManager").GetComponent<GameManager>();
    GUIManager gui = game.GUI;
    Console.WriteLine($"state {GameManager.currentGameState} score {game.Score} panel {string.Join(",", gui.panels.Where(p => p.activeSelf).Select(p => p.name))}");
    Console.WriteLine($"labels ingame '{gui.LblScoreIngame.text}' score '{gui.LblScoreEndGame.text}' best '{gui.LblBestScoreEndGame.text}'");
    Console.WriteLine($"player {At(game.player.gameObject)} camera {At(GameObject.Find("Main Camera"))}");
    // Cutting at the parenthesis lets copies such as Building(Clone) count as Building.
    foreach (GameObject o in Host.Objects.Where(o => o.activeSelf && (o.GetComponent<RocketMovement>() != null || o.name.Split('(')[0] is "Building" or "Water")))
        Console.WriteLine($"{(o.GetComponent<RocketMovement>() != null ? "rocket" : "background")} {o.name} {At(o)}");
    Console.WriteLine($"music {game.Music.audio.volume} sound paused {AudioListener.pause}");
}

static string At(GameObject o) => $"({o.transform.position.x:0.00}, {o.transform.position.y:0.00})";

class UnknownObject(string name) : Exception(name);
