// Stand-in for Unity's player (not a Unity API): loads the scene, runs the frame loop and delivers
// taps, keys and the contacts that physics would report.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Host
{
    public static readonly List<GameObject> Objects = new List<GameObject>();
    public static bool HasQuit { get; internal set; }
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    static readonly List<(IEnumerator body, int since)> routines = new List<(IEnumerator, int)>();
    internal static int frame, loadFrame;
    static Action scene;

    public static void Load(Action buildScene)
    {
        scene = buildScene;
        HasQuit = false;
        Reload();
    }

    internal static void Reload()
    {
        Objects.Clear();
        behaviours.Clear();
        routines.Clear();
        loadFrame = frame;
        scene();
    }

    public static void Frame()
    {
        frame++;
        foreach (var behaviour in Active().Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Send("Start");
        }
        foreach (var behaviour in Active().Where(b => b.started))
            behaviour.Send("Update");
        Resume(false);
        Resume(true);
        Input.tapped = false;
        Input.keys.Clear();
    }

    static MonoBehaviour[] Active() => behaviours.Where(b => b.gameObject.activeInHierarchy).ToArray();

    // Runs a coroutine up to its next yield; an exception is logged and ends it.
    internal static void Run(IEnumerator body)
    {
        try
        {
            if (body.MoveNext())
                routines.Add((body, frame));
        }
        catch (Exception e) { Debug.Log(e); }
    }

    // Resumes the coroutines whose wait is over: seconds, one frame (yield 0 or null), or, in
    // the pass at the frame's end, WaitForEndOfFrame.
    static void Resume(bool endOfFrame)
    {
        foreach (var routine in routines.ToArray())
        {
            object wait = routine.body.Current;
            int frames = wait is WaitForSeconds seconds ? (int)Math.Ceiling(seconds.seconds * 60 - 0.001) : 1;
            if ((wait is WaitForEndOfFrame) == endOfFrame && (endOfFrame || frame - routine.since >= frames))
            {
                routines.Remove(routine);
                Run(routine.body);
            }
        }
    }

    public static void Tap() => Input.tapped = true;
    public static void Press(KeyCode key) => Input.keys.Add(key);

    public static void Touch(GameObject a, GameObject b)
    {
        Collider2D first = a.GetComponent<Collider2D>(), second = b.GetComponent<Collider2D>();
        bool trigger = first.isTrigger || second.isTrigger;
        Contact(a, second, trigger);
        Contact(b, first, trigger);
    }

    static void Contact(GameObject self, Collider2D other, bool trigger)
    {
        if (!self.activeInHierarchy)
            return;
        foreach (var behaviour in self.components.OfType<MonoBehaviour>().ToArray())
            if (trigger)
                behaviour.Send("OnTriggerEnter2D", other);
            else
                behaviour.Send("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
    }
}
