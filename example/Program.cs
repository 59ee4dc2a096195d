// Starts the game at the main menu, then runs the commands read from standard input until it ends:
// press NAME, tap X Y, wait SECONDS, show.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Boot registers the three scenes and loads scene 0, but its objects only run Awake and Start in
// this first Frame, so the menu's texts are set before the first command is read.
Scenes.Boot();
Engine.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
    // Empty entries are dropped, so runs of spaces count as one separator, and a blank line gives
    // no words, an empty command and the error message below.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = words.Length > 0 ? words[0] : "";
    if (command == "press" && words.Length == 2)
    {
        if (!Engine.Press(words[1]))
        {
            Console.WriteLine("no active, interactable button named " + words[1]);
        }
    }
    else if (command == "tap" && words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
        && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
    {
        // Both numbers are parsed with the invariant culture, so "2.5" reads the same on any
        // locale, and a malformed number sends the whole line to the error message.
        Engine.Tap(x, y);
    }
    else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
    {
        // Whole 0.02-second frames run until the time is covered, so wait 0.05 runs three frames
        // (0.06 s) and wait 0 runs none.
        Engine.Wait(seconds);
    }
    else if (command == "show" && words.Length == 1)
    {
        Engine.Active<Text>().ForEach(t => Console.WriteLine("  " + Path(t.transform) + ": " + t.text));
        // Only components on active objects are listed, and an Animator's state is the last name
        // passed to Play.
        Engine.Active<Animator>().ForEach(a => Console.WriteLine("  " + Path(a.transform) + " (Animator): " + a.state));
    }
    else
    {
        Console.WriteLine("not a command: '" + line + "' (use press NAME, tap X Y, wait SECONDS or show)");
    }
}
// The saves reach disk only here and wherever the game itself calls Save.
PlayerPrefs.Save();

static string Path(Transform transform)
{
    // Recurses up to the root, e.g. "MainMenuController/CoinCountdown/FreeCoinCountdown".
    return (transform.parent == null ? "" : Path(transform.parent) + "/") + transform.gameObject.name;
}
