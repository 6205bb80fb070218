using System;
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

    public static string Text(string name) => Player.Find(name).GetComponent<TextMeshProUGUI>().text;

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
