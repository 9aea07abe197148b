using System;
using UnityEngine;

/// <summary>
/// Starts the game: builds the scene, runs its first frame, then answers typed commands, one a line, until
/// the input ends. "ctr" as the argument builds the scene with the older hero controller. The random numbers
/// start from a fixed seed, so the same commands play the same round.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        UnityEngine.Random.InitState(1);
        if (args.Length > 0 && args[0] == "ctr") GameScene.BuildCtr();
        else GameScene.Build();
        Engine.Step(1f / 60f);
        Console.WriteLine(Commands.Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.WriteLine(Commands.Run(line));
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
    }
}
