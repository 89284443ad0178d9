// The engine's host part: loads MainMenu, then takes one command a line from standard input and
// prints the active scene with each active object (and the text it shows) after each.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    // The button that the last `call` handed to its method.
    public static Button sender;

    /// <summary>
    /// A static constructor runs before Main or a test's first Run, so LoadScene knows the scene
    /// names from the start.
    /// </summary>
    static Host() => Engine.layouts = Layouts.scenes;

    static void Main()
    {
        Run("load MainMenu");
        for (string line; (line = Console.ReadLine()) != null;)
            Run(line);
    }

    public static void Run(string line)
    {
        // An empty line leaves no words, so words[0] throws; the catch prints it and the scene
        // line still follows.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "call":
                    Call(words[1], words.ElementAtOrDefault(2));
                    break;
                case "wait":
                    // Seconds become whole frames: "wait 0.1" is 0.1 / 0.02 = 5 frames, and
                    // anything under 0.01 s rounds to none.
                    for (int n = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime); n > 0; n--)
                        Engine.Frame();
                    break;
                case "press":
                    var pressed = GameObject.Find(words[1]);
                    // Stored relative to the camera, in the units Input and ScreenPointToRay use
                    // here; no frame runs.
                    Input.mousePosition = pressed.transform.position - Camera.main.transform.position;
                    Input.held = true;
                    // Each script on the object gets OnMouseDown; a missing or inactive name makes
                    // Find return null, and the throw is printed.
                    foreach (var b in pressed.GetComponents<MonoBehaviour>())
                        Engine.Send(b, "OnMouseDown");
                    break;
                case "drag":
                    Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                    Engine.Frame();
                    break;
                case "release":
                    Input.held = false;
                    // up holds for exactly the one frame that follows.
                    Input.up = true;
                    Engine.Frame();
                    Input.up = false;
                    break;
                case "load":
                    // Only queues the scene; the Engine.Load below swaps it in.
                    SceneManager.LoadScene(words[1]);
                    break;
                default:
                    Console.WriteLine("commands: call <Script>.<method> [value], wait <seconds>, press <object>, drag <x> <y>, release, load <scene>");
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
        // A scene that loads runs its first frame, so what its Start shows is printed.
        if (Engine.Load())
            Engine.Frame();
        Console.WriteLine(SceneManager.GetActiveScene().name + ": " + string.Join(", ", Engine.objects.Where(g => g.activeInHierarchy)
            .Select(g => g.GetComponent<Text>() is Text t ? g.name + " \"" + t.text + "\"" : g.name)));
    }

    // What a UI button, an input field's end edit or an animation event does.
    static void Call(string target, string value)
    {
        var names = target.Split('.');
        // The first active script with that type name wins.
        var script = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
            .FirstOrDefault(b => b.GetType().Name == names[0]) ?? throw new InvalidOperationException("no active " + names[0] + " in this scene");
        var method = script.GetType().GetMethod(names[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // A Button parameter gets a new button tagged with the value, an int is parsed, and others
        // get the string, which is null if no value was given.
        var args = method.GetParameters().Select(p =>
            p.ParameterType == typeof(Button) ? MakeButton(value) : p.ParameterType == typeof(int) ? int.Parse(value) : (object)value);
        // The script's own exception reaches Run's catch instead of a TargetInvocationException.
        method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args.ToArray(), null);
    }

    static Button MakeButton(string tag)
    {
        // As a prefab the button is outside Engine.objects, so frames, Find and the scene line
        // skip it.
        var button = Layouts.Prefab("Button");
        button.tag = tag;
        button.AddComponent<AudioSource>();
        button.AddComponent<Animator>();
        return sender = button.AddComponent<Button>();
    }
}
