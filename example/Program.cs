using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the part of the Unity player: opens the scene named by the argument (default Menu), then
/// passes on the player's input, one command a line from standard input:
///   wait S                 run S seconds of frames
///   key K                  press key K for one frame
///   call OBJ METHOD [ARG]  OBJ.SendMessage(METHOD[, ARG]), as a UI button would
///   slide OBJ V            set the Slider on OBJ to V, as dragging it would
///   get OBJ MEMBER         print a public field or property of OBJ's components
///   show                   print the text of every active Text
/// At the end of input it runs one more second and quits.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Game.Setup();
        Host.Play(args.Length > 0 ? args[0] : "Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            try
            {
                Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        Host.Run(1);
        Host.Quit();
    }

    static void Do(string[] w)
    {
        switch (w[0])
        {
            case "wait": Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            case "key": Host.Press(w[1]); break;
            case "call": Find(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null); break;
            case "slide": Find(w[1]).GetComponent<Slider>().value = float.Parse(w[2], CultureInfo.InvariantCulture); break;
            case "get": Console.WriteLine(Get(Find(w[1]), w[2])); break;
            case "show":
                foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine(t.name + ": " + t.text);
                break;
            default: throw new ArgumentException("unknown command " + w[0]);
        }
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

    static object Arg(string a) =>
        int.TryParse(a, out var i) ? i : float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : bool.TryParse(a, out var b) ? b : a;

    // As the editor's inspector shows it: the first component that has the member; lists joined with commas.
    static string Get(GameObject go, string member)
    {
        foreach (var c in go.GetComponentsInChildren<Component>().Where(c => c.gameObject == go))
        {
            var field = c.GetType().GetField(member);
            var property = c.GetType().GetProperty(member);
            if (field == null && property == null) continue;
            var value = field != null ? field.GetValue(c) : property.GetValue(c);
            return value is IEnumerable list && !(value is string) ? string.Join(",", list.Cast<object>()) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
        throw new ArgumentException(go.name + " has no member " + member);
    }
}
