// The start: builds the game's scenes and prefabs, starts the menu scene, then plays the player's
// touches read from standard input, one a line, until the input ends (or the game quits).
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Touches.Run(line);
        }
    }
}
