using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the start's scenes with the commands a player types.</summary>
static class Play
{
    /// <summary>Forgets the last test's engine, stores the prefs ("KEY VALUE") and starts the scene.</summary>
    public static string Open(string scene, params string[] prefs)
    {
        Host.Reset();
        playerCarControl.speedMultiplier = 1;
        foreach (string pref in prefs) Example.Run("pref " + pref);
        Example.Start(scene);
        return Example.Screen();
    }

    public static string Run(params string[] commands)
    {
        foreach (string command in commands) Example.Run(command);
        return Example.Screen();
    }

    public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name);

    public static IEnumerable<T> All<T>() where T : Component => Host.objects.Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
}
