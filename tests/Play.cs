using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>Reads the scene that the player built, and runs its commands.</summary>
static class Play
{
    public static void Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            Player.Run(command);
        }
    }

    public static string Text(string name) => Player.Find(name, o => o.GetComponent<TextMeshProUGUI>() != null).GetComponent<TextMeshProUGUI>().text;

    /// <summary>What the commands print.</summary>
    public static string Output(params string[] commands)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Run(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static bool IsActive(string name) => Driver.ActiveObjects.Any(o => o.name == name);

    /// <summary>Runs frames until the condition holds, failing after the given game time.</summary>
    public static void WaitUntil(Func<bool> condition, float seconds = 10f)
    {
        for (float time = 0f; !condition(); time += Player.FrameTime)
        {
            Assert.True(time < seconds, "timed out");
            Player.Run("wait 0");
        }
    }
}
