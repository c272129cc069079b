using System;
using UnityEngine;

// Starts the game under the stand-in engine and reads commands from standard input, one a line:
// "click NAME", "touch NAME" or "key KEY" (Escape, Q, Backspace, Question).
public static class Program
{
    public static void Main()
    {
        Host host = new Host();
        Console.Write(host.Drawn(false));

        string line;
        while (!Application.quit && ((line = Console.ReadLine()) != null))
        {
            if (line.Trim() == "") { continue; }
            Console.WriteLine("> " + line.Trim());
            Console.Write(host.Run(line));
        }

        if (Application.quit) { Console.WriteLine("quit"); }
    }
}
