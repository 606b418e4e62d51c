using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no saved values and no input, loads a scene through the example's
/// builder and drives it with the example's commands. A script error logged on the way fails it.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Input.Reset();
        AudioSource.oneShots.Clear();
        AceEvents.EffectsEnabled = true;
        Play("# the example's Program registers its scene builder");
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Error:", log.ToString());
    }

    protected string Log { get { return log.ToString(); } }

    protected static void Play(params string[] lines)
    {
        foreach (string line in lines)
            Program.Run(line);
    }

    /// <summary>Loads a level that also holds the objects the extra builder adds, as its scene would.</summary>
    protected static void LoadLevelWith(Action extra)
    {
        Engine.SceneBuilder = name => { Scenes.Build(name); extra(); };
        try { Play("load Desert1"); }
        finally { Engine.SceneBuilder = Scenes.Build; }
    }

    protected static GameObject Obj(string name) { return Engine.Find(name); }
    protected static T Get<T>(string name) { return Engine.Find(name).GetComponent<T>(); }
    protected static bool Shown(string name) { return Engine.Find(name).activeInHierarchy; }
    protected static int Currency { get { return PlayerPrefs.GetInt("TotalCurrency"); } }

    protected static bool Looping(string clip)
    {
        return Engine.objects.SelectMany(g => g.GetComponents<AudioSource>()).Any(s => s.clip.name == clip && s.isPlaying);
    }
}
