using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene, time and output are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as Host does, seeded, with its own persistent folder, and plays it by the
/// host's typed lines; what it prints is kept in output.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play() {
        UnityEngine.Random.InitState(1);
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        System.Console.SetOut(output);
        Scenes.Register();
        Engine.Load("Startup");
        Do("wait 0.2");
    }

    protected static void Do(params string[] lines) {
        foreach (string line in lines) {
            Host.Execute(line);
        }
    }

    protected static GameObject At(string path) => Host.Find(path);

    protected static T Get<T>(string path) => Host.Find(path).GetComponent<T>();

    protected static string Huf(int money) => money.ToString("N0", new CultureInfo("hu-HU"));
}
