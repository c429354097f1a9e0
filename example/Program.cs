// The start: plays the scene's and the player's part for one guide, one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Runs one guide level from the console, with the guide name taken from the first argument, and
// reads commands such as move, turn, wait, press, hide, park, mode and restart from standard
// input. Each accepted command runs one frame and prints the hints on show.
string guide = args.Length > 0 ? args[0] : "UserGuide";
Level level = new Level(guide);
Console.WriteLine("on show: " + level.Run());
for (string line; (line = Console.ReadLine()) != null;)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Every word after the command is parsed with the invariant culture, so "0.5" works in any
    // locale; a word that isn't a number becomes NaN.
    float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
    UserGuide userGuide = level.Guide.GetComponent<UserGuide>();
    float seconds = 0;
    // A NaN anywhere makes the sum NaN and the count -1, so a bad number matches no case but mode.
    // "wait x" therefore lands in default.
    switch (words.FirstOrDefault(), float.IsNaN(n.Sum()) ? -1 : n.Length)
    {
        case ("move", 2): level.Move(n[0], n[1]); break;
        case ("turn", 1): level.Turn(n[0]); break;
        case ("wait", 1): seconds = n[0]; break;
        // The cast truncates toward zero, so "press 2.9" presses step 2.
        case ("press", 1): userGuide?.SetIndex((int)n[0]); break;
        case ("hide", 0): userGuide?.HideAllGuideObject(); break;
        case ("park", 0): level.Guide.GetComponent<UserGuide1>()?.SetEnd(); break;
        // The level is rebuilt so that the guide sees the new mode from its first frame.
        case ("mode", _) when words.Length == 2: PlayerPrefs.SetString("GameMode", words[1]); level = new Level(guide); break;
        case ("restart", 0): level = new Level(guide); break;
        // continue skips the frame, so an unknown command leaves game time and the hints
        // untouched.
        default: Console.WriteLine("unknown command: " + line); continue;
    }
    Console.WriteLine("on show: " + level.Run(seconds));
}
