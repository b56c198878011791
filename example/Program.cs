// The start: does the editor's part, building the scene "Main", and runs frames of 1/60 s from
// commands typed one a line.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame of 1/60 s; every command advances time in whole frames of this length.
    /// </summary>
    public const float Frame = 1f / 60;
    public static GameManager manager;
    public static UIScaler scaler;
    /// <summary>
    /// UIScaler's own public instance fields. Build fills each with a new RectTransform and Main
    /// prints their sizes.
    /// </summary>
    private static readonly FieldInfo[] ui = typeof(UIScaler).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

    /// <summary>
    /// Loading clears Engine.scene and calls Build, so each call starts a fresh round with new
    /// objects.
    /// </summary>
    public static void Load()
    {
        SceneManager.scenes["Main"] = Build;
        SceneManager.LoadScene("Main");
    }

    private static void Build()
    {
        new GameObject("Player") { tag = "Player", radius = 0.2f }.AddComponent<SnakeMove>();
        // A prefab stays out of the scene, so only its clones, made by Instantiate with copied
        // components, are updated.
        var spike = new GameObject("Spike", true) { radius = 0.2f };
        spike.AddComponent<SpikeController>().speed = 180;
        manager = new GameObject("GameManager").AddComponent<GameManager>();
        manager.spikeTimer = 2;
        manager.spikePrefab = spike;
        manager.spikeHolder = new GameObject("Spikes").transform;
        // This Text belongs to no GameObject; only its text string is read.
        manager.timeText = new Text();
        scaler = new GameObject("Canvas").AddComponent<UIScaler>();
        foreach (var field in ui)
        {
            field.SetValue(scaler, new RectTransform());
        }
    }

    // Runs a typed command and its frames; false for an unknown one.
    public static bool Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Key commands and "restart" keep this one-frame default, so they run exactly one frame.
        float seconds = Frame;
        KeyCode? key = line.Trim() switch { "space" => KeyCode.Space, "up" => KeyCode.UpArrow, "down" => KeyCode.DownArrow, _ => null };
        if (key != null)
        {
            Input.pressed.Add(key.Value);
        }
        else if (line.Trim() == "restart")
        {
            manager.Restart();
        }
        else if (words.Length != 2 || words[0] != "wait" || !float.TryParse(words[1], out seconds))
        {
            return false;
        }
        // The frame count is seconds/Frame rounded, at least 1. For example, "wait 1.5" runs 90
        // frames, "wait 1.99" runs 119 (119.4) and "wait 0" still runs one.
        for (int i = 0; i < Math.Max(1, Math.Round(seconds / Frame)); i++)
        {
            // Step clears the pressed keys, so a typed key counts in the first frame only.
            Engine.Step(Frame);
        }
        return true;
    }

    private static void Main(string[] args)
    {
        if (args.Length == 2)
        {
            Screen.width = int.Parse(args[0]);
            Screen.height = int.Parse(args[1]);
        }
        Load();
        // One frame runs first so behaviours have had Start and Update before the UI sizes are
        // read.
        Engine.Step(Frame);
        foreach (var field in ui)
        {
            var size = ((RectTransform)field.GetValue(scaler)).sizeDelta;
            Console.WriteLine($"{field.Name} {size.x:0.##}x{size.y:0.##}");
        }
        for (string line; (line = Console.ReadLine()) != null;)
        {
            if (!Command(line))
            {
                Console.WriteLine("commands: space, up, down, wait SECONDS, restart");
                continue;
            }
            Console.WriteLine(manager.timeText.text + (GameManager.gameOver ? " game over" : ""));
            // Spike clones match too, since Instantiate copies the prefab's SpikeController. The
            // prefab itself is not in the scene.
            foreach (var o in Engine.scene.Where(o => o.tag == "Player" || o.GetComponent<SpikeController>() != null))
            {
                var p = o.transform.position;
                // rotation.z is in degrees from 0 up to 360.
                Console.WriteLine($"{o.name} ({p.x:0.00}, {p.y:0.00}) facing {o.transform.rotation.z:0}");
            }
        }
    }
}
