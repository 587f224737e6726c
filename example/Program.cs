/*
 * Starts the game, then splits each input line on spaces and dispatches the first word to an
 * Engine call until input ends or "quit" is read, after which Engine.Quit runs once.
 */
using System;
using System.Globalization;
using UnityEngine;

namespace GateDefence.Example
{
    // The start: runs the game in the engine stand-in and reads console commands, one a line.
    public static class Program
    {
        public static void Main()
        {
            Game.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // Blank lines are skipped without printing the help text.
                if (words.Length == 0)
                    continue;
                if (words[0] == "quit")
                    break;

                switch (words[0])
                {
                    // Numbers are parsed with the invariant culture, so "0.5" reads the same on
                    // any system locale.
                    case "wait": Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                    // The optional third word is an integer and defaults to 0 when omitted.
                    case "click": Engine.Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0); break;
                    case "key": Engine.Key(words[1]); break;
                    case "drag": Engine.Drag(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
                    case "screen": Console.Write(Engine.Screen()); break;
                    case "pause": Engine.Pause(); break;
                    // Any unknown first word prints the list of commands and keeps reading.
                    default: Console.WriteLine("Commands: wait SECONDS, click NAME [N], key NAME, drag X0 X1, screen, pause, quit"); break;
                }
            }
            Engine.Quit();
        }
    }
}
