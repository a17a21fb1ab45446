using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game as the example starts it, with its own save folder and servers, the game's
/// statics as a new process has them, and the console read back.
/// </summary>
public abstract class GameTest : IDisposable
{
    private static readonly List<KeyValuePair<FieldInfo, object>> Statics = typeof(Plugin_Miririo).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();
    private readonly StringWriter _output = new StringWriter();
    private readonly TextWriter _console = Console.Out;
    protected readonly GameServers Servers = new GameServers();
    protected GameScene Scene;

    protected GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(_output);
        Statics.ForEach(s => s.Key.SetValue(null, s.Value));
    }

    /// <summary>Starts the game, or starts it again as a new process; configure sets fields before Awake.</summary>
    protected void Launch(Action<GameScene> configure = null)
    {
        EngineLoop.Unload();
        Statics.ForEach(s => s.Key.SetValue(null, s.Value));
        Scene = GameScene.Build(Servers);
        configure?.Invoke(Scene);
        EngineLoop.Load();
        EngineLoop.RunUntilIdle();
    }

    protected string Output { get { return _output.ToString(); } }

    protected void Play(string command) { Assert.True(Scene.Apply(command)); }

    protected Transform Avatar(string id) { return Scene.Carousel.transform.Cast<Transform>().First(t => t.name == id); }

    protected Shader ShaderOf(string id) { return Avatar(id).GetComponent<MeshRenderer>().material.shader; }

    /// <summary>From the start, turns the ring left until the avatar is at the front.</summary>
    protected void TurnTo(string id)
    {
        for (int i = Array.IndexOf(GameScene.Avatars, id); i > 0; i--)
            Scene.Scroller.TurnLeft();
        EngineLoop.RunUntilIdle();
    }

    public void Dispose()
    {
        EngineLoop.Unload();
        Servers.Dispose();
        Console.SetOut(_console);
        Directory.Delete(Application.persistentDataPath, true);
    }
}
