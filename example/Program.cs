// The host's part: opens the first scene, then reads a command a line from standard input and
// feeds it to the game as a player would, until input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Scene builders must be registered first, as Engine.Start builds the named scene by
        // looking it up among them.
        Scenes.Register();
        Engine.Start("ChooseBus");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>One command: a button (a public method of a script in the open scene), key, touch, drag, tilt, wait or show; an error is printed.</summary>
    public static void Run(string line)
    {
        // Empty words are dropped, so runs of spaces act as one; an empty or all-space line does
        // nothing, not even a scene switch.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // A command with too few words throws IndexOutOfRangeException, a bad number
        // FormatException, and an invoked script method's exception comes wrapped in
        // TargetInvocationException; the catch prints each through Engine.Report, which unwraps
        // the last, and the host reads on.
        try
        {
            switch (w[0])
            {
                case "key": Input.SetKey(w[1], w[2] == "down"); break;
                case "touch": Pointer(w[1], w[2] == "down" ? EventTriggerType.PointerDown : EventTriggerType.PointerUp, 0); break;
                // The number becomes the pointer's horizontal delta: "drag SteeringB 45" raises
                // Drag with delta (45, 0).
                case "drag": Pointer(w[1], EventTriggerType.Drag, Number(w[2])); break;
                case "tilt": Input.acceleration = new Vector3(Number(w[1]), 0, 0); break;
                // Time passes in whole frames of 0.02 s: "wait 1" runs 50 frames, "wait 0.1" runs
                // 5.
                case "wait": Engine.Run(Number(w[1])); break;
                case "show": Show(); break;
                // Any other first word is looked up as a public parameterless script method; the
                // rest of the line is ignored.
                default: Press(w[0]); break;
            }
        }
        catch (Exception e)
        {
            Engine.Report(e);
        }
        // Runs after every non-empty command, failed ones too, so a scene load the command asked
        // for takes effect before the next line is read.
        Engine.SwitchScene();
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static void Press(string name)
    {
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
            foreach (MonoBehaviour script in go.GetComponentsInChildren<MonoBehaviour>())
            {
                // Only a public instance method with no parameters matches; the first script in
                // object order that has it runs and the search ends, so of two scripts sharing the
                // name only one is called.
                MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
                if (method == null) continue;
                method.Invoke(script, null);
                return;
            }
        Console.WriteLine("no button " + name);
    }

    /// <summary>A finger on an element: only a shown graphic takes it.</summary>
    static void Pointer(string name, EventTriggerType type, float dx)
    {
        GameObject go = GameObject.Find(name);
        if (go == null || !go.GetComponent<Graphic>().enabled) { Console.WriteLine(name + " is not shown"); return; }
        EventTrigger trigger = go.GetComponent<EventTrigger>();
        if (trigger != null) trigger.Raise(type, new PointerEventData { delta = new Vector2(dx, 0) });
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        foreach (Canvas canvas in Engine.Objects.Select(o => o.GetComponent<Canvas>()).Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy))
        {
            Console.WriteLine("canvas " + canvas.name);
            foreach (Component c in canvas.GetComponentsInChildren<Component>())
            {
                // The first matching test decides each component's line: enabled Text gives its
                // text, enabled RawImage its texture name, enabled Image its fill (0.5 prints
                // "0.5", 1 prints "1"), Scrollbar its size, Button whether it is interactable;
                // anything else, or a disabled graphic, prints nothing.
                string state = c is Text t && t.enabled ? t.text
                    : c is RawImage r && r.enabled ? "image" + (r.texture != null ? " " + r.texture.name : "")
                    : c is Image i && i.enabled ? "fill " + i.fillAmount.ToString("0.##")
                    : c is Scrollbar s ? "bar " + s.size.ToString("0.##")
                    : c is Button b ? (b.interactable ? "button" : "button, off") : null;
                if (state != null) Console.WriteLine("  " + c.name + ": " + state);
            }
        }
        Console.WriteLine("sounds: " + string.Join(", ", Engine.Objects.Select(o => o.GetComponent<AudioSource>())
            .Where(a => a != null && a.isPlaying).Select(a => a.name + (a.name == "EngineSound" ? " pitch " + a.pitch.ToString("0.##") : ""))));
        Console.WriteLine("cameras: " + string.Join(", ", Engine.Objects.Select(o => o.GetComponent<Camera>())
            .Where(c => c != null && c.enabled && c.gameObject.activeInHierarchy).Select(c => c.transform.parent != null ? c.transform.parent.name + "/" + c.name : c.name)));
        Console.WriteLine("shown: " + string.Join(", ", Engine.Objects.Where(o => o.name.StartsWith("Bus_") && o.activeInHierarchy).Select(o => o.name)));
        // MyBus counts from 0 while object names count from 1: MyBus 2 finds Bus_3.
        GameObject bus = GameObject.Find("Bus_" + (PlayerPrefs.GetInt("MyBus") + 1));
        Rigidbody body = bus != null ? bus.GetComponent<Rigidbody>() : null;
        if (body != null)
        {
            WheelCollider[] wheels = bus.GetComponentsInChildren<WheelCollider>();
            // Velocity is in metres per second and times 3.6 gives km/h, so 10 m/s prints "36
            // km/h".
            Console.WriteLine("bus " + bus.name + " at " + bus.transform.position + " speed " + (body.velocity.magnitude * 3.6f).ToString("0.#") + " km/h"
                + " motor " + string.Join("/", wheels.Select(x => x.motorTorque)) + " brake " + string.Join("/", wheels.Select(x => x.brakeTorque))
                + " steer " + string.Join("/", wheels.Select(x => x.steerAngle.ToString("0.#"))));
        }
        Console.WriteLine("prefs: " + string.Join(" ", PlayerPrefs.All.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));
    }
}
