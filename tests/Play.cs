using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the example and reads it, as the program runs.</summary>
static class Play
{
    public static void Start(string scene)
    {
        Engine.quit = false;
        Scenes.Register();
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>Runs typed commands; returns what they printed.</summary>
    public static string Type(params string[] commands) => Capture(() =>
    {
        foreach (string command in commands)
            Program.Run(command);
    });

    public static string Capture(Action run)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString().Replace("\r", "");
    }

    /// <summary>A ship of that model from the enemy prefab, held where it is put (EnemyScript.stopIt).</summary>
    public static EnemyScript Spawn(int model, Vector3 at)
    {
        EnemyScript ship = Object.Instantiate(One<SkillScript>().enemyPrefab, at, new Quaternion()).GetComponent<EnemyScript>();
        ship.changeModel(model);
        ship.stopIt();
        return ship;
    }

    public static T One<T>() where T : Component => Object.FindObjectOfType<T>();

    public static T[] All<T>() where T : Component => Object.FindObjectsOfType<T>();
}
