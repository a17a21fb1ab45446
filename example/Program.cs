// The start: does Unity's part for the game's scripts. It starts the stand-in servers, builds and wakes the
// scene, runs frames, and reads the player's inputs from standard input, one a line, printing what the screen
// shows after each: left, right, tap, back, code TEXT, score N, login KIND (1 QQ, 2 WeChat), logout, quit.
using System;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        using (var servers = new GameServers())
        {
            var scene = GameScene.Build(servers);
            EngineLoop.Load();
            EngineLoop.RunUntilIdle();
            Console.WriteLine(scene.Status());
            for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
                Console.WriteLine(scene.Apply(line.Trim()) ? scene.Status() : "unknown command: " + line);
            EngineLoop.Unload();
        }
    }
}
