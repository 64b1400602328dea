// The start: does the engine's part for the game's scripts. It loads MainMenu, then reads one
// command a line (load, wait, click, hit, mouse, kill, show) and answers on standard output.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game without an editor: it loads scenes and replays commands read from standard input.
/// Each reply goes to standard output.
/// </summary>
public static class Program
{
    /// <summary>
    /// Runs before Main, so every scene is registered before Main's first load of MainMenu.
    /// </summary>
    static Program()
    {
        Scenes.Register();
    }

    public static void Main()
    {
        Do("load MainMenu");
        // Stops at end of input, when ReadLine returns null.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Do(line);
        }
    }

    public static void Do(string line)
    {
        // Repeated spaces yield no empty words, and a blank line yields no words at all, which the
        // null case ignores.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.FirstOrDefault())
            {
                case null:
                    break;
                case "load":
                    SceneManager.LoadScene(w[1]);
                    Console.WriteLine("loaded " + w[1]);
                    break;
                case "wait":
                    // Parsed with the invariant culture, so "0.5" reads the same under any locale.
                    Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
                    Console.WriteLine("time " + Time.time.ToString("F2"));
                    break;
                case "click":
                    // Form is "click object method arg...", and the remaining words are converted
                    // to the method's parameter types.
                    Click(Find(w[1]), w[2], w.Skip(3).ToArray());
                    break;
                case "hit":
                    GameObject other = Engine.Prefab(w[2]);
                    // The struck object carries its prefab name as tag, so "hit kitten Cheese"
                    // matches a tag check for Cheese.
                    other.tag = w[2];
                    Find(w[1]).SendMessage("OnCollisionEnter", new Collision(other));
                    break;
                case "mouse":
                    Input.MoveMouse(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture));
                    break;
                case "kill":
                    foreach (GameObject g in GameObject.FindGameObjectsWithTag(w[1]))
                    {
                        GameObject.Destroy(g);
                    }
                    break;
                case "show":
                    // "show name" lists one object. A bare "show" lists every object.
                    foreach (GameObject g in w.Length > 1 ? new[] { Find(w[1]) } : Engine.Objects.ToArray())
                    {
                        Console.WriteLine(g.name + (g.activeSelf ? " active " : " inactive ") + g.transform.position + " facing " + g.transform.forward + string.Concat(g.GetComponents<Component>().Select(State)));
                    }
                    break;
                default:
                    throw new ArgumentException("no command " + w[0]);
            }
        }
        catch (Exception e)
        {
            // Prefers the inner exception, so an error thrown by a method called through
            // reflection reports its own message rather than the invocation wrapper's.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
        }
    }

    public static GameObject Find(string name, bool required = true)
    {
        GameObject found = Engine.Objects.FirstOrDefault(g => g.name == name);
        // With required false, a missing object gives null instead of an exception.
        return found != null || !required ? found : throw new ArgumentException("no object " + name);
    }

    /// <summary>
    /// What a button does: calls the public method of a behaviour on the object.
    /// </summary>
    static void Click(GameObject target, string method, string[] args)
    {
        // The first behaviour with a public method of that name handles the click. Extra words are
        // ignored, and too few words fail with an index error.
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = script.GetType().GetMethod(method);
            if (m != null)
            {
                m.Invoke(script, m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
                return;
            }
        }
        throw new ArgumentException("no method " + method + " on " + target.name);
    }

    static string State(Component c)
    {
        // The first matching case wins, so Text, Slider, Image and Button must stay above the
        // general Behaviour case.
        return c switch
        {
            Text t => " text='" + t.text + "'",
            Slider s => " slider=" + s.value + "/" + s.maxValue,
            Image i => " image=" + (i.enabled ? "shown" : "hidden") + " fill=" + i.fillAmount.ToString("F2"),
            Button b => " button=" + (b.interactable ? "interactable" : "locked"),
            Rigidbody r => " velocity=" + r.velocity,
            Renderer r => " renderer=" + (r.enabled ? "shown" : "hidden") + " texture=" + r.material.mainTexture?.name,
            Collider k => " collider=" + (k.enabled ? "on" : "off"),
            ParticleSystem p => " emission=" + (p.emission.enabled ? "on" : "off"),
            Behaviour b => " " + b.GetType().Name + "=" + (b.enabled ? "on" : "off"),
            _ => ""
        };
    }
}
