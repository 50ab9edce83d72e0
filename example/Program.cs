/*
 * Runs the game from standard input. Main registers the layouts, loads Menu and runs one frame so
 * every Start has run, then splits each non-blank line into words. Command acts on the scene
 * through GameObject lookups and Host. It returns null when it succeeded, or a message when it
 * could not. Main prints that message, or else the Status line built from Host, CrossZoom's static
 * fields, the saved OpLev and the names in Signs that are active.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads "Menu", then reads one command a line (look NAME, tap, wait SECONDS,
/// arrive PERSON POINT, quit) and prints the game's state after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// Status lists a name only while its object is active, because Find skips inactive objects.
    /// </summary>
    private static readonly string[] Signs = { "Loading", "Completed", "Failed", "TapToContinue", "TapToSkip", "Objective", "Blur", "AIM" };

    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Host.Load("Menu");
        Host.Run(Host.frame);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            if (words[0] == "quit")
                break;
            Console.WriteLine(Command(words) ?? Status());
        }
    }

    private static string Command(string[] words)
    {
        switch (words[0])
        {
            case "look" when words.Length == 2:
                var target = GameObject.Find(words[1]);
                if (target == null)
                    return "nothing named " + words[1] + " shows";
                var camera = GameObject.Find("Camera").transform;
                // The setter normalizes the direction. For example, a camera at (0, 10, 0) aimed
                // at a target at (0, 0, 30) gives (0, -10, 30), which is stored as about (0,
                // -0.32, 0.95).
                camera.forward = target.transform.position - camera.position;
                return null;
            case "tap" when words.Length == 1:
                Host.Tap();
                return null;
            // A number that fails to parse falls through to the unknown-command reply. Run turns
            // seconds into whole 0.02 s frames, so "wait 1" runs 50 frames and "wait 0.005" runs
            // none.
            case "wait" when words.Length == 2 && float.TryParse(words[1], out var seconds):
                Host.Run(seconds);
                return null;
            case "arrive" when words.Length == 3:
                var person = GameObject.Find(words[1])?.GetComponent<Human>();
                var point = GameObject.Find(words[2])?.GetComponent<Collider>();
                if (person == null || point == null)
                    return "no person " + words[1] + " or point " + words[2] + " shows";
                // This calls the trigger handler directly, so the person arrives without any
                // walking being simulated.
                person.OnTriggerEnter(point);
                return null;
        }
        return "unknown command: " + string.Join(" ", words);
    }

    private static string Status() =>
        $"level {Host.scene}, mission {CrossZoom.mission}, OpLev {PlayerPrefs.GetInt("OpLev")}, enemies {CrossZoom.EnemyCount}, " +
        $"citizens {CrossZoom.CitizenCount}, terror {CrossZoom.TerrorWillStart}, timeScale {Time.timeScale}, shows: " +
        string.Join(" ", Signs.Where(s => GameObject.Find(s) != null));
}
