// The start: composes the game's scenes in code, opens the menu and runs the frame loop on a player's typed commands
// (from standard input, or from a file named on the command line).
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        Scenes.Open();
        Engine.Output(Commands.Help);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Engine.Output("> " + line);
            if (!Commands.Run(line)) break;
        }
        Engine.Quit();
        return 0;
    }
}
