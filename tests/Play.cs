using System;
using System.Collections.Generic;
using System.IO;
using CnControls;
using UnityEngine;
using Xunit;

// The engine's scene is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scene as a player would.</summary>
static class Play
{
    public const float Frame = 1f / 60f;

    /// <summary>
    /// The example's scene after its first frame, with the sticks let go and no shapes on the
    /// map, so that a test places its own.
    /// </summary>
    public static Scene Start()
    {
        Hold("Move", 0f, 0f);
        Hold("Fire", 0f, 0f);
        Scene scene = Scene.Build();
        PoolManager shapes = scene.game.GetComponent<PoolManager>();
        shapes.triangleCount = shapes.squareCount = shapes.hexagonCount = 0;
        Engine.Step(Frame);
        return scene;
    }

    public static void Frames(int count, float deltaTime = Frame)
    {
        for (int i = 0; i < count; i++)
            Engine.Step(deltaTime);
    }

    public static void Hold(string stick, float x, float y)
    {
        CnInputManager.SetAxis(stick + "Horizontal", x);
        CnInputManager.SetAxis(stick + "Vertical", y);
    }

    public static StaticEnemyDeneme Shape(StaticEnemyType type, float x, float y, float health)
    {
        StaticEnemyDeneme shape = new StaticEnemyDeneme { type = type, x = x, y = y, health = health };
        PoolManager.instance.map[(int)y * 50 + (int)x].Add(shape);
        return shape;
    }

    public static List<StaticEnemyDeneme> Bullets(int ownerID)
    {
        List<StaticEnemyDeneme> found = new List<StaticEnemyDeneme>();
        foreach (List<StaticEnemyDeneme> cell in PoolManager.instance.map)
            found.AddRange(cell.FindAll(se => se.type == StaticEnemyType.Bullet && se.ownerID == ownerID));
        return found;
    }

    /// <summary>Leaves the first count rivals in the round and returns the first rival.</summary>
    public static Player KeepRivals(Scene scene, int count)
    {
        Player rival = scene.game.allPlayers[1];
        scene.game.allPlayers.RemoveRange(1 + count, scene.game.allPlayers.Count - 1 - count);
        return rival;
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
