// Starts the game as the engine would: scene 01_main first, then one typed command a line.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        PlayerPrefs.path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "demolition-example", "playerprefs.txt");
        Console.WriteLine("PlayerPrefs file: " + PlayerPrefs.path);
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var output = Host.Run(line);
            if (output == null) return;
            Console.Write(output.Length == 0 || output.EndsWith("\n") ? output : output + "\n");
        }
        PlayerLoop.Quit();
    }
}
