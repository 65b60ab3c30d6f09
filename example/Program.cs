// Does the Unity host's part for the game's scripts: builds the scenes, plays frames on the input
// read from standard input, and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Open("Main_Menu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        if (Engine.quit)
        {
            Console.WriteLine("quit");
        }
    }

    /// <summary>
    /// Plays one line: "[N] [item, ...]" plays N frames pressing buttons and holding axes
    /// (Name=value); "collide A, B", "enter A, B", "exit A, B" and "show [prefix]".
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "collide":
                Pair(rest, Engine.Collide);
                return;
            case "enter":
                Pair(rest, (a, b) => Engine.Trigger("OnTriggerEnter", a, b));
                return;
            case "exit":
                Pair(rest, (a, b) => Engine.Trigger("OnTriggerExit", a, b));
                return;
            case "show":
                Show(rest.Trim());
                return;
        }
        bool counted = int.TryParse(words[0], out int frames);
        foreach (string item in (counted ? rest : line).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            string[] parts = item.Split('=');
            if (parts.Length > 1)
            {
                Input.SetAxis(parts[0].Trim(), float.Parse(parts[1]));
            }
            else
            {
                Input.Press(item);
            }
        }
        for (int i = 0; i < (counted ? frames : 1) && !Engine.quit; i++)
        {
            Engine.Frame();
        }
        Input.Release();
    }

    static void Pair(string names, Action<GameObject, GameObject> action)
    {
        GameObject[] found = names.Split(',', StringSplitOptions.TrimEntries).Select(GameObject.Find).ToArray();
        if (found.Length == 2 && found.All(o => o != null))
        {
            action(found[0], found[1]);
        }
        else
        {
            Console.WriteLine("no active objects named " + names);
        }
    }

    // One line per active object: its name, position, and its Text or Image.
    static void Show(string prefix)
    {
        foreach (GameObject o in SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.activeSelf && o.name.StartsWith(prefix)))
        {
            Vector3 p = o.transform.position;
            string shown = $"{o.name} ({p.x:0.##}, {p.y:0.##}, {p.z:0.##})";
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            if (text != null)
            {
                shown += $" text \"{text.text}\"";
            }
            if (image != null)
            {
                shown += $" sprite {image.sprite?.name} fill {image.fillAmount:0.##}";
            }
            Console.WriteLine(shown);
        }
    }
}
