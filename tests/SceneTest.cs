using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in keeps static state (objects, input, camera), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's scene for each test and runs its commands, keeping what they print.
/// </summary>
public abstract class SceneTest
{
    private StringWriter output = new StringWriter();
    protected GameMaster gm;

    protected SceneTest()
    {
        Build(false);
    }

    protected void Build(bool mp)
    {
        Console.SetOut(output);
        Program.Build(mp);
        gm = GameObject.Find("GameMaster").GetComponent<GameMaster>();
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    protected string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            Program.Run(command);
        }
        return output.ToString();
    }

    protected static string Sprite(string name)
    {
        return GameObject.Find(name).GetComponent<SpriteRenderer>().sprite.name;
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static float CameraY()
    {
        return Camera.main.transform.position.y;
    }
}
