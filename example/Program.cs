// The start: plays Unity's part for Project Outpost. It loads the main menu, then reads standard input a line at a time:
// "KEYS FRAMES" holds the keys (KeyCode names joined by +, or none) for that many frames; "play", "menu" and "quit"
// click the buttons of the scene's MenuButtons, and a frame runs. After each line it prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
bool quit = false;
// ExitGame ends the loop through this flag, before any later line or frame runs.
Application.quitting += () => quit = true;
SceneManager.Load("MainMenu");
Console.WriteLine(Scenes.Screen());
for (string line; !quit && (line = Console.ReadLine()) != null;)
{
    // Both scenes build a Menu object, so this finds one in either.
    var menu = GameObject.Find("Menu").GetComponent<MenuButtons>();
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    KeyCode[] keys = [];
    int frames = 1;
    if (line == "play")
    {
        menu.PlayGame();
    }
    else if (line == "menu")
    {
        menu.ToMainMenu();
    }
    else if (line == "quit")
    {
        menu.ExitGame();
    }
    else if (words.Length != 2 || !int.TryParse(words[1], out frames) || !TryKeys(words[0], out keys))
    {
        Console.WriteLine($"cannot read \"{line}\": write KEYS FRAMES (D 50, W+D 25, none 10), play, menu or quit");
        continue;
    }
    // A button click reaches here with no keys and one frame.
    Host.Hold(keys);
    for (int i = 0; i < frames && !quit; i++)
    {
        Host.Frame();
    }
    if (!quit)
    {
        Console.WriteLine(Scenes.Screen());
    }
}

static bool TryKeys(string names, out KeyCode[] keys)
{
    var split = names == "none" ? [] : names.Split('+');
    keys = split.Where(Enum.GetNames<KeyCode>().Contains).Select(Enum.Parse<KeyCode>).ToArray();
    // Unknown names are dropped, so the count falls short and the line is refused; "none" gives
    // zero of zero.
    return keys.Length == split.Length;
}
