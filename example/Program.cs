// The game's start: builds the scene, then runs frames from the commands typed on standard input.
using System;
using StandIn;

public static class Program
{
    public static void Main()
    {
        GameScene scene = GameScene.Build();
        EngineHost.RunFrame();
        Console.WriteLine(scene.Status());
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            string error = scene.Run(line);
            Console.WriteLine(error ?? scene.Status());
        }
    }
}
