using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the start's scenes with its own commands, from cleared saves and reset static flags.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        UpgradeManager.boughtHealthUpgrade = 0;
        SkillBarController.iscooldown = false;
        ScoreManager.score = ScoreManager.highscore = 0;
        MenuButtonManager.fishboneCount = 0;
        Console.SetOut(output);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Do(line);
        }
    }

    protected static GameObject Find(string name) => Program.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static int Count(string name) => Engine.Objects.Count(g => g.name == name);

    /// <summary>
    /// The lines printed since the last call.
    /// </summary>
    protected string[] Printed()
    {
        string[] lines = output.ToString().Split('\n');
        output.GetStringBuilder().Clear();
        return lines;
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }
}
