using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The console host: builds the scenes, loads the Menu and plays typed commands, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        var cmd = new Commands();
        int seen = 0;
        Console.WriteLine("Menu loaded. " + Commands.Help);
        while (!Engine.QuitRequested)
        {
            string line = Console.ReadLine();
            if (line == null)
                break;
            string res = cmd.Run(line);
            if (!string.IsNullOrEmpty(res))
                Console.WriteLine(res);
            // exceptions the game logged (as Unity's console would show them)
            for (; seen < Engine.LoggedExceptions.Count; seen++)
            {
                var e = Engine.LoggedExceptions[seen];
                Console.WriteLine("! " + e.GetType().Name + ": " + e.Message);
            }
        }
        if (Engine.QuitRequested)
            Console.WriteLine("(the game quit)");
    }
}
