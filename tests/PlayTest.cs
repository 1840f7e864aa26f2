// Builds the game's scene through example/, as the start does, and plays it through typed commands.
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// The stand-in's scene is one global state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class PlayTest : IDisposable
{
    protected readonly GameScene Scene;
    readonly StringWriter log = new StringWriter();
    readonly TextWriter stdout = Console.Out;

    /// <summary>
    /// Each test gets a freshly built scene with console output captured. A tenth of a second runs
    /// first, then the main menu's play button is clicked unless play is false.
    /// </summary>
    protected PlayTest(bool play = true)
    {
        Console.SetOut(log);
        Scene = GameScene.Build();
        Run("wait 0.1");
        if (play) Run("click MainMenu SwitchToMain");
    }

    public void Dispose() => Console.SetOut(stdout);

    /// <summary>
    /// Any non-null result from the scene's Run fails the test at that command, so a command that
    /// is not accepted stops the test there.
    /// </summary>
    protected void Run(params string[] commands)
    {
        foreach (string command in commands) Assert.Null(Scene.Run(command));
    }

    protected string Log => log.ToString();
    protected void ClearLog() => log.GetStringBuilder().Clear();
    /// <summary>
    /// Whole lines are compared after trimming carriage returns, so a line that only contains the
    /// text is not counted.
    /// </summary>
    protected int Logged(string line) => Log.Split('\n').Count(l => l.TrimEnd('\r') == line);
    protected static int Live(string name) => EngineHost.Live<Transform>().Count(t => t.name == name);
    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static float Health(GameObject gun) => gun.GetComponent<PartDegManager>().BarrelDeg.BarrelHealth;
}
