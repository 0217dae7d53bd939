using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the example's scenes and commands, each test from a fresh world.
/// </summary>
public static class Game
{
    public static string Folder;

    // A fresh world on the Menu; a new save folder unless one is given, holding saved if given.
    public static void Start(PlayerData saved = null, string folder = null)
    {
        Folder = folder ?? Directory.CreateTempSubdirectory().FullName;
        Application.persistentDataPath = Folder;
        if (saved != null)
            using (var file = File.Create(SavePath))
                new XmlSerializer(typeof(PlayerData)).Serialize(file, saved);
        Program.Start();
    }

    public static string SavePath => Path.Combine(Folder, "comfySave.purr");

    public static PlayerData Saved()
    {
        using (var file = File.OpenRead(SavePath))
            return (PlayerData)new XmlSerializer(typeof(PlayerData)).Deserialize(file);
    }

    // Runs the commands; returns the last screen.
    public static string Do(params string[] commands)
    {
        string screen = null;
        foreach (var command in commands)
            screen = Program.Command(command);
        return screen;
    }

    // From the title through the customise panel into the Room, past the controls help.
    public static void Play(params string[] edits) => Do(new[] { "button Start" }.Concat(edits).Concat(new[] { "button Play", "key Space" }).ToArray());

    public static List<T> Roots<T>() => SceneManager.roots.Select(o => o.GetComponent<T>()).Where(c => c != null).ToList();

    public static AudioSource Sound() => CatSoundManager.instance.GetComponent<AudioSource>();
}
